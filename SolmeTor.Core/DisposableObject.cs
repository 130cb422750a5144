namespace SolmeTor.Core
{
    /// <summary>
    /// A disposable object with nothing to release.
    /// </summary>
    public class DisposableObject : AbstractDisposableObject
    {
        /// <summary>
        /// Both steps are empty so the dispose state can be tracked with nothing to release.
        /// </summary>
        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }
    }
}

using System;

namespace SolmeTor.Core
{
    /// <summary>
    /// Base of the objects that release their resources once, and tell whether they have.
    /// </summary>
    public abstract class AbstractDisposableObject : IDisposableAdvanced
    {
        private readonly object _DisposeLock = new object();

        /// <summary>
        /// Gets how far the object is disposed.
        /// </summary>
        public DisposableState DisposeState { get; private set; }

        /// <summary>
        /// Releases the managed, then the unmanaged resources; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            // The lock covers only the check and the move to Disposing, so a concurrent second
            // call returns at once, even while the first is still releasing.
            lock (this._DisposeLock)
            {
                if (this.DisposeState != DisposableState.NotDisposed)
                {
                    return;
                }
                this.DisposeState = DisposableState.Disposing;
            }

            // Managed resources go first. If either step throws, the state stays Disposing and
            // later calls do nothing.
            this.DisposeManagedResources();
            this.DisposeUnmanagedResources();
            this.DisposeState = DisposableState.Disposed;
        }

        /// <summary>
        /// Releases the managed resources.
        /// </summary>
        protected abstract void DisposeManagedResources();

        /// <summary>
        /// Releases the unmanaged resources.
        /// </summary>
        protected abstract void DisposeUnmanagedResources();
    }
}

using System;




namespace SolmeTor.Core
{
    /// <summary>
    /// Provides DisposableAdvanced extension methods.
    /// </summary>
    public static class DisposableAdvancedExtension
    {
        #region Public Static Methods
        /// <summary>
        /// Determines if the object is not disposed.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///     true if the object is not disposed; otherwise false.
        /// </returns>
        public static Boolean IsDisposableAccessable(this IDisposableAdvanced obj)
        {
            // Only the NotDisposed state counts as accessible; any other DisposeState value
            // returns false. A null obj throws NullReferenceException, since the property is read
            // directly.
            return obj.DisposeState == DisposableState.NotDisposed;
        }
        /// <summary>
        /// Determines if the object is disposed.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///     true if the object is disposed; otherwise false.
        /// </returns>
        public static Boolean IsDisposed(this IDisposableAdvanced obj)
        {
            // Only Disposed returns true, so this is not the negation of IsDisposableAccessable if
            // DisposeState has more than these two values.
            return obj.DisposeState == DisposableState.Disposed;
        }
        #endregion
    }
}

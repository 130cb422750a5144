using System;
using System.Threading;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for EventHandlers.
    /// </summary>
    public static class EventHandlerExtension
    {
        /// <summary>
        /// Raises the event in a thread-safe manner 
        /// without having to check for null
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="handler">The handler.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        /// <param name="doAsync">if set to <c>true</c> [do async].</param>
        public static void Raise<T>(this EventHandler<T> handler, 
                                        object sender, T args, bool doAsync = true) where T : EventArgs
        {
            // doAsync defaults to true, so handlers run on a pool thread after Raise has returned
            // unless the caller passes false.
            if (doAsync)
            {
                handler.RaiseAsync(sender, args);
            }
            else
            {
                handler.RaiseSync(sender, args);
            }
        }

        #region Generic type

        /// <summary>
        /// Raises the synchronously.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="handler">The handler.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        private static void RaiseSync<T>(this EventHandler<T> handler, 
                                        object sender, T args) where T : EventArgs
        {
            // handler is a parameter copy of the delegate, so it cannot become null between the
            // check and the call. With no subscribers nothing happens.
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        /// <summary>
        /// Raises the asynchronously.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="handler">The handler.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        private static void RaiseAsync<T>(this EventHandler<T> handler,
                                        object sender, T args) where T : EventArgs
        {
            //Start a new thread
            if (handler != null)
            {
                // The work item captures sender and args. An exception thrown by a handler happens
                // on the pool thread and never reaches the caller of Raise.
                ThreadPool.QueueUserWorkItem((nothing) => 
                { if (handler != null) { 
                      handler(sender, args); 
                } });
            }
        }
        #endregion

        #region void/non-generic type

        /// <summary>
        /// Raises the event.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="doAsync">if set to <c>true</c> [do async].</param>
        public static void Raise(this EventHandler handler, 
                                object sender, bool doAsync = true)
        {
            if (doAsync)
            {
                handler.RaiseAsync(sender);
            }
            else
            {
                handler.RaiseSync(sender);
            }
        }

        /// <summary>
        /// Raises the synchronously.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="sender">The sender.</param>
        private static void RaiseSync(this EventHandler handler,
                                        object sender)
        {
            if (handler != null)
            {
                // The non-generic form always passes null as the EventArgs, so handlers must not
                // dereference their second argument.
                handler(sender, null);
            }
        }

        /// <summary>
        /// Raises the asynchronously.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="sender">The sender.</param>
        private static void RaiseAsync(this EventHandler handler,
                                        object sender)
        {
            //Start a new thread
            if (handler != null)
            {
                // Same pool-thread dispatch as the generic form, again with null EventArgs.
                ThreadPool.QueueUserWorkItem((nothing) =>
                    {
                        if (handler != null)
                        {
                            handler(sender, null);
                        }
                    });
            }
        }
        #endregion
    }
}

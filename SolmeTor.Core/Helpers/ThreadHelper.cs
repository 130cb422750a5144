using System;

namespace SolmeTor.Core.Helpers
{
    /// <summary>
    /// Extension methods on Action that run it on thread-pool threads.
    /// </summary>
    public static class ThreadHelper
    {

        /// <summary>
        /// Invokes an action on a background thread
        /// </summary>
        /// <param name="toCall">Action to be called</param>
        public static void InvokeOnBackgroundThread(this Action toCall)
        {
            // Create the thread on the threadpool
            System.Threading.ThreadPool.QueueUserWorkItem(state => { toCall.Invoke(); });
        }

        /// <summary>
        /// Invokes an action on a background thread after a given delay
        /// </summary>
        /// <param name="toCall">Action to be called</param>
        /// <param name="delay">TimeSpan Delay before call</param>
        public static void InvokeAfterDelay(this Action toCall, TimeSpan delay)
        {
            // t is declared before assignment so the callback can capture it. The null check
            // covers a callback that fires before the constructor returns, such as with a zero
            // delay.
            System.Threading.Timer t = null;
            // Create the timer that calls back on the threadpool
            t = new System.Threading.Timer((state) =>
            {
                try 
                { 
                    toCall.Invoke();
                }
                finally
                {
                    if (t != null)
                    {
                        t.Dispose();
                    } 
                }
            }, null, delay, System.Threading.Timeout.InfiniteTimeSpan);
        }
    }
}

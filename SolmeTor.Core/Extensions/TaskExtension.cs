/*
 * Adds TimeoutAfter to tasks, with and without a result: the task races a delay of the given
 * length, and if the task finishes first its value or exception is passed on, otherwise a
 * TimeoutException is thrown. Both overloads follow the same steps.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SolmeTor.Core.Extensions
{
    public static class TaskExtension
    {
        public static async Task<TResult> TimeoutAfter<TResult>(this Task<TResult> task, TimeSpan timeout)
        {
            var timeoutCancellationTokenSource = new CancellationTokenSource();
            // WhenAny does not throw for a faulted task; it only returns whichever task finished
            // first, so the task's own error comes out at the later await.
            var completedTask = await TaskEx.WhenAny(task, TaskEx.Delay(timeout, timeoutCancellationTokenSource.Token));
            if (completedTask == task)
            {
                // Cancelling the token stops the pending delay so its timer does not keep running.
                timeoutCancellationTokenSource.Cancel();
                return await task;  // Very important in order to propagate exceptions
            }

            // Nothing cancels the original task here, so it keeps running after the timeout.
            throw new TimeoutException("The operation has timed out.");
        }

        public static async Task TimeoutAfter(this Task task, TimeSpan timeout)
        {
            var timeoutCancellationTokenSource = new CancellationTokenSource();
            var completedTask = await TaskEx.WhenAny(task, TaskEx.Delay(timeout, timeoutCancellationTokenSource.Token));
            if (completedTask == task)
            {
                timeoutCancellationTokenSource.Cancel();
                await task;
                return;
            }

            throw new TimeoutException("The operation has timed out.");
        }
    }
}

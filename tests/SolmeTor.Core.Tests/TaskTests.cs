/*
 * Checks the TimeoutAfter extensions, SingletonTask, ThreadHelper and the Raise event extensions.
 * The SingletonTask tests drive each run by hand through TaskCompletionSource objects and a start
 * counter. That lets them see which task each Start method hands back while a run is pending, and
 * how many runs begin. Background and delayed work is checked by waiting on events with a generous
 * bound and comparing managed thread ids with the caller's.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Helpers;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class TaskTests
    {
        [Fact]
        public async Task TimeoutAfterGivesTheResultOrTimesOut()
        {
            // A finished task passes through with its result, and the non-generic overload also
            // completes.
            Assert.Equal(5, await Task.FromResult(5).TimeoutAfter(TimeSpan.FromSeconds(5)));
            await Task.Delay(1).TimeoutAfter(TimeSpan.FromSeconds(5));

            var never = new TaskCompletionSource<int>().Task;
            await Assert.ThrowsAsync<TimeoutException>(() => never.TimeoutAfter(TimeSpan.FromMilliseconds(50)));
            // The cast to Task picks the non-generic overload, which times out the same way.
            await Assert.ThrowsAsync<TimeoutException>(() => ((Task)never).TimeoutAfter(TimeSpan.FromMilliseconds(50)));

            var failed = Task.FromException<int>(new InvalidOperationException("boom"));
            // A faulted task rethrows its own exception, not a TimeoutException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => failed.TimeoutAfter(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public async Task SingletonTaskRunsOnceAtATimeAndChainsOneMoreRun()
        {
            var runs = new[] { new TaskCompletionSource<bool>(), new TaskCompletionSource<bool>() };
            var started = 0;
            // The factory picks the next completion source by the start count, so run one awaits
            // runs[0], run two awaits runs[1], and the counter shows how many runs began.
            var singleton = new SingletonTask(() => runs[Interlocked.Increment(ref started) - 1].Task);

            // With no run yet, WaitAll is already complete.
            Assert.True(singleton.WaitAll().IsCompleted);
            var first = singleton.StartOrWait();
            // While run one is pending, StartOrWait and Wait both return the running task.
            Assert.Same(first, singleton.StartOrWait());
            Assert.Same(first, singleton.Wait());

            // StartOrChain during a run queues one follow-up task. Further calls return that same
            // task instead of queueing more, and it has not started yet, since started is still 1.
            var chained = singleton.StartOrChain();
            Assert.Same(chained, singleton.StartOrChain());
            Assert.Same(chained, singleton.StartOrChain());
            Assert.NotSame(first, chained);
            var all = singleton.WaitAll();
            Assert.Equal(1, started);

            runs[0].SetResult(true);
            await first;
            // The chained run starts once the first one finishes and becomes the current task;
            // spinning for up to 5 s waits for that handoff.
            SpinWait.SpinUntil(() => Volatile.Read(ref started) == 2 && singleton.Wait() == chained, 5000);
            Assert.Equal(2, started);
            // WaitAll covers the chained run too, so it stays open until run two ends.
            Assert.False(all.IsCompleted);
            Assert.Same(chained, singleton.StartOrWait());

            runs[1].SetResult(true);
            await all.TimeoutAfter(TimeSpan.FromSeconds(5));
            Assert.Equal(2, started);
        }

        [Fact]
        public async Task SingletonTaskChainsAgainAfterARestartOfAFinishedRun()
        {
            var started = 0;
            // Each run takes about 10 ms and increments the counter once, so the final count of
            // three means three separate runs.
            var singleton = new SingletonTask(async () => { await Task.Delay(10); Interlocked.Increment(ref started); });

            await singleton.StartOrWait();
            await Task.Delay(100); // the finished run's reset goes by first
            // After the finished run has been reset, StartOrChain starts a fresh run rather than
            // chaining.
            var restart = singleton.StartOrChain();
            await restart.TimeoutAfter(TimeSpan.FromSeconds(5));
            SpinWait.SpinUntil(() => singleton.Wait() == restart, 5000);

            // Once restart has finished and is current, StartOrChain gives a new task, so chaining
            // still works after a restart.
            var next = singleton.StartOrChain();
            Assert.NotSame(restart, next);
            await next.TimeoutAfter(TimeSpan.FromSeconds(5));
            Assert.Equal(3, started);
        }

        [Fact]
        public void ThreadHelperRunsInTheBackgroundAndAfterADelay()
        {
            var caller = Thread.CurrentThread.ManagedThreadId;
            var ranOn = 0;
            var ran = new ManualResetEventSlim();
            // Records the thread the action runs on, so it can be compared with the test's own
            // thread.
            ThreadHelper.InvokeOnBackgroundThread(() => { ranOn = Thread.CurrentThread.ManagedThreadId; ran.Set(); });
            Assert.True(ran.Wait(5000));
            Assert.NotEqual(caller, ranOn);

            var delayed = new ManualResetEventSlim();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            ThreadHelper.InvokeAfterDelay(delayed.Set, TimeSpan.FromMilliseconds(100));
            Assert.True(delayed.Wait(5000));
            // Checks 90 rather than 100 ms, which leaves room for timer coarseness.
            Assert.True(watch.ElapsedMilliseconds >= 90);
        }

        [Fact]
        public void RaiseCallsTheHandlerNowOrOnAnotherThread()
        {
            var caller = Thread.CurrentThread.ManagedThreadId;
            EventArgs received = null;
            var raisedOn = 0;
            var raised = new ManualResetEventSlim();
            EventHandler<EventArgs> handler = (sender, e) => { received = e; raisedOn = Thread.CurrentThread.ManagedThreadId; raised.Set(); };

            var args = new EventArgs();
            // With false, the handler runs on the calling thread before Raise returns.
            handler.Raise(this, args, false);
            Assert.Same(args, received);
            Assert.Equal(caller, raisedOn);

            raised.Reset();
            // The default raises on another thread, so the test waits for the handler.
            handler.Raise(this, args);
            Assert.True(raised.Wait(5000));
            Assert.NotEqual(caller, raisedOn);

            object plainSender = null;
            EventHandler plain = (sender, e) => plainSender = sender;
            // The non-generic overload passes the given sender through. The two calls after it
            // check that raising on a null handler does not throw.
            plain.Raise(this, false);
            Assert.Same(this, plainSender);

            ((EventHandler<EventArgs>)null).Raise(this, args);
            ((EventHandler)null).Raise(this, false);
        }
    }
}

#region using

using System.Threading.Tasks;
using System;

#endregion

namespace SolmeTor.Core
{
    /// <summary>
    /// A class characterizing a task which only executes once at the time, and all callers are comming to the same instance.
    /// </summary>
    public class SingletonTask
    {

        #region Data

        /// <summary>
        /// _Task is the current run. _Restart is at most one queued run that starts once the
        /// current run finishes.
        /// </summary>
        private Task _Task;
        private Task _Restart;
        private Func<Task> _TaskStarter;
        private readonly object _Lock = new object();

        #endregion


        #region Constructors

        public SingletonTask(Func<Task> taskStarter)
        {
            _TaskStarter = taskStarter;
        }

        #endregion


        #region Wait()

        /// <summary>
        /// Returns the current run if there is one, otherwise starts one. _Task is kept after it
        /// completes, so later calls get the finished task; only StartOrChain runs the starter
        /// again.
        /// </summary>
        public Task StartOrWait()
        {

            lock (_Lock)
            {

                if (_Task != null)
                    return _Task;

                // The starter is called while the lock is held, so concurrent callers wait until
                // it returns its task.
                var task = _TaskStarter();
                _Task = task;

                task.ContinueWith(TaskReset);

                return task;

            }

        }

        #endregion

        #region Chain()

        /// <summary>
        /// Calls made while a run is active share one restart. Three calls during run A give a
        /// single run B, started after A ends.
        /// </summary>
        public Task StartOrChain()
        {

            lock (_Lock)
            {

                if (_Restart != null)
                    return _Restart;

                if (_Task == null)
                    return StartOrWait();

                // TaskRestart awaits the current task first. If that task faulted, the restart
                // faults too and the starter is not called.
                var restart = _Restart = TaskRestart(_Task);
                restart.ContinueWith(TaskReset);

                return restart;

            }

        }

        #endregion


        #region TaskReset(completedTask)

        // Invoked when the _Task finished...
        // Will reset the task (but only if a restart was initiated in the meantime!)...
        // Invoked as well when the _Restart finished, which makes it the current task.
        private void TaskReset(Task completedTask)
        {
            lock (_Lock)
            {

                // If the current task completed, BUT an restart was invoked, or the restart itself completed
                if ((_Task == completedTask || _Restart == completedTask) && _Restart != null)
                {
                    _Task = _Restart;
                    _Restart = null;
                }

            }
        }

        #endregion


        #region Wait()

        public Task Wait()
        {

            lock (_Lock)
            {
                // With no run yet, returns an already completed task.
                return _Task ?? TaskEx.FromResult(true);
            }

        }

        #endregion

        #region WaitAll()

        public Task WaitAll()
        {

            lock (_Lock)
            {
                // Unlike Wait, this also covers a queued restart.
                return _Restart != null
                           ? _Restart
                           : _Task ?? TaskEx.FromResult(true);
            }

        }

        #endregion


        #region TaskRestart(currentTask)

        private async Task TaskRestart(Task currentTask)
        {

            await currentTask;
            // The starter is called outside the lock, once the current run has finished.
            await _TaskStarter();

        }

        #endregion

    }
}

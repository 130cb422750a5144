// Stand-in for Microsoft.Bcl.Async's TaskEx, which no registry here serves.
// Hands on to the framework's own Task methods.
using System.Threading;

namespace System.Threading.Tasks
{
    public static class TaskEx
    {
        public static Task<TResult> FromResult<TResult>(TResult result)
        {
            return Task.FromResult(result);
        }

        public static Task<Task> WhenAny(params Task[] tasks)
        {
            return Task.WhenAny(tasks);
        }

        public static Task Delay(TimeSpan delay, CancellationToken cancellationToken)
        {
            return Task.Delay(delay, cancellationToken);
        }
    }
}

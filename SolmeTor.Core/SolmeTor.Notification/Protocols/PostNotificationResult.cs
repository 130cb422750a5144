/*
 * Result of posting a notification; both constructors defer to AbstractResult, and the second
 * passes a result type and an optional message.
 */
using SolmeTor.Core.Foundation.Models;

namespace SolmeTor.Notification.Protocols
{
    public class PostNotificationResult : AbstractResult
    {
        public PostNotificationResult()
        {
            
        }

        public PostNotificationResult(ResultType type, string message = null) : base(type, message)
        {
        }
    }
}

/*
 * Request carrying one NotificationItem; IReturn<IResult> declares the response type to
 * ServiceStack clients.
 */
using SolmeTor.Core.Foundation.Models;
using SolmeTor.Notification.Models;
using ServiceStack.ServiceHost;

namespace SolmeTor.Notification.Protocols
{
    public class PostNotificationRequest : Core.Foundation.Models.IRequest, IReturn<IResult>
    {
        public NotificationItem Item { get; set; }
    }
}

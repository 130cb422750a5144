/*
 * Service that delivers a NotificationItem through the given NotificationType channel flags.
 */
using SolmeTor.Core.Foundation.Services;
using SolmeTor.Notification.Models;

namespace SolmeTor.Notification.Services
{
    public interface INotificationService
    {
        void Notify(NotificationItem item, NotificationType type);
    }
}

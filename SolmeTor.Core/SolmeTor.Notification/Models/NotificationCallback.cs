/*
 * Callback delegate that receives one NotificationItem and returns nothing.
 */
namespace SolmeTor.Notification.Models
{
	public delegate void NotificationCallback(NotificationItem item);
}

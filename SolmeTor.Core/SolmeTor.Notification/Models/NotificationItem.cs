/*
 * Data for one notification: its level, title and description, an optional exception and full
 * error text, and a NotificationCallback.
 */
using System;

namespace SolmeTor.Notification.Models
{
    public class NotificationItem
    {
        public NotificationLevel Level { get; set; }
        public String Title { get; set; }
        public String Description { get; set; }
        public Exception Exception { get; set; }
        public String FullError { get; set; }
        public NotificationCallback SelectedCallback { get; set; }
    }
}

/*
 * Convenience helpers that all end in INotificationService.Notify with a NotificationType of
 * Toast, Log or PopUp. The item overloads pass the given NotificationItem unchanged, and the
 * others first build one from a title and description, from an exception, or from full error text.
 */
using System;
using SolmeTor.Notification.Models;

namespace SolmeTor.Notification.Services
{
    public static class NotificationServiceExtension
    {
        public static void Toast(this INotificationService service, NotificationItem item)
        {
            service.Notify(item, NotificationType.Toast);
        }

        public static void Log(this INotificationService service, NotificationItem item)
        {
            service.Notify(item, NotificationType.Log);
        }

        public static void PopUp(this INotificationService service, NotificationItem item)
        {
            service.Notify(item, NotificationType.PopUp);
        }

        /// <summary>
        /// Sets only Title and Description, so Level keeps its default, unlike the Log overloads,
        /// which default to Error.
        /// </summary>
        public static void Toast(this INotificationService service, string title, string description = null)
        {
            service.Toast(new NotificationItem
                              {
                                  Title = title,
                                  Description = description
                              });
        }

        /// <summary>
        /// Sets only Exception and Level, so Title and Description stay null.
        /// </summary>
        public static void Log(this INotificationService service, Exception exception, NotificationLevel level = NotificationLevel.Error)
        {
            service.Log(new NotificationItem
                        {
                            Exception = exception,
                            Level = level
                        });
        }

        /// <summary>
        /// Works like the exception overload but fills FullError, for error text that has no
        /// exception object.
        /// </summary>
        public static void Log(this INotificationService service, String fullError, NotificationLevel level = NotificationLevel.Error)
        {
            service.Log(new NotificationItem
                            {
                                FullError = fullError,
                                Level = level
                            });
        }

        public static void PopUp(this INotificationService service, string title, string description = null)
        {
            service.PopUp(new NotificationItem
                              {
                                  Title = title,
                                  Description = description
                              });
        }
    }
}

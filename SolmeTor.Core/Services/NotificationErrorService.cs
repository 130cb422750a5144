/*
 * Error service that forwards errors to whatever INotificationService the ServiceLocator holds:
 * display requests become pop-ups and log requests become log notifications. The notification
 * service is looked up on every call, so one registered later is still used. When none is
 * registered, the error is dropped silently.
 */
using System;
using SolmeTor.Notification.Models;
using SolmeTor.Notification.Services;

namespace SolmeTor.Core.Services
{
    public class NotificationErrorService : AbstractDisposableObject, IErrorService
    {
        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }

        public string Name
        {
            get { return "Notification Error Service"; }
        }

        public void DisplayError(string message, string title = null, Exception exception = null, string fullError = null)
        {
            INotificationService service = ServiceLocator.ResolveService<INotificationService>();
            if (service == null)
                return;
            // The message goes into Description; Level is not set and keeps its default.
            service.PopUp(new NotificationItem
                              {
                                  Description = message,
                                  Exception = exception,
                                  FullError = fullError,
                                  Title = title
                              });
        }

        public void LogError(string message, string title = null, Exception exception = null, string fullError = null)
        {
            INotificationService service = ServiceLocator.ResolveService<INotificationService>();
            if (service == null)
                return;
            // Uses the same mapping as DisplayError but sends the item through the Log extension
            // instead of PopUp.
            service.Log(new NotificationItem
                            {
                                Description = message,
                                Exception = exception,
                                FullError = fullError,
                                Title = title
                            });
        }
    }
}

/*
 * Checks the error-reporting services: a console service that writes labelled lines, a
 * multi-service that passes each call to every registered service, a notification-based service
 * that sends errors to whatever INotificationService ServiceLocator has registered, and extension
 * methods that choose the notification type and level. Two recording fakes capture calls in order
 * so the tests can check order and content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Services;
using SolmeTor.Notification;
using SolmeTor.Notification.Models;
using SolmeTor.Notification.Services;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class ErrorReportingTests
    {
        /// <summary>
        /// Records "Display" or "Log" plus the message for each call, in order. Only DisplayError
        /// records its exception.
        /// </summary>
        public class RecordingErrorService : DisposableObject, IErrorService
        {
            public readonly List<string> Calls = new List<string>();
            public readonly List<Exception> Exceptions = new List<Exception>();

            public string Name
            {
                get { return "Recording"; }
            }

            public void DisplayError(string message, string title = null, Exception exception = null, string fullError = null)
            {
                this.Calls.Add("Display " + message);
                this.Exceptions.Add(exception);
            }

            public void LogError(string message, string title = null, Exception exception = null, string fullError = null)
            {
                this.Calls.Add("Log " + message);
            }
        }

        public class RecordingNotificationService : INotificationService
        {
            /// <summary>
            /// Each Notify call is stored as an item and its type, in arrival order.
            /// </summary>
            public readonly List<KeyValuePair<NotificationItem, NotificationType>> Notifications = new List<KeyValuePair<NotificationItem, NotificationType>>();

            public void Notify(NotificationItem item, NotificationType type)
            {
                this.Notifications.Add(new KeyValuePair<NotificationItem, NotificationType>(item, type));
            }
        }

        [Fact]
        public void ConsoleErrorServiceWritesWhatItIsGiven()
        {
            var output = new StringWriter();
            var original = Console.Out;
            // Console output goes to a StringWriter, and the finally block puts the original
            // writer back even if a call throws.
            Console.SetOut(output);
            try
            {
                var service = new ConsoleErrorService();
                service.DisplayError("Disk full", "Save", null, "IOException: disk full");
                service.LogError("Disk full", null, new Exception("x"));
            }
            finally
            {
                Console.SetOut(original);
            }

            var nl = Environment.NewLine;
            // DisplayError writes title, message and full-error lines. The LogError call has no
            // title and no full error and writes no lines for them; its exception appears through
            // ToString as "System.Exception: x".
            Assert.Equal("Display Title: Save" + nl + "Display Message: Disk full" + nl + "Display Full Error: IOException: disk full" + nl
                + "Log Message: Disk full" + nl + "Log Exception: System.Exception: x" + nl, output.ToString());
        }

        [Fact]
        public void MultiErrorServiceAndLogAndDisplayReachEveryService()
        {
            var first = new RecordingErrorService();
            var second = new RecordingErrorService();
            var multi = new MultiErrorService();
            multi.Services.Add(first);
            multi.Services.Add(second);

            // LogAndDisplay is expected to display before it logs, on every service, and the
            // second service must see exactly the same calls.
            multi.LogAndDisplay("Oops", "Title", null);

            Assert.Equal(new[] { "Display Oops", "Log Oops" }, first.Calls);
            Assert.Equal(first.Calls, second.Calls);
        }

        [Fact]
        public void NotificationErrorServiceIsSilentUntilANotificationServiceIsRegistered()
        {
            var errors = new NotificationErrorService();
            // Nothing is registered yet, so this call must not throw. The later count of two shows
            // it produced no notification.
            errors.DisplayError("lost", "Before");

            var notifications = new RecordingNotificationService();
            ServiceLocator.RegisterService<INotificationService>(notifications);
            var exception = new Exception("x");
            errors.DisplayError("lost", "Title", exception, "full");
            errors.LogError("logged");

            // DisplayError becomes a PopUp carrying the title, the message as Description, the
            // exception and the full error. LogError becomes a Log.
            Assert.Equal(2, notifications.Notifications.Count);
            var popUp = notifications.Notifications[0];
            Assert.Equal(NotificationType.PopUp, popUp.Value);
            Assert.Equal("Title", popUp.Key.Title);
            Assert.Equal("lost", popUp.Key.Description);
            Assert.Same(exception, popUp.Key.Exception);
            Assert.Equal("full", popUp.Key.FullError);
            Assert.Equal(NotificationType.Log, notifications.Notifications[1].Value);
            Assert.Equal("logged", notifications.Notifications[1].Key.Description);
        }

        [Fact]
        public void NotificationExtensionsPickTheType()
        {
            var service = new RecordingNotificationService();
            var exception = new Exception("x");

            service.Toast("Saved", "All done");
            service.PopUp("Careful");
            service.Log(exception);
            service.Log("full error", NotificationLevel.Warning);

            var n = service.Notifications;
            // Toast and PopUp give their own types, and both Log overloads give Log.
            Assert.Equal(new[] { NotificationType.Toast, NotificationType.PopUp, NotificationType.Log, NotificationType.Log }, n.ConvertAll(a => a.Value).ToArray());
            Assert.Equal("All done", n[0].Key.Description);
            Assert.Equal("Careful", n[1].Key.Title);
            Assert.Same(exception, n[2].Key.Exception);
            // Logging an exception uses Error level by default. The string overload puts the text
            // into FullError with the level passed in.
            Assert.Equal(NotificationLevel.Error, n[2].Key.Level);
            Assert.Equal("full error", n[3].Key.FullError);
            Assert.Equal(NotificationLevel.Warning, n[3].Key.Level);
        }
    }
}

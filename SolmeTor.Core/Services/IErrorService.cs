/*
 * Error service that both shows and logs errors, each method taking a message plus an optional
 * title, exception and full error text; the interface and both of its methods carry Obsolete
 * attributes.
 */
using System;
using SolmeTor.Core.Foundation.Services;

namespace SolmeTor.Core.Services
{
    [Obsolete("Use INotificationService instead. Temporarily you can use NotificationErrorService until you transition all your code.")]
    public interface IErrorService : IService
    {
        [Obsolete("Use INotificationService instead")]
        void DisplayError(string message, string title = null, Exception exception = null, string fullError = null);

        [Obsolete("Use INotificationService instead")]
        void LogError(string message, string title = null, Exception exception = null, string fullError = null);
    }
}

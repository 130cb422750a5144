/*
 * Driver that posts a notification request and reports the outcome through DidPostNotification,
 * whose args pair the request with its result.
 */
using System;
using SolmeTor.Core.Foundation.Models;
using SolmeTor.Notification.Protocols;

namespace SolmeTor.Notification.Drivers
{
    public interface INotificationDriver
    {
        void PostNotification(PostNotificationRequest request);
        event EventHandler<ResultEventArgs<PostNotificationRequest, PostNotificationResult>> DidPostNotification;
    }
}

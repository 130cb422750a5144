/*
 * Combinable delivery flags, for example Toast | Log is 5; zero is Unspecified.
 */
using System;

namespace SolmeTor.Notification
{
    [Flags]
    public enum NotificationType
    {
        Unspecified = 0,
        Toast = 1,
        PopUp = 1 << 1,
        Log = 1 << 2,
    }
}

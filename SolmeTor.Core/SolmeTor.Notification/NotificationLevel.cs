namespace SolmeTor.Notification
{
    public enum NotificationLevel
    {
        /// <summary>
        /// The Info.
        /// </summary>
        Info,
        /// <summary>
        /// The Debug.
        /// </summary>
        Debug,
        /// <summary>
        /// The Warning.
        /// </summary>
        Warning,
        /// <summary>
        /// The Error.
        /// </summary>
        Error,
        /// <summary>
        /// The Fatal.
        /// </summary>
        Fatal,
        /// <summary>
        /// The alert. (Same as Error.)
        /// </summary>
        Alert = Error
    }
}

using System;

namespace SolmeTor.Core
{
    /// <summary>
    /// EventArgs carrying the old and new value of a single changed value.
    /// </summary>
    public class SingleValueChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Leaves both values at default for assignment through the setters. The properties stay
        /// mutable, so a handler can change them for later handlers.
        /// </summary>
        public SingleValueChangedEventArgs()
        { }

        public SingleValueChangedEventArgs(T oldValue, T newValue, string message = null)
        {
            OldValue = oldValue;
            NewValue = newValue;
            Message = message;
        }

        public T OldValue
        { get; set; }

        public T NewValue
        { get; set; }

        public string Message
        { get; set; }
    }
}

using System;

namespace SolmeTor.Core.Foundation.DataSources
{
    /// <summary>
    /// Generic data source exception that can takes as parameter the type
    /// of the exception.
    /// </summary>
    public class DataSourceException : Exception
    {
        /// <summary>
        /// Set only by the constructor and exposed read-only.
        /// </summary>
        private DataSourceExceptionType _Type;
        /// <summary>
        /// Type of the data source exception.
        /// </summary>
        public DataSourceExceptionType Type
        {
            get { return _Type; }
        }

        /// <summary>
        /// Null means no code was supplied, which is distinct from a code of 0.
        /// </summary>
        private Nullable<Int32> _ReturnCode;
        /// <summary>
        /// The return code of the data source exception, if applicable.
        /// </summary>
        public Int32? ReturnCode
        {
            get { return _ReturnCode; }
        }

        /// <summary>
        /// The data source exception constructor.
        /// </summary>
        public DataSourceException()
            : this(null, DataSourceExceptionType.Unknown, null, null)
        { }


        /// <summary>
        /// The data source exception constructor.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="type"></param>
        /// <param name="returnCode"></param>
        /// <param name="innerException"></param>
        public DataSourceException(String message,
            DataSourceExceptionType type = DataSourceExceptionType.Unknown,
            Nullable<Int32> returnCode = null, Exception innerException = null)
            : base(message, innerException)
        {
            // Message and inner exception go to Exception. Omitted arguments leave the type
            // Unknown and the code null.
            _Type = type;
            _ReturnCode = returnCode;
        }
    }
}

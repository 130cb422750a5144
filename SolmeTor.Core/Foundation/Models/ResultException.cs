/*
 * Wraps an IResult in an exception. Its message is the explicit message if one is given, otherwise
 * the result's Message, otherwise null.
 */
using System;

namespace SolmeTor.Core.Foundation.Models
{
    public class ResultException : Exception
    {
        public IResult Result
        {
            get;
            private set;
        }

        public ResultException(IResult result, string message = null, Exception innerException = null)
            : base(message ?? (result != null ? result.Message : null), innerException)
        {
            Result = result;
        }
    }
}

using System;

namespace SolmeTor.Core.Foundation.Models
{
    public static class ResultExtension
    {
        /// <summary>
        /// Convert the IResult into an ResultException.
        /// </summary>
        /// <param name="result"></param>
        public static Exception ToException(this IResult result)
        {
            // Returns the exception without throwing it; the caller must throw.
            return new ResultException(result);
        }
    }
}

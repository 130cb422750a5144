/*
 * Base driver with request-checking helpers: on a null request or parameter they set the caller's
 * result to Error with a message and return false. The dispose overrides release nothing.
 */
using System;
using SolmeTor.Core.Foundation.Models;

namespace SolmeTor.Core.Drivers
{
    public class AbstractDriver : AbstractDisposableObject
    {
        protected bool ValidateRequest(IRequest request, IResult result)
        {
            if (request == null)
            {
                result.Type = ResultType.Error;
                result.Message = "Request object can not be null";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Example: paramName "id" with a null value gives the message "id can not be null.".
        /// </summary>
        protected bool ValidateRequestParam(IResult result, string paramName, object param)
        {
            if (param == null)
            {
                result.Type = ResultType.Error;
                result.Message = paramName + " can not be null.";
                return false;
            }
            return true;
        }

        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }
    }
}

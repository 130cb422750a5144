/*
 * Sends REST requests as JSON to methods under a configured base address and returns typed
 * results, raw responses or streams. Each entry point first checks WebServiceLocation through
 * HasValidWebServiceLocation. It then joins the base and the method name in BuildTargetUri and
 * opens a JsonServiceClient that is disposed as soon as that one call ends. The shorter
 * SendRequestAsync overloads fill in a null translation and a null timeout and end in the
 * four-argument one. A missing location becomes an error result for typed calls but an
 * InvalidOperationException for raw and stream calls.
 */
using System;
using System.Linq;
using System.Net;
using SolmeTor.Core.Foundation.Models;
using ServiceStack.ServiceClient.Web;
using System.ServiceModel;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Drivers.Models.Results;
using System.Threading.Tasks;


namespace SolmeTor.Core.Drivers.WebServices
{
    ///<description> Call REST web services from this class</description>

    public class
        AbstractRestWebServiceDriver : AbstractRestWebServiceDriver<string>
    {
        /// <summary>
        /// Reports a missing location through resultEvent instead of throwing or returning a value,
        /// so subscribers receive the error result paired with the original request.
        /// </summary>
        [Obsolete("SendRequestAsync is the same logic, but async and awaitable. No Event required.")]
        protected void SendRequest<TRequest, TResult>(string method,
                                                      TRequest request,
                                                      EventHandler<ResultEventArgs<TRequest, TResult>> resultEvent,
                                                      Translate<TResult> translationMethod = null)
            where TRequest : IRequest
            where TResult : IResult, new()
        {
            TResult result;
            // Check can call.
            if (!HasValidWebServiceLocation(out result))
            {
                resultEvent.Raise(this, new ResultEventArgs<TRequest, TResult> { Request = request, Result = result });
                return;
            }

            var targetUri = BuildTargetUri(method);

            using (var client = new JsonServiceClient())
            {
                SendRequest(client, targetUri.ToString(), request, resultEvent, translationMethod);
            }
        }

        protected Task<TResult> SendRequestAsync<TRequest, TResult>(string method,
                                                                    TRequest request)
            where TRequest : IRequest
            where TResult : IResult, new()
        {
            return this.SendRequestAsync<TRequest, TResult>(method, request, null);
        }

        protected Task<TResult> SendRequestAsync<TRequest, TResult>(string method,
                                                                    TRequest request,
                                                                    Translate<TResult> translationMethod)
            where TRequest : IRequest
            where TResult : IResult, new()
        {
            return this.SendRequestAsync<TRequest, TResult>(method, request, translationMethod, default(TimeSpan?));
        }

        protected async Task<TResult> SendRequestAsync<TRequest, TResult>(string method,
                                                                          TRequest request,
                                                                          Translate<TResult> translationMethod,
                                                                          TimeSpan? clientTimeout)
            where TRequest : IRequest
            where TResult : IResult, new()
        {
            TResult result;
            // Check can call.
            if (!HasValidWebServiceLocation(out result))
            {
                return result;
            }

            var targetUri = BuildTargetUri(method);

            // A new client is built for every call, so the timeout set below applies to this
            // request only.
            using (var client = new JsonServiceClient())
            {
                client.Timeout = clientTimeout;
                // send request
                try
                {
                    // Awaiting inside the using keeps the client alive until the call completes;
                    // returning the task unawaited would dispose the client while the request is
                    // still running.
                    return await SendRequestAsync<TRequest, TResult>(client, targetUri.ToString(), request, translationMethod).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    // Failures are first offered to HandleServiceCallException; when it returns
                    // true its out result is returned in place of the exception.
                    TResult returnedResult;

                    if (HandleServiceCallException(e, targetUri.ToString(), out returnedResult))
                    {
                        return returnedResult;
                    }

                    // A bare throw keeps the original stack trace.
                    throw; // Just re-throwing the exception as is.
                }
                    
            }
        }


        protected async Task<System.Net.HttpWebResponse> SendRequestForRawResponseAsync<TRequest>(string method, TRequest request)
            where TRequest : IRequest
        {
            // The null binds to the timeout parameter of the other overload, so no explicit
            // timeout is set.
            return await SendRequestForRawResponseAsync<TRequest>(method, request, null);
        }

        protected async Task<System.Net.HttpWebResponse> SendRequestForRawResponseAsync<TRequest>(string method, TRequest request, TimeSpan? clientTimeout = null)
            where TRequest : IRequest
        {
            // Check can call.
            RawStreamResult result;
            if (!HasValidWebServiceLocation(out result))
            {
                // Unlike the typed path, a missing location throws here, carrying the message of
                // the error result.
                throw new InvalidOperationException(result.Message);
            }

            var targetUri = BuildTargetUri(method);

            using (var client = new JsonServiceClient())
            {
                client.Timeout = clientTimeout;
                // Send request
                return await SendRequestForRawResponseAsync(client, targetUri.ToString(), request).ConfigureAwait(false);
            }    
        }

        

        protected async Task<RawStreamResult> SendRequestForStreamAsync<TRequest>(string method, TRequest request)
            where TRequest : IRequest
        {
            return await SendRequestForStreamAsync<TRequest>(method, request, null);
        }

        /// <summary>
        /// Follows the same flow as SendRequestForRawResponseAsync but yields a RawStreamResult
        /// instead of the bare response.
        /// </summary>
        protected async Task<RawStreamResult> SendRequestForStreamAsync<TRequest>(string method, TRequest request, TimeSpan? clientTimeout = null)
            where TRequest : IRequest
        {
            // Check can call.
            RawStreamResult result;
            if (!HasValidWebServiceLocation(out result))
            {
                throw new InvalidOperationException(result.Message);
            }

            var targetUri = BuildTargetUri(method);

            using (var client = new JsonServiceClient())
            {
                client.Timeout = clientTimeout;
                // send request 
                return await SendRequestForStreamAsync(client, targetUri.ToString(), request).ConfigureAwait(false);
            }    
        }

        #region Helpers



        /// <summary>
        /// Make sure endpoint exists
        /// </summary>
        protected bool HasValidWebServiceLocation<TResult>(out TResult result)
            where TResult : IResult, new()
        {
            // Null, empty and whitespace-only locations all count as missing.
            var url = WebServiceLocation;

            if (!string.IsNullOrWhiteSpace(url))
            {
                // On success result is default(TResult), which is null for reference types, so
                // callers should read it only when false is returned.
                result = default(TResult);
                return true;
            }

            // The error result is built fresh on each call, with Type set to Error and the same
            // text in Message and FullError.
            result = new TResult()
                {
                    Type = ResultType.Error,
                    Message = "Empty web service URL",
                    FullError = "Empty web service URL",
                };

            return false;
        }
        /// <summary>
        /// Precondition: WebServiceLocation must be non-empty, as checked by
        /// HasValidWebServiceLocation, because the last-character index below needs at least one
        /// character.
        /// </summary>
        protected Uri BuildTargetUri(string method)
        {
            // Build up the target uri.
            string baseUrl = WebServiceLocation;

            // The trailing slash makes relative resolution append instead of replace: a base
            // ending in segment api with method orders resolves to .../api/orders, while without
            // the slash api is dropped, giving .../orders.
            if (baseUrl[baseUrl.Length-1] != '/')
            {
                baseUrl = baseUrl + '/';
            }

            return new Uri(new Uri(baseUrl), method);
        }

        

        #endregion


    }
}

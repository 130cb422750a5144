/*
 * Wraps ServiceStack JsonServiceClient POST calls for derived drivers and reports the outcome
 * either by raising an event or through a Task. Each sender builds a success closure and a failure
 * closure that share a try counter. The failure closure posts the same request again while the
 * exception looks like a connection error and the counter is below maxTries; otherwise it ends the
 * call with a Warning result. In the two typed senders, exceptions thrown while starting a post
 * are mapped by HandleServiceCallException. A separate static helper adapts HttpWebRequest's
 * begin/end response pattern to a Task.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

using ServiceStack.ServiceClient.Web;

using SolmeTor.Core.Extensions;
using SolmeTor.Core.Foundation.Models;
using SolmeTor.Core.Drivers.Models.Results;

namespace SolmeTor.Core.Drivers.WebServices
{
    /// <summary>
    /// Derived drivers call the protected senders below, and each sender turns off cookie storage
    /// on the client it is given before posting.
    /// </summary>
    public class AbstractRestWebServiceDriver<TWebServiceLocation> : AbstractDisconnectedWebServiceDriver<TWebServiceLocation>
    {

        /// <summary>
        /// Both success and failure end by raising resultEvent with the original request and a
        /// result, so subscribers get exactly one event per call unless the start-up exception is
        /// rethrown.
        /// </summary>
        [Obsolete("SendRequestAsync is the same logic, but async and awaitable. No Event required.")]
        protected void SendRequest<TRequest, TResult>(
                JsonServiceClient client,
                string uri,
                TRequest request,
                EventHandler<ResultEventArgs<TRequest, TResult>> resultEvent,
                Translate<TResult> translationMethod = null,
                int maxTries = 3)
            where TRequest : IRequest
            where TResult : IResult, new()
        {

            // Captured by both closures, so the count persists across re-posts: with maxTries 3
            // there is the first post plus up to three retries, four posts in all.
            int tryCount = 0;
            Action <TResult> OnSuccess;
            // Set to null first so the lambda assigned below can pass itself to PostAsync when it
            // retries.
            Action <TResult, Exception> OnFailure = null;

            OnSuccess =
                result =>
                {
                    var args = new ResultEventArgs<TRequest, TResult>();

                    if (translationMethod != null)
                    {
                        // Translation runs only on the success path; failure results are raised
                        // untranslated.
                        result = translationMethod(result);
                    }

                    args.Request = request;
                    args.Result = result;

                    resultEvent.Raise(this, args);
                };


            OnFailure =
                (result, ex) =>
                {
                    // Trace with maxTries 3: failures at tryCount 0, 1 and 2 each re-post; the
                    // failure at tryCount 3 falls through to the warning result.
                    if (ex != null && IsConnectionError(ex) && tryCount < maxTries)
                    {
                        tryCount++;
                        client.PostAsync(uri, request, OnSuccess, OnFailure);
                        return;
                    }

                    // When no exception is supplied, only Type is set and Message and FullError
                    // stay at their defaults.
                    var args = new ResultEventArgs<TRequest, TResult> { Request = request, Result = new TResult { Type = ResultType.Warning } };

                    if (ex != null)
                    {
                        // Connection errors get a fixed user-facing message; any other error shows
                        // ex.Message, and FullError keeps the complete exception text in both
                        // cases.
                        args.Result.Message = IsConnectionError(ex) ? "We are having trouble connecting to the servers. Please try again." : ex.Message;
                        args.Result.FullError = ex.ToString();
                    }

                    resultEvent.Raise(this, args);

                };

            client.StoreCookies = false;
            try
            {
                client.PostAsync(uri, request, OnSuccess, OnFailure);
            }
            catch (Exception e)
            {
                TResult errorResult;
                // Only a malformed or unsupported URI becomes an event result here; any other
                // start-up exception propagates to the caller.
                if (HandleServiceCallException(e, uri, out errorResult))
                {
                    resultEvent.Raise(this, new ResultEventArgs<TRequest, TResult>()
                    {
                        Request = request,
                        Result = errorResult
                    });
                }
                else
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as SendRequest, but completes the returned task with the
        /// translated or warning result instead of raising an event.
        /// </summary>
        protected Task<TResult> SendRequestAsync<TRequest, TResult>(
                JsonServiceClient client,
                string uri,
                TRequest request,
                Translate<TResult> translationMethod = null,
                int maxTries = 3)
            where TRequest : IRequest
            where TResult : IResult, new()
        {

            var tcs = new TaskCompletionSource<TResult>();
            int tryCount = 0;
            Action<TResult> onSuccess;
            Action<TResult, Exception> onFailure = null;

            onSuccess =
                result =>
                {
                    if (translationMethod != null)
                    {
                        result = translationMethod(result);
                    }
                    // The retry path returns before any Set call, so each call completes the task
                    // source once.
                    tcs.SetResult(result);
                };

            onFailure =
                (result, ex) =>
                {
                    if (ex != null && IsConnectionError(ex) && tryCount < maxTries)
                    {
                        tryCount++;
                        client.PostAsync(uri, request, onSuccess, onFailure);
                        return;
                    }

                    TResult res = new TResult { Type = ResultType.Warning };

                    if (ex != null)
                    {
                        res.Message = IsConnectionError(ex) ? "We are having trouble connecting to the servers. Please try again." : ex.Message;
                        res.FullError = ex.ToString();
                    }

                    tcs.SetResult(res);

                };

            client.StoreCookies = false;
            try
            {
                client.PostAsync(uri, request, onSuccess, onFailure);
            }
            catch (Exception e)
            {
                TResult errorResult;
                if (HandleServiceCallException(e, uri, out errorResult))
                {
                    tcs.SetResult(errorResult);
                }
                else
                {
                    // Unhandled start-up errors fault the task rather than throwing, so the caller
                    // sees them when awaiting.
                    tcs.SetException(e);
                }
            }
            return tcs.Task;
        }

        /// <summary>
        /// Has no translation step and wraps a successful stream as an Information result.
        /// PostAsync is not inside a try here, so an exception thrown while starting the post
        /// reaches the caller directly instead of faulting the task.
        /// </summary>
        protected Task<RawStreamResult> SendRequestForStreamAsync<TRequest>(
                JsonServiceClient client,
                string uri,
                TRequest request,
                int maxTries = 3)
            where TRequest : IRequest
        {

            var tcs = new TaskCompletionSource<RawStreamResult>();
            int tryCount = 0;
            Action<Stream> onSuccess;
            Action<Stream, Exception> onFailure = null;

            onSuccess =
                result =>
                {
                    tcs.SetResult(new RawStreamResult {
                        Type = ResultType.Information,
                        Data = result
                    });
                };

            onFailure =
                (result, ex) =>
                {
                    if (ex != null && IsConnectionError(ex) && tryCount < maxTries)
                    {
                        tryCount++;
                        client.PostAsync(uri, request, onSuccess, onFailure);
                        return;
                    }

                    RawStreamResult res = new RawStreamResult { Type = ResultType.Warning };

                    if (ex != null)
                    {
                        res.Message = IsConnectionError(ex) ? "We are having trouble connecting to the servers. Please try again." : ex.Message;
                        res.FullError = ex.ToString();
                    }

                    tcs.SetResult(res);
                };

            client.StoreCookies = false;
            client.PostAsync(uri, request, onSuccess, onFailure);

            return tcs.Task;
        }

        protected Task<HttpWebResponse> SendRequestForRawResponseAsync<TRequest>(
                JsonServiceClient client,
                string uri,
                TRequest request,
                int maxTries = 3)
            where TRequest : IRequest
        {

            var tcs = new TaskCompletionSource<HttpWebResponse>();
            int tryCount = 0;
            Action<HttpWebResponse> onSuccess;
            Action<HttpWebResponse, Exception> onFailure = null;

            // The response is handed to the task unchanged, with no wrapping result type.
            onSuccess = tcs.SetResult;

            onFailure =
                (result, ex) =>
                {
                    if (ex != null && IsConnectionError(ex) && tryCount < maxTries)
                    {
                        tryCount++;
                        client.PostAsync(uri, request, onSuccess, onFailure);
                        return;
                    }

                    // Unlike the other senders, the final failure faults the task. The warning
                    // result is built only to be turned into an exception.
                    RawStreamResult res = new RawStreamResult { Type = ResultType.Warning };

                    if (ex != null)
                    {
                        res.Message = IsConnectionError(ex) ? "We are having trouble connecting to the servers. Please try again." : ex.Message;
                        res.FullError = ex.ToString();
                    }

                    tcs.SetException(res.ToException());
                };

            client.StoreCookies = false;
            client.PostAsync(uri, request, onSuccess, onFailure);

            return tcs.Task;
        }

        // ServiceStack reports connection problems only through the exception message,
        // so the exact message is checked to decide whether the call is tried again.
        private bool IsConnectionError(Exception ex)
        {
            // A null exception or null message never counts as a connection error; otherwise only
            // the message prefix decides, using a case-sensitive, culture-sensitive comparison.
            return ex != null && ex.Message != null && ex.Message.StartsWith("Not Found");
        }

        /// <summary>
        /// Not tied to the retry logic or JsonServiceClient: it turns one HttpWebRequest into a
        /// task that completes with the response or faults with the error.
        /// </summary>
        public static Task<HttpWebResponse> GetResponseAsync(HttpWebRequest request)
        {
            var tcs = new TaskCompletionSource<HttpWebResponse>();
            // BeginGetResponse is started on a task, and the actual completion comes from the
            // callback, not from this task.
            Task.Factory.StartNew(
                    () =>
                    {
                        try
                        {
                            request.BeginGetResponse(iar =>
                            {
                                try
                                {
                                    // EndGetResponse rethrows request failures here, for example a
                                    // WebException for an error status code, and these fault the
                                    // task.
                                    var response = (HttpWebResponse)request.EndGetResponse(iar);
                                    tcs.SetResult(response);
                                }
                                catch (Exception e)
                                {
                                    tcs.SetException(e);
                                }
                            }, null);
                        }
                        catch (Exception e)
                        {
                            // Catches exceptions thrown synchronously by BeginGetResponse, so the
                            // returned task faults instead of the error being lost on the worker
                            // task.
                            tcs.SetException(e);
                        }
                    }
                );
            return tcs.Task;
        }

        /// <summary>
        /// Always fills errorResult with a Warning naming the URI, but returns true only for
        /// UriFormatException or NotSupportedException; callers use errorResult only when the
        /// result is true.
        /// </summary>
        protected bool HandleServiceCallException<TResult>(Exception ex, string uri, out TResult errorResult)
            where TResult : IResult, new()
        {
            errorResult = new TResult
            {
                Type = ResultType.Warning,
                Message = string.Format("Badly-formed web service URL:\n{0}", uri),
                FullError = ex.ToString()
            };

            return ex is UriFormatException || ex is NotSupportedException;
        }
    }
}

// Stand-in for ServiceStack's client and interfaces (ServiceStack.Common, ServiceStack.Client and
// ServiceStack.Interfaces, in their v3 namespaces), which no registry here serves.
// Only what SolmeTor calls: IReturn<T> and JsonServiceClient.PostAsync, which posts JSON written and
// read by the served ServiceStack.Text.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using ServiceStack.Text;

namespace ServiceStack.ServiceHost
{
    /// <summary>
    /// Marks a request with the type of its response.
    /// </summary>
    public interface IReturn<T>
    {
    }
}

namespace ServiceStack.ServiceClient.Web
{
    /// <summary>
    /// Posts requests as JSON to a web service over HTTP.
    /// </summary>
    public class JsonServiceClient : IDisposable
    {
        private readonly CookieContainer _Cookies = new CookieContainer();

        /// <summary>
        /// Whether the cookies a service sets are sent back with the next requests.
        /// </summary>
        public bool StoreCookies { get; set; } = true;

        /// <summary>
        /// The timeout of a request, or null for the framework's default.
        /// </summary>
        public TimeSpan? Timeout { get; set; }

        /// <summary>
        /// Posts the request to the URL without blocking the caller. On a 2xx reply onSuccess gets the body read as
        /// <typeparamref name="TResponse"/> (or its stream, or the response itself); otherwise onError gets the failure,
        /// whose message is the reply's status description on an HTTP error status.
        /// </summary>
        public void PostAsync<TResponse>(string absoluteUrl, object request, Action<TResponse> onSuccess, Action<TResponse, Exception> onError)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(absoluteUrl);
            webRequest.Method = "POST";
            webRequest.ContentType = "application/json";
            if (this.Timeout.HasValue)
            {
                webRequest.Timeout = (int)this.Timeout.Value.TotalMilliseconds;
            }
            if (this.StoreCookies)
            {
                webRequest.CookieContainer = this._Cookies;
            }

            Task.Run(() => Send(webRequest, request, onSuccess, onError));
        }

        private static void Send<TResponse>(HttpWebRequest webRequest, object request, Action<TResponse> onSuccess, Action<TResponse, Exception> onError)
        {
            TResponse response;
            try
            {
                using (var writer = new StreamWriter(webRequest.GetRequestStream()))
                {
                    writer.Write(JsonSerializer.SerializeToString(request, request.GetType()));
                }
                response = ReadResponse<TResponse>((HttpWebResponse)webRequest.GetResponse());
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
            {
                onError(default(TResponse), new WebException(errorResponse.StatusDescription, ex, ex.Status, errorResponse));
                return;
            }
            catch (Exception ex)
            {
                onError(default(TResponse), ex);
                return;
            }
            onSuccess(response);
        }

        private static TResponse ReadResponse<TResponse>(HttpWebResponse response)
        {
            if (typeof(TResponse) == typeof(HttpWebResponse))
            {
                return (TResponse)(object)response;
            }
            if (typeof(TResponse) == typeof(Stream))
            {
                return (TResponse)(object)response.GetResponseStream();
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return JsonSerializer.DeserializeFromString<TResponse>(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Holds nothing to release: a request in flight goes on to its callbacks.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

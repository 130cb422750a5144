/*
 * Runs a loopback HttpListener for tests to point drivers at. The constructor picks a port,
 * listens under the /api/ prefix and starts the Serve loop in the background. Reply fills a shared
 * table of per-path answers that the loop reads for each request, and every request is recorded in
 * Requests before it is answered. Dispose closes the listener, so the loop's pending
 * GetContextAsync throws and the loop returns.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SolmeTor.Core.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 and a free port that answers each path with the status and body a test sets.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        private readonly HttpListener _Listener = new HttpListener();
        /// <summary>
        /// Keyed by the path after /api/; Item1 is the status code and Item2 the body. Concurrent
        /// because Reply runs on test threads while Serve reads the table.
        /// </summary>
        private readonly ConcurrentDictionary<string, Tuple<int, string>> _Replies = new ConcurrentDictionary<string, Tuple<int, string>>();

        /// <summary>
        /// Each entry reads 'path contentType body', in arrival order.
        /// </summary>
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

        public string BaseUrl { get; }

        public TestServer()
        {
            this.BaseUrl = "http://127.0.0.1:" + FreePort() + "/api/";
            this._Listener.Prefixes.Add(this.BaseUrl);
            this._Listener.Start();
            Task.Run(this.Serve);
        }

        public static int FreePort()
        {
            // Port 0 lets the operating system choose a free port, which is released at once so
            // HttpListener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Reply(string path, int status, string body)
        {
            this._Replies[path] = Tuple.Create(status, body);
        }

        private async Task Serve()
        {
            while (this._Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await this._Listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                // Strips the /api/ prefix so the key matches what Reply was given, for example
                // '/api/lookup' becomes 'lookup'.
                var path = context.Request.Url.AbsolutePath.Substring("/api/".Length);
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    this.Requests.Enqueue(path + " " + context.Request.ContentType + " " + reader.ReadToEnd());
                }

                Tuple<int, string> reply;
                if (!this._Replies.TryGetValue(path, out reply))
                {
                    // Paths with no reply get 404 and an empty body, which the driver tests use
                    // for the retry case.
                    reply = Tuple.Create(404, string.Empty);
                }
                context.Response.StatusCode = reply.Item1;
                var bytes = Encoding.UTF8.GetBytes(reply.Item2);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Close sends the response. The loop handles one request at a time.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            this._Listener.Close();
        }
    }
}

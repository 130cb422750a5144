/*
 * Exercises AbstractRestWebServiceDriver against a local TestServer. LookupDriver exposes the base
 * class's protected send methods. xUnit builds a fresh server and driver for each test through the
 * constructor, which sets a success reply for 'lookup' and connects; Dispose tears both down
 * afterward. Tests count the entries in the server's Requests queue to see how many HTTP calls a
 * send made, which shows the retries on 404 and the single try on other errors. Awaited calls
 * against the server go through TimeoutAfter, so a hung request fails the test instead of blocking
 * it.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using SolmeTor.Core.Drivers.Models.Results;
using SolmeTor.Core.Drivers.WebServices;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Foundation.Drivers;
using SolmeTor.Core.Foundation.Drivers.WebServices.Extensions;
using SolmeTor.Core.Foundation.Enums;
using SolmeTor.Core.Foundation.Models;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class RestDriverTests : IDisposable
    {
        /// <summary>
        /// Sent as the JSON body, so its Name shows up in the request text the server records.
        /// </summary>
        public class LookupRequest : IRequest
        {
            public string Name { get; set; }
        }

        private class LookupDriver : AbstractRestWebServiceDriver
        {
            /// <summary>
            /// The optional translation runs on the parsed result before it is returned, as the
            /// upper-casing case below shows.
            /// </summary>
            public Task<GenericResult> Lookup(string method, LookupRequest request, Translate<GenericResult> translation = null)
            {
                return this.SendRequestAsync<LookupRequest, GenericResult>(method, request, translation);
            }

            public Task<GenericResult> LookupWithin(TimeSpan clientTimeout)
            {
                // The fourth argument is a client-side timeout for this call.
                return this.SendRequestAsync<LookupRequest, GenericResult>("lookup", new LookupRequest(), null, clientTimeout);
            }

            public Task<RawStreamResult> LookupStream(LookupRequest request)
            {
                return this.SendRequestForStreamAsync("stream", request);
            }

            public Task<HttpWebResponse> LookupRaw(LookupRequest request)
            {
                return this.SendRequestForRawResponseAsync("lookup", request);
            }

            public void LookupWithEvent(LookupRequest request, EventHandler<ResultEventArgs<LookupRequest, GenericResult>> resultEvent)
            {
                this.SendRequest("lookup", request, resultEvent);
            }
        }

        /// <summary>
        /// Upper bound for each awaited call, so a stalled request fails rather than hangs.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly TestServer _Server = new TestServer();
        private readonly LookupDriver _Driver = new LookupDriver();

        public RestDriverTests()
        {
            // The JSON uses the key 'Mes' while the test reads Message, so the result type is
            // expected to map that name.
            this._Server.Reply("lookup", 200, "{\"Type\":\"Success\",\"Mes\":\"found\"}");
            this._Driver.Connect(this._Server.BaseUrl, null);
        }

        public void Dispose()
        {
            this._Driver.Dispose();
            this._Server.Dispose();
        }

        [Fact]
        public async Task SendRequestAsyncPostsJsonAndReadsTheTypedResult()
        {
            var result = await this._Driver.Lookup("lookup", new LookupRequest { Name = "Smith" }).TimeoutAfter(Wait);

            Assert.Equal(ResultType.Success, result.Type);
            Assert.Equal("found", result.Message);
            // The server records each request as path, content type and body, so this checks that
            // the driver sends the request serialized as JSON.
            Assert.Equal("lookup application/json {\"Name\":\"Smith\"}", this._Server.Requests.Single());

            var translated = await this._Driver.Lookup("lookup", new LookupRequest(), r => { r.Message = r.Message.ToUpper(); return r; }).TimeoutAfter(Wait);
            Assert.Equal("FOUND", translated.Message);
        }

        [Fact]
        public async Task StreamsAndRawResponsesComeBackAsTheyAre()
        {
            this._Server.Reply("stream", 200, "raw bytes");

            var stream = await this._Driver.LookupStream(new LookupRequest()).TimeoutAfter(Wait);
            Assert.Equal(ResultType.Information, stream.Type);
            // The stream result carries the body unparsed, and its Type is Information rather than
            // Success.
            Assert.Equal("raw bytes", new StreamReader(stream.Data).ReadToEnd());

            // The raw HttpWebResponse is handed to the caller, which disposes it here.
            using (var response = await this._Driver.LookupRaw(new LookupRequest()).TimeoutAfter(Wait))
            {
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            }
        }

        [Fact]
        public void ObsoleteSendRequestRaisesTheResultEvent()
        {
            var results = new BlockingCollection<ResultEventArgs<LookupRequest, GenericResult>>();
            var request = new LookupRequest();

            // The event is raised when the reply arrives, so the handler adds to a blocking
            // collection that the test waits on.
            this._Driver.LookupWithEvent(request, (sender, e) => results.Add(e));

            ResultEventArgs<LookupRequest, GenericResult> args;
            Assert.True(results.TryTake(out args, Wait));
            Assert.Same(request, args.Request);
            Assert.Equal("found", args.Result.Message);
        }

        [Fact]
        public async Task NotFoundIsTriedAgainThenGivesAWarning()
        {
            // No reply is set for 'missing', so TestServer answers 404. The driver is expected to
            // make four tries in all before giving the warning.
            var result = await this._Driver.Lookup("missing", new LookupRequest()).TimeoutAfter(Wait);

            Assert.Equal(ResultType.Warning, result.Type);
            Assert.Equal("We are having trouble connecting to the servers. Please try again.", result.Message);
            Assert.Equal(4, this._Server.Requests.Count);

            var stream = await this._Driver.LookupStream(new LookupRequest()).TimeoutAfter(Wait);
            Assert.Equal(ResultType.Warning, stream.Type);
            // The stream method retries the same way against its unset path, adding four more
            // requests for eight in total.
            Assert.Equal(8, this._Server.Requests.Count);
        }

        [Fact]
        public async Task OtherFailuresGiveAWarningWithTheirMessageAtOnce()
        {
            // A 500 is not retried: the server sees one request, and the message is the HTTP
            // status description.
            this._Server.Reply("broken", 500, "");

            var result = await this._Driver.Lookup("broken", new LookupRequest()).TimeoutAfter(Wait);

            Assert.Equal(ResultType.Warning, result.Type);
            Assert.Equal("Internal Server Error", result.Message);
            Assert.Single(this._Server.Requests);

            this._Server.Reply("lookup", 500, "");
            // For the raw-response method, the failure arrives as a ResultException that carries
            // the warning result, not as a returned value.
            var error = await Assert.ThrowsAsync<ResultException>(() => this._Driver.LookupRaw(new LookupRequest()).TimeoutAfter(Wait));
            Assert.Equal(ResultType.Warning, error.Result.Type);
            Assert.Equal("Internal Server Error", error.Message);
        }

        [Fact]
        public async Task OnlyABadUrlIsAWarningWhenTheCallCannotStart()
        {
            // A separate driver, so the shared one stays connected. The 'nohttp' scheme cannot be
            // requested, and the message joins the base URL and the method name.
            var driver = new LookupDriver();
            driver.Connect("nohttp://server/", null);
            var result = await driver.Lookup("lookup", new LookupRequest());
            Assert.Equal(ResultType.Warning, result.Type);
            Assert.Equal("Badly-formed web service URL:\nnohttp://server/lookup", result.Message);

            // A client timeout of 30 days is expected to throw ArgumentOutOfRangeException rather
            // than give a warning result.
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => this._Driver.LookupWithin(TimeSpan.FromDays(30)));
        }

        [Fact]
        public async Task RequestsBeforeConnectNeedAUrl()
        {
            // Never connected, so this driver has no URL.
            var driver = new LookupDriver();

            var result = await driver.Lookup("lookup", new LookupRequest());

            Assert.Equal(ResultType.Error, result.Type);
            Assert.Equal("Empty web service URL", result.Message);
            // The stream method throws here instead of returning an error result.
            await Assert.ThrowsAsync<InvalidOperationException>(() => driver.LookupStream(new LookupRequest()));
        }

        [Fact]
        public void ConnectAndDisconnectRaiseStatusChanges()
        {
            var driver = new LookupDriver();
            var changes = new BlockingCollection<RemoteDriverStatusChangedEventArgs>();
            driver.RemoteDriverStatusChanged += (sender, e) => changes.Add(e);
            RemoteDriverStatusChangedEventArgs change;

            driver.Connect(this._Server.BaseUrl, null);
            Assert.True(driver.IsOnline());
            Assert.True(changes.TryTake(out change, Wait));
            Assert.Equal(RemoteStatus.Disconnected, change.OldValue);
            Assert.Equal(RemoteStatus.Connected, change.NewValue);

            // Connecting again while connected is expected to raise no change. After Dispose,
            // exactly one more change, to Disconnected, is found, and then the collection stays
            // empty.
            driver.Connect(this._Server.BaseUrl + "other/", null);
            driver.Dispose();
            Assert.False(driver.IsOnline());
            Assert.True(driver.IsDisposed());
            Assert.True(changes.TryTake(out change, Wait));
            Assert.Equal(RemoteStatus.Disconnected, change.NewValue);
            // A short 100 ms wait confirms that no further event arrived.
            Assert.False(changes.TryTake(out change, 100));
        }
    }
}

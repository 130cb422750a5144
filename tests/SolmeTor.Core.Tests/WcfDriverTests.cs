/*
 * Runs a real WCF round trip. Each test hosts PingService over basic HTTP on a free loopback port
 * and drives it through PingDriver, a minimal subclass of the web-service driver base whose proxy
 * is a channel made by a ChannelFactory. The base handles connect, keep-alive and reconnect
 * through the overridden OpenProxy, ProxyConnect, ProxyKeepAlive, CloseProxy and ProxyDisconnect,
 * while the test records every RemoteDriverStatusChanged event as "status: text". Assertions wait
 * on conditions with a ten-second limit instead of checking at once. xUnit makes a new instance
 * per test, so each test gets a fresh host, driver and event queue.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using SolmeTor.Core.Drivers;
using SolmeTor.Core.Drivers.WebServices;
using SolmeTor.Core.Foundation.Drivers.WebServices.Extensions;
using SolmeTor.Core.Foundation.Enums;
using SolmeTor.Core.Models;
using SolmeTor.Core.Services;
using Xunit;

namespace SolmeTor.Core.Tests
{
    /// <summary>
    /// The contract has one operation, so the service side only records each call and answers it.
    /// </summary>
    [ServiceContract]
    public interface IPingService
    {
        [OperationContract]
        string Ping(string text);
    }

    /// <summary>
    /// Single-instance mode makes the host use the very object passed to it, so the test can read
    /// that object's Pings queue.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class PingService : IPingService
    {
        /// <summary>
        /// The queue is concurrent because calls arrive on host threads while the test reads it.
        /// </summary>
        public readonly ConcurrentQueue<string> Pings = new ConcurrentQueue<string>();

        public string Ping(string text)
        {
            this.Pings.Enqueue(text);
            return "pong " + text;
        }
    }

    public class WcfDriverTests : IDisposable
    {
        private class PingDriver : AbstractContextChannelProxyConnectedWebServiceDriver<ServiceEndpoint>
        {
            private ChannelFactory<IPingService> _Factory;
            private IPingService _Channel;

            public PingDriver()
            {
                // Short delays keep the first connect and each reconnect quick enough for the
                // tests' waits.
                this.STARTUP_CONNECT_DELAY = 10;
                this.STANDARD_RECONNECT_DELAY = 100;
            }

            public IPingService Channel
            {
                get { return this._Channel; }
            }

            /// <summary>
            /// Lets keep-alives succeed without a call, so that a test's own close of the channel is the only failure.
            /// </summary>
            public volatile bool SkipKeepAlive;

            /// <summary>
            /// Exposes the base class's failure handling so a test can feed it an error directly.
            /// Its result is false for null and true for the errors the tests pass in.
            /// </summary>
            public bool Fail(Exception error)
            {
                return this.CleanupFailedOperation(error);
            }

            protected override ICommunicationObject Proxy
            {
                get { return (ICommunicationObject)this._Channel; }
            }

            protected override IContextChannel ProxyChannel
            {
                get { return (IContextChannel)this._Channel; }
            }

            protected override void OpenProxy(ServiceEndpoint webServiceLocation)
            {
                // The factory is kept so that CloseProxy can abort it together with the channel.
                this._Factory = new ChannelFactory<IPingService>(webServiceLocation);
                this._Channel = this._Factory.CreateChannel();
                this.Proxy.Open();
            }

            /// <summary>
            /// Abort is used because, unlike Close, it does not throw on a faulted channel.
            /// Clearing the field is what makes Channel null after Disconnect.
            /// </summary>
            protected override void CloseProxy()
            {
                if (this._Channel != null)
                {
                    this.Proxy.Abort();
                    this._Factory.Abort();
                }
                this._Channel = null;
            }

            /// <summary>
            /// The first call the service sees is "connect " plus the instance id, and the status
            /// is set to Connected only after that call succeeds.
            /// </summary>
            protected override void ProxyConnect(ApplicationInstance appInstance)
            {
                this._Channel.Ping("connect " + appInstance.InstanceId);
                this.ChangeConnectedDriverStatus(RemoteStatus.Connected);
            }

            /// <summary>
            /// Each path calls KeepAliveCompleted exactly once. A failed ping is reported as false
            /// rather than thrown.
            /// </summary>
            protected override void ProxyKeepAlive()
            {
                if (this.SkipKeepAlive)
                {
                    this.KeepAliveCompleted(true);
                    return;
                }
                try
                {
                    this._Channel.Ping("keep alive");
                    this.KeepAliveCompleted(true);
                }
                catch (Exception)
                {
                    this.KeepAliveCompleted(false);
                }
            }

            /// <summary>
            /// There is nothing to close on the service side, so disconnecting completes at once.
            /// </summary>
            protected override void ProxyDisconnect()
            {
                this.DisconnectComplete(true);
            }

            /// <summary>
            /// Left empty because these tests need no handlers on the proxy.
            /// </summary>
            protected override void HookIntoProxy()
            {
            }

            protected override void UnhookFromProxy()
            {
            }
        }

        private readonly PingService _Service = new PingService();
        private readonly ServiceHost _Host;
        private readonly ServiceEndpoint _Endpoint;
        private readonly PingDriver _Driver = new PingDriver();
        private readonly ConcurrentQueue<string> _Changes = new ConcurrentQueue<string>();

        public WcfDriverTests()
        {
            // A fresh free port per test keeps hosts from different tests from clashing.
            var address = new Uri("http://127.0.0.1:" + TestServer.FreePort() + "/ping");
            this._Host = new ServiceHost(this._Service, address);
            this._Host.AddServiceEndpoint(typeof(IPingService), new BasicHttpBinding(), string.Empty);
            this._Host.Open();
            // The client endpoint repeats the host's contract, binding and address; the host
            // endpoint was added with an empty relative address, so both use the same URI.
            this._Endpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(IPingService)), new BasicHttpBinding(), new EndpointAddress(address));
            // Events may arrive on the driver's threads, which is why a concurrent queue collects
            // them.
            this._Driver.RemoteDriverStatusChanged += (sender, e) => this._Changes.Enqueue(e.NewValue + ": " + e.StatusText);
        }

        public void Dispose()
        {
            // The driver is disposed first, and then the host is aborted.
            this._Driver.Dispose();
            this._Host.Abort();
        }

        /// <summary>
        /// SpinUntil polls the condition for up to ten seconds and returns false on timeout, which
        /// fails the test.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(10)));
        }

        private void ConnectAndWait()
        {
            // The helper does not return until the driver reports online, or it fails the test
            // once the wait limit passes.
            this._Driver.Connect(this._Endpoint, new ApplicationInstance { InstanceId = 7 });
            WaitFor(() => this._Driver.IsOnline());
        }

        [Fact]
        public void ConnectOpensTheChannelAndKeepsItAlive()
        {
            this.ConnectAndWait();

            Assert.Equal(this._Endpoint.Address.Uri.ToString(), this._Driver.WebServiceInfo.ServiceURI);
            Assert.Equal("connect 7", this._Service.Pings.First());
            WaitFor(() => this._Service.Pings.Contains("keep alive"));
            // The three status changes are compared after sorting, so the test does not depend on
            // the order they were queued in.
            WaitFor(() => this._Changes.Count == 3);
            var expected = new[] { "PendingReconnection: Pending Reconnection", "Connecting: Connecting", "Connected: Connected" };
            Assert.Equal(expected.OrderBy(a => a), this._Changes.OrderBy(a => a));

            // Disconnect sets Disconnected and, through CloseProxy, clears the channel before it
            // returns.
            this._Driver.Disconnect();
            Assert.Equal(RemoteStatus.Disconnected, this._Driver.RemoteDriverStatus);
            Assert.Null(this._Driver.Channel);
        }

        [Fact]
        public void AClosedChannelIsReconnected()
        {
            this.ConnectAndWait();
            var channel = this._Driver.Channel;
            // Skipping keep-alives leaves the manual close below as the only failure the driver
            // sees.
            this._Driver.SkipKeepAlive = true;

            ((ICommunicationObject)channel).Close();

            // The closed channel is reported with its own status text and is then replaced by a
            // new channel once the driver is back online.
            WaitFor(() => this._Changes.Contains("PendingReconnection: Connection Closed, attempting to re-connect."));
            WaitFor(() => this._Driver.IsOnline() && this._Driver.Channel != null && this._Driver.Channel != channel);
        }

        [Fact]
        public void AFailedCallIsReportedAndReconnects()
        {
            var errors = new ErrorReportingTests.RecordingErrorService();
            // Registering a recording error service lets the test see which failures get logged.
            ServiceLocator.RegisterService<IErrorService>(errors);
            this.ConnectAndWait();
            var channel = this._Driver.Channel;

            // Null is not treated as a failure. A CommunicationException is treated as one but is
            // not logged, while any other exception is both handled and logged, so exactly one
            // error is recorded.
            Assert.False(this._Driver.Fail(null));
            Assert.True(this._Driver.Fail(new CommunicationException("dropped")));
            var error = new InvalidOperationException("bad reply");
            Assert.True(this._Driver.Fail(error));

            Assert.Same(error, errors.Exceptions.Single());
            // After a failure, the driver reports a lost connection and reconnects on a new
            // channel.
            WaitFor(() => this._Changes.Contains("PendingReconnection: Connection Lost, Re-connecting..."));
            WaitFor(() => this._Driver.IsOnline() && this._Driver.Channel != channel);
        }
    }
}

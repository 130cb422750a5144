/*
 * Exercises two data-source base classes, one built on OrmLite and one on LINQ to SQL DataContext
 * objects, through small subclasses that make their protected members callable. Every connection
 * attempt goes to an unreachable server, so only the failure, retry and cleanup paths run.
 * CountingContext keeps static counters that every instance and test shares, so each test saves
 * the counters first and checks only how much they grew. Connection failures are expected to come
 * back as DataSourceException of type ConnectionException.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Threading;
using Core.DataSources.Helpers;
using ServiceStack.OrmLite;
using ServiceStack.OrmLite.SqlServer;
using SolmeTor.Core.DataSources;
using SolmeTor.Core.Foundation.DataSources;
using SolmeTor.Core.Models;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class DataSourceTests
    {
        // No SQL Server runs here: every connection string points at a closed port on this machine.
        // Enlist=false keeps Open from reading Transaction.Current, which Mono can leave broken on a pool thread after WCF calls.
        private static readonly string Unreachable = "Server=127.0.0.1," + TestServer.FreePort() + ";Database=Reports;User Id=sa;Password=none;Connect Timeout=2;Enlist=false";

        /// <summary>
        /// Subclass that makes the connection, expression visitor and table-name helpers of
        /// AbstractSingleORMLiteDataSource callable from tests, and counts Disconnect calls.
        /// </summary>
        private class ReportSource : AbstractSingleORMLiteDataSource
        {
            /// <summary>
            /// Number of Disconnect calls, used to check that repeated Dispose calls disconnect
            /// only once.
            /// </summary>
            public int Disconnects;

            public IDbConnection Connection
            {
                get { return this.DbConnection; }
            }

            public SqlExpressionVisitor<T> Visitor<T>()
            {
                return this.CreateExpressionVisitor<T>(new ORMLiteLocation());
            }

            public string TableOf<T>()
            {
                return this.GetTableName<T>();
            }

            public override void Disconnect()
            {
                // The count goes up before the base call, so a call is recorded even if the base
                // Disconnect throws.
                this.Disconnects++;
                base.Disconnect();
            }
        }

        /// <summary>
        /// DataContext that records how many instances were created and disposed, and how many of
        /// their connections were disposed. The counters are static and updated with Interlocked,
        /// so tests compare differences rather than absolute values.
        /// </summary>
        public class CountingContext : DataContext
        {
            public static int Created;
            public static int Disposed;
            public static int ConnectionsDisposed;

            /// <summary>
            /// Each context wraps its own new, unopened SqlConnection; the Disposed handler shows
            /// whether disposing the context also disposed that connection.
            /// </summary>
            public CountingContext() : base(new SqlConnection())
            {
                Interlocked.Increment(ref Created);
                this.Connection.Disposed += (sender, e) => Interlocked.Increment(ref ConnectionsDisposed);
            }

            protected override void Dispose(bool disposing)
            {
                // Every call is counted, including a repeated Dispose on the same context.
                Interlocked.Increment(ref Disposed);
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Subclass that exposes the exception handling and connection-state check, and lets a test
        /// set the current Context directly.
        /// </summary>
        private class ReportContextSource : AbstractSingleSQLServerDataSource<CountingContext>
        {
            public void Fail(Exception error, DataContext context)
            {
                this.HandleDBCallException(error, context);
            }

            public bool IsConnected(ConnectionState state)
            {
                return this.IsConnectedState(state);
            }

            public void Use(CountingContext context)
            {
                this.Context = context;
            }
        }

        [Fact]
        public void OrmLiteConnectToAnUnreachableServerIsAConnectionException()
        {
            var source = new ReportSource();

            // Connecting an OrmLite source to the unreachable server must wrap the SqlException in
            // a ConnectionException and leave no connection behind.
            var error = Assert.Throws<DataSourceException>(() => source.Connect(new ORMLiteLocation(Unreachable)));

            Assert.Equal(DataSourceExceptionType.ConnectionException, error.Type);
            Assert.IsType<SqlException>(error.InnerException);
            Assert.Null(source.Connection);

            // The second Dispose leaves Disconnects at 1, so disposing again does not disconnect a
            // second time.
            source.Dispose();
            Assert.Equal(1, source.Disconnects);
            source.Dispose();
            Assert.Equal(1, source.Disconnects);
        }

        [Fact]
        public void OrmLiteUsesTheSqlServerDialect()
        {
            var source = new ReportSource();

            // Building a visitor is expected to leave the SQL Server dialect as OrmLite's global
            // provider, and Person maps to a table of the same name.
            Assert.NotNull(source.Visitor<Person>());
            Assert.Same(SqlServerOrmLiteDialectProvider.Instance, OrmLiteConfig.DialectProvider);
            Assert.Equal("Person", source.TableOf<Person>());
        }

        [Fact]
        public void LinqToSqlConnectTriesThreeTimesThenFails()
        {
            var source = new ReportContextSource();
            var before = CountingContext.Created;
            var disposedBefore = CountingContext.Disposed;
            var connectionsBefore = CountingContext.ConnectionsDisposed;

            // Connect is expected to build three CountingContext instances, one per attempt,
            // before giving up with the fixed message.
            var error = Assert.Throws<DataSourceException>(() => source.Connect(Unreachable));

            Assert.Equal(DataSourceExceptionType.ConnectionException, error.Type);
            Assert.Equal("Error connecting to database", error.Message);
            Assert.Equal(3, CountingContext.Created - before);
            // TryGetConnection lets the raw SqlException through instead of wrapping it.
            Assert.Throws<SqlException>(() => DataContextHelper.TryGetConnection<CountingContext>(Unreachable));
            // Together, Connect and TryGetConnection dispose six contexts and six connections, so
            // no failed attempt leaves either one undisposed.
            Assert.Equal(6, CountingContext.Disposed - disposedBefore);
            Assert.Equal(6, CountingContext.ConnectionsDisposed - connectionsBefore);

            // A context assigned directly as the source's Context is disposed by the source's
            // Dispose, which makes the seventh disposal.
            source.Use(new CountingContext());
            source.Dispose();
            Assert.Equal(7, CountingContext.Disposed - disposedBefore);
        }

        [Fact]
        public void ACallFailureWithoutAConnectionIsAConnectionException()
        {
            var source = new ReportContextSource();
            var cause = new InvalidOperationException("query failed");

            // With no context, a failed call is reported as a connection problem, and the original
            // exception is kept as the inner exception.
            var error = Assert.Throws<DataSourceException>(() => source.Fail(cause, null));
            Assert.Equal(DataSourceExceptionType.ConnectionException, error.Type);
            Assert.Same(cause, error.InnerException);

            // A fresh context whose connection was never opened also gives a ConnectionException.
            error = Assert.Throws<DataSourceException>(() => source.Fail(cause, new CountingContext()));
            Assert.Equal(DataSourceExceptionType.ConnectionException, error.Type);
        }

        /// <summary>
        /// Only Open, Executing and Fetching count as connected. Closed, Connecting and Broken do
        /// not.
        /// </summary>
        [Theory]
        [InlineData(ConnectionState.Open, true)]
        [InlineData(ConnectionState.Executing, true)]
        [InlineData(ConnectionState.Fetching, true)]
        [InlineData(ConnectionState.Closed, false)]
        [InlineData(ConnectionState.Connecting, false)]
        [InlineData(ConnectionState.Broken, false)]
        public void OnlyOpenAndBusyStatesAreConnected(ConnectionState state, bool connected)
        {
            Assert.Equal(connected, new ReportContextSource().IsConnected(state));
        }
    }
}

/*
 * Base for LINQ to SQL data sources that opens a DataContext with retries and turns errors from
 * database calls into DataSourceExceptions. TryGetConnection makes up to three open attempts with
 * one-second pauses and rethrows the last failure. HandleDBCallException always throws: it uses
 * ConnectionException when the context's connection is no longer open, executing or fetching, and
 * DataStoreException otherwise.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Threading;
using SolmeTor.Core.Foundation.DataSources;

namespace SolmeTor.Core.DataSources
{
    public abstract class AbstractSQLServerDataSource<L> : AbstractDataSource<L>
    {
        protected const int DB_OPEN_ATTEMPTS = 3;
        protected static readonly TimeSpan DB_OPEN_FAIL_DELAY = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Example: if the first two opens fail and the third succeeds, the caller waits about two
        /// seconds and gets the third context. If all three fail, it also waits two seconds in
        /// total, and the third exception is thrown.
        /// </summary>
        protected static DCType TryGetConnection<DCType>(string connString) where DCType : DataContext, new()
        {
            DCType db = default(DCType);
            int tries = 0;
            Exception finalExc = null;

            while (tries < DB_OPEN_ATTEMPTS)
            {
                try
                {
                    db = new DCType();
                    db.Connection.ConnectionString = connString;
                    db.Connection.Open();

                    return db;
                }
                catch (Exception exc)
                {
                    // A context whose open failed is disposed before the next attempt, so each try
                    // starts from a fresh instance.
                    if (db != null)
                    {
                        db.Connection.Dispose();
                        db.Dispose();
                        db = null;
                    }
                    finalExc = exc;
                    tries++;

                    if (tries < DB_OPEN_ATTEMPTS)
                    {
                        Thread.Sleep(DB_OPEN_FAIL_DELAY);
                    }
                    else
                    {
                        throw finalExc;
                    }
                }
            }

            return default(DCType);
        }

        protected void HandleDBCallException(Exception ex, DataContext context)
        {
            // If we can't talk to the database, raise a ConnectionException
            if (!IsContextConnected(context))
            {
                throw new DataSourceException("Lost connection with DataStore.", DataSourceExceptionType.ConnectionException, null, ex);
            }

            // Otherwise raise a generic data source exception
            throw new DataSourceException("DataStore Exception: " + ex.ToString(), DataSourceExceptionType.DataStoreException, null, ex);
        }

        protected bool IsContextConnected(DataContext context)
        {
            // A null context or a null connection counts as disconnected, which sends
            // HandleDBCallException down the ConnectionException path.
            return context != null && context.Connection != null && IsConnectedState(context.Connection.State);
        }

        protected bool IsConnectedState(ConnectionState state)
        {
            switch (state)
            {
                case ConnectionState.Open:
                case ConnectionState.Executing:
                case ConnectionState.Fetching:
                    return true;
            }
            return false;
        }
    }

}

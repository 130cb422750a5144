/*
 * Keeps one LINQ to SQL DataContext of type D as Context, opened from a connection string through
 * the retrying TryGetConnection. Any failure to open becomes a DataSourceException of type
 * ConnectionException. The parameterless HandleDBCallException classifies call errors using the
 * current Context.
 */
using System;
using System.Data.Linq;
using SolmeTor.Core.Foundation.DataSources;

namespace SolmeTor.Core.DataSources
{
    public abstract class AbstractSingleSQLServerDataSource<D> : AbstractSQLServerDataSource<string> where D : DataContext, new()
    {

        protected virtual D Context { get; set; }

        #region IDataStore Members

        public override void Connect(string dataSourceLocation)
        {
            try
            {
                Context = TryGetConnection<D>(dataSourceLocation);
            }
            catch (Exception ex)
            {
                throw new DataSourceException("Error connecting to database", DataSourceExceptionType.ConnectionException, null, ex);
            }

            if (Context == null)
            {
                throw new DataSourceException("Error connecting to database", DataSourceExceptionType.ConnectionException, null);
            }
        }

        public override void Disconnect()
        {
            if (Context != null)
            {
                // Errors from closing or disposing are swallowed, and Context is reset to its
                // default afterwards in every case, so a later Connect starts clean.
                try
                {
                    Context.Connection.Close();
                    Context.Dispose();
                }
                catch
                {
                    Context = null;
                }
            }

            Context = default(D);
        }
        #endregion

        protected void HandleDBCallException(Exception ex)
        {
            HandleDBCallException(ex, Context);
        }
    }

}

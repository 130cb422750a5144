/*
 * Static helper that opens a LINQ to SQL DataContext of type DCType from a connection string,
 * trying up to three times with a one-second sleep between failures. It blocks the calling thread
 * during those pauses and rethrows the last failure's exception once all attempts are spent.
 */
using System;
using System.Data.Linq;
using System.Threading;

namespace Core.DataSources.Helpers
{
    public static class DataContextHelper
    {
        private const int DB_OPEN_ATTEMPTS = 3;

        private static readonly TimeSpan DB_OPEN_FAIL_DELAY = TimeSpan.FromSeconds(1);

        public static DCType TryGetConnection<DCType>(string connString) where DCType : DataContext, new()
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
                    // The failed context and its connection are disposed and the variable is
                    // cleared, so a later failure does not dispose them twice.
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
    }
}

/*
 * Contract for a disposable data source opened at a typed location and later disconnected.
 */
using System;

namespace SolmeTor.Core.Foundation.DataSources
{
    public interface IDataSource<TDataSourceLocation> : IDisposable
    {
        void Connect(TDataSourceLocation dataSourceLocation);
        void Disconnect();
    }
}

/*
 * Abstract base for data sources that connect to a location of type L; disposing a source runs
 * Disconnect, so subclasses release their connections there.
 */
using System;
using SolmeTor.Core.Foundation.DataSources;

namespace SolmeTor.Core.DataSources
{
    public abstract class AbstractDataSource<L> : AbstractDisposableObject, IDataSource<L>
    {
        public abstract void Connect(L dataSourceLocation);

        public abstract void Disconnect();

        #region IDisposable Members

        protected override void DisposeManagedResources()
        {
            Disconnect();
        }

        protected override void DisposeUnmanagedResources()
        {
        }

        #endregion
    }

}

/*
 * Categories for classifying a data source failure; Unknown is the zero default.
 */
using System;

namespace SolmeTor.Core.Foundation.DataSources
{
    public enum DataSourceExceptionType
    {
        Unknown,
        DataStoreException,
        ArgumentException,
        ConnectionException,
        DataLogicException,
    }
}

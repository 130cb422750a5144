/*
 * Opens and closes ServiceStack OrmLite connections for subclasses, and turns any failure to open
 * into a DataSourceException of type ConnectionException. The dialect provider is SQL Server
 * whatever the location holds. Building an expression visitor also sets OrmLite's global
 * DialectProvider, so it affects other OrmLite code in the process.
 */
using System;
using System.Data;
using ServiceStack.OrmLite;
using ServiceStack.OrmLite.SqlServer;
using SolmeTor.Core.Foundation.DataSources;

namespace SolmeTor.Core.DataSources
{
    public abstract class AbstractORMLiteDataSource<L> : AbstractDataSource<L>
    {
        protected IDbConnection CreateORMLiteConnection(ORMLiteLocation dataSourceLocation)
        {
            try
            {
                var dbFactory = new OrmLiteConnectionFactory(dataSourceLocation.ConnectionString, Provider(dataSourceLocation));
                return dbFactory.OpenDbConnection();
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, while the message itself
                // is generic.
                throw new DataSourceException("Connection Exception", DataSourceExceptionType.ConnectionException, null, ex);
            }
        }

        protected void DisconnectORMLiteConnection(IDbConnection dbConnection)
        {
            if (dbConnection != null)
            {
                dbConnection.Close();
                dbConnection.Dispose();
            }
        }

        protected IOrmLiteDialectProvider Provider(ORMLiteLocation location)
        {
            return SqlServerOrmLiteDialectProvider.Instance;
        }

        protected SqlExpressionVisitor<T> CreateExpressionVisitor<T>(ORMLiteLocation location)
        {
            var provider = Provider(location);
            if (provider == null)
            {
                return null;
            }
            // This is a static, process-wide setting, so assigning it changes the dialect for all
            // other OrmLite use.
            OrmLiteConfig.DialectProvider = provider;
            return provider.ExpressionVisitor<T>();
        }

        protected string GetTableName<TModel>()
        {
            var definition = ModelDefinition<TModel>.Definition;
            return definition.ModelName;
        }
    }

}

// Stand-in for ServiceStack.OrmLite and ServiceStack.OrmLite.SqlServer, which no registry here serves.
// Only what SolmeTor.Core.DataSources calls: a dialect's connections and expression visitors,
// the connection factory, the configured dialect and a model's definition.
using System.Data;
using System.Data.SqlClient;

namespace ServiceStack.OrmLite
{
    /// <summary>
    /// The SQL dialect of one kind of database.
    /// </summary>
    public interface IOrmLiteDialectProvider
    {
        IDbConnection CreateConnection(string connectionString);
        SqlExpressionVisitor<T> ExpressionVisitor<T>();
    }

    /// <summary>
    /// The dialect in use.
    /// </summary>
    public static class OrmLiteConfig
    {
        public static IOrmLiteDialectProvider DialectProvider { get; set; }
    }

    /// <summary>
    /// Opens connections to a database through its dialect.
    /// </summary>
    public class OrmLiteConnectionFactory
    {
        private readonly string _ConnectionString;
        private readonly IOrmLiteDialectProvider _DialectProvider;

        public OrmLiteConnectionFactory(string connectionString, IOrmLiteDialectProvider dialectProvider)
        {
            this._ConnectionString = connectionString;
            this._DialectProvider = dialectProvider;
        }

        public IDbConnection OpenDbConnection()
        {
            var connection = this._DialectProvider.CreateConnection(this._ConnectionString);
            connection.Open();
            return connection;
        }
    }

    /// <summary>
    /// Builds SQL expressions over the model <typeparamref name="T"/>.
    /// </summary>
    public class SqlExpressionVisitor<T>
    {
    }

    /// <summary>
    /// How a model maps to a table.
    /// </summary>
    public class ModelDefinition
    {
        public string ModelName { get; set; }
    }

    /// <summary>
    /// The definition of the model <typeparamref name="T"/>.
    /// </summary>
    public static class ModelDefinition<T>
    {
        public static ModelDefinition Definition { get; } = new ModelDefinition { ModelName = typeof(T).Name };
    }
}

namespace ServiceStack.OrmLite.SqlServer
{
    /// <summary>
    /// The SQL Server dialect: its connections are SqlConnections.
    /// </summary>
    public class SqlServerOrmLiteDialectProvider : IOrmLiteDialectProvider
    {
        public static SqlServerOrmLiteDialectProvider Instance { get; } = new SqlServerOrmLiteDialectProvider();

        public IDbConnection CreateConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }

        public SqlExpressionVisitor<T> ExpressionVisitor<T>()
        {
            return new SqlExpressionVisitor<T>();
        }
    }
}

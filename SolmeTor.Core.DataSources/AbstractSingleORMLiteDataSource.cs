/*
 * Holds one OrmLite connection per instance: Connect opens it and stores it in the field, and
 * Disconnect closes and disposes it and then clears the field, so repeated Disconnect calls do
 * nothing.
 */
using System.Data;

namespace SolmeTor.Core.DataSources
{
    public abstract class AbstractSingleORMLiteDataSource : AbstractORMLiteDataSource<ORMLiteLocation>
    {
        private IDbConnection _DbConnection;
        protected IDbConnection DbConnection { get { return _DbConnection; } }

        public override void Connect(ORMLiteLocation dataSourceLocation)
        {
            _DbConnection = CreateORMLiteConnection(dataSourceLocation);
        }

        public override void Disconnect()
        {
            DisconnectORMLiteConnection(_DbConnection);
            _DbConnection = null;
        }
    }
}

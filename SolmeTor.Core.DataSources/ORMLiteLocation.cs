/*
 * Describes where an OrmLite source connects: a connection string and a database type, which
 * defaults to SQL Server.
 */
using System;

namespace SolmeTor.Core.DataSources
{
    public enum ORMLiteDBType
    {
        Unknown = 0,
        SQLServer = 1
    }
    public class ORMLiteLocation
    {
        public String OverrideConnectionString { get; set; }

        public ORMLiteDBType DataBaseType { get; set; }

        public ORMLiteLocation()
            : this(null, ORMLiteDBType.SQLServer)
        {
        }

        public ORMLiteLocation(string connectionString, ORMLiteDBType dbType = ORMLiteDBType.SQLServer)
        {
            OverrideConnectionString = connectionString;
            DataBaseType = dbType;
        }

        public string ConnectionString
        {
            get
            {
                // A blank or whitespace-only override reads as null, so callers get null rather
                // than an empty string, while the setter stores the value unchanged.
                if (!string.IsNullOrWhiteSpace(OverrideConnectionString))
                {
                    return OverrideConnectionString;
                }
                return null;
            }
            set
            {
                OverrideConnectionString = value;
            }
        }
    }
}

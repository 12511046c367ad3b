// Stand-in for the DaldaTra library's clsDb and DatabaseTypeEnum: which kind of database a
// connection string names, and an open connection to it.
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SQLite;

namespace DaldaTra.Database
{
    public enum DatabaseTypeEnum
    {
        SQLite,
        Snowflake
    }

    public static class clsDb
    {
        /// <summary>
        /// Snowflake when the connection string names Snowflake (its ODBC driver), else SQLite.
        /// </summary>
        public static DatabaseTypeEnum DatabaseType(string connectionString)
        {
            if (connectionString.IndexOf("snowflake", StringComparison.OrdinalIgnoreCase) >= 0)
                return DatabaseTypeEnum.Snowflake;

            return DatabaseTypeEnum.SQLite;
        }

        public static DbConnection GetDbConnection(string connectionString)
        {
            DbConnection con;
            if (DatabaseType(connectionString) == DatabaseTypeEnum.Snowflake)
                con = new OdbcConnection(connectionString);
            else
                con = new SQLiteConnection(connectionString);

            con.Open();
            return con;
        }
    }
}

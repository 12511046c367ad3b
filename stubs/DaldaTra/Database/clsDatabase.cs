// Stand-in for the DaldaTra library's clsDatabase: the table and column names of a connection,
// for the SQL editor's name list.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;

namespace DaldaTra.Database
{
    public class clsDatabase
    {
        private string _connectionString;
        private SortedSet<string> _names = new SortedSet<string>(System.StringComparer.OrdinalIgnoreCase);

        public clsDatabase(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// The open Snowflake connection to read the names through; null opens one of its own.
        /// </summary>
        public OdbcConnection SnowflakeOdbcConnection { get; set; }

        /// <summary>
        /// Table and column names, sorted.
        /// </summary>
        public IEnumerable<string> Names { get { return _names; } }

        public void Load()
        {
            _names.Clear();

            bool isSnowflake = clsDb.DatabaseType(_connectionString) == DatabaseTypeEnum.Snowflake;
            DbConnection con = isSnowflake && SnowflakeOdbcConnection != null ? SnowflakeOdbcConnection : clsDb.GetDbConnection(_connectionString);

            try
            {
                string sql = isSnowflake
                    ? "select table_name, column_name from information_schema.columns where lower(table_schema) not in ('information_schema', 'pg_catalog')"
                    : "select m.name, p.name from sqlite_master m join pragma_table_info(m.name) p where m.type in ('table', 'view')";

                using (DbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            _names.Add(reader.GetString(0));
                            _names.Add(reader.GetString(1));
                        }
                    }
                }
            }
            finally
            {
                if (con != SnowflakeOdbcConnection) { con.Dispose(); }
            }
        }
    }
}

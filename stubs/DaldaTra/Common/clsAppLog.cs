// Stand-in for the DaldaTra library's clsAppLog: the run log, a SQLite file in the application
// data folder with one row per profile run.
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace DaldaTra.Common
{
    public static class clsAppLog
    {
        #region declare variables

        private const string LOG_FILE_NAME = "dbTools.log.sqlite";

        #endregion

        #region methods

        private static SQLiteConnection OpenConnection()
        {
            SQLiteConnection con = new SQLiteConnection(string.Format("Data Source=\"{0}\"", Path.Combine(clsAppSettings.Application_DataFolder, LOG_FILE_NAME)));
            con.Open();
            return con;
        }

        public static void Initialize()
        {
            Directory.CreateDirectory(clsAppSettings.Application_DataFolder);

            using (SQLiteConnection con = OpenConnection())
            using (SQLiteCommand cmd = con.CreateCommand())
            {
                cmd.CommandText = "create table if not exists log_tb (log_dt text, source_tx text, text_tx text, row_count integer)";
                cmd.ExecuteNonQuery();
            }
        }

        public static void LogProfile(string source, string text, int rowCount)
        {
            using (SQLiteConnection con = OpenConnection())
            using (SQLiteCommand cmd = con.CreateCommand())
            {
                cmd.CommandText = "insert into log_tb (log_dt, source_tx, text_tx, row_count) values (@log_dt, @source_tx, @text_tx, @row_count)";
                cmd.Parameters.AddWithValue("@log_dt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                cmd.Parameters.AddWithValue("@source_tx", source);
                cmd.Parameters.AddWithValue("@text_tx", text);
                cmd.Parameters.AddWithValue("@row_count", rowCount);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The logged runs whose source or text holds the search text, newest first.
        /// </summary>
        public static DataTable Search(string searchText)
        {
            using (SQLiteConnection con = OpenConnection())
            using (SQLiteCommand cmd = con.CreateCommand())
            {
                cmd.CommandText = "select log_dt as [time], source_tx as [source], text_tx as [text], row_count as [rows] from log_tb"
                                + " where instr(lower(ifnull(source_tx, '')), @search) > 0 or instr(lower(ifnull(text_tx, '')), @search) > 0"
                                + " order by log_dt desc, rowid desc";
                cmd.Parameters.AddWithValue("@search", searchText.ToLower());

                DataTable dt = new DataTable();
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                {
                    da.Fill(dt);
                }
                return dt;
            }
        }

        #endregion
    }
}

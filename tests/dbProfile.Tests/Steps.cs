/*
 * Helpers that act as a user in the main window by clicking its tool buttons, calling its handlers
 * and filling its editors, plus helpers that write source data into the harness folder. Validate
 * and Results return the grids' DataTables, so tests edit and read the same data the window shows.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DaldaTra.Controls.sbDataGridView;
using DaldaTra.SQLEditor;

namespace dbProfile.Tests
{
    /// <summary>
    /// What a user does in the main window, done through its own controls and handlers.
    /// </summary>
    public static class Steps
    {
        public static void OpenProfile(frmAppDbProfile form, string fileName)
        {
            // Opens or creates the profile through the form's usrOpenFile method, bypassing the
            // file dialog.
            AppHarness.Call(form, "usrOpenFile", fileName);
        }

        public static void UseDatabase(frmAppDbProfile form, string connectionString, string sql)
        {
            AppHarness.Click(form, "tsbProfileSourceDatabase");
            AppHarness.Get<RichTextBox>(form, "rtbConnection").Text = connectionString;
            AppHarness.Get<sbSQLEditor>(form, "txeSQL").usrText = sql;
        }

        public static void UseFile(frmAppDbProfile form, string statement)
        {
            AppHarness.Click(form, "tsbProfileSourceFile");
            AppHarness.Get<sbSQLEditor>(form, "txeFile").usrText = statement;
        }

        public static DataTable Validate(frmAppDbProfile form)
        {
            AppHarness.Click(form, "tsbInputColumnsValidate");
            // The grid's data source is null when validation failed, which tests use to detect
            // errors.
            return AppHarness.Get<sbDataGridView>(form, "_dgvProfileColumns").DataSource;
        }

        public static void Run(frmAppDbProfile form)
        {
            AppHarness.Click(form, "tsbInputColumnsRun");
        }

        public static DataTable Results(frmAppDbProfile form)
        {
            return AppHarness.Get<sbDataGridView>(form, "dgvColumns").DataSource;
        }

        public static DataRow Row(DataTable table, string column, string value)
        {
            // Single throws if no row or more than one row has the value, so a name that appears
            // twice fails the test.
            return table.Rows.Cast<DataRow>().Single(r => r[column].ToString() == value);
        }

        public static string SQLiteDatabase(AppHarness app, string name, params string[] statements)
        {
            string fileName = app.PathOf(name);
            // SQLite creates the file if it is missing; each statement runs in order on one
            // connection.
            using (var con = new SQLiteConnection("Data Source=" + fileName))
            {
                con.Open();
                foreach (string statement in statements)
                {
                    using (var cmd = new SQLiteCommand(statement, con)) { cmd.ExecuteNonQuery(); }
                }
            }
            // The returned string is the form that UseDatabase expects for the connection box.
            return "Data Source=" + fileName;
        }

        public static string TextFile(AppHarness app, string name, string text)
        {
            File.WriteAllText(app.PathOf(name), text);
            return app.PathOf(name);
        }
    }
}

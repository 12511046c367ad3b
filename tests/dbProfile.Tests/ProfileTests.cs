/*
 * Profiles each kind of source through the main window: a SQLite database, delimited and
 * fixed-width text files, sources that should fail validation, edits to the column choices, and a
 * cancelled run. Each test writes its source data into the harness folder and opens a profile. It
 * sets the source through Steps, validates to get the column-choices table, and sometimes edits
 * that table before running. It then checks the results grid or the profile's column detail
 * tables. The expected statistics are worked out in the tests themselves and formatted the same
 * way as the application's values.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DaldaTra.Controls.sbDataGridView;
using DaldaTra.SQLEditor;
using Xunit;

namespace dbProfile.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// Names of choice columns in the validation table; the newlines match the multi-line grid
        /// headers.
        /// </summary>
        private const string Numeric = "analyze\nnumeric\nvalues";
        private const string DateTimeValues = "analyze\ndatetime\nvalues";

        [Fact]
        public void DatabaseSourceValidatesRunsAndShowsResults()
        {
            var app = new AppHarness();
            string connection = Steps.SQLiteDatabase(app, "source.db",
                "create table sales (id integer, name text, amount real, sold datetime)",
                "insert into sales values (1, 'pen', 2.5, '2021-03-04 10:00:00'), (2, null, 4.0, '2021-03-05 11:30:00'), (3, 'ink', 10.25, '2022-01-01 00:00:00')");

            // A comma decimal separator must not break the SQL that saves the results.
            var culture = CultureInfo.CurrentCulture;
            // The original culture is restored in finally, so later tests do not run under de-DE.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                app.Run(form =>
                {
                    Steps.OpenProfile(form, app.PathOf("sales.dbp"));
                    Steps.UseDatabase(form, connection, "select * from sales");

                    // The validate link loads the source's table and column names into the SQL
                    // editor, which is why sales and amount appear in Names.
                    AppHarness.Call(form, "lnkConnectionValidate_LinkClicked", null, null);
                    var names = AppHarness.Get<sbSQLEditor>(form, "txeSQL").usrDatabase.Names.ToList();
                    Assert.Contains("sales", names);
                    Assert.Contains("amount", names);

                    DataTable columns = Steps.Validate(form);
                    Assert.Equal(new[] { "id", "name", "amount", "sold" }, columns.Rows.Cast<DataRow>().Select(r => r["column\nname"].ToString()));
                    // SQLite integer columns come back as 64-bit, so the base type is
                    // System.Int64.
                    Assert.Equal("System.Int64", columns.Rows[0]["base\ntype"]);

                    Steps.Run(form);
                    Assert.True(clsAppDbProfile.CurrentProfile.IsCompleted);
                    DataTable results = Steps.Results(form);
                    // The results grid has one row per source column: id, name, amount and sold.
                    Assert.Equal(4, results.Rows.Count);
                    Assert.Equal(1L, Steps.Row(results, "column", "name")["#db null~count"]);
                    // 10.25 needs four digits with two after the point, and no value has more, so
                    // the inferred type is numeric (4,2).
                    Assert.Equal("numeric (4,2)", Steps.Row(results, "column", "amount")["inferred~type"]);

                    AppHarness.Click(form, "tsbProfileResultsColumnsToggleDetail");
                    Assert.True(AppHarness.Get<ToolStripComboBox>(form, "tscboProfileResultsColumns").Visible);
                    // Row 2 is amount. Calling the row-change timer's Tick handler directly loads
                    // that row's detail without waiting for the timer.
                    AppHarness.Get<sbDataGridView>(form, "dgvColumns").CurrentCell = AppHarness.Get<sbDataGridView>(form, "dgvColumns")[0, 2];
                    AppHarness.Call(form, "_tmrColumnRowChange_Tick", null, null);
                    AppHarness.Click(form, "tsbProfileResultsColumnDetail2Numeric");
                    var detail = AppHarness.Get<sbDataGridView>(form, "dgvColumnDetail2").DataSource.Rows.Cast<DataRow>().Select(r => r[0].ToString() + "=" + r[1]).ToList();
                    double[] amounts = { 2.5, 4.0, 10.25 };
                    // This is the sample deviation, divided by n - 1 = 2. The mean is 16.75 / 3 ≈
                    // 5.583, the squared deviations sum to ≈ 33.79, and 33.79 / 2 = 16.90, whose
                    // square root is ≈ 4.110. Under de-DE the expected text is "4,110".
                    double sd = Math.Sqrt(amounts.Sum(v => Math.Pow(v - amounts.Average(), 2)) / 2);
                    Assert.Contains("04: numeric standard deviation=" + sd.ToString("#,##0.000"), detail);
                });
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void DelimitedFileInfersTypesAndComputesStatistics()
        {
            var app = new AppHarness();
            // The quoted field "pear, green" holds a comma and is 11 characters long, which gives
            // the word column string (11).
            string file = Steps.TextFile(app, "data.csv",
                "id,amount,joined,word\n1,10.50,2021-01-02,apple\n2,-3.25,2021-02-03,\"pear, green\"\n3,7,2022-12-31,fig\n4,100.00,2023-06-30,kiwi\n");

            app.Run(form =>
            {
                Steps.OpenProfile(form, app.PathOf("data.dbp"));
                AppHarness.Click(form, "tsbProfileSourceFile");
                AppHarness.Click(form, "tsProfileSourceFileResetFileDelimited");
                var editor = AppHarness.Get<sbSQLEditor>(form, "txeFile");
                // The reset puts in the example delimited statement, whose placeholder path is
                // then swapped for the test file.
                Assert.Equal(DaldaTra.SQL.clsSQLObject.ExampleReadTextDelimited, editor.usrText);
                editor.usrText = editor.usrText.Replace("/path/data.csv", file);

                DataTable columns = Steps.Validate(form);
                // Numeric and datetime analysis are turned on for every column, text columns
                // included.
                foreach (DataRow row in columns.Rows) { row[Numeric] = true; row[DateTimeValues] = true; }
                Steps.Run(form);

                DataTable results = Steps.Results(form);
                // id holds 1 to 4, one digit and no decimals; 100.00 needs five digits with two
                // decimals, which gives numeric (5,2).
                Assert.Equal("numeric (1,0)", Steps.Row(results, "column", "id")["inferred~type"]);
                Assert.Equal("numeric (5,2)", Steps.Row(results, "column", "amount")["inferred~type"]);
                Assert.Equal("datetime", Steps.Row(results, "column", "joined")["inferred~type"]);
                Assert.Equal("string (11)", Steps.Row(results, "column", "word")["inferred~type"]);

                // amount: 10.50, -3.25, 7, 100.00; mean 28.5625, sample standard deviation by hand.
                double[] values = { 10.5, -3.25, 7, 100 };
                double mean = values.Average();
                // Divides by n - 1 = 3 for the sample deviation, matching the "04: numeric
                // standard deviation" row.
                double sd = Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / 3);
                DataTable numeric = clsAppDbProfile.CurrentProfile.ColumnDetailNumeric(1);
                Assert.Contains(numeric.Rows.Cast<DataRow>(), r => r[0].ToString() == "04: numeric standard deviation" && r[1].ToString() == sd.ToString("#,##0.000"));

                var bins = numeric.Rows.Cast<DataRow>().Where(r => r[0].ToString().StartsWith("#bin")).ToList();
                // Beyond the first three bin rows come a group of eight and a group of twenty, and
                // each group counts all four values once.
                Assert.Equal(3 + 8 + 20, bins.Count);
                Assert.Equal(4, bins.Skip(3).Take(8).Sum(r => int.Parse(r[1].ToString())));
                Assert.Equal(4, bins.Skip(11).Sum(r => int.Parse(r[1].ToString())));
                // The open-ended first bin shows the column's minimum as its start.
                Assert.Equal("#bin 01: [-3.25 to " + (-3.25 + (100 + 3.25) / 20).ToString("#,##0.00") + ")", bins[11][0].ToString());
            });
        }

        [Fact]
        public void FixedWidthFileCountsShortLinesAsNulls()
        {
            var app = new AppHarness();
            string file = Steps.TextFile(app, "data.txt", "00000001Ada\n00000002\n00000003   \n");

            app.Run(form =>
            {
                Steps.OpenProfile(form, app.PathOf("fixed.dbp"));
                AppHarness.Click(form, "tsbProfileSourceFile");
                AppHarness.Click(form, "tsProfileSourceFileResetFileFixedWidth");
                var editor = AppHarness.Get<sbSQLEditor>(form, "txeFile");
                editor.usrText = editor.usrText.Replace("/path/data.txt", file);

                // Validation finds two fields, the id and customer_name.
                Assert.Equal(2, Steps.Validate(form).Rows.Count);
                Steps.Run(form);

                DataRow name = Steps.Row(Steps.Results(form), "column", "customer_name");
                Assert.Equal(1L, name["#db null~count"]);
                Assert.Equal(1L, name["#blank~string~count"]);
                Assert.Equal(1L, name["#populated~count"]);
            });
        }

        [Fact]
        public void ValidateReportsBadSources()
        {
            var app = new AppHarness();
            // Every message box is answered OK, and its text is recorded in app.Dialogs for the
            // check at the end.
            app.OnDialog = dialog => AppHarness.Answer(dialog, DialogResult.OK);

            app.Run(form =>
            {
                Steps.OpenProfile(form, app.PathOf("bad.dbp"));

                Steps.UseFile(form, string.Empty);
                Steps.Validate(form);
                Steps.UseFile(form, "read text file 'a.csv' format delimited; read text file 'b.csv' format delimited");
                Steps.Validate(form);
                Steps.UseFile(form, "read text file 'a.csv'\n  format delimited\n  header maybe");
                Steps.Validate(form);
                Steps.UseDatabase(form, "Data Source=" + app.PathOf("x.db"), "delete from t");
                Steps.Validate(form);

                // An unclosed quote is the database's to report, not the statement splitter's.
                Steps.UseDatabase(form, "Data Source=" + app.PathOf("x.db"), "select 'unclosed");
                // When validation fails, the columns grid has no data source, so Validate returns
                // null.
                Assert.Null(Steps.Validate(form));
                Assert.Contains("unrecognized token", AppHarness.Get<RichTextBox>(form, "rtbInputColumnsSQLError").Text);

                // The error box is expected to name the missing table and to include a "--
                // Connection" section.
                Steps.UseDatabase(form, "Data Source=" + app.PathOf("missing.db"), "select * from no_such_table");
                Assert.Null(Steps.Validate(form));
                var error = AppHarness.Get<RichTextBox>(form, "rtbInputColumnsSQLError");
                Assert.True(error.Visible);
                Assert.Contains("no_such_table", error.Text);
                Assert.Contains("-- Connection", error.Text);
            });

            Assert.Equal(new[]
            {
                "dbProfile: Only a single SQL statement is allowed.",
                "dbProfile: Only a single SQL statement is allowed.",
                "dbProfile: Import Statement Parsing Error: line 3: expected yes or no after 'header', found 'maybe'",
                "dbProfile: Only SQL statments that return a dataset are allowed."
            }, app.Dialogs.Where(d => d != "About"));
        }

        [Fact]
        public void ColumnChoicesPasteSelectUnselectAndReset()
        {
            var app = new AppHarness();
            string connection = Steps.SQLiteDatabase(app, "source.db", "create table t (a integer, b text)");
            app.OnDialog = dialog => AppHarness.Answer(dialog, DialogResult.Yes);

            app.Run(form =>
            {
                Steps.OpenProfile(form, app.PathOf("choices.dbp"));
                Steps.UseDatabase(form, connection, "select * from t");
                DataTable columns = Steps.Validate(form);
                var grid = AppHarness.Get<sbDataGridView>(form, "_dgvProfileColumns");

                // Pasting "False" with Ctrl+V into the include cell of row 1 clears that column's
                // include flag.
                grid.CurrentCell = grid["include", 1];
                Clipboard.SetText("False");
                AppHarness.Call(form, "_dgvProfileColumns_KeyDown", grid, new KeyEventArgs(Keys.Control | Keys.V));
                Assert.False((bool)columns.Rows[1]["include"]);

                grid.CurrentCell = grid[Numeric, 1];
                // Select and Unselect act on the current cell's choice column at its row; the
                // current cell is set to row 1 before Select and to row 0 before Unselect.
                AppHarness.Call(form, "tsmiProfileColumnsSelect_Click", null, null);
                Assert.True((bool)columns.Rows[1][Numeric]);
                grid.CurrentCell = grid[Numeric, 0];
                AppHarness.Call(form, "tsmiProfileColumnsUnselect_Click", null, null);
                Assert.False((bool)columns.Rows[0][Numeric]);

                // Reset is confirmed by the Yes answer. It includes every column again, turns
                // numeric analysis back on for the integer column a and off for the text column b.
                AppHarness.Click(form, "tsbInputColumnsReset");
                Assert.True((bool)columns.Rows[1]["include"]);
                Assert.True((bool)columns.Rows[0][Numeric]);
                Assert.False((bool)columns.Rows[1][Numeric]);

                // Choices made before a new Validate are kept for columns that still exist.
                columns.Rows[1]["include"] = false;
                Assert.False((bool)Steps.Validate(form).Rows[1]["include"]);
            });
        }

        [Fact]
        public void CancelStopsALongRunAndTheProgressShowsQueryTime()
        {
            var app = new AppHarness();
            // The recursive query inserts 200000 rows, enough for the run to still be reading when
            // it is cancelled.
            string connection = Steps.SQLiteDatabase(app, "long.db",
                "create table n (v integer)",
                "with recursive c(x) as (select 1 union all select x + 1 from c where x < 200000) insert into n select x from c");
            string queryTime = null;
            app.OnDialog = dialog =>
            {
                var progress = dialog as frmCancelProfile;
                // The callback does nothing and returns false for any other dialog, and for the
                // progress dialog until its rows-read label moves past "-". Once reading has
                // started, it takes the query time and clicks Cancel.
                if (progress == null || AppHarness.Get<Label>(progress, "lblRowsReadValue1").Text == "-") { return false; }
                queryTime = AppHarness.Get<Label>(progress, "lblQueryTimeValue1").Text;
                AppHarness.Get<Button>(progress, "btnCancel").PerformClick();
                return true;
            };

            app.Run(form =>
            {
                Steps.OpenProfile(form, app.PathOf("long.dbp"));
                Steps.UseDatabase(form, connection, "select v from n");
                Steps.Validate(form);
                Steps.Run(form);

                Assert.True(clsAppDbProfile.CurrentProfile.Log.Contains("*** PROFILE CANCELLED BY USER ***"), clsAppDbProfile.CurrentProfile.Log);
                // Fewer than 200000 populated values in the first column show the run stopped
                // before reading every row.
                Assert.True((long)Steps.Results(form).Rows[0]["#populated~count"] < 200000);
            });
            // The query time shown in the progress dialog is expected as hh:mm:ss.
            Assert.Matches(@"^\d\d:\d\d:\d\d$", queryTime);
        }
    }
}

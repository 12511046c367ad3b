/*
 * Covers profile files and the ways a source can be reached: the new, save-as and open cycle, a
 * profile built from an XML definition passed to the built program, SQL functions that source
 * queries can call, a connection string entered in the connection dialog, and the progress
 * counters. Most tests act through AppHarness and Steps. The command-line test instead starts a
 * separate mono process and polls the profile file until it holds validated columns. The counters
 * test sets private fields of clsProfile by reflection and reads its formatted properties.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DaldaTra.Common;
using DaldaTra.Database;
using Xunit;

namespace dbProfile.Tests
{
    public class SourceTests
    {
        [Fact]
        public void FileNewSaveAsOpenAndExitKeepTheProfile()
        {
            var app = new AppHarness();
            string first = app.PathOf("first.dbp");
            string copy = app.PathOf("copy.dbp");
            app.OnDialog = dialog =>
            {
                // Each file dialog is recognised by its title; New and Open get the first file and
                // Save As gets the copy.
                if (dialog.Text == "Create New dbProfile File") { return AppHarness.ChooseFile(dialog, first); }
                if (dialog.Text == "Save As") { return AppHarness.ChooseFile(dialog, copy); }
                if (dialog.Text == "Open dbProfile File") { return AppHarness.ChooseFile(dialog, first); }
                return false;
            };

            app.Run(form =>
            {
                AppHarness.Click(form, "tsbAppFileNew");
                Assert.Equal(first, clsAppDbProfile.CurrentProfile.FileName);
                Steps.UseDatabase(form, "Data Source=" + app.PathOf("x.db"), "select 1 as one");

                AppHarness.Click(form, "tsmiFileSaveAs");
                // Save As moves the current profile to the copy and carries over the SQL entered
                // before it.
                Assert.Equal(copy, clsAppDbProfile.CurrentProfile.FileName);
                Assert.Equal("select 1 as one", clsAppDbProfile.CurrentProfile.SQL);

                AppHarness.Click(form, "tsbAppFileOpen");
                Assert.Equal(first, clsAppDbProfile.CurrentProfile.FileName);
                Steps.UseDatabase(form, "Data Source=" + app.PathOf("x.db"), "select 2 as two");
            });

            Assert.Equal("select 2 as two", new clsProfile(first).SQL);
            // Reloading the settings shows the last folder used was stored.
            clsAppSettings.Initialize();
            Assert.Equal(app.Folder, clsAppSettings.dbProfile_Application_LastFolder);
        }

        [Fact]
        public void XmlDefinitionOnTheCommandLineBuildsAndValidatesAProfile()
        {
            var app = new AppHarness();
            string connection = Steps.SQLiteDatabase(app, "source.db", "create table t (a integer, b text)");
            string profile = app.PathOf("from xml.dbp");
            // The existing content must be replaced by the profile the definition builds.
            File.WriteAllText(profile, "an old file that the definition replaces");
            string definition = Steps.TextFile(app, "definition.xml",
                "<?xml version=\"1.0\"?>\n<data_profile_definition>\n  <file>" + profile + "</file>\n  <connection>" + connection
                + "</connection>\n  <query>select * from t</query>\n</data_profile_definition>\n");

            // Runs the built dbProfile.exe under mono with the definition path as its argument;
            // stderr is redirected so a failed start can be reported.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dbProfile.exe") + "\" \"" + definition + "\"") { UseShellExecute = false, RedirectStandardError = true };
            // Points the child process's XDG_CONFIG_HOME at the same AppHarness.DataHome the tests
            // use.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = AppHarness.DataHome;
            using (Process program = Process.Start(start))
            {
                // Polls every 100 ms, up to 300 times or about 30 seconds, and stops early if the
                // program exits or the profile shows validated columns.
                for (int i = 0; i < 300 && !program.HasExited && !IsValidated(profile); i++) { Thread.Sleep(100); }
                // The program must still be running once the profile is validated; if it has
                // exited, its stderr becomes the failure message.
                Assert.False(program.HasExited, program.HasExited ? program.StandardError.ReadToEnd() : null);
                program.Kill();
            }

            var result = new clsProfile(profile);
            Assert.Equal("select * from t", result.SQL);
            Assert.Equal(ProfileTypeEnum.Database, result.Type);
            Assert.Equal(new[] { "a", "b" }, result.ValidationDataTable().Rows.Cast<DataRow>().Select(r => r["column\nname"].ToString()));
        }

        /// <summary>
        /// Opens the profile read-only and counts the rows of profile_columns_tb; two rows means
        /// columns a and b were validated. Any exception, such as a file not yet written or a
        /// missing table, counts as not yet validated so polling goes on.
        /// </summary>
        private static bool IsValidated(string profile)
        {
            try
            {
                using (var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + profile + ";Read Only=True"))
                using (var cmd = new System.Data.SQLite.SQLiteCommand("select count(*) from profile_columns_tb", con))
                {
                    con.Open();
                    return (long)cmd.ExecuteScalar() == 2;
                }
            }
            catch { return false; }
        }

        [Fact]
        public void SourceQueriesCanCallTheRegisteredSQLiteFunctions()
        {
            var app = new AppHarness();
            string connection = Steps.SQLiteDatabase(app, "functions.db",
                "create table t (v text, d text, c text)",
                "insert into t values ('ab1', '2021-02-03', '12C'), ('Zz 9', '03/04/2022', '4}')");

            app.Run(form =>
            {
                Steps.OpenProfile(form, app.PathOf("functions.dbp"));
                Steps.UseDatabase(form, connection,
                    "select regexp_like(v, '^[a-z]+[0-9]$') as l, regexp_instr(v, '[0-9]') as i, regexp_substr(v, '[a-z]+') as s,"
                    + " lpad(v, 6, '*-') as lp, rpad(v, 2, '*') as rp, pattern_a9(v) as a9, pattern_x(v) as x,"
                    + " cdate(d) as cd, cdate_fmt(d, 'MM/dd/yyyy') as cf, sqrt(16) as q, md5('abc') as h,"
                    + " cobol_snum_to_int(c) as n, replicate(c, 2) as r from t");
                // Distinct-value analysis on every column lets each function's results be read
                // back from the column detail.
                foreach (DataRow row in Steps.Validate(form).Rows) { row["analyze\ndistinct\nvalues"] = true; }
                Steps.Run(form);
            });

            var profile = new clsProfile(app.PathOf("functions.dbp"));
            // Joins a column's distinct values, sorted ordinally, so upper-case letters sort
            // before lower-case ones.
            Func<int, string> values = column => string.Join(",", profile.ColumnDetailDistinct(column).Rows.Cast<DataRow>().Select(r => r[0].ToString()).OrderBy(v => v, StringComparer.Ordinal));
            // Only 'ab1' matches the pattern, giving 1 and 0; the first digit sits at position 3
            // in 'ab1' and at 4 in 'Zz 9'.
            Assert.Equal("0,1", values(0));
            Assert.Equal("3,4", values(1));
            // The pattern is case-sensitive, so 'Zz 9' yields only 'z'.
            Assert.Equal("ab,z", values(2));
            // lpad to 6 repeats '*-' in front: three characters for 'ab1' and two for 'Zz 9'. rpad
            // to 2 cuts both values down to two characters.
            Assert.Equal("*-*ab1,*-Zz 9", values(3));
            Assert.Equal("Zz,ab", values(4));
            // Letters map to A and X and digits to 9 or X, and the space is shown as '·'.
            Assert.Equal("AA9,AA·9", values(5));
            Assert.Equal("XXX,XX·X", values(6));
            Assert.Equal("2021-02-03 00:00:00,2022-03-04 00:00:00", values(7));
            // Only the second row's date fits MM/dd/yyyy, so one value is listed.
            Assert.Equal("2022-03-04 00:00:00", values(8));
            Assert.Equal("4", values(9));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", values(10));
            // The last character carries both the last digit and the sign: C makes '12C' +123, and
            // } makes '4}' -40.
            Assert.Equal("-40,123", values(11));
            Assert.Equal("12C12C,4}4}", values(12));
        }

        [Fact]
        public void SnowflakeConnectionProfilesThroughOdbc()
        {
            var app = new AppHarness();
            const string snowflake = "Driver={SnowflakeDSIIDriver};Server=localhost;Port=5432;Database=warehouse;Uid=profiler;Pwd=profiler";
            app.OnDialog = dialog =>
            {
                if (!(dialog is frmConnection)) { return false; }
                // The connection dialog has a single text box; it gets the string and OK is
                // clicked, so the profile's connection string should equal it.
                AppHarness.All(dialog).OfType<TextBox>().Single().Text = snowflake;
                AppHarness.Get<Button>(dialog, "btnOK").PerformClick();
                return true;
            };

            app.Run(form =>
            {
                Steps.OpenProfile(form, app.PathOf("warehouse.dbp"));
                AppHarness.Click(form, "tsbProfileSourceDatabase");
                AppHarness.Call(form, "lnkConnection_LinkClicked", null, null);
                Assert.Equal(snowflake, clsAppDbProfile.CurrentProfile.ConnectionString);

                AppHarness.Get<DaldaTra.SQLEditor.sbSQLEditor>(form, "txeSQL").usrText = "select * from customers order by customer_id";
                AppHarness.Call(form, "lnkConnectionValidate_LinkClicked", null, null);
                // The validate link loads the query's column names, among them customer_name.
                Assert.Contains("customer_name", AppHarness.Get<DaldaTra.SQLEditor.sbSQLEditor>(form, "txeSQL").usrDatabase.Names);

                Steps.Validate(form);
                Steps.Run(form);
                DataTable results = Steps.Results(form);
                // The query returns four columns, with one null customer_name and signup_date
                // reported as System.DateTime.
                Assert.Equal(4, results.Rows.Count);
                Assert.Equal(1L, Steps.Row(results, "column", "customer_name")["#db null~count"]);
                Assert.Equal("System.DateTime", Steps.Row(results, "column", "signup_date")["base~type"]);
            });
        }

        [Fact]
        public void ProgressCountersNeitherOverflowNorWrap()
        {
            var app = new AppHarness();
            var profile = new clsProfile(app.PathOf("counters.dbp"));
            // Writes private fields of clsProfile by reflection, so the formatting can be checked
            // without a real run.
            Action<string, object> set = (name, value) => typeof(clsProfile).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(profile, value);
            set("_rowCount1", 100000);
            set("_fieldCount1", 50000);
            set("_elapsedTimeComparingInTicks1", TimeSpan.FromHours(25).Ticks);

            // 100000 × 50000 = 5,000,000,000, which is larger than Int32.MaxValue (2,147,483,647),
            // so the expected count only holds if it is computed without 32-bit overflow.
            Assert.Equal(5000000000L.ToString("#,##0"), profile.FieldCountFmt1);
            // Twenty-five hours must show as 25:00:00 rather than wrapping past one day.
            Assert.Equal("25:00:00", profile.ElapsedTimeComparingFmt1);
            // 25 hours are 90000 seconds, so the average is 5,000,000,000 / 90000 ≈ 55,556 fields
            // per second.
            Assert.Equal((5000000000.0 / 90000).ToString("#,##0"), profile.AverageFieldsPerSecondFmt1);
        }
    }
}

/*
 * Drives the main profiling window end to end through its output features: copying the results
 * grid, exporting a workbook, searching the log and clearing results. Each test makes an
 * AppHarness, sets OnDialog to handle the modal dialogs it expects, and passes the window actions
 * to Run. Anything a dialog captured is asserted after Run returns. ProfileWords builds and runs a
 * completed profile, so each test starts from finished results. RightClick sends the grid the
 * right-button mouse-up that comes before a context-menu item is clicked.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DaldaTra.Common;
using DaldaTra.Controls.sbDataGridView;
using OfficeOpenXml;
using Xunit;

namespace dbProfile.Tests
{
    public class OutputTests
    {
        /// <summary>
        /// A completed profile of twelve words, and of dates whose format is set.
        /// </summary>
        private static void ProfileWords(AppHarness app, frmAppDbProfile form, string name = "words")
        {
            // Twelve distinct words let the export test read back exactly twelve rows under the
            // top-distinct-values heading; the day values are eight-digit strings that match the
            // yyyyMMdd format set below.
            string connection = Steps.SQLiteDatabase(app, name + ".db",
                "create table w (word text, day text)",
                "insert into w values ('a','20210101'),('b','20210102'),('c','20210103'),('d','20210104'),('e','20210105'),('f','20210106'),"
                + "('g','20210107'),('h','20210108'),('i','20210109'),('j','20210110'),('k','20210111'),('l','20210112')");
            // The .dbp name follows the database name, so a second call with another name, as in
            // the log test, gets its own profile file.
            Steps.OpenProfile(form, app.PathOf(name + ".dbp"));
            Steps.UseDatabase(form, connection, "select * from w");
            DataTable columns = Steps.Validate(form);
            // Row 1 is the day column; the newlines in these column names match the multi-line
            // grid headers.
            columns.Rows[1]["analyze\ndatetime\nvalues"] = true;
            columns.Rows[1]["datetime\nformat\nstring"] = "yyyyMMdd";
            // Run comes after the datetime choices are written into the validation table, so the
            // profile uses them.
            Steps.Run(form);
        }

        private static void RightClick(frmAppDbProfile form, sbDataGridView grid)
        {
            // Invokes the form's dgv_MouseUp handler with this grid as sender and a right-button
            // event at (5, 5), standing in for a real right click on that grid.
            AppHarness.Call(form, "dgv_MouseUp", grid, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
        }

        [Fact]
        public void CopyAndCopySpecialPutTheGridOnTheClipboard()
        {
            var app = new AppHarness();
            var copies = new System.Collections.Generic.List<string>();
            // The dialog callback reads format each time copy special opens, so changing it before
            // the second opening makes that copy HTML.
            var format = CopySpecialFormatEnum.FixedWidth;
            app.OnDialog = dialog =>
            {
                var copySpecial = dialog as frmCopySpecial;
                if (copySpecial == null) { return false; }
                copySpecial.ApplFormat = format;
                copySpecial.ApplIncludeRowNumbers = true;
                AppHarness.Get<Button>(copySpecial, "btnCopy").PerformClick();
                // The clipboard is read right after Copy and before Close, so each showing of copy
                // special adds exactly one entry.
                copies.Add(Clipboard.GetText());
                copySpecial.Close();
                return true;
            };

            app.Run(form =>
            {
                ProfileWords(app, form);
                var grid = AppHarness.Get<sbDataGridView>(form, "dgvColumns");

                // Selects the cells in column 1 of rows 0 and 1, the names word and day, so a
                // plain copy gives those two names on separate lines.
                grid.ClearSelection();
                grid[1, 0].Selected = true;
                grid[1, 1].Selected = true;
                RightClick(form, grid);
                AppHarness.Click(form, "tsmiDataGridViewCopy");
                // The clipboard text is first collapsed to bare \n and then expanded to \r\n, so
                // the comparison holds whichever line ending the clipboard returns.
                Assert.Equal("word\r\nday\r\n", Clipboard.GetText().Replace("\r\n", "\n").Replace("\n", "\r\n"));

                RightClick(form, grid);
                AppHarness.Click(form, "tsmiDataGridViewCopySpecial");
                // The menu's copy-special dialog has already run in fixed width, so only the
                // Ctrl+Shift+C route below produces HTML.
                format = CopySpecialFormatEnum.Html;
                AppHarness.Call(grid, "ProcessCmdKey", new Message(), Keys.Control | Keys.Shift | Keys.C);
            });

            // One copy comes from the menu item and one from the keyboard shortcut.
            Assert.Equal(2, copies.Count);
            string[] fixedWidth = copies[0].Replace("\r", "").Split('\n');
            // Fixed width is checked by shape: a header line that starts with '#', a dashed
            // underline line, then row 1 with the fields 1 and word.
            Assert.StartsWith("#", fixedWidth[0]);
            Assert.Matches(@"^-+ +-+", fixedWidth[1]);
            Assert.Matches(@"^1 +1 +word", fixedWidth[2]);
            Assert.Contains("<td style=\"padding:2px 6px;\">word</td>", copies[1]);
            // The dialog stores its last choices in the settings, so HTML with row numbers is what
            // remains.
            Assert.Equal(CopySpecialFormatEnum.Html, clsAppSettings.CopySpecial_Format);
            Assert.True(clsAppSettings.CopySpecial_IncludeRowNumbers);
        }

        [Fact]
        public void ExportToExcelWritesEverySheet()
        {
            var app = new AppHarness();
            string workbook = app.PathOf("words.xlsx");
            app.OnDialog = dialog =>
            {
                // The save dialog is matched by its title and given the workbook path; every other
                // dialog, including the open-in-Excel prompt, is answered No.
                if (dialog.Text == "Export Profile to Excel File") { return AppHarness.ChooseFile(dialog, workbook); }
                return AppHarness.Answer(dialog, DialogResult.No);
            };

            app.Run(form =>
            {
                ProfileWords(app, form);
                AppHarness.Click(form, "tsbAppExportToExcel");
            });

            // If the workbook is missing, the failure message lists every dialog the run showed.
            Assert.True(File.Exists(workbook), string.Join(" | ", app.Dialogs));
            using (var excel = new ExcelPackage(new FileInfo(workbook)))
            {
                var sheets = excel.Workbook.Worksheets;
                // Three fixed sheets come first, then one sheet per profiled column named by its
                // position and name.
                Assert.Equal(new[] { "Input", "Configuration", "Results", "1 - word", "2 - day" }, sheets.Select(s => s.Name));
                // Row 3, column 9 of the configuration sheet is expected to hold the yyyyMMdd
                // format that ProfileWords set for the day column.
                Assert.Equal("yyyyMMdd", sheets["Configuration"].Cells[3, 9].Text);

                var word = sheets["1 - word"];
                // Scans column 1 up to the last used row for the heading; First throws if the
                // heading is absent.
                int top = Enumerable.Range(1, word.Dimension.End.Row).First(r => word.Cells[r, 1].Text == "Top 25 Distinct Values");
                // The twelve rows below the heading are sorted before the comparison, so the test
                // does not depend on their order.
                Assert.Equal(new[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l" }, Enumerable.Range(top + 1, 12).Select(r => word.Cells[r, 1].Text).OrderBy(t => t));
            }
            Assert.Contains(app.Dialogs, d => d.Contains("Open in Excel?"));
        }

        [Fact]
        public void ClearResultsAndSearchTheLog()
        {
            var app = new AppHarness();
            var logRows = new System.Collections.Generic.List<int>();
            app.OnDialog = dialog =>
            {
                var log = dialog as frmAppLog;
                // Every dialog other than the log, such as the clear confirmation, is answered
                // Yes.
                if (log == null) { return AppHarness.Answer(dialog, DialogResult.Yes); }

                // The dialog is shown twice and keeps its search text, this test's folder, in
                // between: the second showing reads the log again.
                var grid = AppHarness.All(log).OfType<DataGridView>().Single();
                var search = AppHarness.All(log).OfType<TextBox>().Single();
                if (search.Text.Length == 0) { search.Text = app.Folder; }
                else { logRows.Add(grid.Rows.Count); search.Text = "no such source"; }
                logRows.Add(grid.Rows.Count);
                log.Close();
                return true;
            };

            app.Run(form =>
            {
                ProfileWords(app, form);
                AppHarness.Click(form, "tsmiToolsSearchLog");
                // A second run under another file name adds a second log entry for the same
                // folder.
                ProfileWords(app, form, "more words");
                AppHarness.Click(form, "tsmiToolsSearchLog");

                // Clearing is confirmed by the Yes answer above; afterwards the profile is no
                // longer completed and the results grid has no data.
                AppHarness.Click(form, "tsbAppProfileClear");
                Assert.False(clsAppDbProfile.CurrentProfile.IsCompleted);
                Assert.Null(Steps.Results(form));
            });

            // First showing after one run: 1 matching row. Second showing after two runs: 2 rows
            // with the kept search text. The search that matches nothing: 0 rows.
            Assert.Equal(new[] { 1, 2, 0 }, logRows);
        }
    }
}

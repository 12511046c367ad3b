// Stand-in for the DaldaTra library's sbDataGridView: a DataGridView with the standard results
// look, a DataTable data source, tab-separated copy and a Copy Special event (Ctrl+Shift+C).
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace DaldaTra.Controls.sbDataGridView
{
    public delegate void CopySpecialDelegate();

    public class sbDataGridView : DataGridView
    {
        #region events and properties

        public event CopySpecialDelegate CopySpecial;

        public new DataTable DataSource
        {
            get { return base.DataSource as DataTable; }
            set { base.DataSource = value; }
        }

        #endregion

        #region methods

        /// <summary>
        /// The standard read-only results look: fills its panel, no rows added or deleted by the
        /// user, cell selection and no row headers.
        /// </summary>
        public void usrInitialize_1()
        {
            this.Dock = DockStyle.Fill;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            this.ReadOnly = true;
            this.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.RowHeadersVisible = false;
        }

        /// <summary>
        /// Puts the selected cells on the clipboard, one tab-separated line per selected row.
        /// </summary>
        public void CopySelectionToClipboard()
        {
            SortedDictionary<int, SortedDictionary<int, string>> rows = new SortedDictionary<int, SortedDictionary<int, string>>();
            SortedSet<int> columns = new SortedSet<int>();

            foreach (DataGridViewCell cell in this.SelectedCells)
            {
                if (!rows.ContainsKey(cell.RowIndex)) { rows.Add(cell.RowIndex, new SortedDictionary<int, string>()); }
                rows[cell.RowIndex][cell.ColumnIndex] = Convert.ToString(cell.FormattedValue);
                columns.Add(cell.ColumnIndex);
            }

            if (rows.Count == 0) { return; }

            StringBuilder text = new StringBuilder();
            foreach (SortedDictionary<int, string> row in rows.Values)
            {
                List<string> values = new List<string>();
                foreach (int columnIndex in columns)
                {
                    string value;
                    values.Add(row.TryGetValue(columnIndex, out value) ? value : string.Empty);
                }
                text.AppendLine(string.Join("\t", values));
            }

            Clipboard.SetText(text.ToString());
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Shift | Keys.C))
            {
                if (CopySpecial != null) { CopySpecial(); }
                return true;
            }

            if (keyData == (Keys.Control | Keys.C) && !this.IsCurrentCellInEditMode)
            {
                CopySelectionToClipboard();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
    }
}

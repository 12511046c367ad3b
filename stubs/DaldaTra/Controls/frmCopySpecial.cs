// Stand-in for the DaldaTra library's frmCopySpecial: copies a grid's visible columns and rows to
// the clipboard as tab-delimited text, fixed-width text or an HTML table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace DaldaTra.Controls.sbDataGridView
{
    public enum CopySpecialFormatEnum
    {
        TabDelimited,
        FixedWidth,
        Html
    }

    public class frmCopySpecial : Form
    {
        #region constructor and properties

        public frmCopySpecial()
        {
            InitializeComponent();
        }

        public DataGridView DataGrid { get; set; }

        public CopySpecialFormatEnum ApplFormat
        {
            get
            {
                if (rdoFixedWidth.Checked) { return CopySpecialFormatEnum.FixedWidth; }
                if (rdoHtml.Checked) { return CopySpecialFormatEnum.Html; }
                return CopySpecialFormatEnum.TabDelimited;
            }
            set
            {
                rdoTabDelimited.Checked = value == CopySpecialFormatEnum.TabDelimited;
                rdoFixedWidth.Checked = value == CopySpecialFormatEnum.FixedWidth;
                rdoHtml.Checked = value == CopySpecialFormatEnum.Html;
            }
        }

        public bool ApplWrapColumnText { get { return chkWrapColumnText.Checked; } set { chkWrapColumnText.Checked = value; } }

        public int ApplFixedWidthWrapLength { get { return (int)nudWrapLength.Value; } set { nudWrapLength.Value = Math.Max(nudWrapLength.Minimum, Math.Min(nudWrapLength.Maximum, value)); } }

        public int ApplFixedWidthColumnSpacing { get { return (int)nudColumnSpacing.Value; } set { nudColumnSpacing.Value = Math.Max(nudColumnSpacing.Minimum, Math.Min(nudColumnSpacing.Maximum, value)); } }

        public bool ApplColumnDividers { get { return chkColumnDividers.Checked; } set { chkColumnDividers.Checked = value; } }

        public bool ApplRowDividers { get { return chkRowDividers.Checked; } set { chkRowDividers.Checked = value; } }

        public bool ApplIncludeRowNumbers { get { return chkIncludeRowNumbers.Checked; } set { chkIncludeRowNumbers.Checked = value; } }

        public int ApplHtmlFontSize { get { return (int)nudHtmlFontSize.Value; } set { nudHtmlFontSize.Value = Math.Max(nudHtmlFontSize.Minimum, Math.Min(nudHtmlFontSize.Maximum, value)); } }

        #endregion

        #region copy

        private void btnCopy_Click(object sender, EventArgs e)
        {
            List<string> headers;
            List<List<string>> rows;
            ReadGrid(out headers, out rows);

            if (ApplFormat == CopySpecialFormatEnum.Html)
            {
                string html = BuildHtml(headers, rows);
                DataObject data = new DataObject();
                data.SetData(DataFormats.Html, BuildClipboardHtml(html));
                data.SetData(DataFormats.Text, html);
                data.SetData(DataFormats.UnicodeText, html);
                Clipboard.SetDataObject(data, true);
            }
            else
            {
                Clipboard.SetText(ApplFormat == CopySpecialFormatEnum.FixedWidth ? BuildFixedWidth(headers, rows) : BuildTabDelimited(headers, rows));
            }
        }

        /// <summary>
        /// The visible columns in display order, their header text, and every row's formatted
        /// values, with a leading row number column when asked for.
        /// </summary>
        private void ReadGrid(out List<string> headers, out List<List<string>> rows)
        {
            List<DataGridViewColumn> columns = DataGrid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();

            headers = columns.Select(c => c.HeaderText.Replace('\n', ' ')).ToList();
            if (ApplIncludeRowNumbers) { headers.Insert(0, "#"); }

            rows = new List<List<string>>();
            foreach (DataGridViewRow dgvRow in DataGrid.Rows)
            {
                if (dgvRow.IsNewRow) { continue; }

                List<string> values = columns.Select(c => Convert.ToString(dgvRow.Cells[c.Index].FormattedValue)).ToList();
                if (ApplIncludeRowNumbers) { values.Insert(0, (dgvRow.Index + 1).ToString()); }
                rows.Add(values);
            }
        }

        private string BuildTabDelimited(List<string> headers, List<List<string>> rows)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join("\t", headers));
            foreach (List<string> row in rows)
            {
                text.AppendLine(string.Join("\t", row));
            }
            return text.ToString();
        }

        private string BuildFixedWidth(List<string> headers, List<List<string>> rows)
        {
            int[] widths = headers.Select(h => h.Length).ToArray();
            foreach (List<string> row in rows)
            {
                for (int i = 0; i < row.Count; i++) { widths[i] = Math.Max(widths[i], row[i].Length); }
            }

            if (ApplWrapColumnText)
            {
                widths = widths.Select(w => Math.Min(w, ApplFixedWidthWrapLength)).ToArray();
            }

            string gap = new string(' ', ApplFixedWidthColumnSpacing);
            string separator = ApplColumnDividers ? gap + "|" + gap : gap;
            string dividerLine = string.Join(ApplColumnDividers ? "-" + new string('-', gap.Length * 2) : gap, widths.Select(w => new string('-', w)));

            StringBuilder text = new StringBuilder();
            AppendFixedWidthLines(text, headers, widths, separator);
            text.AppendLine(dividerLine);
            for (int r = 0; r < rows.Count; r++)
            {
                if (ApplRowDividers && r > 0) { text.AppendLine(dividerLine); }
                AppendFixedWidthLines(text, rows[r], widths, separator);
            }
            return text.ToString();
        }

        /// <summary>
        /// Writes one grid row; a value wider than its column goes on over further lines.
        /// </summary>
        private void AppendFixedWidthLines(StringBuilder text, List<string> values, int[] widths, string separator)
        {
            int lineCount = 1;
            for (int i = 0; i < values.Count; i++)
            {
                lineCount = Math.Max(lineCount, (values[i].Length + widths[i] - 1) / Math.Max(widths[i], 1));
            }

            for (int line = 0; line < lineCount; line++)
            {
                List<string> parts = new List<string>();
                for (int i = 0; i < values.Count; i++)
                {
                    int start = line * widths[i];
                    string part = start < values[i].Length ? values[i].Substring(start, Math.Min(widths[i], values[i].Length - start)) : string.Empty;
                    parts.Add(part.PadRight(widths[i]));
                }
                text.AppendLine(string.Join(separator, parts).TrimEnd());
            }
        }

        private string BuildHtml(List<string> headers, List<List<string>> rows)
        {
            string cellStyle = "padding:2px 6px;"
                             + (ApplColumnDividers ? "border-left:1px solid #808080;border-right:1px solid #808080;" : string.Empty)
                             + (ApplRowDividers ? "border-top:1px solid #808080;border-bottom:1px solid #808080;" : string.Empty);

            StringBuilder html = new StringBuilder();
            html.AppendFormat("<table style=\"border-collapse:collapse;font-family:Verdana;font-size:{0}pt\">", ApplHtmlFontSize).AppendLine();
            html.Append("<tr>");
            foreach (string header in headers)
            {
                html.AppendFormat("<th style=\"{0}border-bottom:1px solid #808080;text-align:left\">{1}</th>", cellStyle, WebUtility.HtmlEncode(header));
            }
            html.AppendLine("</tr>");
            foreach (List<string> row in rows)
            {
                html.Append("<tr>");
                foreach (string value in row)
                {
                    html.AppendFormat("<td style=\"{0}\">{1}</td>", cellStyle, WebUtility.HtmlEncode(value));
                }
                html.AppendLine("</tr>");
            }
            html.AppendLine("</table>");
            return html.ToString();
        }

        /// <summary>
        /// The clipboard's HTML format: a header giving the byte offsets of the document and of
        /// the copied fragment.
        /// </summary>
        private string BuildClipboardHtml(string fragment)
        {
            const string header = "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{2:D10}\r\nEndFragment:{3:D10}\r\n";
            string before = "<html><body><!--StartFragment-->";
            string after = "<!--EndFragment--></body></html>";

            int headerLength = string.Format(header, 0, 0, 0, 0).Length;
            int startFragment = headerLength + Encoding.UTF8.GetByteCount(before);
            int endFragment = startFragment + Encoding.UTF8.GetByteCount(fragment);
            int endHtml = endFragment + Encoding.UTF8.GetByteCount(after);

            return string.Format(header, headerLength, endHtml, startFragment, endFragment) + before + fragment + after;
        }

        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.GroupBox grpFormat;
        private System.Windows.Forms.RadioButton rdoTabDelimited;
        private System.Windows.Forms.RadioButton rdoFixedWidth;
        private System.Windows.Forms.RadioButton rdoHtml;
        private System.Windows.Forms.CheckBox chkWrapColumnText;
        private System.Windows.Forms.Label lblWrapLength;
        private System.Windows.Forms.NumericUpDown nudWrapLength;
        private System.Windows.Forms.Label lblColumnSpacing;
        private System.Windows.Forms.NumericUpDown nudColumnSpacing;
        private System.Windows.Forms.Label lblHtmlFontSize;
        private System.Windows.Forms.NumericUpDown nudHtmlFontSize;
        private System.Windows.Forms.CheckBox chkColumnDividers;
        private System.Windows.Forms.CheckBox chkRowDividers;
        private System.Windows.Forms.CheckBox chkIncludeRowNumbers;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnClose;

        private void InitializeComponent()
        {
            this.grpFormat = new System.Windows.Forms.GroupBox();
            this.rdoTabDelimited = new System.Windows.Forms.RadioButton();
            this.rdoFixedWidth = new System.Windows.Forms.RadioButton();
            this.rdoHtml = new System.Windows.Forms.RadioButton();
            this.chkWrapColumnText = new System.Windows.Forms.CheckBox();
            this.lblWrapLength = new System.Windows.Forms.Label();
            this.nudWrapLength = new System.Windows.Forms.NumericUpDown();
            this.lblColumnSpacing = new System.Windows.Forms.Label();
            this.nudColumnSpacing = new System.Windows.Forms.NumericUpDown();
            this.lblHtmlFontSize = new System.Windows.Forms.Label();
            this.nudHtmlFontSize = new System.Windows.Forms.NumericUpDown();
            this.chkColumnDividers = new System.Windows.Forms.CheckBox();
            this.chkRowDividers = new System.Windows.Forms.CheckBox();
            this.chkIncludeRowNumbers = new System.Windows.Forms.CheckBox();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpFormat
            // 
            this.grpFormat.Controls.Add(this.rdoTabDelimited);
            this.grpFormat.Controls.Add(this.rdoFixedWidth);
            this.grpFormat.Controls.Add(this.rdoHtml);
            this.grpFormat.Location = new System.Drawing.Point(12, 8);
            this.grpFormat.Name = "grpFormat";
            this.grpFormat.Size = new System.Drawing.Size(160, 100);
            this.grpFormat.Text = "format";
            // 
            // rdoTabDelimited
            // 
            this.rdoTabDelimited.Checked = true;
            this.rdoTabDelimited.Location = new System.Drawing.Point(12, 20);
            this.rdoTabDelimited.Name = "rdoTabDelimited";
            this.rdoTabDelimited.Size = new System.Drawing.Size(140, 22);
            this.rdoTabDelimited.Text = "tab delimited";
            // 
            // rdoFixedWidth
            // 
            this.rdoFixedWidth.Location = new System.Drawing.Point(12, 44);
            this.rdoFixedWidth.Name = "rdoFixedWidth";
            this.rdoFixedWidth.Size = new System.Drawing.Size(140, 22);
            this.rdoFixedWidth.Text = "fixed width";
            // 
            // rdoHtml
            // 
            this.rdoHtml.Location = new System.Drawing.Point(12, 68);
            this.rdoHtml.Name = "rdoHtml";
            this.rdoHtml.Size = new System.Drawing.Size(140, 22);
            this.rdoHtml.Text = "html";
            // 
            // chkWrapColumnText
            // 
            this.chkWrapColumnText.Location = new System.Drawing.Point(188, 12);
            this.chkWrapColumnText.Name = "chkWrapColumnText";
            this.chkWrapColumnText.Size = new System.Drawing.Size(170, 22);
            this.chkWrapColumnText.Text = "wrap column text";
            // 
            // lblWrapLength
            // 
            this.lblWrapLength.Location = new System.Drawing.Point(188, 40);
            this.lblWrapLength.Name = "lblWrapLength";
            this.lblWrapLength.Size = new System.Drawing.Size(110, 20);
            this.lblWrapLength.Text = "wrap length";
            // 
            // nudWrapLength
            // 
            this.nudWrapLength.Location = new System.Drawing.Point(300, 38);
            this.nudWrapLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudWrapLength.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudWrapLength.Name = "nudWrapLength";
            this.nudWrapLength.Size = new System.Drawing.Size(60, 21);
            this.nudWrapLength.Value = new decimal(new int[] { 40, 0, 0, 0 });
            // 
            // lblColumnSpacing
            // 
            this.lblColumnSpacing.Location = new System.Drawing.Point(188, 66);
            this.lblColumnSpacing.Name = "lblColumnSpacing";
            this.lblColumnSpacing.Size = new System.Drawing.Size(110, 20);
            this.lblColumnSpacing.Text = "column spacing";
            // 
            // nudColumnSpacing
            // 
            this.nudColumnSpacing.Location = new System.Drawing.Point(300, 64);
            this.nudColumnSpacing.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudColumnSpacing.Name = "nudColumnSpacing";
            this.nudColumnSpacing.Size = new System.Drawing.Size(60, 21);
            this.nudColumnSpacing.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // lblHtmlFontSize
            // 
            this.lblHtmlFontSize.Location = new System.Drawing.Point(188, 92);
            this.lblHtmlFontSize.Name = "lblHtmlFontSize";
            this.lblHtmlFontSize.Size = new System.Drawing.Size(110, 20);
            this.lblHtmlFontSize.Text = "html font size";
            // 
            // nudHtmlFontSize
            // 
            this.nudHtmlFontSize.Location = new System.Drawing.Point(300, 90);
            this.nudHtmlFontSize.Minimum = new decimal(new int[] { 6, 0, 0, 0 });
            this.nudHtmlFontSize.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            this.nudHtmlFontSize.Name = "nudHtmlFontSize";
            this.nudHtmlFontSize.Size = new System.Drawing.Size(60, 21);
            this.nudHtmlFontSize.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // chkColumnDividers
            // 
            this.chkColumnDividers.Location = new System.Drawing.Point(12, 118);
            this.chkColumnDividers.Name = "chkColumnDividers";
            this.chkColumnDividers.Size = new System.Drawing.Size(160, 22);
            this.chkColumnDividers.Text = "column dividers";
            // 
            // chkRowDividers
            // 
            this.chkRowDividers.Location = new System.Drawing.Point(12, 142);
            this.chkRowDividers.Name = "chkRowDividers";
            this.chkRowDividers.Size = new System.Drawing.Size(160, 22);
            this.chkRowDividers.Text = "row dividers";
            // 
            // chkIncludeRowNumbers
            // 
            this.chkIncludeRowNumbers.Location = new System.Drawing.Point(12, 166);
            this.chkIncludeRowNumbers.Name = "chkIncludeRowNumbers";
            this.chkIncludeRowNumbers.Size = new System.Drawing.Size(160, 22);
            this.chkIncludeRowNumbers.Text = "include row numbers";
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(188, 160);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(80, 28);
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(280, 160);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 28);
            this.btnClose.Text = "Close";
            // 
            // frmCopySpecial
            // 
            this.AcceptButton = this.btnCopy;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(376, 200);
            this.Controls.Add(this.grpFormat);
            this.Controls.Add(this.chkWrapColumnText);
            this.Controls.Add(this.lblWrapLength);
            this.Controls.Add(this.nudWrapLength);
            this.Controls.Add(this.lblColumnSpacing);
            this.Controls.Add(this.nudColumnSpacing);
            this.Controls.Add(this.lblHtmlFontSize);
            this.Controls.Add(this.nudHtmlFontSize);
            this.Controls.Add(this.chkColumnDividers);
            this.Controls.Add(this.chkRowDividers);
            this.Controls.Add(this.chkIncludeRowNumbers);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCopySpecial";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy Special";
            this.grpFormat.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

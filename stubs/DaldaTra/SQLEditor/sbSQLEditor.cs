// Stand-in for the DaldaTra library's sbSQLEditor: a plain monospace text editor with a tool
// strip (undo, cut, copy, paste), a line and column status strip, tab handling and a Ctrl+Space
// list of the connection's table and column names. The stand-in has no outlining, margins,
// indentation lines or current-line highlighting: those flags are kept as plain properties.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DaldaTra.Database;
using DaldaTra.SQL;

namespace DaldaTra.SQLEditor
{
    public delegate void TextChangedDelegate();

    public class sbSQLEditor : UserControl
    {
        #region constructor and properties

        public sbSQLEditor()
        {
            InitializeComponent();
            usrTabSize = 4;
        }

        public new event TextChangedDelegate TextChanged;

        public string usrText
        {
            get { return txtEditor.Text; }
            set { txtEditor.Text = value; }
        }

        public clsDatabase usrDatabase { get; set; }

        public int usrTabSize { get; set; }

        public bool usrIsAutoConvertTabsToSpaces { get; set; }

        public bool usrIsToolStripVisible { get { return tsEditor.Visible; } set { tsEditor.Visible = value; } }

        public bool usrIsStatusStripVisible { get { return ssEditor.Visible; } set { ssEditor.Visible = value; } }

        public bool usrIsOutlining { get; set; }

        public bool usrIsIndicatorMarginVisible { get; set; }

        public bool usrIsLineNumberMarginVisible { get; set; }

        public bool usrIsConfigureForDbView { get; set; }

        public bool usrAreIndentationLinesVisible { get; set; }

        public bool usrIsCurrentLineHighlightingEnabled { get; set; }

        public clsSQLStatementSet usrGetSQLStatementSet()
        {
            return new clsSQLStatementSet(usrText);
        }

        #endregion

        #region events

        private void txtEditor_TextChanged(object sender, EventArgs e)
        {
            UpdatePosition();
            if (TextChanged != null) { TextChanged(); }
        }

        private void UpdatePosition()
        {
            tsslPosition.Text = string.Format("line {0}, column {1}", txtEditor.Text.Substring(0, txtEditor.SelectionStart).Count(c => c == '\n') + 1, CaretColumn() + 1);
        }

        private int CaretColumn()
        {
            return txtEditor.SelectionStart - (txtEditor.SelectionStart == 0 ? 0 : txtEditor.Text.LastIndexOf('\n', txtEditor.SelectionStart - 1) + 1);
        }

        private void txtEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && e.Modifiers == Keys.None)
            {
                txtEditor.SelectedText = usrIsAutoConvertTabsToSpaces ? new string(' ', usrTabSize - (CaretColumn() % Math.Max(usrTabSize, 1))) : "\t";
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                txtEditor.SelectAll();
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Space && e.Control && usrDatabase != null)
            {
                ShowNameList();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down && lstNames.Visible)
            {
                lstNames.Focus();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                lstNames.Visible = false;
            }
        }

        private void txtEditor_KeyUp(object sender, KeyEventArgs e)
        {
            UpdatePosition();
        }

        private void txtEditor_MouseUp(object sender, MouseEventArgs e)
        {
            UpdatePosition();
        }

        /// <summary>
        /// Lists the table and column names that start with the word before the caret.
        /// </summary>
        private void ShowNameList()
        {
            string prefix = WordBeforeCaret();

            lstNames.Items.Clear();
            foreach (string name in usrDatabase.Names.Where(n => n.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
            {
                lstNames.Items.Add(name);
            }

            if (lstNames.Items.Count == 0) { return; }

            Point caret = txtEditor.GetPositionFromCharIndex(Math.Max(txtEditor.SelectionStart - 1, 0));
            lstNames.Location = new Point(Math.Min(caret.X + txtEditor.Left, Math.Max(this.Width - lstNames.Width, 0)), Math.Min(caret.Y + txtEditor.Top + txtEditor.Font.Height + 2, Math.Max(this.Height - lstNames.Height, 0)));
            lstNames.SelectedIndex = 0;
            lstNames.Visible = true;
            lstNames.BringToFront();
            lstNames.Focus();
        }

        private string WordBeforeCaret()
        {
            int start = txtEditor.SelectionStart;
            while (start > 0 && (char.IsLetterOrDigit(txtEditor.Text[start - 1]) || txtEditor.Text[start - 1] == '_')) { start--; }
            return txtEditor.Text.Substring(start, txtEditor.SelectionStart - start);
        }

        private void InsertSelectedName()
        {
            if (lstNames.SelectedItem == null) { return; }

            string prefix = WordBeforeCaret();
            txtEditor.SelectionStart -= prefix.Length;
            txtEditor.SelectionLength = prefix.Length;
            txtEditor.SelectedText = lstNames.SelectedItem.ToString();

            lstNames.Visible = false;
            txtEditor.Focus();
        }

        private void lstNames_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                InsertSelectedName();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                lstNames.Visible = false;
                txtEditor.Focus();
            }
        }

        private void lstNames_DoubleClick(object sender, EventArgs e)
        {
            InsertSelectedName();
        }

        private void tsbUndo_Click(object sender, EventArgs e) { txtEditor.Undo(); }

        private void tsbCut_Click(object sender, EventArgs e) { txtEditor.Cut(); }

        private void tsbCopy_Click(object sender, EventArgs e) { txtEditor.Copy(); }

        private void tsbPaste_Click(object sender, EventArgs e) { txtEditor.Paste(); }

        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.ToolStrip tsEditor;
        private System.Windows.Forms.ToolStripButton tsbUndo;
        private System.Windows.Forms.ToolStripButton tsbCut;
        private System.Windows.Forms.ToolStripButton tsbCopy;
        private System.Windows.Forms.ToolStripButton tsbPaste;
        private System.Windows.Forms.TextBox txtEditor;
        private System.Windows.Forms.ListBox lstNames;
        private System.Windows.Forms.StatusStrip ssEditor;
        private System.Windows.Forms.ToolStripStatusLabel tsslPosition;

        private void InitializeComponent()
        {
            this.tsEditor = new System.Windows.Forms.ToolStrip();
            this.tsbUndo = new System.Windows.Forms.ToolStripButton();
            this.tsbCut = new System.Windows.Forms.ToolStripButton();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbPaste = new System.Windows.Forms.ToolStripButton();
            this.txtEditor = new System.Windows.Forms.TextBox();
            this.lstNames = new System.Windows.Forms.ListBox();
            this.ssEditor = new System.Windows.Forms.StatusStrip();
            this.tsslPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsEditor.SuspendLayout();
            this.ssEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsEditor
            // 
            this.tsEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbUndo,
            this.tsbCut,
            this.tsbCopy,
            this.tsbPaste});
            this.tsEditor.Name = "tsEditor";
            // 
            // tsbUndo
            // 
            this.tsbUndo.Name = "tsbUndo";
            this.tsbUndo.Text = "undo";
            this.tsbUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // tsbCut
            // 
            this.tsbCut.Name = "tsbCut";
            this.tsbCut.Text = "cut";
            this.tsbCut.Click += new System.EventHandler(this.tsbCut_Click);
            // 
            // tsbCopy
            // 
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Text = "copy";
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // tsbPaste
            // 
            this.tsbPaste.Name = "tsbPaste";
            this.tsbPaste.Text = "paste";
            this.tsbPaste.Click += new System.EventHandler(this.tsbPaste_Click);
            // 
            // txtEditor
            // 
            this.txtEditor.AcceptsReturn = true;
            this.txtEditor.AcceptsTab = true;
            this.txtEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditor.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10F);
            this.txtEditor.HideSelection = false;
            this.txtEditor.Multiline = true;
            this.txtEditor.Name = "txtEditor";
            this.txtEditor.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtEditor.WordWrap = false;
            this.txtEditor.TextChanged += new System.EventHandler(this.txtEditor_TextChanged);
            this.txtEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEditor_KeyDown);
            this.txtEditor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtEditor_KeyUp);
            this.txtEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtEditor_MouseUp);
            // 
            // lstNames
            // 
            this.lstNames.Name = "lstNames";
            this.lstNames.Size = new System.Drawing.Size(240, 140);
            this.lstNames.Visible = false;
            this.lstNames.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstNames_KeyDown);
            this.lstNames.DoubleClick += new System.EventHandler(this.lstNames_DoubleClick);
            // 
            // ssEditor
            // 
            this.ssEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslPosition});
            this.ssEditor.Name = "ssEditor";
            this.ssEditor.SizingGrip = false;
            // 
            // tsslPosition
            // 
            this.tsslPosition.Name = "tsslPosition";
            this.tsslPosition.Text = "line 1, column 1";
            // 
            // sbSQLEditor
            // 
            this.Controls.Add(this.lstNames);
            this.Controls.Add(this.txtEditor);
            this.Controls.Add(this.tsEditor);
            this.Controls.Add(this.ssEditor);
            this.Name = "sbSQLEditor";
            this.Size = new System.Drawing.Size(400, 300);
            this.tsEditor.ResumeLayout(false);
            this.tsEditor.PerformLayout();
            this.ssEditor.ResumeLayout(false);
            this.ssEditor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

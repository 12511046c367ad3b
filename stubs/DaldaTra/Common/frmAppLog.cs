// Stand-in for the DaldaTra library's frmAppLog: the Search Log dialog over clsAppLog.
using System;
using System.Windows.Forms;

namespace DaldaTra.Common
{
    public class frmAppLog : Form
    {
        #region constructor

        public frmAppLog()
        {
            InitializeComponent();
        }

        #endregion

        #region events

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // The main form keeps one instance, so the log is read again each time it is shown.
            if (this.Visible) { usrSearch(); }
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            usrSearch();
        }

        public void usrSearch()
        {
            dgvLog.DataSource = clsAppLog.Search(txtSearch.Text);
            dgvLog.AutoResizeColumns();
        }

        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.DataGridView dgvLog;
        private System.Windows.Forms.Button btnClose;

        private void InitializeComponent()
        {
            this.lblSearch = new System.Windows.Forms.Label();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.dgvLog = new System.Windows.Forms.DataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(8, 11);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Text = "search:";
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtSearch.Location = new System.Drawing.Point(70, 8);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(620, 21);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(700, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 26);
            this.btnClose.Text = "Close";
            // 
            // dgvLog
            // 
            this.dgvLog.AllowUserToAddRows = false;
            this.dgvLog.AllowUserToDeleteRows = false;
            this.dgvLog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dgvLog.Location = new System.Drawing.Point(8, 38);
            this.dgvLog.Name = "dgvLog";
            this.dgvLog.ReadOnly = true;
            this.dgvLog.RowHeadersVisible = false;
            this.dgvLog.Size = new System.Drawing.Size(772, 412);
            // 
            // frmAppLog
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(788, 458);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgvLog);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lblSearch);
            this.Name = "frmAppLog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search Log";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

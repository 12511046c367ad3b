// Stand-in for the DaldaTra library's frmAbout: program name, version and refresh date.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace DaldaTra.Common
{
    public class frmAbout : Form
    {
        #region constructor

        public frmAbout()
        {
            InitializeComponent();

            Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            lblProgram.Text = program.GetName().Name;
            lblVersion.Text = "version " + program.GetName().Version.ToString();
            lblRefreshDate.Text = "refresh date " + clsAppSettings.dbToolsRefreshDate.ToString("yyyy-MM-dd");
        }

        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lblProgram;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblRefreshDate;
        private System.Windows.Forms.Button btnOK;

        private void InitializeComponent()
        {
            this.lblProgram = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblRefreshDate = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProgram
            // 
            this.lblProgram.AutoSize = true;
            this.lblProgram.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Bold);
            this.lblProgram.Location = new System.Drawing.Point(16, 16);
            this.lblProgram.Name = "lblProgram";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(18, 56);
            this.lblVersion.Name = "lblVersion";
            // 
            // lblRefreshDate
            // 
            this.lblRefreshDate.AutoSize = true;
            this.lblRefreshDate.Location = new System.Drawing.Point(18, 80);
            this.lblRefreshDate.Name = "lblRefreshDate";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(196, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.Text = "OK";
            // 
            // frmAbout
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(290, 152);
            this.Controls.Add(this.lblProgram);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblRefreshDate);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

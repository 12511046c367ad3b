// Stand-in for the DaldaTra library's frmConnection: edit and test a connection string.
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Windows.Forms;

namespace DaldaTra.Database
{
    public class frmConnection : Form
    {
        #region constructor and properties

        public frmConnection(string connectionString)
        {
            InitializeComponent();
            txtConnectionString.Text = connectionString;
        }

        public string usrConnectionString { get { return txtConnectionString.Text.Trim(); } }

        /// <summary>
        /// The open ODBC connection for a Snowflake connection string, else null.
        /// </summary>
        public OdbcConnection usrSnowflakeConnection { get; private set; }

        #endregion

        #region events

        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                using (DbConnection con = clsDb.GetDbConnection(usrConnectionString)) { }
                MessageBox.Show(this, "Connection succeeded.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Connection failed:\n\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            usrSnowflakeConnection = null;

            if (usrConnectionString.Length > 0 && clsDb.DatabaseType(usrConnectionString) == DatabaseTypeEnum.Snowflake)
            {
                try
                {
                    usrSnowflakeConnection = (OdbcConnection)clsDb.GetDbConnection(usrConnectionString);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Connection failed:\n\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lblConnectionString;
        private System.Windows.Forms.TextBox txtConnectionString;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.lblConnectionString = new System.Windows.Forms.Label();
            this.txtConnectionString = new System.Windows.Forms.TextBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblConnectionString
            // 
            this.lblConnectionString.AutoSize = true;
            this.lblConnectionString.Location = new System.Drawing.Point(10, 10);
            this.lblConnectionString.Name = "lblConnectionString";
            this.lblConnectionString.Text = "connection string (SQLite: Data Source=file.db; Snowflake: Driver={SnowflakeDSIIDriver};...)";
            // 
            // txtConnectionString
            // 
            this.txtConnectionString.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtConnectionString.Location = new System.Drawing.Point(10, 32);
            this.txtConnectionString.Multiline = true;
            this.txtConnectionString.Name = "txtConnectionString";
            this.txtConnectionString.Size = new System.Drawing.Size(580, 90);
            // 
            // btnTest
            // 
            this.btnTest.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnTest.Location = new System.Drawing.Point(10, 132);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(80, 28);
            this.btnTest.Text = "Test";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(420, 132);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(510, 132);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.Text = "Cancel";
            // 
            // frmConnection
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(600, 170);
            this.Controls.Add(this.lblConnectionString);
            this.Controls.Add(this.txtConnectionString);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "frmConnection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

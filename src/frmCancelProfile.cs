/*
 * Shows live progress while a clsProfile runs, and lets the user cancel it. The constructor stores
 * the profile and sets the title; Load clears the status, enables Cancel, subscribes to the
 * profile's status and statistics events and starts a one-shot timer. The timer's Tick calls
 * Execute synchronously on the UI thread, so the form stays responsive only through the
 * Application.DoEvents calls in the event handlers. Cancel sets the profile's IsCanceled flag and
 * the form's DialogResult.
 */
using DaldaTra;
using System;
using System.Threading;
using System.Windows.Forms;

namespace dbProfile
{
    /// <summary>
    /// Progress dialog that runs the profile on the UI thread once shown. It ends with OK when
    /// Execute returns, and with Cancel on a shown exception or a user cancel.
    /// </summary>
    public class frmCancelProfile : Form
    {
        #region Member Variables

        private clsProfile _profile;
        private System.Windows.Forms.Timer _tmrStartProfile;

        #endregion Member Variables

        #region Forms / Framework

        public frmCancelProfile(clsProfile profile,
                                string title)
        {
            InitializeComponent();

            _profile = profile;
            this.Text = title;
        }

        #endregion Forms / Framework

        #region Events

        private void frmCancelProfile_Load(object sender,
                                           EventArgs e)
        {
            lblStatus.Text = String.Empty;
            btnCancel.Enabled = true;

            // We need to start profiling AFTER this form has been
            // displayed. To do that, enable this timer. We'll set
            // it to a short interval (500ms) so this form is up
            // and displayed, and only then do we start profiling.
            _tmrStartProfile = new System.Windows.Forms.Timer();
            _tmrStartProfile.Interval = 500;
            _tmrStartProfile.Enabled = true;
            // Subscribing after Enabled = true is fine, because a Tick arrives only through the
            // message loop once Load has returned.
            _tmrStartProfile.Tick += new EventHandler(Handle_tmrStartProfile_Tick);

            // Set the events for the clsProfile object.
            _profile.UpdateUIStatus += new UpdateUIStatusDelegate(HandleUpdateUIStatus);
            // Execute runs on the UI thread here, so these handlers can write to the labels
            // directly without Invoke.
            _profile.UpdateUIStatistics += new UpdateUIStatisticsDelegate(HandleUpdateUIStatistics);
        }

        private void Handle_tmrStartProfile_Tick(object sender,
                                                 EventArgs e)
        {
            // Disable first: DoEvents calls made during Execute keep pumping messages, and a
            // second Tick 500ms later would start Execute again re-entrantly.
            _tmrStartProfile.Enabled = false;
            // Any exception from Execute ends as Cancel, after its message is shown.
            try
            {
                // Start profiling.
                _profile.Execute();

                // We're complete, close this dialog out.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Error profiling, show it and close this dialog out.
                clsAppDbProfile.AppMessageBoxError(ex.Message);
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        private void btnCancel_Click(object sender,
                                     EventArgs e)
        {
            btnCancel.Text = "Canceling ...";
            HandleUpdateUIStatus("Canceling");

            // The flag is the only signal the profile gets; this click is dispatched from a
            // DoEvents call inside Execute's own call stack, so Execute can see the flag once that
            // call returns.
            _profile.IsCanceled = true;
            btnCancel.Enabled = false;
            // Lets the button's new text and disabled state repaint before control goes back to
            // the profile.
            Application.DoEvents();

            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        // Sent from our clsProfile object to display the current status.
        private void HandleUpdateUIStatus(string message)
        {
            lblStatus.Text = String.Format("{0} ...",
                                           message);
            // These DoEvents calls are what let clicks on Cancel reach btnCancel_Click while
            // Execute holds the UI thread; with no status or statistics events, the dialog cannot
            // be canceled.
            Application.DoEvents();
        }

        // Sent from our clsProfile object every n rows read. 
        private void HandleUpdateUIStatistics()
        {
            // The profile supplies preformatted strings, so no formatting happens here; each label
            // starts as "-" until the first statistics event.
            lblQueryTimeValue1.Text = _profile.TimeToFirstRow1;
            lblRowsReadValue1.Text = _profile.RowCountFmt1;
            lblFieldsReadValue1.Text = _profile.FieldCountFmt1;
            lblElapsedTimeValue1.Text = _profile.ElapsedTimeComparingFmt1;
            lblAverageRPSValue1.Text = _profile.AverageRowsPerSecondFmt1;
            lblAverageFPSValue1.Text = _profile.AverageFieldsPerSecondFmt1;
            Application.DoEvents();
        }

        #endregion Events



        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds non-control components, so the check
            // avoids a null dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code


        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlResults;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblElapsedTime1;
        private System.Windows.Forms.Label lblAverageRPS1;
        private System.Windows.Forms.Label lblRowsRead1;
        private System.Windows.Forms.Label lblQueryTime1;
        private System.Windows.Forms.Label lblRowsReadValue1;
        private System.Windows.Forms.Label lblQueryTimeValue1;
        private System.Windows.Forms.Label lblAverageRPSValue1;
        private System.Windows.Forms.Label lblElapsedTimeValue1;
        private System.Windows.Forms.Label lblFieldsReadValue1;
        private System.Windows.Forms.Label lblFieldsRead1;
        private System.Windows.Forms.Label lblAverageFPSValue1;
        private System.Windows.Forms.Label lblAverageFPS1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlResults = new System.Windows.Forms.Panel();
            this.lblAverageFPS1 = new System.Windows.Forms.Label();
            this.lblAverageFPSValue1 = new System.Windows.Forms.Label();
            this.lblFieldsReadValue1 = new System.Windows.Forms.Label();
            this.lblFieldsRead1 = new System.Windows.Forms.Label();
            this.lblRowsReadValue1 = new System.Windows.Forms.Label();
            this.lblQueryTimeValue1 = new System.Windows.Forms.Label();
            this.lblAverageRPSValue1 = new System.Windows.Forms.Label();
            this.lblElapsedTimeValue1 = new System.Windows.Forms.Label();
            this.lblRowsRead1 = new System.Windows.Forms.Label();
            this.lblQueryTime1 = new System.Windows.Forms.Label();
            this.lblAverageRPS1 = new System.Windows.Forms.Label();
            this.lblElapsedTime1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pnlResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlResults
            // 
            this.pnlResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlResults.BackColor = System.Drawing.SystemColors.Window;
            this.pnlResults.Controls.Add(this.lblAverageFPS1);
            this.pnlResults.Controls.Add(this.lblAverageFPSValue1);
            this.pnlResults.Controls.Add(this.lblFieldsReadValue1);
            this.pnlResults.Controls.Add(this.lblFieldsRead1);
            this.pnlResults.Controls.Add(this.lblRowsReadValue1);
            this.pnlResults.Controls.Add(this.lblQueryTimeValue1);
            this.pnlResults.Controls.Add(this.lblAverageRPSValue1);
            this.pnlResults.Controls.Add(this.lblElapsedTimeValue1);
            this.pnlResults.Controls.Add(this.lblRowsRead1);
            this.pnlResults.Controls.Add(this.lblQueryTime1);
            this.pnlResults.Controls.Add(this.lblAverageRPS1);
            this.pnlResults.Controls.Add(this.lblElapsedTime1);
            this.pnlResults.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlResults.Location = new System.Drawing.Point(4, 39);
            this.pnlResults.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlResults.Name = "pnlResults";
            this.pnlResults.Size = new System.Drawing.Size(359, 171);
            this.pnlResults.TabIndex = 2;
            // 
            // lblAverageFPS1
            // 
            this.lblAverageFPS1.AutoSize = true;
            this.lblAverageFPS1.Location = new System.Drawing.Point(17, 142);
            this.lblAverageFPS1.Name = "lblAverageFPS1";
            this.lblAverageFPS1.Size = new System.Drawing.Size(168, 16);
            this.lblAverageFPS1.TabIndex = 25;
            this.lblAverageFPS1.Text = "Average fields/sec :";
            // 
            // lblAverageFPSValue1
            // 
            this.lblAverageFPSValue1.AutoSize = true;
            this.lblAverageFPSValue1.Location = new System.Drawing.Point(191, 142);
            this.lblAverageFPSValue1.Name = "lblAverageFPSValue1";
            this.lblAverageFPSValue1.Size = new System.Drawing.Size(16, 16);
            this.lblAverageFPSValue1.TabIndex = 24;
            this.lblAverageFPSValue1.Text = "-";
            // 
            // lblFieldsReadValue1
            // 
            this.lblFieldsReadValue1.AutoSize = true;
            this.lblFieldsReadValue1.Location = new System.Drawing.Point(191, 67);
            this.lblFieldsReadValue1.Name = "lblFieldsReadValue1";
            this.lblFieldsReadValue1.Size = new System.Drawing.Size(16, 16);
            this.lblFieldsReadValue1.TabIndex = 23;
            this.lblFieldsReadValue1.Text = "-";
            // 
            // lblFieldsRead1
            // 
            this.lblFieldsRead1.AutoSize = true;
            this.lblFieldsRead1.Location = new System.Drawing.Point(17, 67);
            this.lblFieldsRead1.Name = "lblFieldsRead1";
            this.lblFieldsRead1.Size = new System.Drawing.Size(168, 16);
            this.lblFieldsRead1.TabIndex = 22;
            this.lblFieldsRead1.Text = "Fields Read        :";
            // 
            // lblRowsReadValue1
            // 
            this.lblRowsReadValue1.AutoSize = true;
            this.lblRowsReadValue1.Location = new System.Drawing.Point(191, 42);
            this.lblRowsReadValue1.Name = "lblRowsReadValue1";
            this.lblRowsReadValue1.Size = new System.Drawing.Size(16, 16);
            this.lblRowsReadValue1.TabIndex = 21;
            this.lblRowsReadValue1.Text = "-";
            // 
            // lblQueryTimeValue1
            // 
            this.lblQueryTimeValue1.AutoSize = true;
            this.lblQueryTimeValue1.Location = new System.Drawing.Point(191, 17);
            this.lblQueryTimeValue1.Name = "lblQueryTimeValue1";
            this.lblQueryTimeValue1.Size = new System.Drawing.Size(16, 16);
            this.lblQueryTimeValue1.TabIndex = 19;
            this.lblQueryTimeValue1.Text = "-";
            // 
            // lblAverageRPSValue1
            // 
            this.lblAverageRPSValue1.AutoSize = true;
            this.lblAverageRPSValue1.Location = new System.Drawing.Point(191, 117);
            this.lblAverageRPSValue1.Name = "lblAverageRPSValue1";
            this.lblAverageRPSValue1.Size = new System.Drawing.Size(16, 16);
            this.lblAverageRPSValue1.TabIndex = 18;
            this.lblAverageRPSValue1.Text = "-";
            // 
            // lblElapsedTimeValue1
            // 
            this.lblElapsedTimeValue1.AutoSize = true;
            this.lblElapsedTimeValue1.Location = new System.Drawing.Point(191, 92);
            this.lblElapsedTimeValue1.Name = "lblElapsedTimeValue1";
            this.lblElapsedTimeValue1.Size = new System.Drawing.Size(16, 16);
            this.lblElapsedTimeValue1.TabIndex = 17;
            this.lblElapsedTimeValue1.Text = "-";
            // 
            // lblRowsRead1
            // 
            this.lblRowsRead1.AutoSize = true;
            this.lblRowsRead1.Location = new System.Drawing.Point(17, 42);
            this.lblRowsRead1.Name = "lblRowsRead1";
            this.lblRowsRead1.Size = new System.Drawing.Size(168, 16);
            this.lblRowsRead1.TabIndex = 9;
            this.lblRowsRead1.Text = "Rows Read          :";
            // 
            // lblQueryTime1
            // 
            this.lblQueryTime1.AutoSize = true;
            this.lblQueryTime1.Location = new System.Drawing.Point(17, 17);
            this.lblQueryTime1.Name = "lblQueryTime1";
            this.lblQueryTime1.Size = new System.Drawing.Size(168, 16);
            this.lblQueryTime1.TabIndex = 5;
            this.lblQueryTime1.Text = "Query Time         :";
            // 
            // lblAverageRPS1
            // 
            this.lblAverageRPS1.AutoSize = true;
            this.lblAverageRPS1.Location = new System.Drawing.Point(17, 117);
            this.lblAverageRPS1.Name = "lblAverageRPS1";
            this.lblAverageRPS1.Size = new System.Drawing.Size(168, 16);
            this.lblAverageRPS1.TabIndex = 2;
            this.lblAverageRPS1.Text = "Average rows/sec   :";
            // 
            // lblElapsedTime1
            // 
            this.lblElapsedTime1.AutoSize = true;
            this.lblElapsedTime1.Location = new System.Drawing.Point(17, 92);
            this.lblElapsedTime1.Name = "lblElapsedTime1";
            this.lblElapsedTime1.Size = new System.Drawing.Size(168, 16);
            this.lblElapsedTime1.TabIndex = 1;
            this.lblElapsedTime1.Text = "Elapsed Time       :";
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(5, 5);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(114, 30);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel Profile";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(136, 13);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(66, 14);
            this.lblStatus.TabIndex = 3;
            this.lblStatus.Text = "<Status>";
            // 
            // frmCancelProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 213);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.pnlResults);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "frmCancelProfile";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Profiling Data";
            this.Load += new System.EventHandler(this.frmCancelProfile_Load);
            this.pnlResults.ResumeLayout(false);
            this.pnlResults.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

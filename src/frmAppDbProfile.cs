/*
 * Provides the main window of a column-profiling tool. The user edits one profile, which is either
 * a database connection plus a single query or a text-file import script. Validating it builds an
 * editable grid of settings for each column, running it profiles the data, and the results are
 * shown in grids or exported to an Excel workbook. The current profile lives in the shared static
 * clsAppDbProfile.CurrentProfile: usrOpenFile saves the outgoing profile, replaces it and calls
 * usrLoadProfile, which rebuilds every control from it. The expected order is validate
 * (usrValidateProfile fills the column grid and enables run), then run (tsbInputColumnsRun_Click
 * saves and shows a modal progress dialog), then usrLoadProfile shows the results. Changing the
 * connection text, the file script or the source kind disables run again, and selecting a summary
 * row starts a debounced timer that fills the two detail grids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using DaldaTra.Common;
using System.IO;

using DaldaTra.Controls.sbDataGridView;
using DaldaTra.DataReader;
using DaldaTra.SQLEditor;
using DaldaTra.SQL;
using DaldaTra.Database;


namespace dbProfile
{
    /// <summary>
    /// dbProfile - Application that Reports On Data Column Information
    /// </summary>
    /// 
    public class frmAppDbProfile : System.Windows.Forms.Form
    {
        /// <summary>
        /// Log viewer created once in Form_Load and reused by both search-log handlers, which show
        /// it modally; it is null until the form has loaded.
        /// </summary>
        private frmAppLog _frmAppLog;

        /// <summary>
        /// Editable query editor built in the constructor. usrLoadProfile shows it only for a
        /// profile that is not completed, and shows the read-only rtbSQL otherwise.
        /// </summary>
        private sbSQLEditor txeSQL;
        /// <summary>
        /// Editor for the text-file import script. Its TextChanged handler disables the run button,
        /// so an edited script has to be validated again before it can run.
        /// </summary>
        private sbSQLEditor txeFile;

        /// <summary>
        /// Summary results grid with one row per profiled column. Cell 0 of each row holds the
        /// one-based column number that the detail loaders convert into a zero-based profile column
        /// index.
        /// </summary>
        private sbDataGridView dgvColumns;
        /// <summary>
        /// Left detail grid showing label and result rows for the column currently selected in
        /// dgvColumns.
        /// </summary>
        private sbDataGridView dgvColumnDetailAll;
        /// <summary>
        /// Right detail grid with label, result and graph columns; its rows depend on
        /// _profileResultsDetail2Selection.
        /// </summary>
        private sbDataGridView dgvColumnDetail2;
        /// <summary>
        /// Grid that the shared copy context menu acts on. dgv_MouseUp sets it on a right click,
        /// and each menu handler uses it and then clears it.
        /// </summary>
        private sbDataGridView _contextDGV;

        /// <summary>
        /// ODBC connection object kept for the Snowflake database type. It is passed to the
        /// intellisense database object and to the data reader, alongside the connection string.
        /// </summary>
        private System.Data.Odbc.OdbcConnection usrSnowflakeConnection;

        /// <summary>
        /// True while usrLoadProfile runs; the finally block in that method resets it even when
        /// loading returns early or throws.
        /// </summary>
        private bool _isLoadingProfile;
        /// <summary>
        /// Derives the profile type from the source toolbar selection: File maps to
        /// ProfileTypeEnum.File and any other selection maps to Database.
        /// </summary>
        private ProfileTypeEnum usrProfileType
        {
            get
            {
                if (usrProfileSourceSelection == ProfileSourceEnum.File)
                {
                    return ProfileTypeEnum.File;
                }
                else
                {
                    return ProfileTypeEnum.Database;
                }
            }
        }

        /// <summary>
        /// Debounce timer for row changes in the summary grid. The constructor assigns the instance
        /// that gets the Tick handler and a 300 ms interval.
        /// </summary>
        private System.Windows.Forms.Timer _tmrColumnRowChange = new Timer();
        /// <summary>
        /// Zero-based profile column index whose details are on screen. A value of -1 means none,
        /// so the next timer tick reloads the details even if the same row is still current.
        /// </summary>
        private int _lastRow = -1;

        /// <summary>
        /// holds the profile column datagridview definition details
        /// right-click will bring up the custom ap menu
        /// </summary>
        private sbDataGridView _dgvProfileColumns;

        /// <summary>
        /// Kind of input panel that is active; only tsbProfileSourceButton_Click changes it.
        /// </summary>
        private enum ProfileSourceEnum
        {
            Database,
            File
        }
        /// <summary>
        /// Starts as Database, the first enum member, until a source button handler runs.
        /// </summary>
        private ProfileSourceEnum usrProfileSourceSelection;

        /// <summary>
        /// Views for the right-hand detail grid. Each one matches one toolbar button and one
        /// ColumnDetail* call in LoadDataGridViewColumnDetail2.
        /// </summary>
        private enum ProfileResultsColumnDetail2Enum
        { 
            Datetime,
            Distinct,
            Numeric,
            PatternsA9,
            PatternsAa9,
            PatternsX,
            String
        }
        /// <summary>
        /// Distinct matches the layout, where the distinct button starts checked.
        /// </summary>
        private ProfileResultsColumnDetail2Enum _profileResultsDetail2Selection = ProfileResultsColumnDetail2Enum.Distinct;

        /// <summary>
        /// Backing field for usrIsDisplayEmptyColumns; the property setter also shows or hides
        /// summary columns.
        /// </summary>
        private bool _usrIsDisplayEmptyColumns;

        /// <summary>
        /// Set while tscboProfileResultsColumns is being cleared or refilled. This stops its
        /// SelectedIndexChanged handler from moving the summary grid's current cell during the
        /// refill.
        /// </summary>
        private bool _is_Ignore_tscboProfileResultsColumns_SelectedIndexChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        /// 
        public frmAppDbProfile()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //finish initializing the additional controls added at design-time

            this.tscboProfileResultsColumns.Visible = false;

            // The timer starts disabled. dgvColumns_CurrentCellChanged enables it and the Tick
            // handler disables it again, so it fires once, 300 ms after the last row change.
            _tmrColumnRowChange = new System.Windows.Forms.Timer();
            this._tmrColumnRowChange.Tick += new System.EventHandler(this._tmrColumnRowChange_Tick);
            _tmrColumnRowChange.Enabled = false;
            _tmrColumnRowChange.Interval = 300;

            // Both results panels fill the same area. tsbProfileResultsColumnsToggleDetail_Click
            // keeps exactly one of them visible, starting with the summary panel.
            this.pnlProfileResultsColumns.Dock = DockStyle.Fill;
            this.pnlProfileResultsColumnDetail.Dock = DockStyle.Fill;
            this.pnlProfileResultsColumnDetail.Visible = false;

            // Load Application Settings
            clsAppSettings.Initialize();

            //configure input file panel

            tsslFileSize.Text = string.Empty;
            // Reads the application data folder from clsAppSettings, so clsAppSettings.Initialize
            // has to run before this line.
            tsslAppDataFolder.Text = @"app data: " + clsAppSettings.Application_DataFolder;

            //set panel display

            pnlProfileSourceDatabase.Dock = DockStyle.Fill;
            // The database panel and the file panel overlap because both fill the input area;
            // tsbProfileSourceButton_Click switches their Visible flags.
            pnlProfileSourceFile.Dock = DockStyle.Fill;

            // Initial SQL code Editor
            this.txeSQL = new sbSQLEditor();
            // The query editor starts without a database object. lnkConnectionValidate_LinkClicked
            // attaches one after the connection loads, which turns on intellisense.
            this.txeSQL.Name = "txeSQL";
            this.txeSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txeSQL.usrDatabase = null;
            this.txeSQL.usrIsOutlining = false;
            // Hidden until usrLoadProfile decides between the editor and the read-only rtbSQL.
            this.txeSQL.Visible = false;
            this.txeSQL.usrIsToolStripVisible = true;
            this.txeSQL.usrIsStatusStripVisible = true;
            this.txeSQL.usrIsIndicatorMarginVisible = true;
            this.txeSQL.usrIsLineNumberMarginVisible = true;
            this.txeSQL.usrIsConfigureForDbView = false;
            // Tab size and tab-to-space conversion come from the shared application settings and
            // are the same for both editors.
            this.txeSQL.usrTabSize = clsAppSettings.Editor_TabSize;
            this.txeSQL.usrIsAutoConvertTabsToSpaces = clsAppSettings.Editor_IsAutoConvertTabsToSpaces;
            this.txeSQL.usrAreIndentationLinesVisible = true;
            this.txeSQL.usrIsCurrentLineHighlightingEnabled = true;
            this.pnlSQL.Controls.Add(this.txeSQL);
            // Brings the editor above rtbSQL, which shares pnlSQL and is also docked to fill it.
            this.txeSQL.BringToFront();

            // The error box is shown only after a failed schema read, in place of the column grid.
            this.rtbInputColumnsSQLError.Visible = false;

            // The read-only boxes are docked to fill here, which overrides the fixed positions and
            // sizes set in InitializeComponent.
            this.rtbSQL.Dock = System.Windows.Forms.DockStyle.Fill;

            this.rtbConnection.Dock = System.Windows.Forms.DockStyle.Fill;

            this.rtbFile.Dock = System.Windows.Forms.DockStyle.Fill;

            // Initial file import code Editor
            this.txeFile = new sbSQLEditor();
            // The file-script editor gets the same settings as the query editor, plus a
            // TextChanged handler.
            this.txeFile.Name = "txeFile";
            this.txeFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txeFile.usrDatabase = null;
            this.txeFile.usrIsOutlining = false;
            this.txeFile.Visible = false;
            // Only this editor's text change disables the run button; txeSQL has no TextChanged
            // handler attached here.
            this.txeFile.TextChanged += new DaldaTra.SQLEditor.TextChangedDelegate(Handle_txe_TextChanged);
            this.txeFile.usrIsToolStripVisible = true;
            this.txeFile.usrIsStatusStripVisible = true;
            this.txeFile.usrIsIndicatorMarginVisible = true;
            this.txeFile.usrIsLineNumberMarginVisible = true;
            this.txeFile.usrIsConfigureForDbView  = false;
            this.txeFile.usrTabSize = clsAppSettings.Editor_TabSize;
            this.txeFile.usrIsAutoConvertTabsToSpaces = clsAppSettings.Editor_IsAutoConvertTabsToSpaces;
            this.txeFile.usrAreIndentationLinesVisible = true;
            this.txeFile.usrIsCurrentLineHighlightingEnabled = true;
            // Added to pnlProfileSourceFile on top of rtbFile. usrLoadProfile swaps the visibility
            // of the two according to whether the profile is completed.
            this.pnlProfileSourceFile.Controls.Add(this.txeFile);

            //Define DataGridView that holds profile column definitions

            _dgvProfileColumns = new sbDataGridView();
            // Column-settings grid. It is editable so the checkbox and format cells can be
            // changed; usrLoadAndConfigureDgvProfileColumns later makes the id, name and base type
            // columns read-only.
            _dgvProfileColumns.usrInitialize_1();
            _dgvProfileColumns.BorderStyle = BorderStyle.Fixed3D;
            _dgvProfileColumns.ReadOnly = false;
            // Editing starts only on a keystroke or F2, so a click selects a cell without opening
            // an editor.
            _dgvProfileColumns.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;

            this.pnlInputColumns.Controls.Add(_dgvProfileColumns);
            _dgvProfileColumns.BringToFront();

            _dgvProfileColumns.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            // Recolors a row whenever its include checkbox value changes.
            _dgvProfileColumns.CellValueChanged += new DataGridViewCellEventHandler(this.Handle_dgvProfileColumns_CellValueChanged);
            _dgvProfileColumns.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle_dgvProfileColumns_MouseUp);
            // On a right click, CellMouseUp makes the clicked cell current, and then MouseUp opens
            // the Select/Unselect menu.
            _dgvProfileColumns.CellMouseUp += new DataGridViewCellMouseEventHandler(this.Handle_dgvProfileColumns_CellMouseUp);

            //added for initial data reader functionality
            _dgvProfileColumns.KeyDown += new KeyEventHandler(this._dgvProfileColumns_KeyDown);

            // Commits checkbox clicks at once. A DataGridView checkbox otherwise stays in edit
            // mode until focus leaves the cell, and CellValueChanged would not fire until then.
            _dgvProfileColumns.CellContentClick += new DataGridViewCellEventHandler(this._dgvProfileColumns_CellContentClick);

            //Define DataGridView that holds profile results

            dgvColumns = new sbDataGridView();
            // Summary grid for results; its handlers drive the detail view, the copy menu and the
            // view toggle.
            dgvColumns.usrInitialize_1();

            this.pnlProfileResultsColumns.Controls.Add(dgvColumns);
            dgvColumns.BringToFront();

            dgvColumns.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            dgvColumns.BorderStyle = BorderStyle.Fixed3D;
            // Each change of current cell restarts the debounce timer that refreshes both detail
            // grids.
            dgvColumns.CurrentCellChanged += new System.EventHandler(dgvColumns_CurrentCellChanged);
            dgvColumns.CopySpecial += new CopySpecialDelegate(this.DgvColumns_CopySpecial);
            // All three results grids share these two handlers: right-button down makes the cell
            // under the pointer current, and right-button up opens cmsDataGridView for that grid.
            dgvColumns.MouseDown += new MouseEventHandler(dgv_MouseDown);
            dgvColumns.MouseUp += new MouseEventHandler(dgv_MouseUp);
            // A double-click switches between the summary view and the detail view.
            dgvColumns.DoubleClick += new EventHandler(dgvColumns_DoubleClick);

            // Left detail grid, placed in the left pane of the detail panel.
            dgvColumnDetailAll = new sbDataGridView();
            dgvColumnDetailAll.usrInitialize_1();
            dgvColumnDetailAll.BorderStyle = BorderStyle.Fixed3D;
            dgvColumnDetailAll.CopySpecial += new CopySpecialDelegate(this.DgvColumnDetailAll_CopySpecial);
            dgvColumnDetailAll.MouseDown += new MouseEventHandler(dgv_MouseDown);
            dgvColumnDetailAll.MouseUp += new MouseEventHandler(dgv_MouseUp);

            // The left pane is docked left, and a splitter separates it from the right pane.
            this.pnlProfileResultsColumnDetail1.Controls.Add(dgvColumnDetailAll);

            // Right detail grid; its content is chosen by the button strip above it.
            dgvColumnDetail2 = new sbDataGridView();
            dgvColumnDetail2.usrInitialize_1();
            dgvColumnDetail2.BorderStyle = BorderStyle.Fixed3D;
            dgvColumnDetail2.CopySpecial += new CopySpecialDelegate(this.DgvColumnDetail2_CopySpecial);
            dgvColumnDetail2.MouseDown += new MouseEventHandler(dgv_MouseDown);
            dgvColumnDetail2.MouseUp += new MouseEventHandler(dgv_MouseUp);

            // The right pane fills the space below the detail button strip.
            this.pnlProfileResultsColumnDetail2.Controls.Add(dgvColumnDetail2);
        }

        /// <summary>
        /// Commits checkbox edits as soon as a checkbox is clicked so the bound row and the row
        /// color update at once.
        /// </summary>
        private void _dgvProfileColumns_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report an index of -1, which cannot be used to index the grid.
            if (e.ColumnIndex < 0) { return; }
            if (e.RowIndex < 0) { return; }

            //commit check box changes immediately

            if (_dgvProfileColumns[e.ColumnIndex, e.RowIndex].ValueType.Name == @"Boolean")
            {
                // Only boolean cells are committed here; text cells such as the datetime format
                // commit when normal editing ends.
                _dgvProfileColumns.EndEdit();
            }
        }

        /// <summary>
        /// allow copy and paste of analysis columns
        /// </summary>
        private void _dgvProfileColumns_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V pastes clipboard text into a single selected cell, and only when that cell is
            // in one of five setting columns: include, distinct, numeric test, datetime test or
            // datetime format.
            if (e.Control && e.KeyCode == Keys.V)
            {
                if (System.Windows.Forms.Clipboard.ContainsText())
                {
                    // With more than one cell selected the paste is skipped, because there is only
                    // one target.
                    if (_dgvProfileColumns.SelectedCells.Count == 1)
                    {
                        //only certain columns can be modified - the check boxes and the format string

                        if (_dgvProfileColumns.Columns[_dgvProfileColumns.SelectedCells[0].ColumnIndex].Name == clsProfile.COLUMN_TBL_CFG_INCLUDE ||
                            _dgvProfileColumns.Columns[_dgvProfileColumns.SelectedCells[0].ColumnIndex].Name == clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT ||
                            _dgvProfileColumns.Columns[_dgvProfileColumns.SelectedCells[0].ColumnIndex].Name == clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC ||
                            _dgvProfileColumns.Columns[_dgvProfileColumns.SelectedCells[0].ColumnIndex].Name == clsProfile.COLUMN_TBL_CFG_TEST_DATETIME ||
                            _dgvProfileColumns.Columns[_dgvProfileColumns.SelectedCells[0].ColumnIndex].Name == clsProfile.COLUMN_TBL_CFG_TEST_DATETIME_FORMAT)
                        {
                            // Writes the raw clipboard text into the cell, and EndEdit commits it
                            // to the bound row.
                            _dgvProfileColumns.SelectedCells[0].Value = System.Windows.Forms.Clipboard.GetText();
                            _dgvProfileColumns.EndEdit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recolors a row when its include flag changes: an included row gets the color for its
        /// base type and an excluded row turns dark gray. usrConfigureIncludedColumns applies the
        /// same mapping to every row.
        /// </summary>
        private void Handle_dgvProfileColumns_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // check that value is for the include column

            if (_dgvProfileColumns.Columns[e.ColumnIndex].Name != clsProfile.COLUMN_TBL_CFG_INCLUDE) { return; }

            // The include cell is cast straight to bool, so it must hold a non-null boolean.
            if (((bool)_dgvProfileColumns[clsProfile.COLUMN_TBL_CFG_INCLUDE, e.RowIndex].Value) == true)
            {
                // Maps the base type text to a category through
                // clsProfileColumn.BaseColumnCatagoryFromString; integer and real types share the
                // number color.
                switch (clsProfileColumn.BaseColumnCatagoryFromString(_dgvProfileColumns.Rows[e.RowIndex].Cells[clsProfile.COLUMN_TBL_COL_BASE_TYPE].Value.ToString()))
                {
                    case ProfileColumnTypeEnum.NumericInteger:
                    case ProfileColumnTypeEnum.NumericReal:
                        _dgvProfileColumns.Rows[e.RowIndex].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorNumber;
                        break;
                    case ProfileColumnTypeEnum.DateTime:
                        _dgvProfileColumns.Rows[e.RowIndex].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorDateTime;
                        break;
                    case ProfileColumnTypeEnum.String:
                        _dgvProfileColumns.Rows[e.RowIndex].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorString;
                        break;
                    default:
                        _dgvProfileColumns.Rows[e.RowIndex].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorOther;
                        break;
                }
            }
            else
            {
                _dgvProfileColumns.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkGray;
            }
        }

        #region context menu for DataGridView results and profile columns

        /// <summary>
        /// Clears the target first, so a left click leaves no stale grid for the menu. A right
        /// click stores the sender and opens the menu at the pointer position, in grid coordinates.
        /// </summary>
        private void dgv_MouseUp(object sender, MouseEventArgs e)
        {
            _contextDGV = null;

            if (e.Button != MouseButtons.Right) { return; }

            // Every sender is one of the three sbDataGridView grids wired in the constructor.
            _contextDGV = (sbDataGridView)sender;
            cmsDataGridView.Show(_contextDGV, e.X, e.Y);
        }

        /// <summary>
        /// Right-button down makes the cell under the pointer current, so Copy acts on the clicked
        /// cell rather than the earlier selection.
        /// </summary>
        private void dgv_MouseDown(object sender, MouseEventArgs e)
        {
            _contextDGV = null;

            if (e.Button != MouseButtons.Right) { return; }

            sbDataGridView dgv = (sbDataGridView)sender;

            DataGridView.HitTestInfo hit;
            // HitTest maps the mouse position to a row and column of the grid.
            hit = dgv.HitTest(e.X, e.Y);
            if (hit == null) { return; }

            // A hit on a header or on empty space gives a negative index and leaves the current
            // cell unchanged.
            if (hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
            {
                dgv.CurrentCell = dgv[hit.ColumnIndex, hit.RowIndex];
            }
        }

        /// <summary>
        /// Handles the summary grid's own CopySpecial event by opening the dialog for that grid.
        /// </summary>
        private void DgvColumns_CopySpecial()
        {
            this.usrCopySpecial(dgvColumns);
        }

        /// <summary>
        /// Same routing for the left detail grid.
        /// </summary>
        private void DgvColumnDetailAll_CopySpecial()
        {
            this.usrCopySpecial(dgvColumnDetailAll);
        }

        /// <summary>
        /// Same routing for the right detail grid.
        /// </summary>
        private void DgvColumnDetail2_CopySpecial()
        {
            this.usrCopySpecial(dgvColumnDetail2);
        }

        /// <summary>
        /// Copy settings
        /// </summary>
        /// 
        public void usrCopySpecial(sbDataGridView dgv)
        {

            // Fills the dialog with the stored Copy Special options, shows it modally for the
            // given grid, and writes every option back however the dialog closed, so the last
            // choices are reused next time.
            using (frmCopySpecial frm = new frmCopySpecial())
            {
                frm.ApplFormat = clsAppSettings.CopySpecial_Format;
                frm.ApplWrapColumnText = clsAppSettings.CopySpecial_WrapColumnText;
                frm.ApplFixedWidthWrapLength = clsAppSettings.CopySpecial_FixedWidthWrapLength;
                frm.ApplFixedWidthColumnSpacing = clsAppSettings.CopySpecial_FixedWithColumnLength;
                frm.ApplColumnDividers = clsAppSettings.CopySpecial_ColumnDividers;
                frm.ApplRowDividers = clsAppSettings.CopySpecial_RowDividers;
                frm.ApplIncludeRowNumbers = clsAppSettings.CopySpecial_IncludeRowNumbers;
                frm.ApplHtmlFontSize = clsAppSettings.CopySpecial_HtmlFontSize;
                frm.DataGrid = dgv;
                frm.ShowDialog(this);

                // IsImmediateExecute is false while the eight settings are written back and is set
                // true after the last one.
                clsAppSettings.IsImmediateExecute = false;
                clsAppSettings.CopySpecial_Format = frm.ApplFormat;
                clsAppSettings.CopySpecial_WrapColumnText = frm.ApplWrapColumnText;
                clsAppSettings.CopySpecial_FixedWidthWrapLength = frm.ApplFixedWidthWrapLength;
                clsAppSettings.CopySpecial_FixedWithColumnLength = frm.ApplFixedWidthColumnSpacing;
                clsAppSettings.CopySpecial_ColumnDividers = frm.ApplColumnDividers;
                clsAppSettings.CopySpecial_RowDividers = frm.ApplRowDividers;
                clsAppSettings.CopySpecial_IncludeRowNumbers = frm.ApplIncludeRowNumbers;
                clsAppSettings.CopySpecial_HtmlFontSize = frm.ApplHtmlFontSize;
                clsAppSettings.IsImmediateExecute = true;
            }
        }

        /// <summary>
        /// Copies from the grid that dgv_MouseUp stored, then forgets that grid.
        /// </summary>
        private void tsmiDataGridViewCopy_Click(object sender, EventArgs e)
        {
            _contextDGV.CopySelectionToClipboard();
            _contextDGV = null;
        }

        /// <summary>
        /// Opens Copy Special for the stored grid, then forgets that grid.
        /// </summary>
        private void tsmiDataGridViewCopySpecial_Click(object sender, EventArgs e)
        {
            this.usrCopySpecial(_contextDGV);
            _contextDGV = null;
        }

        #endregion

        #region startup and application control

        /// <summary>
        /// Sets the title with the process bitness, initializes the log, loads any current profile,
        /// and then handles one optional command-line argument.
        /// </summary>
        private void Form_Load(object sender, System.EventArgs e)
        {
            // The title shows x64 or x32 from Environment.Is64BitProcess.
            this.Text = @"dbProfile" + (Environment.Is64BitProcess ? @" (x64)" : @" (x32)");

            // Initialize application log
            clsAppLog.Initialize();
            // The log form is created once here and shown again each time it is needed.
            _frmAppLog = new frmAppLog();

            // At Startup, open saved profile
            this.usrLoadProfile();

            // see if any command-line arguments

            string[] arrayArgs;
            // GetCommandLineArgs puts the executable path at index 0, so a length of 2 means
            // exactly one argument was passed.
            arrayArgs = Environment.GetCommandLineArgs();

            if (arrayArgs.Length == 2)
            {
                try
                {
                    // A path that does not exist is ignored.
                    if (File.Exists(arrayArgs[1]))
                    {
                        string text = string.Empty;
                        using (StreamReader sr = new StreamReader(arrayArgs[1]))
                        {
                            // The whole file is read to decide whether it is a profile or an XML
                            // definition.
                            text = sr.ReadToEnd();
                        }

                        // Text that does not start with an XML declaration (compared in lower
                        // case) is treated as a profile file and opened directly.
                        if (!text.ToLower().StartsWith(@"<?xml"))
                        {
                            this.usrOpenFile(arrayArgs[1]);
                        }
                        else
                        {
                            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                            // With a null XmlResolver, external DTDs and entities are not fetched
                            // while the text loads.
                            xmlDoc.XmlResolver = null;
                            try
                            {
                                xmlDoc.LoadXml(text);

                                string fileName = string.Empty;
                                string connectionString = string.Empty;
                                string sql = string.Empty;

                                // Three optional nodes under data_profile_definition supply the
                                // profile path, the connection string and the query; a missing
                                // node leaves its value empty.
                                System.Xml.XmlNode fileNode = xmlDoc.SelectSingleNode("data_profile_definition/file");
                                System.Xml.XmlNode connectionNode = xmlDoc.SelectSingleNode("data_profile_definition/connection");
                                System.Xml.XmlNode sqlNode = xmlDoc.SelectSingleNode("data_profile_definition/query");

                                if (fileNode != null) { fileName = fileNode.InnerText.Trim(); }
                                if (connectionNode != null) { connectionString = connectionNode.InnerText.Trim(); }
                                if (sqlNode != null) { sql = sqlNode.InnerText.Trim(); }

                                // An existing file at the profile path is deleted, with read-only
                                // cleared first, so usrOpenFile starts a fresh profile there.
                                FileInfo fi = new FileInfo(fileName);
                                if (fi.Exists)
                                {
                                    fi.Attributes = FileAttributes.Normal;
                                    fi.Delete();
                                }

                                // Sequence: open the new profile, switch to the database source,
                                // put the connection and query into the controls, save, reopen so
                                // usrLoadProfile rebuilds from the saved profile, and validate.
                                this.usrOpenFile(fileName);
                                this.tsbProfileSourceButton_Click(this.tsbProfileSourceDatabase, null);
                                // Setting the connection text raises rtbConnection_TextChanged,
                                // which also clears intellisense and disables run.
                                this.rtbConnection.Text = connectionString;
                                this.txeSQL.usrText = sql;

                                // Saving copies the connection and query from the controls into
                                // the profile before it is reopened.
                                this.usrSaveProfile();
                                this.usrOpenFile(fileName);

                                // Validation reads the query's schema to build the column grid and
                                // enables run.
                                this.usrValidateProfile();
                            }
                            catch
                            {
                                //ignore errors
                            }
                        }
                    }
                }
                catch
                {
                    //ignore errors
                }
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            // Today's date as a yyyy-MM-dd string, stored as the last run day.
            string lastRunDate = DateTime.Now.ToString(@"yyyy-MM-dd");

            // Runs only on the first start of each calendar day: it records the day, shows the
            // About box and checks the refresh date.
            if (clsAppSettings.dbProfile_Application_LastRunDate != lastRunDate)
            {
                clsAppSettings.dbProfile_Application_LastRunDate = lastRunDate;

                using (frmAbout frm = new frmAbout())
                {
                    frm.ShowDialog(this);
                }

                // Compares the current time with the refresh date held in clsAppSettings and shows
                // a notice once it has passed.
                if (DateTime.Now > clsAppSettings.dbToolsRefreshDate)
                {
                    MessageBox.Show(this, "This version of dbProfile is becoming dated.\n\nPlease check with me for a more current version.\n\nThanks, Dana Whitfield", "dbProfile Version Check");
                }
            }
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves editable state on close; usrSaveProfile itself skips a missing or completed
            // profile.
            this.usrSaveProfile();
        }

        /// <summary>
        /// Copies the source kind, SQL, connection string and file script from the controls into
        /// the current profile, then copies the six settings of each grid row into the matching
        /// ProfileColumns entry, keyed by column name.
        /// </summary>
        private void usrSaveProfile()
        {
            //save current profile if necessary

            if (clsAppDbProfile.CurrentProfile == null) { return; }
            // A completed profile is left as it is, so its settings match the results it produced.
            if (clsAppDbProfile.CurrentProfile.IsCompleted)  { return; }

            // Same mapping as usrProfileType: File stays File and any other selection becomes
            // Database.
            if (this.usrProfileSourceSelection == ProfileSourceEnum.File)
            {
                clsAppDbProfile.CurrentProfile.Type = ProfileTypeEnum.File;
            }
            else
            {
                clsAppDbProfile.CurrentProfile.Type = ProfileTypeEnum.Database;
            }

            clsAppDbProfile.CurrentProfile.SQL = this.txeSQL.usrText;
            clsAppDbProfile.CurrentProfile.ConnectionString = this.rtbConnection.Text;
            clsAppDbProfile.CurrentProfile.FileText = this.txeFile.usrText;

            //update profile columns table

            if (_dgvProfileColumns.DataSource != null)
            {
                // Reads the bound DataTable rather than the grid cells, so only values committed
                // to the rows are saved.
                foreach (DataRow dr in _dgvProfileColumns.DataSource.Rows)
                {
                    string columnName = dr[clsProfile.COLUMN_TBL_COL_NAME].ToString();

                    // Each row's name must already be a key in ProfileColumns;
                    // usrRebuildProfileColumnsFromDataGridView creates those keys from this same
                    // table.
                    clsAppDbProfile.CurrentProfile.ProfileColumns[columnName].isConfigIncludeColumn = (bool)dr[clsProfile.COLUMN_TBL_CFG_INCLUDE];

                    clsAppDbProfile.CurrentProfile.ProfileColumns[columnName].isConfigAnalyzeDistinct = (bool)dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT];
                    clsAppDbProfile.CurrentProfile.ProfileColumns[columnName].isConfigAnalyzeString = (bool)dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING];
                    clsAppDbProfile.CurrentProfile.ProfileColumns[columnName].isConfigTestDateTime = (bool)dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME];
                    clsAppDbProfile.CurrentProfile.ProfileColumns[columnName].ConfigTestDateTimeFormat = dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME_FORMAT].ToString();
                    clsAppDbProfile.CurrentProfile.ProfileColumns[columnName].isConfigTestNumeric = (bool)dr[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC];
                }
            }

            // Called once, after all rows are copied, to update the profile's columns table.
            clsAppDbProfile.CurrentProfile.UpdateProfileColumnsTable();
        }

        private void usrLoadProfile()
        {
            //reset variables

            try
            {

                // Every control is reset before the null check, so a missing profile leaves an
                // empty and disabled input page.
                _isLoadingProfile = true;

                // The file-size label is cleared and set again only when a profile exists.
                this.tsslFileSize.Text = string.Empty;

                this.rtbConnection.Clear();
                this.rtbSQL.Clear();
                this.rtbFile.Clear();

                this.txeSQL.usrText = string.Empty;
                this.txeFile.usrText = string.Empty;
                // Read-only boxes start visible and editors hidden; the completed state decides
                // the final visibility further down.
                this.rtbSQL.Visible = true;
                this.txeSQL.Visible = false;
                this.rtbFile.Visible = true;
                this.txeFile.Visible = false;

                this.tsddbProfileSourceFileResetFile.Visible = false;

                // Unbinding the column grid also disables export until a profile is found.
                _dgvProfileColumns.DataSource = null;
                tsbAppExportToExcel.Enabled = false;

                // Setting _lastRow to -1 and unbinding the results grids keeps a late timer tick
                // from showing the previous profile's details.
                _lastRow = -1;
                dgvColumns.DataSource = null;
                dgvColumnDetailAll.DataSource = null;
                dgvColumnDetail2.DataSource = null;

                // With no profile, the source panel, clear button, column panel and export are
                // disabled and loading stops here.
                if (clsAppDbProfile.CurrentProfile == null)
                {
                    this.pnlInputSQL.Enabled = false;

                    this.tsbAppProfileClear.Enabled = false;

                    this.pnlInputColumns.Enabled = false;
                    this.tsbAppExportToExcel.Enabled = false;

                    return;
                }

                // With a profile loaded, the input and clear controls turn on before the completed
                // state is checked.
                this.pnlInputSQL.Enabled = true;

                this.tsbAppProfileClear.Enabled = true;

                this.pnlInputColumns.Enabled = true;
                this.tsbAppExportToExcel.Enabled = true;


                // Reads the size of the profile file and formats it with group separators; for
                // example, 1234567 shows as 1,234,567 bytes.
                FileInfo fi = new FileInfo(clsAppDbProfile.CurrentProfile.FileName);
                this.tsslFileSize.Text = @"file size: " + fi.Length.ToString(@"#,##0") + @" bytes";

                this.rtbConnection.Text = clsAppDbProfile.CurrentProfile.ConnectionString;
                // For the Snowflake type an ODBC connection object is built from the string and
                // kept for validation and intellisense.
                if (this.rtbConnection.Text != string.Empty && clsDb.DatabaseType(this.rtbConnection.Text) == DatabaseTypeEnum.Snowflake)
                {
                    usrSnowflakeConnection = (System.Data.Odbc.OdbcConnection)clsDb.GetDbConnection(this.rtbConnection.Text);
                }

                // Each text goes into both its read-only box and its editor; which of the two is
                // visible is decided below from IsCompleted.
                this.rtbSQL.Text = clsAppDbProfile.CurrentProfile.SQL;
                this.txeSQL.usrText = this.rtbSQL.Text;

                this.rtbFile.Text = clsAppDbProfile.CurrentProfile.FileText;
                this.txeFile.usrText = this.rtbFile.Text;

                // Calling the source button handler sets the enum, the button checks, the panels
                // and the reset-text button, and disables run.
                if (clsAppDbProfile.CurrentProfile.Type == ProfileTypeEnum.File)
                {
                    this.tsbProfileSourceButton_Click(this.tsbProfileSourceFile, null);
                }
                else
                {
                    this.tsbProfileSourceButton_Click(this.tsbProfileSourceDatabase, null);
                }

                // The column grid is bound to the profile's stored validation table;
                // ProfileColumns is then rebuilt from it and the rows are colored by their include
                // flags.
                this.usrLoadAndConfigureDgvProfileColumns(clsAppDbProfile.CurrentProfile.ValidationDataTable());

                //repopulate profileColumn dictionary
                usrRebuildProfileColumnsFromDataGridView();

                usrConfigureIncludedColumns();

                //load log

                this.rtbLog.Text = clsAppDbProfile.CurrentProfile.Log;
                // The log tab title tells an error log from a normal profile log.
                if (clsAppDbProfile.CurrentProfile.IsError)
                {
                    this.tpgProfileLog.Text = @"error log";
                }
                else
                {
                    this.tpgProfileLog.Text = @"profile log";
                }

                //set control settings

                bool isContolEnabled;
                // A completed profile is read-only: the editors hide behind the read-only boxes,
                // the source and column panels are disabled, and export turns on.
                isContolEnabled = !clsAppDbProfile.CurrentProfile.IsCompleted;

                this.tsProfileSource.Enabled = isContolEnabled;

                this.txeSQL.Visible = isContolEnabled;
                this.rtbSQL.Visible = !(isContolEnabled);
                this.lnkConnection.Enabled = isContolEnabled;
                this.lnkConnectionValidate.Enabled = isContolEnabled;

                this.txeFile.Visible = isContolEnabled;
                Application.DoEvents();
                this.rtbFile.Visible = !(isContolEnabled);


                // The reset-text dropdown appears only for the file source and works only while
                // the profile can still be edited.
                this.tsddbProfileSourceFileResetFile.Visible = (this.usrProfileSourceSelection == ProfileSourceEnum.File);
                this.tsddbProfileSourceFileResetFile.Enabled = isContolEnabled;

                this.pnlInputColumns.Enabled = isContolEnabled;
                this.tsbAppExportToExcel.Enabled = !(isContolEnabled);

                //set the display tab

                if (clsAppDbProfile.CurrentProfile.IsError)
                {
                    // A profile with an error shows the log and returns without loading results,
                    // so export stays disabled.
                    this.tabProfile.SelectedTab = tpgProfileLog;
                    tsbAppExportToExcel.Enabled = false;
                    return;
                }
                else if (!(isContolEnabled))
                {
                    // Only a completed profile without errors goes on to load the results grids.
                    this.tabProfile.SelectedTab = tpgProfileResults;
                }
                else
                {
                    // An editable profile shows the input tab and stops here, with export
                    // disabled.
                    this.tabProfile.SelectedTab = tpgProfileInput;
                    tsbAppExportToExcel.Enabled = false;
                    return;
                }

                //update results pages - actually load them at this point

                if (!(this.pnlProfileResultsColumns.Visible))
                {
                    // Results always open in the summary view; the toggle is called only when the
                    // detail view is the one showing.
                    this.tsbProfileResultsColumnsToggleDetail_Click(null, null);
                }

                // Lets the tab and panel changes paint before the results table is bound.
                Application.DoEvents();

                //load results

                dgvColumns.DataSource = clsAppDbProfile.CurrentProfile.ColumnsDataTable();

                // ColumnsDataTable may return null, and then the results grids stay empty.
                if (dgvColumns.DataSource != null)
                {
                    //configure column headers

                    dgvColumns.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

                    //hard-code in freezing column that has counts
                    dgvColumns.Columns[1].Frozen = true;

                    //adjust individual column formatting
                    foreach (DataGridViewColumn dgvCol in dgvColumns.Columns)
                    {
                        // Sorting is turned off for each summary column.
                        dgvCol.SortMode = DataGridViewColumnSortMode.NotSortable;

                        // A header prefix chooses the display format: '#' shows an integer with
                        // group separators and '%' shows a percent with four decimals. The prefix
                        // is then removed from the header text.
                        if (dgvCol.HeaderText.StartsWith(@"#"))
                        {
                            dgvCol.DefaultCellStyle.Format = @"#,##0";
                            dgvCol.HeaderText = dgvCol.HeaderText.Substring(1);
                            dgvCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        }
                        else if (dgvCol.HeaderText.StartsWith(@"%"))
                        {
                            // For example, 0.1234 with this format shows as 12.3400%.
                            dgvCol.DefaultCellStyle.Format = @"#,##0.0000%";
                            dgvCol.HeaderText = dgvCol.HeaderText.Substring(1);
                            dgvCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        }

                        // A '~' in the header text becomes a line break. The column Name keeps the
                        // original text, and usrIsDisplayEmptyColumns and the lookups by name such
                        // as base~type depend on it.
                        dgvCol.HeaderText = dgvCol.HeaderText.Replace('~', '\n');
                    }

                    foreach (DataGridViewRow dgvRow in dgvColumns.Rows)
                    {
                        ProfileColumnTypeEnum columnType;
                        // The row color follows the base type, but an inferred type starting with
                        // 'numeric', or equal to 'datetime', takes precedence; for example, a
                        // string column inferred as numeric gets the number color.
                        columnType = clsProfileColumn.BaseColumnCatagoryFromString(dgvRow.Cells[@"base~type"].Value.ToString());

                        string inferredType = dgvRow.Cells[@"inferred~type"].Value.ToString().ToLower();

                        if (columnType == ProfileColumnTypeEnum.NumericInteger ||
                                columnType == ProfileColumnTypeEnum.NumericReal ||
                                inferredType.StartsWith(@"numeric"))
                        {
                            dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorNumber;
                        }
                        else if (columnType == ProfileColumnTypeEnum.DateTime ||
                                inferredType == @"datetime")
                        {
                            dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorDateTime;
                        }
                        else if (columnType == ProfileColumnTypeEnum.String)
                        {
                            dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorString;
                        }
                        else
                        {
                            dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorOther;
                        }
                    }

                    //autosize column definitions

                    usrIsDisplayEmptyColumns = false;

                    // Header alignment is set again before auto-sizing columns, rows and header
                    // height.
                    dgvColumns.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                    dgvColumns.AutoResizeColumns();
                    dgvColumns.AutoResizeRows();
                    dgvColumns.AutoResizeColumnHeadersHeight();

                    // Reset so that selecting row 0 below always loads its details.
                    _lastRow = -1;

                    if (dgvColumns.RowCount > 0)
                    {
                        // Making the first cell current raises CurrentCellChanged, which starts
                        // the debounce timer for the detail grids.
                        dgvColumns.CurrentCell = dgvColumns[0, 0];
                    }

                    if (clsAppDbProfile.CurrentProfile.IsError)
                    {
                        this.tabProfile.SelectedTab = tpgProfileLog;
                    }
                    else
                    {
                        this.tabProfile.SelectedTab = tpgProfileResults;
                    }

                    Application.DoEvents();
                }
            }
            finally
            {
                // Clears the loading flag on every exit path, including the early returns above.
                _isLoadingProfile = false;
            }
        }

        /// <summary>
        /// Binds a column-settings table and prepares the grid: auto-sized widths, columns up to
        /// index 2 frozen, identity columns made read-only, sorting off, and each row colored by
        /// base type. A null table only clears the grid.
        /// </summary>
        private void usrLoadAndConfigureDgvProfileColumns(DataTable dt)
        {
            _dgvProfileColumns.DataSource = dt;

            if (_dgvProfileColumns.DataSource == null) { return; }

            _dgvProfileColumns.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dgvProfileColumns.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

            // Widths are computed once, right after binding, from the bound content.
            _dgvProfileColumns.AutoResizeColumns();                                // set initial width

            //lock column number column

            _dgvProfileColumns.Columns[2].Frozen = true;

            //lock certain columns

            _dgvProfileColumns.Columns[clsProfile.COLUMN_TBL_COL_ID].ReadOnly = true;
            // The id, name and base type are read-only; the remaining columns hold the settings
            // the user can edit.
            _dgvProfileColumns.Columns[clsProfile.COLUMN_TBL_COL_NAME].ReadOnly = true;
            _dgvProfileColumns.Columns[clsProfile.COLUMN_TBL_COL_BASE_TYPE].ReadOnly = true;

            foreach (DataGridViewColumn column in _dgvProfileColumns.Columns)
            {
                // Sorting is turned off so the rows stay in the order of the bound table.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }


            //setup columns with formatting

            foreach (DataGridViewRow dgvRow in _dgvProfileColumns.Rows)
            {
                // This coloring ignores the include flag. usrLoadProfile and usrValidateProfile
                // then call usrConfigureIncludedColumns, which grays out excluded rows.
                switch (clsProfileColumn.BaseColumnCatagoryFromString(dgvRow.Cells[clsProfile.COLUMN_TBL_COL_BASE_TYPE].Value.ToString()))
                {
                    case ProfileColumnTypeEnum.NumericInteger:
                    case ProfileColumnTypeEnum.NumericReal:
                        dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorNumber;
                        break;
                    case ProfileColumnTypeEnum.DateTime:
                        dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorDateTime;
                        break;
                    case ProfileColumnTypeEnum.String:
                        dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorString;
                        break;
                    default:
                        dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorOther;
                        break;
                }
            }
        }

        #endregion

        #region command events

        /// <summary>
        /// Asks for a new file name, deletes any existing file with that name (the dialog has
        /// already asked before overwriting), and opens it as a fresh profile.
        /// </summary>
        private void tsmiFileNew_Click(object sender, EventArgs e)
        {
            string fileName = this.usrNewFileDialog();

            // An empty name means the dialog was cancelled.
            if (fileName.Length == 0)
            {
                return;
            }

            if (File.Exists(fileName))
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
                // Read-only is cleared first so File.Delete can remove the file.
                fi.Attributes = System.IO.FileAttributes.Normal;
                File.Delete(fileName);
            }

            this.usrOpenFile(fileName);
        }

        private void tsmiFileOpen_Click(object sender, EventArgs e)
        {
            // The dialog requires an existing file and returns an empty string on cancel.
            string fileName = this.usrOpenFileDialog();

            if (fileName.Length == 0)
            {
                return;
            }

            this.usrOpenFile(fileName);
        }

        private void tsmiFileSaveAs_Click(object sender, EventArgs e)
        {
            // Save As needs a current profile whose file can be copied.
            if (clsAppDbProfile.CurrentProfile == null) { return; }

            // Writes pending edits into the current profile before its file is copied.
            this.usrSaveProfile();

            string fileName = this.usrSaveAsFileDialog();

            if (fileName.Length == 0)
            {
                return;
            }

            //check that source and destination are not the same

            System.IO.FileInfo fiSource = new System.IO.FileInfo(clsAppDbProfile.CurrentProfile.FileName);
            System.IO.FileInfo fiDestination = new System.IO.FileInfo(fileName);

            // Full paths are compared in lower case, so C:\A\x.dbp and c:\a\X.DBP count as the
            // same file, and copying a file onto itself is refused.
            if (fiSource.FullName.ToLower()  == fiDestination.FullName.ToLower())
            {
                clsAppDbProfile.AppMessageBoxInfo(@"source and destination file are the same");
                return;
            }

            if (fiDestination.Exists)
            {
                // Read-only is cleared so that CopyTo with overwrite can replace the existing
                // file.
                fiDestination.Attributes = System.IO.FileAttributes.Normal;
            }

            // Copies the profile file to the new name, replacing any file already there.
            fiSource.CopyTo(fileName, true);

            // Opening the copy makes it the current profile, so later edits go to the new file.
            this.usrOpenFile(fiDestination.FullName);
        }

        private void tsmiFileExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which saves the profile.
            this.Close();
        }

        private void Handle_tsmiHelpAbout_Click(object sender, EventArgs e)
        {
            // Shows the About box modally and disposes it afterwards.
            using (frmAbout frm = new frmAbout())
            {
                frm.ShowDialog(this);
            }
        }

        private void tsbAppFileNew_Click(object sender, EventArgs e)
        {
            // The toolbar buttons reuse the menu handlers with null arguments, which those
            // handlers do not read.
            this.tsmiFileNew_Click(null, null);
        }

        private void tsbAppFileOpen_Click(object sender, EventArgs e)
        {
            // Same reuse for Open.
            this.tsmiFileOpen_Click(null, null);
        }

        private void tsbAppFileSaveAs_Click(object sender, EventArgs e)
        {
            // Same reuse for Save As.
            this.tsmiFileSaveAs_Click(null, null);
        }

        private void tsbAppProfileClear_Click(object sender, System.EventArgs e)
        {
            // Clearing needs a current profile and a Yes answer.
            if (clsAppDbProfile.CurrentProfile == null) { return; }

            if (clsAppDbProfile.AppMessageBoxQuestion_YES_No("Clear Profile Results?") != DialogResult.Yes)
            {
                return;
            }

            // clsProfile.Clear resets the profile, and usrLoadProfile then rebuilds every control
            // from its new state.
            clsAppDbProfile.CurrentProfile.Clear();

            this.usrLoadProfile();
        }

        private void lnkConnection_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (clsAppDbProfile.CurrentProfile == null) { return; }

            // Opens the connection dialog with the current text. On OK the new string goes to the
            // profile and to rtbConnection, and the dialog's ODBC object replaces the stored one.
            using (frmConnection frm = new frmConnection(this.rtbConnection.Text))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    clsAppDbProfile.CurrentProfile.ConnectionString = frm.usrConnectionString;
                    // Setting the text raises rtbConnection_TextChanged, which turns off
                    // intellisense and disables run.
                    this.rtbConnection.Text = clsAppDbProfile.CurrentProfile.ConnectionString;
                    this.usrSnowflakeConnection = frm.usrSnowflakeConnection;
                }
            }
        }


        /// <summary>
        /// Builds a database object from the connection text and loads it into the query editor for
        /// intellisense. On success the link turns green; on any failure the message is shown, the
        /// link turns red and the object is removed.
        /// </summary>
        private void lnkConnectionValidate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (clsAppDbProfile.CurrentProfile == null) { return; }

            // validate connection
            try
            {
                // The wait cursor applies to the whole application while the database loads;
                // DoEvents lets it appear before the blocking call.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                // A new database object is built for every validation, so a changed connection
                // never reuses the old one.
                this.txeSQL.usrDatabase = new clsDatabase(this.rtbConnection.Text);

                if (this.rtbConnection.Text != string.Empty && clsDb.DatabaseType(this.rtbConnection.Text) == DatabaseTypeEnum.Snowflake)
                {
                    // The Snowflake type also gets the stored ODBC connection object before
                    // loading.
                    this.txeSQL.usrDatabase.SnowflakeOdbcConnection = usrSnowflakeConnection;
                }

                // Load runs the database calls that feed intellisense; any exception lands in the
                // catch below.
                this.txeSQL.usrDatabase.Load();

                this.lnkConnectionValidate.LinkColor = Color.ForestGreen;
                this.lnkConnectionValidate.Text = @"intellisense enabled";
            }
            catch (Exception ex)
            {
                clsAppDbProfile.AppMessageBoxError(ex.Message);

                this.lnkConnectionValidate.LinkColor = Color.Firebrick;
                this.lnkConnectionValidate.Text = @"enable intellisense";

                this.txeSQL.usrDatabase = null;
            }
            finally
            {
                // The wait cursor is removed whether the load succeeded or failed.
                Application.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Any change to the connection cancels both intellisense and the last validation.
        /// </summary>
        private void rtbConnection_TextChanged(object sender, System.EventArgs e)
        {
            this.lnkConnectionValidate.LinkColor = Color.Firebrick;
            this.lnkConnectionValidate.Text = @"enable intellisense";

            // Removing the database object turns off intellisense in the query editor.
            this.txeSQL.usrDatabase = null;

            // Run stays disabled until the profile is validated again.
            this.tsbInputColumnsRun.Enabled = false;
        }

        private void Handle_txe_TextChanged()
        {
            // Attached only to txeFile in the constructor.
            this.tsbInputColumnsRun.Enabled = false;
        }

        #endregion

        #region open files

        /// <summary>
        /// Save-style dialog for a new profile; it returns the chosen path or an empty string on
        /// cancel.
        /// </summary>
        private string usrNewFileDialog()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // Starts in the last profile folder; RestoreDirectory keeps the process working
                // directory unchanged after the dialog closes.
                dialog.InitialDirectory = clsAppSettings.dbProfile_Application_LastFolder;
                dialog.FileName = string.Empty;
                dialog.Title = @"Create New dbProfile File";
                dialog.CheckFileExists = false;
                dialog.CheckPathExists = true;
                // OverwritePrompt asks before an existing name is reused; the caller then deletes
                // that file.
                dialog.OverwritePrompt = true;
                dialog.DefaultExt = "dbp";
                dialog.Filter = "dbProfile files (*.dbp)|*.dbp|All files (*.*)|*.*";
                dialog.RestoreDirectory = true;
                dialog.ValidateNames = true;

                DialogResult result = dialog.ShowDialog(this);

                if (result != DialogResult.OK)
                {
                    return string.Empty;
                }
                else
                {
                    // The folder and file name are remembered only after OK.
                    clsAppSettings.dbProfile_Application_LastFolder = new System.IO.FileInfo(dialog.FileName).DirectoryName;
                    clsAppSettings.dbProfile_Application_LastFile = new System.IO.FileInfo(dialog.FileName).Name;
                }

                return dialog.FileName;
            }
        }

        /// <summary>
        /// Open dialog for profile files; CheckFileExists rejects names that do not exist.
        /// </summary>
        private string usrOpenFileDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = clsAppSettings.dbProfile_Application_LastFolder;
                dialog.FileName = string.Empty;
                dialog.Title = @"Open dbProfile File";
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.Multiselect = false;
                dialog.DefaultExt = "dbp";
                dialog.Filter = "dbProfile files (*.dbp)|*.dbp|All files (*.*)|*.*";
                dialog.RestoreDirectory = true;
                dialog.ValidateNames = true;

                DialogResult result = dialog.ShowDialog(this);

                if (result != DialogResult.OK)
                {
                    return string.Empty;
                }
                else
                {
                    // Stores the folder and name of the opened profile for the next dialog.
                    clsAppSettings.dbProfile_Application_LastFolder = new System.IO.FileInfo(dialog.FileName).DirectoryName;
                    clsAppSettings.dbProfile_Application_LastFile = new System.IO.FileInfo(dialog.FileName).Name;
                }

                return dialog.FileName;
            }
        }

        /// <summary>
        /// Save As dialog with the same filter, folder memory and overwrite prompt as the new-file
        /// dialog.
        /// </summary>
        private string usrSaveAsFileDialog()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.InitialDirectory = clsAppSettings.dbProfile_Application_LastFolder;
                dialog.FileName = string.Empty;
                dialog.Title = @"Save As";
                dialog.CheckFileExists = false;
                dialog.CheckPathExists = true;
                dialog.OverwritePrompt = true;
                dialog.DefaultExt = "dbp";
                dialog.Filter = "dbProfile files (*.dbp)|*.dbp|All files (*.*)|*.*";
                dialog.RestoreDirectory = true;
                dialog.ValidateNames = true;

                DialogResult result = dialog.ShowDialog(this);

                if (result != DialogResult.OK)
                {
                    return string.Empty;
                }
                else
                {
                    clsAppSettings.dbProfile_Application_LastFolder = new System.IO.FileInfo(dialog.FileName).DirectoryName;
                    clsAppSettings.dbProfile_Application_LastFile = new System.IO.FileInfo(dialog.FileName).Name;
                }

                return dialog.FileName;
            }
        }

        /// <summary>
        /// Data-file pickers remember their own folder and file in LastTextFileFolder and
        /// LastTextFile, apart from the profile folder.
        /// </summary>
        private string usrOpenFileDialogTextFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = clsAppSettings.dbProfile_Application_LastTextFileFolder;
                dialog.FileName = string.Empty;
                dialog.Title = @"Open Text Data File";
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.Multiselect = false;
                dialog.DefaultExt = "txt";
                // The filter lists txt, csv and tab files, with an All files fallback.
                dialog.Filter = "Text Data Files (*.txt;*.csv;*.tab)|*.txt;*.csv;*.tab|All files (*.*)|*.*";
                dialog.RestoreDirectory = true;
                dialog.ValidateNames = true;

                DialogResult result = dialog.ShowDialog(this);

                if (result != DialogResult.OK)
                {
                    return string.Empty;
                }
                else
                {
                    clsAppSettings.dbProfile_Application_LastTextFileFolder = new System.IO.FileInfo(dialog.FileName).DirectoryName;
                    clsAppSettings.dbProfile_Application_LastTextFile = new System.IO.FileInfo(dialog.FileName).Name;
                }

                return dialog.FileName;
            }
        }

        /// <summary>
        /// XML picker that shares the text data-file folder setting.
        /// </summary>
        private string usrOpenFileDialogXmlFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = clsAppSettings.dbProfile_Application_LastTextFileFolder;
                dialog.FileName = string.Empty;
                dialog.Title = @"Open XML Data File";
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.Multiselect = false;
                dialog.DefaultExt = "xml";
                dialog.Filter = "XML Data Files (*.xml)|*.xml|All files (*.*)|*.*";
                dialog.RestoreDirectory = true;
                dialog.ValidateNames = true;

                DialogResult result = dialog.ShowDialog(this);

                if (result != DialogResult.OK)
                {
                    return string.Empty;
                }
                else
                {
                    // Writes into the same text-file settings as the text picker.
                    clsAppSettings.dbProfile_Application_LastTextFileFolder = new System.IO.FileInfo(dialog.FileName).DirectoryName;
                    clsAppSettings.dbProfile_Application_LastTextFile = new System.IO.FileInfo(dialog.FileName).Name;
                }

                return dialog.FileName;
            }
        }

        /// <summary>
        /// Saves the outgoing profile first, then puts the path in the title, creates a new
        /// clsProfile for it and reloads every control. Saving after replacing CurrentProfile would
        /// write the old controls into the new profile.
        /// </summary>
        private void usrOpenFile(string fileName)
        {
            this.usrSaveProfile();

            // The title combines the application name, the bitness and the open file path.
            this.Text = string.Format("{0} - [{1}]", @"dbProfile" + (Environment.Is64BitProcess ? @" (x64)" : @" (x32)"), fileName);

            // A new clsProfile is built from the path, and usrLoadProfile shows its state.
            clsAppDbProfile.CurrentProfile = new clsProfile(fileName);
            this.usrLoadProfile();
        }

        #endregion

        #region dgvColumns events

        private void dgvColumns_DoubleClick(object sender, EventArgs e)
        {
            // A double-click switches views, the same as the toggle button.
            this.tsbProfileResultsColumnsToggleDetail_Click(null, null);
        }

        private void dgvColumns_CurrentCellChanged(object sender, EventArgs e)
        {
            // Disabling and then enabling the timer restarts its 300 ms countdown, so repeated row
            // changes, such as holding an arrow key, load details only once movement stops.
            _tmrColumnRowChange.Enabled = false;
            Application.DoEvents();
            _tmrColumnRowChange.Enabled = true;
        }

        private void _tmrColumnRowChange_Tick(object sender, EventArgs e)
        {
            // The timer disables itself, so each burst of row changes produces exactly one reload.
            _tmrColumnRowChange.Enabled = false;

            // With no results bound, the remembered row is reset so the next bind reloads.
            if (dgvColumns.DataSource == null)
            {
                _lastRow = -1;
                return;
            }

            if (dgvColumns.CurrentCell == null) { return; }

            // Cell 0 holds the one-based column number; for example, '3' gives index 2.
            // ColumnDetail and GetColumnNameByIndex take that index, not the grid row position.
            int row = int.Parse(dgvColumns.CurrentRow.Cells[0].Value.ToString()) - 1;

            // Reselecting the same column does no work.
            if (row == _lastRow) { return; }

            _lastRow = row;

            // A negative index, such as from a cell value of 0, has nothing to show.
            if (_lastRow < 0) { return; }


            DataTable dt = new DataTable();

            dt.Columns.Add(@"column1");
            dt.Columns.Add(@"column2");
            dt.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value });           //dummy row

            //is expecting data with header in 1,1

            DataTable dt1 = clsAppDbProfile.CurrentProfile.ColumnDetail(row);
            // ColumnDetail may return null, and then only the leading empty row is shown.
            if (dt1 != null)
            {
                foreach (DataRow dr in dt1.Rows)
                {
                    // Only the first two values of each source row are copied.
                    dt.Rows.Add(new object[] { dr[0], dr[1] });          //manually add row
                }
            }

            //add data to dgv
            dgvColumnDetailAll.DataSource = dt;

            // A regular-weight copy of the grid font, used for the first column header and for
            // '<h>' section rows.
            Font fontHeaderItem = new Font(dgvColumnDetailAll.Font, FontStyle.Regular);

            // The first header shows the profiled column's name; the second is always 'result'.
            dgvColumnDetailAll.Columns[0].HeaderText = clsAppDbProfile.CurrentProfile.GetColumnNameByIndex(row);
            dgvColumnDetailAll.Columns[0].HeaderCell.Style.Font = fontHeaderItem;
            dgvColumnDetailAll.Columns[1].HeaderText = @"result";

            foreach (DataGridViewRow dgvRow in dgvColumnDetailAll.Rows)
            {
                // First cells whose text starts with 'dummy' are blanked.
                if (dgvRow.Cells[0].Value.ToString().StartsWith(@"dummy"))
                {
                    dgvRow.Cells[0].Value = System.DBNull.Value;
                }

                // DBNull.Value.ToString() gives an empty string, so blank rows match no prefix and
                // are left as they are.
                string firstCellText = dgvRow.Cells[0].Value.ToString();
                // The label prefix sets the row style: '<h>' marks a section header, '#' an
                // integer result with group separators, and '%' a fraction shown as a percent. The
                // prefix is removed from the label.
                if (firstCellText.StartsWith(@"<h>"))
                {
                    dgvRow.DefaultCellStyle.Font = fontHeaderItem;
                    dgvRow.DefaultCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;
                    dgvRow.Cells[0].Value = firstCellText.Substring(3);
                }
                else if (firstCellText.StartsWith(@"#"))
                {
                    string outputText = dgvRow.Cells[1].Value.ToString();
                    if (outputText.Length > 0)
                    {
                        // An empty result stays empty; any other text must parse as a long, so
                        // 1234567 becomes 1,234,567.
                        outputText = long.Parse(outputText).ToString(@"#,##0");
                    }

                    dgvRow.Cells[0].Value = firstCellText.Substring(1);
                    dgvRow.Cells[1].Value = outputText;
                }
                else if (firstCellText.StartsWith(@"%"))
                {
                    string outputText = dgvRow.Cells[1].Value.ToString();
                    if (outputText.Length > 0)
                    {
                        // Two decimals here: 0.0525 shows as 5.25%.
                        outputText = double.Parse(outputText).ToString(@"#,##0.00%");
                    }

                    dgvRow.Cells[0].Value = firstCellText.Substring(1);
                    dgvRow.Cells[1].Value = outputText;
                }
            }

            //autosize column definitions

            dgvColumnDetailAll.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            // Columns and rows are auto-sized to their content before the width cap.
            dgvColumnDetailAll.AutoResizeColumns();
            dgvColumnDetailAll.AutoResizeRows();

            foreach (DataGridViewColumn dgvCol in dgvColumnDetailAll.Columns)
            {
                dgvCol.SortMode = DataGridViewColumnSortMode.NotSortable;

                // Widths are capped at 350 pixels after auto-sizing, so one long value cannot
                // widen a column beyond that.
                if (dgvCol.Width > 350)
                {
                    dgvCol.Width = 350;
                }
            }

            //load second detail grid
            LoadDataGridViewColumnDetail2();              

        }

        /// <summary>
        /// Builds a table with three columns for the current summary row, following
        /// _profileResultsDetail2Selection, and binds it to the right detail grid. The timer tick
        /// and the view buttons both call it, so it reads the current row itself rather than
        /// relying on _lastRow.
        /// </summary>
        private void LoadDataGridViewColumnDetail2()
        {
            // Without results there is nothing to show, and the remembered row is reset.
            if (dgvColumns.DataSource == null)
            {
                _lastRow = -1;
                return;
            }

            if (dgvColumns.CurrentCell == null) { return; }

            // Same conversion as the timer: the one-based number in cell 0 becomes a zero-based
            // index.
            int row = int.Parse(dgvColumns.CurrentRow.Cells[0].Value.ToString()) - 1;

            //load data - this is what will be displayed
            DataTable dt = new DataTable();

            dt.Columns.Add(@"column1");
            dt.Columns.Add(@"column2");
            dt.Columns.Add(@"column3");

            dt.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value});                                         //dummy top row

            DataTable detailDt = null;

            // The numeric and datetime views copy the profile's rows unchanged, so their labels
            // must already carry any '<h>', '#' or '%' prefix for the formatting loop.
            if (_profileResultsDetail2Selection == ProfileResultsColumnDetail2Enum.Numeric)
            {
                //is expecting data with header in 1,1
                detailDt = clsAppDbProfile.CurrentProfile.ColumnDetailNumeric(row);
                if (detailDt != null)
                {
                    foreach (DataRow dr in detailDt.Rows)
                    {
                        dt.Rows.Add(new object[] { dr[0], dr[1], dr[2]});          //manually add row
                    }
                }
            }

            if (_profileResultsDetail2Selection == ProfileResultsColumnDetail2Enum.Datetime)
            {
                //is expecting data with header in 1,1
                detailDt = clsAppDbProfile.CurrentProfile.ColumnDetailDatetime(row);
                if (detailDt != null)
                {
                    foreach (DataRow dr in detailDt.Rows)
                    {
                        dt.Rows.Add(new object[] { dr[0], dr[1], dr[2]});          //manually add row
                    }
                }
            }

            // The string view stacks two sections, character counts and trimmed lengths. A blank
            // row always separates them, and each section gets a '<h>' title only when it has
            // rows.
            if (_profileResultsDetail2Selection == ProfileResultsColumnDetail2Enum.String)
            {
                detailDt = clsAppDbProfile.CurrentProfile.ColumnDetailCharacterCounts(row);
                if (detailDt != null && detailDt.Rows.Count > 0)
                {

                    dt.Rows.Add(new object[] { @"<h> character counts", System.DBNull.Value, System.DBNull.Value });
                    foreach (DataRow dr in detailDt.Rows)
                    {
                        // The '#' prefix makes the formatting loop show column two as an integer
                        // count; the null-conditional ToString keeps a null label from throwing.
                        dt.Rows.Add(new object[] { @"#" + dr[0]?.ToString(), dr[1], dr[2]});          //manually add row
                    }
                }

                // The separator row is added even when the character-count section is empty.
                dt.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value });          

                //is expecting data with header in 1,1
                detailDt = clsAppDbProfile.CurrentProfile.ColumnDetailLengthTrimmed(row);
                if (detailDt != null && detailDt.Rows.Count > 0)
                {
                    dt.Rows.Add(new object[] { @"<h>length trimmed", System.DBNull.Value, System.DBNull.Value });
                    foreach (DataRow dr in detailDt.Rows)
                    {
                        // Trimmed-length rows get the same '#' label prefix.
                        dt.Rows.Add(new object[] { @"#" + dr[0]?.ToString(), dr[1], dr[2]});          //manually add row
                    }
                }

            }

            if (_profileResultsDetail2Selection == ProfileResultsColumnDetail2Enum.Distinct)
            {
                //is expecting data with header in 1,1
                detailDt = clsAppDbProfile.CurrentProfile.ColumnDetailDistinct(row);
                if (detailDt != null && detailDt.Rows.Count > 0)
                {
                    // The heading shows the capture limit. Execute saves no more rows than that,
                    // and this grid shows every row that ColumnDetailDistinct returns.
                    dt.Rows.Add(new object[] { @"<h>top " + clsProfile.MAX_CAPTURE_DISTINCT_VALUE_COUNT.ToString() + @" distinct values", System.DBNull.Value, System.DBNull.Value });
                    foreach (DataRow dr in detailDt.Rows)
                    {
                        // Each distinct value becomes a '#' row, so its count is shown with group
                        // separators.
                        dt.Rows.Add(new object[] { @"#" + dr[0]?.ToString(), dr[1], dr[2] });          //manually add row
                    }
                }
            }

            // The pattern views work like distinct: a '<h>top N' title taken from a clsProfile
            // capture limit, then every returned row with a '#' label. X and A9 share
            // MAX_CAPTURE_A9_X_PATTERN_COUNT, and Aa9 has its own limit.
            if (_profileResultsDetail2Selection == ProfileResultsColumnDetail2Enum.PatternsX)
            {
                //is expecting data with header in 1,1
                detailDt = clsAppDbProfile.CurrentProfile.ColumnDetailPatternX(row);
                if (detailDt != null && detailDt.Rows.Count > 0)
                {
                    // The title takes its count from the shared X and A9 limit.
                    dt.Rows.Add(new object[] { @"<h>top " + clsProfile.MAX_CAPTURE_A9_X_PATTERN_COUNT.ToString() + @" patterns X", System.DBNull.Value, System.DBNull.Value });
                    foreach (DataRow dr in detailDt.Rows)
                    {
                        dt.Rows.Add(new object[] { @"#" + dr[0]?.ToString(), dr[1], dr[2]});           //manually add row
                    }
                }
            }

            if (_profileResultsDetail2Selection == ProfileResultsColumnDetail2Enum.PatternsA9)
            {
                //is expecting data with header in 1,1
                detailDt = clsAppDbProfile.CurrentProfile.ColumnDetailPatternA9(row);
                if (detailDt != null && detailDt.Rows.Count > 0)
                {
                    dt.Rows.Add(new object[] { @"<h>top " + clsProfile.MAX_CAPTURE_A9_X_PATTERN_COUNT.ToString() + @" patterns A9", System.DBNull.Value, System.DBNull.Value });
                    foreach (DataRow dr in detailDt.Rows)
                    {
                        dt.Rows.Add(new object[] { @"#" + dr[0]?.ToString(), dr[1], dr[2]});          //manually add row
                    }
                }
            }

            if (_profileResultsDetail2Selection == ProfileResultsColumnDetail2Enum.PatternsAa9)
            {
                //is expecting data with header in 1,1
                detailDt = clsAppDbProfile.CurrentProfile.ColumnDetailPatternAa9(row);
                if (detailDt != null && detailDt.Rows.Count > 0)
                {
                    // The Aa9 title takes its count from MAX_CAPTURE_Aa9_X_PATTERN_COUNT.
                    dt.Rows.Add(new object[] { @"<h>top " + clsProfile.MAX_CAPTURE_Aa9_X_PATTERN_COUNT.ToString() + @" patterns Aa9", System.DBNull.Value, System.DBNull.Value });
                    foreach (DataRow dr in detailDt.Rows)
                    {
                        dt.Rows.Add(new object[] { @"#" + dr[0]?.ToString(), dr[1], dr[2]});          //manually add row
                    }
                }
            }

            //add data to dgv
            dgvColumnDetail2.DataSource = dt;

            // A regular-weight font for the header cell and for section rows.
            Font fontHeaderItem = new Font(dgvColumnDetail2.Font, FontStyle.Regular);

            dgvColumnDetail2.Columns[0].HeaderText = clsAppDbProfile.CurrentProfile.GetColumnNameByIndex(row);
            dgvColumnDetail2.Columns[0].HeaderCell.Style.Font = fontHeaderItem;
            dgvColumnDetail2.Columns[1].HeaderText = @"result";
            // Third column header; its cells are copied unchanged from the profile tables and are
            // not formatted.
            dgvColumnDetail2.Columns[2].HeaderText = @"graph";

            foreach (DataGridViewRow dgvRow in dgvColumnDetail2.Rows)
            {
                // Same blanking of 'dummy' labels as in the left grid.
                if (dgvRow.Cells[0].Value.ToString().StartsWith(@"dummy"))
                {
                    dgvRow.Cells[0].Value = System.DBNull.Value;
                }

                string firstCellText = dgvRow.Cells[0].Value.ToString();
                if (firstCellText.StartsWith(@"<h>"))
                {
                    dgvRow.DefaultCellStyle.Font = fontHeaderItem;
                    // Section rows here use LightGray, while the left grid uses WhiteSmoke.
                    dgvRow.DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                    dgvRow.Cells[0].Value = firstCellText.Substring(3);
                }
                else if (firstCellText.StartsWith(@"#"))
                {
                    string outputText = dgvRow.Cells[1].Value.ToString();
                    if (outputText.Length > 0)
                    {
                        // A '#' result is parsed as a long and shown with group separators; an
                        // empty result stays empty.
                        outputText = long.Parse(outputText).ToString(@"#,##0");
                    }

                    dgvRow.Cells[0].Value = firstCellText.Substring(1);
                    dgvRow.Cells[1].Value = outputText;
                }
                else if (firstCellText.StartsWith(@"%"))
                {
                    string outputText = dgvRow.Cells[1].Value.ToString();
                    if (outputText.Length > 0)
                    {
                        // A '%' result is parsed as a double and shown as a percent with two
                        // decimals.
                        outputText = double.Parse(outputText).ToString(@"#,##0.00%");
                    }

                    dgvRow.Cells[0].Value = firstCellText.Substring(1);
                    dgvRow.Cells[1].Value = outputText;
                }
            }

            //autosize column definitions

            dgvColumnDetail2.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            // Auto-size first, then apply the same 350-pixel cap as the left grid.
            dgvColumnDetail2.AutoResizeColumns();
            dgvColumnDetail2.AutoResizeRows();

            foreach (DataGridViewColumn dgvCol in dgvColumnDetail2.Columns)
            {
                dgvCol.SortMode = DataGridViewColumnSortMode.NotSortable;

                if (dgvCol.Width > 350)
                {
                    // Limits each column to 350 pixels wide.
                    dgvCol.Width = 350;
                }
            }
        }
        #endregion

        #region log

        /// <summary>
        /// Shows the single log form created in Form_Load; a form shown with ShowDialog is hidden
        /// rather than disposed when closed, so it can be shown again.
        /// </summary>
        private void Handle_tsmiToolsSearchLog_Click(object sender, EventArgs e)
        {
            //show log
            _frmAppLog.ShowDialog(this);
        }

        /// <summary>
        /// The toolbar button reuses the menu handler.
        /// </summary>
        private void Handle_tsbAppSearchLog_Click(object sender, EventArgs e)
        {
            //call method to display log
            this.Handle_tsmiToolsSearchLog_Click(null, null);
        }

        #endregion

        #region profile results columns config changes

        private void Handle_dgvProfileColumns_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The sender is the column-settings grid wired in the constructor.
            DataGridView dgv = (DataGridView)sender;

            if (e.Button != MouseButtons.Right) { return; }
            // Nothing is bound, so there is no cell to select.
            if (dgv.DataSource == null) { return; }

            if (e.ColumnIndex < 0) { return; }              //somewhere in the header
            if (e.RowIndex < 0) { return; }                 //somewhere in header row

            // Makes the right-clicked data cell current before MouseUp opens the menu.
            dgv.CurrentCell = dgv[e.ColumnIndex, e.RowIndex];
        }

        private void Handle_dgvProfileColumns_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) { return; }

            // Opens the Select/Unselect menu for any right click on the grid, including clicks
            // outside the cells.
            this.cmsProfileColumns.Show((DataGridView)sender, new Point(e.X, e.Y));
        }

        /// <summary>
        /// Sets every selected checkbox cell to true and skips text cells such as the format, then
        /// commits. Each change raises CellValueChanged, which recolors rows whose include box
        /// changed.
        /// </summary>
        private void tsmiProfileColumnsSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewCell cell in _dgvProfileColumns.SelectedCells)
            {
                if (cell.ValueType.Name == @"Boolean")
                {
                    cell.Value = true;
                }
            }

            // Commits the last edited cell to the bound table.
            _dgvProfileColumns.EndEdit();
        }

        /// <summary>
        /// Same as Select, but sets the selected checkbox cells to false.
        /// </summary>
        private void tsmiProfileColumnsUnselect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewCell cell in _dgvProfileColumns.SelectedCells)
            {
                if (cell.ValueType.Name == @"Boolean")
                {
                    cell.Value = false;
                }
            }

            // Commits the last edited cell to the bound table.
            _dgvProfileColumns.EndEdit();
        }

        /// <summary>
        /// Colors every row: included rows by base type category, excluded rows dark gray. It runs
        /// after binding, so a loaded or validated grid matches its include flags.
        /// </summary>
        private void usrConfigureIncludedColumns()
        {
            foreach (DataGridViewRow dgvRow in _dgvProfileColumns.Rows)
            {
                // The include cell is cast to bool, so every row needs a non-null include value.
                if ((bool)dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_INCLUDE].Value == true)
                {
                    switch (clsProfileColumn.BaseColumnCatagoryFromString(dgvRow.Cells[clsProfile.COLUMN_TBL_COL_BASE_TYPE].Value.ToString()))
                    {
                        case ProfileColumnTypeEnum.NumericInteger:
                        case ProfileColumnTypeEnum.NumericReal:
                            dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorNumber;
                            break;
                        case ProfileColumnTypeEnum.DateTime:
                            dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorDateTime;
                            break;
                        case ProfileColumnTypeEnum.String:
                            dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorString;
                            break;
                        default:
                            dgvRow.DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorOther;
                            break;
                    }
                }
                else
                {
                    // Excluded rows turn gray whatever their type.
                    dgvRow.DefaultCellStyle.ForeColor = System.Drawing.Color.DarkGray;
                }
            }
        }

        /// <summary>
        /// Unbinds the column grid and shows it again in place of the error box, which is hidden
        /// and emptied. usrValidateProfile calls this before reading the new schema.
        /// </summary>
        private void usrClearIncludedColumns()
        {
            // Clear current profile input columns
            _dgvProfileColumns.DataSource = null;

            //reset view
            _dgvProfileColumns.Visible = true;
            // Hides the error text from any earlier failed validation.
            this.rtbInputColumnsSQLError.Visible = false;
            this.rtbInputColumnsSQLError.Clear();
        }

        private void tsbInputColumnsValidate_Click(object sender, EventArgs e)
        {
            // The validate button runs the full validation.
            this.usrValidateProfile();
        }

        /// <summary>
        /// Rebuilds the column-settings grid from the source schema. Existing settings are cached
        /// by column name and restored onto columns whose names survive; new columns get defaults
        /// by base type. The grid then feeds ProfileColumns, the profile saves its column table,
        /// and run is enabled.
        /// </summary>
        private void usrValidateProfile()
        {
            if (clsAppDbProfile.CurrentProfile == null) { return; }

            // Cache keyed by column name; Add throws if two grid rows share a name.
            Dictionary<string, clsProfileColumnConfig> configCache = new Dictionary<string, clsProfileColumnConfig>();

            //save original state if it's available so user doesn't have to rebuild
            if (_dgvProfileColumns.DataSource != null)
            {
                //save the state of each column in the columns grid
                foreach (DataRow dr in _dgvProfileColumns.DataSource.Rows)
                {
                    // The name is the key for restoring these settings after the new schema loads.
                    string columnName = dr[clsProfile.COLUMN_TBL_COL_NAME].ToString();

                    clsProfileColumnConfig configItem = new clsProfileColumnConfig();
                    configItem.isConfigIncludeColumn = (bool)dr[clsProfile.COLUMN_TBL_CFG_INCLUDE];

                    configItem.isConfigAnalyzeDistinct = (bool)dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT];
                    configItem.isConfigAnalyzeString = (bool)dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING];
                    configItem.isConfigTestDateTime = (bool)dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME];
                    configItem.ConfigTestDateTimeFormat = dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME_FORMAT].ToString();
                    configItem.isConfigTestNumeric = (bool)dr[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC];

                    // Holds the six settings per name until the new table is bound.
                    configCache.Add(columnName, configItem);
                }
            }

            //build validation results dictionary and data table

            this.usrClearIncludedColumns();

            // The profile type follows the current source buttons, and a new clsDataReader
            // replaces any earlier reader.
            clsAppDbProfile.CurrentProfile.Type = this.usrProfileType;
            clsAppDbProfile.CurrentProfile.DataReader = new clsDataReader();


            if (this.usrProfileType == ProfileTypeEnum.Database)
            {
                // Database source: the parsed query must contain exactly one statement, and it
                // must return a record set; otherwise a message is shown and validation stops with
                // the grid already cleared above.
                clsSQLStatementSet sqlStatementSet = this.txeSQL.usrGetSQLStatementSet();
                if (sqlStatementSet.SQLStatementCount != 1) { clsAppDbProfile.AppMessageBoxInfo(@"Only a single SQL statement is allowed."); return; }
                if (sqlStatementSet.SQLStatements[0].Type != SqlStatementTypeEnum.SqlRecordSetReader) { clsAppDbProfile.AppMessageBoxInfo(@"Only SQL statments that return a dataset are allowed."); return; }

                // The stored ODBC object is handed to the reader before InitializeReader receives
                // the connection string and query text.
                clsAppDbProfile.CurrentProfile.DataReader.SnowflakeConnection = this.usrSnowflakeConnection;

                clsAppDbProfile.CurrentProfile.DataReader.InitializeReader(this.rtbConnection.Text, this.txeSQL.usrText);
            }
            else
            {
                // File source: the script must parse into one statement without a parsing error.
                clsSQLStatementSet sqlStatementSet = this.txeFile.usrGetSQLStatementSet();
                if (sqlStatementSet.SQLStatements.Count != 1) { clsAppDbProfile.AppMessageBoxInfo(@"Only a single SQL statement is allowed."); return; }

                // A parsing error is shown together with the parser's message.
                if (sqlStatementSet.SQLStatements[0].SQLObject.IsParsingError) { clsAppDbProfile.AppMessageBoxInfo(@"Import Statement Parsing Error: " + sqlStatementSet.SQLStatements[0].SQLObject.ParsingErrorMsg); return; }

                // The reader is initialized from the parsed object rather than from the script
                // text.
                clsAppDbProfile.CurrentProfile.DataReader.InitializeReader(sqlStatementSet.SQLStatements[0].SQLObject);
            }

            DataTable dt = null;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                // The reader's schema becomes the columns table; any exception is handled by the
                // catch below.
                dt = clsAppDbProfile.CurrentProfile.BuildInputColumnsDataTable(clsAppDbProfile.CurrentProfile.DataReader.GetDataProfileSchemaTable());
            }
            catch (Exception ex)
            {
                // On failure the grid is hidden, and the error box lists the exception message
                // followed by the profile's stored connection string and SQL, each under a dashed
                // heading.
                _dgvProfileColumns.DataSource = null;
                _dgvProfileColumns.Visible = false;

                rtbInputColumnsSQLError.Visible = true;
                rtbInputColumnsSQLError.Clear();

                rtbInputColumnsSQLError.AppendText(new string('-', 20) + Environment.NewLine);
                rtbInputColumnsSQLError.AppendText(@"-- Error" + Environment.NewLine);
                rtbInputColumnsSQLError.AppendText(new string('-', 20) + Environment.NewLine);
                rtbInputColumnsSQLError.AppendText(ex.Message + Environment.NewLine + Environment.NewLine);

                rtbInputColumnsSQLError.AppendText(new string('-', 20) + Environment.NewLine);
                rtbInputColumnsSQLError.AppendText(@"-- Connection" + Environment.NewLine);
                rtbInputColumnsSQLError.AppendText(new string('-', 20) + Environment.NewLine);
                rtbInputColumnsSQLError.AppendText(clsAppDbProfile.CurrentProfile.ConnectionString + Environment.NewLine + Environment.NewLine);

                rtbInputColumnsSQLError.AppendText(new string('-', 20) + Environment.NewLine);
                rtbInputColumnsSQLError.AppendText(@"-- SQL" + Environment.NewLine);
                rtbInputColumnsSQLError.AppendText(new string('-', 20) + Environment.NewLine);
                rtbInputColumnsSQLError.AppendText(clsAppDbProfile.CurrentProfile.SQL + Environment.NewLine + Environment.NewLine);
            }
            finally
            {
                // The cursor is restored on both paths.
                this.Cursor = Cursors.Default;
                Application.DoEvents();
            }

            //load data

            this.usrLoadAndConfigureDgvProfileColumns(dt);

            //load config:

            if (_dgvProfileColumns.DataSource != null)
            {
                // Writing into the bound DataRows updates the grid through data binding.
                foreach (DataRow dr in _dgvProfileColumns.DataSource.Rows)
                {
                    string columnName = dr[clsProfile.COLUMN_TBL_COL_NAME].ToString();

                    // For example, revalidating after the query gains a column X keeps the earlier
                    // choices for the existing names and gives X defaults.
                    if (configCache.ContainsKey(columnName))
                    {
                        dr[clsProfile.COLUMN_TBL_CFG_INCLUDE] = configCache[columnName].isConfigIncludeColumn;
                        dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT] = configCache[columnName].isConfigAnalyzeDistinct;
                        dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING] = configCache[columnName].isConfigAnalyzeString;
                        dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME] = configCache[columnName].isConfigTestDateTime;
                        dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME_FORMAT] = configCache[columnName].ConfigTestDateTimeFormat;
                        dr[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC] = configCache[columnName].isConfigTestNumeric;
                    }
                    else
                    {
                        //default settings
                        dr[clsProfile.COLUMN_TBL_CFG_INCLUDE] = true;
                        // Defaults: include and distinct on, empty format. Numbers test numeric,
                        // datetimes test datetime, strings get string analysis, and any other type
                        // has every analysis off, including distinct.
                        dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT] = true;
                        dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME_FORMAT] = string.Empty;

                        // The base type text chooses the default group.
                        switch (clsProfileColumn.BaseColumnCatagoryFromString(dr[clsProfile.COLUMN_TBL_COL_BASE_TYPE].ToString()))
                        {
                            case ProfileColumnTypeEnum.NumericInteger:
                            case ProfileColumnTypeEnum.NumericReal:
                                dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING] = false;
                                dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME] = false;
                                dr[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC] = true;
                                break;
                            case ProfileColumnTypeEnum.DateTime:
                                dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING] = false;
                                dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME] = true;
                                dr[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC] = false;
                                break;
                            case ProfileColumnTypeEnum.String:
                                dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING] = true;
                                dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME] = false;
                                dr[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC] = false;
                                break;
                            default:
                                // Unknown categories have distinct turned off again after it was
                                // set on above.
                                dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT] = false;
                                dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING] = false;
                                dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME] = false;
                                dr[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC] = false;
                                break;
                        }
                    }
                }
            }

            //reconfigure column types to represent config settings

            this.usrConfigureIncludedColumns();

            //build profile columns object that has the profiling configuration and validation settings
            //matches DGV that allows user to update configuration

            this.usrRebuildProfileColumnsFromDataGridView();

            //update profile columns table

            clsAppDbProfile.CurrentProfile.SaveProfileColumnsTable();

            //enable run button

            tsbInputColumnsRun.Enabled = true;
        }

        private void usrRebuildProfileColumnsFromDataGridView()
        {
            // Clears ProfileColumns and recreates one clsProfileColumn per grid row, keyed by
            // name, from the id, name, base type and the six settings.
            clsAppDbProfile.CurrentProfile.ProfileColumns.Clear();

            // Without a bound table the dictionary stays empty.
            if (_dgvProfileColumns.DataSource != null)
            {
                foreach (DataRow dr in _dgvProfileColumns.DataSource.Rows)
                {
                    // The id cell is cast straight to int, so the table's id column must hold
                    // Int32 values.
                    clsProfileColumn column = new clsProfileColumn((int)dr[clsProfile.COLUMN_TBL_COL_ID],
                                                dr[clsProfile.COLUMN_TBL_COL_NAME].ToString(),
                                                dr[clsProfile.COLUMN_TBL_COL_BASE_TYPE].ToString());

                    column.isConfigIncludeColumn = (bool)dr[clsProfile.COLUMN_TBL_CFG_INCLUDE];

                    column.isConfigAnalyzeDistinct = (bool)dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT];
                    column.isConfigAnalyzeString = (bool)dr[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING];
                    column.isConfigTestDateTime = (bool)dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME];
                    // The format text may be empty; it is stored as given.
                    column.ConfigTestDateTimeFormat = dr[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME_FORMAT].ToString();
                    column.isConfigTestNumeric = (bool)dr[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC];

                    // Dictionary.Add throws if two rows share a name.
                    clsAppDbProfile.CurrentProfile.ProfileColumns.Add(column.Name, column);
                }
            }
        }

        private void tsbInputColumnsReset_Click(object sender, EventArgs e)
        {
            // Resetting needs a bound grid and a Yes answer.
            if (_dgvProfileColumns.DataSource == null)
            {
                return;
            }

            if (clsAppDbProfile.AppMessageBoxQuestion_YES_No("Reset profile input column selections to default values ?") != DialogResult.Yes)
            {
                return;
            }

            // Writes defaults into the grid cells: include on and format empty. Only strings get
            // distinct and string analysis, numbers test numeric, datetimes test datetime, and
            // other types have every analysis off.
            foreach (DataGridViewRow dgvRow in _dgvProfileColumns.Rows)
            {
                dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_INCLUDE].Value = true;
                dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME_FORMAT].Value = string.Empty;

                // The base type text chooses the group, as in usrValidateProfile.
                switch (clsProfileColumn.BaseColumnCatagoryFromString(dgvRow.Cells[clsProfile.COLUMN_TBL_COL_BASE_TYPE].Value.ToString()))
                {
                    case ProfileColumnTypeEnum.NumericInteger:
                    case ProfileColumnTypeEnum.NumericReal:
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT].Value = false;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING].Value = false;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME].Value = false;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC].Value = true;
                        break;
                    case ProfileColumnTypeEnum.DateTime:
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT].Value = false;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING].Value = false;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME].Value = true;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC].Value = false;
                        break;
                    case ProfileColumnTypeEnum.String:
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT].Value = true;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING].Value = true;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME].Value = false;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC].Value = false;
                        break;
                    default:
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_ANALYZE_DISTINCT].Value = false;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_ANALYZE_STRING].Value = false;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_TEST_DATETIME].Value = false;
                        dgvRow.Cells[clsProfile.COLUMN_TBL_CFG_TEST_NUMERIC].Value = false;
                        break;
                }
            }

            // EndEdit commits the last cell and Refresh repaints; the CellValueChanged handler
            // recolors include changes as they happen.
            _dgvProfileColumns.EndEdit();
            _dgvProfileColumns.Refresh();
        }
        #endregion

        private void tsbInputColumnsRun_Click(object sender, EventArgs e)
        {
            //save config
            this.usrSaveProfile();

            //start async read and pause
            using(frmCancelProfile frm = new frmCancelProfile(clsAppDbProfile.CurrentProfile, @"Profiling"))
            {
                // Runs the profile behind a modal dialog; afterwards usrLoadProfile shows either
                // the results or the error log from the profile's new state.
                frm.ShowDialog(this);
            }

            //load profile - this will reload the profile view if successful
            this.usrLoadProfile();
        }

        /// <summary>
        /// changes the detail 2nd grid to display other values
        /// </summary>
        private void tsbProfileResultsColumnDetail2Button_Click(object sender, EventArgs e)
        {
            // Unchecks every button in the strip and then checks the sender, so the buttons act as
            // one radio group.
            foreach (object item in this.tsProfileResultsColumnDetail2.Items)
            {
                if (item is ToolStripButton)
                {
                    ((ToolStripButton)item).Checked = false;
                }
            }

            ((ToolStripButton)sender).Checked = true;

            // The sender is compared with each button; anything not matched, which leaves the
            // string button, selects String.
            if (sender == this.tsbProfileResultsColumnDetail2DateTime)
            {
                _profileResultsDetail2Selection = ProfileResultsColumnDetail2Enum.Datetime;
            }
            else if (sender == this.tsbProfileResultsColumnDetail2Distinct)
            {
                _profileResultsDetail2Selection = ProfileResultsColumnDetail2Enum.Distinct;
            }
            else if (sender == this.tsbProfileResultsColumnDetail2Numeric)
            {
                _profileResultsDetail2Selection = ProfileResultsColumnDetail2Enum.Numeric;
            }
            else if (sender == this.tsbProfileResultsColumnDetail2PatternA9)
            {
                _profileResultsDetail2Selection = ProfileResultsColumnDetail2Enum.PatternsA9;
            }
            else if (sender == this.tsbProfileResultsColumnDetail2PatternAa9)
            {
                _profileResultsDetail2Selection = ProfileResultsColumnDetail2Enum.PatternsAa9;
            }
            else if (sender == this.tsbProfileResultsColumnDetail2PatternX)
            {
                _profileResultsDetail2Selection = ProfileResultsColumnDetail2Enum.PatternsX;
            }
            else
            {
                _profileResultsDetail2Selection = ProfileResultsColumnDetail2Enum.String;
            }

            //load DGV
            this.LoadDataGridViewColumnDetail2();

        }

        private void tsbProfileSourceButton_Click(object sender, EventArgs e)
        {
            // Any sender other than the database button selects File; usrLoadProfile and Form_Load
            // call this handler directly with a button to switch the source.
            if (sender == this.tsbProfileSourceDatabase)
            {
                this.usrProfileSourceSelection = ProfileSourceEnum.Database;
            }
            else
            {
                this.usrProfileSourceSelection = ProfileSourceEnum.File;
            }

            // The button checks and the panel visibility all follow the single enum value.
            this.tsbProfileSourceDatabase.Checked = (this.usrProfileSourceSelection == ProfileSourceEnum.Database);
            pnlProfileSourceDatabase.Visible = (this.usrProfileSourceSelection == ProfileSourceEnum.Database);

            this.tsbProfileSourceFile.Checked = !(this.usrProfileSourceSelection == ProfileSourceEnum.Database);
            pnlProfileSourceFile.Visible = (this.usrProfileSourceSelection == ProfileSourceEnum.File);

            // The reset-text dropdown applies only to the file source.
            this.tsddbProfileSourceFileResetFile.Visible = (this.usrProfileSourceSelection == ProfileSourceEnum.File);

            // Changing the source invalidates the last validation, so run is disabled.
            tsbInputColumnsRun.Enabled = false;
        }

        private void tsbProfileSourceFileResetFile_Click(object sender, EventArgs e)
        {
        }

        private void tsProfileSourceFileResetFileDelimited_Click(object sender, EventArgs e)
        {
            // Asks before replacing only when the current script has non-blank text.
            if (this.txeFile.usrText.Trim().Length > 0)
            {
                if (clsAppDbProfile.AppMessageBoxQuestion_YES_No("Reset Existing File Text?") != DialogResult.Yes)
                {
                    return;
                }
            }

            // Replaces the script with the delimited example supplied by clsSQLObject.
            this.txeFile.usrText = clsSQLObject.ExampleReadTextDelimited;
        }

        private void tsProfileSourceFileResetFileFixedWidth_Click(object sender, EventArgs e)
        {
            // Same confirmation rule as the delimited reset.
            if (this.txeFile.usrText.Trim().Length > 0)
            {
                if (clsAppDbProfile.AppMessageBoxQuestion_YES_No("Reset Existing File Text?") != DialogResult.Yes)
                {
                    return;
                }
            }

            // Replaces the script with the fixed-width example supplied by clsSQLObject.
            this.txeFile.usrText = clsSQLObject.ExampleReadTextFixedWidth;
        }

        private void linkDateTimeFormatStrings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes a web address to Process.Start, which opens it with the system's default
            // handler.
            System.Diagnostics.Process.Start("https://docs.microsoft.com/en-us/dotnet/standard/base-types/custom-date-and-time-format-strings");
        }


        #region get results columns

        /// <summary>
        /// Setting true shows every summary column; setting false hides each column whose values
        /// are all empty. Columns are matched by Name, which keeps the '#' and '~' that the header
        /// text loses.
        /// </summary>
        private bool usrIsDisplayEmptyColumns
        {
            get
            {
                return _usrIsDisplayEmptyColumns;
            }

            set
            {
                // The button text names the action the next click will take.
                _usrIsDisplayEmptyColumns = value;

                if (_usrIsDisplayEmptyColumns)
                {
                    this.tsbProfileResultsColumnsShowHide.Text = @"hide empty columns";

                    // Showing restores every column, including any hidden earlier.
                    for (int columnIndex = 0; columnIndex < dgvColumns.ColumnCount; columnIndex++)
                    {
                        dgvColumns.Columns[columnIndex].Visible = true;
                    }
                }
                else
                {
                    this.tsbProfileResultsColumnsShowHide.Text = @"show empty columns";

                    // Hiding checks each column on its own and never shows a column again.
                    for (int columnIndex = 0; columnIndex < dgvColumns.ColumnCount; columnIndex++)
                    {
                        bool isEmpty = true;

                        //numeric min/max columns are empty only when all values are null
                        if (dgvColumns.Columns[columnIndex].Name == @"#numeric~min~value" ||
                            dgvColumns.Columns[columnIndex].Name == @"#numeric~max~value")
                        {
                            // The min and max columns count as empty only when every value is
                            // DBNull, since 0 is a real minimum or maximum.
                            for (int rowIndex = 0; rowIndex < dgvColumns.RowCount; rowIndex++)
                            {
                                if (dgvColumns[columnIndex, rowIndex].Value != System.DBNull.Value)
                                {
                                    isEmpty = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            //other columns are empty when all values are null or zero
                            for (int rowIndex = 0; rowIndex < dgvColumns.RowCount; rowIndex++)
                            {
                                // Other columns count as empty when every value is DBNull or
                                // prints as '0'; for example, a count column holding 0, 0, 0 is
                                // hidden.
                                if (dgvColumns[columnIndex, rowIndex].Value != System.DBNull.Value && dgvColumns[columnIndex, rowIndex].Value.ToString() != @"0")
                                {
                                    isEmpty = false;
                                    break;
                                }
                            }
                        }

                        if (isEmpty)
                        {
                            // Hidden columns keep their data and can be shown again through the
                            // setter.
                            dgvColumns.Columns[columnIndex].Visible = false;
                        }
                    }
                }
            }
        }

        private void tsbProfileResultsColumnsShowHide_Click(object sender, EventArgs e)
        {
            // Each click flips the setting and runs the setter's show or hide pass.
            usrIsDisplayEmptyColumns = !(usrIsDisplayEmptyColumns);
        }

        private void tsbProfileResultsColumnsToggleDetail_Click(object sender, EventArgs e)
        {
            // Flips the summary panel; the next line reads the new value, so the two panels always
            // differ.
            this.pnlProfileResultsColumns.Visible = !(this.pnlProfileResultsColumns.Visible);
            this.pnlProfileResultsColumnDetail.Visible = !(this.pnlProfileResultsColumns.Visible);

            // Back in summary view the combo is hidden and emptied with the ignore flag set, so
            // clearing does not move the grid.
            if (this.pnlProfileResultsColumns.Visible)
            {
                //Results of button are in effect, so I opposite the verbage of ON and OFF
                this.tsbProfileResultsColumnsToggleDetail.Text = @"show field details";

                this.tscboProfileResultsColumns.Visible = false;

                _is_Ignore_tscboProfileResultsColumns_SelectedIndexChanged = true;
                this.tscboProfileResultsColumns.Items.Clear();
                _is_Ignore_tscboProfileResultsColumns_SelectedIndexChanged = false;

                // Returns focus to the summary grid.
                dgvColumns.Focus();
            }
            else
            {
                //Results of button are in effect, so I opposite the verbage of ON and OFF
                this.tsbProfileResultsColumnsToggleDetail.Text = @"show profile summary";

                // The flag stays set through the whole refill and the index assignment below, and
                // is cleared only afterwards.
                _is_Ignore_tscboProfileResultsColumns_SelectedIndexChanged = true;
                this.tscboProfileResultsColumns.Items.Clear();

                int itemEstimatedWidth = 0;

                using (Graphics graphics = this.CreateGraphics())
                {
                    // Fills the combo with the name from summary column 1 of each row, so combo
                    // index i matches grid row i.
                    for (int i = 0; i < dgvColumns.RowCount; i++)
                    {
                        string itemText = dgvColumns[1, i].Value.ToString();

                        // Keeps the widest measured name in the combo's font.
                        itemEstimatedWidth = Math.Max((int)graphics.MeasureString(itemText, this.tscboProfileResultsColumns.Font).Width, itemEstimatedWidth);
                        this.tscboProfileResultsColumns.Items.Add(itemText);
                    }
                }

                // Adds 20 pixels; for example, a widest name measured at 143.6 pixels truncates to
                // 143 and gives a width of 163.
                itemEstimatedWidth = itemEstimatedWidth + 20;

                this.tscboProfileResultsColumns.Size = new Size(itemEstimatedWidth, this.tscboProfileResultsColumns.Height);
                this.tscboProfileResultsColumns.DropDownWidth = itemEstimatedWidth;
                // Needs a current summary row and selects the matching combo entry.
                this.tscboProfileResultsColumns.SelectedIndex = dgvColumns.CurrentRow.Index;

                _is_Ignore_tscboProfileResultsColumns_SelectedIndexChanged = false;

                // The combo is shown only after it has been filled.
                this.tscboProfileResultsColumns.Visible = true;

                // Moves focus to the left detail grid.
                dgvColumnDetailAll.Focus();
            }
        }

        private void tscboProfileResultsColumns_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Ignored during programmatic refills of the combo.
            if (_is_Ignore_tscboProfileResultsColumns_SelectedIndexChanged) { return ; }

            // Keeps the current column and changes only the row.
            int columnIndex = dgvColumns.CurrentCell.ColumnIndex;

            // Moving the current cell restarts the detail timer, which reloads both detail grids
            // for the chosen column.
            dgvColumns.CurrentCell = dgvColumns[columnIndex, this.tscboProfileResultsColumns.SelectedIndex];
        }

        #endregion

        // Export results to Excel

        private void tsbAppExportToExcel_Click(object sender, System.EventArgs e)
        {
            // Exports a completed profile to an .xlsx workbook with worksheets Input,
            // Configuration, Results and one sheet per included column; the chosen folder is
            // remembered for the next export.
            clsProfile profile = clsAppDbProfile.CurrentProfile;

            if (profile == null) { return; }
            // Only completed profiles have results to export.
            if (!profile.IsCompleted) { return; }

            bool isSavedToEexcel = false;
            string excelFileName = string.Empty;

            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.InitialDirectory = clsAppSettings.ProfileToExcel_LastFolder;

                //FileName is combination of dbp file minus extension plus xlsx
                FileInfo fiProfile = new FileInfo(profile.FileName);
                // The suggested name is the profile file name without its extension plus .xlsx;
                // for example, sales.dbp becomes sales.xlsx in the last export folder.
                dialog.FileName = Path.Combine(dialog.InitialDirectory, fiProfile.Name.Substring(0, fiProfile.Name.Length - fiProfile.Extension.Length) + @".xlsx");

                dialog.Title = @"Export Profile to Excel File";
                dialog.CheckPathExists = true;
                dialog.OverwritePrompt = true;
                dialog.DefaultExt = @"xlsx";
                dialog.Filter = @"Excel files (*.xlsx)|*.xlsx|All files (*.*)|*.*";
                dialog.RestoreDirectory = true;
                dialog.ValidateNames = true;

                DialogResult result = dialog.ShowDialog();

                if (result != DialogResult.OK)
                {
                    return;
                }
                else
                {
                    // The folder is saved only after OK.
                    clsAppSettings.ProfileToExcel_LastFolder = new System.IO.FileInfo(dialog.FileName).DirectoryName;
                }

                excelFileName = dialog.FileName;
            }

            try
            {
                // The status label shows the target while the workbook is built.
                tsslStatus.Text = @"Saving " + excelFileName + @" ...";

                Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                FileInfo fi = new FileInfo(excelFileName);
                // An existing workbook is deleted first, with read-only cleared, so the package
                // starts empty instead of opening the old file.
                if (fi.Exists)
                {
                    fi.Attributes = FileAttributes.Normal;
                    File.Delete(fi.FullName);
                }

                using (OfficeOpenXml.ExcelPackage excel = new OfficeOpenXml.ExcelPackage(fi))
                {
                    // Makes the Worksheets collection zero-based; cell, row and column addresses
                    // below stay 1-based.
                    excel.Compatibility.IsWorksheets1Based = false;


                    //first worksheet - make input work sheet

                    //build log - mimic how log is displayed
                    StringBuilder logData = new StringBuilder();

                    // Input sheet text: a banner, the run log, then either the file script or the
                    // connection string and SQL, each block set off by 60-dash lines.
                    logData.AppendLine(new string('-', 60));
                    logData.AppendLine(@"dbProfile Results  (see Dana Whitfield for questions using dbProfile)");
                    logData.AppendLine(new string('-', 60));

                    logData.AppendLine();
                    logData.AppendLine(profile.Log);

                    logData.AppendLine();
                    logData.AppendLine(new string('-', 60));
                    logData.AppendLine();

                    // A file profile shows its import script; a database profile shows its
                    // connection string and query, separated by blank lines.
                    if (profile.Type == ProfileTypeEnum.File)
                    {
                        logData.AppendLine(profile.FileText);
                    }
                    else
                    {
                        logData.AppendLine(profile.ConnectionString);
                        logData.AppendLine();
                        logData.AppendLine();
                        logData.AppendLine(profile.SQL);
                    }

                    logData.AppendLine();
                    logData.AppendLine(new string('-', 60));


                    //-----------------------------------
                    //-- define worksheet

                    OfficeOpenXml.ExcelWorksheet workSheetInput = excel.Workbook.Worksheets.Add(@"Input");
                    workSheetInput.Cells.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Top;

                    // Writes one line per row into column A, starting at row 1; ReadLine returns
                    // null after the last line.
                    int r = 1;
                    using (StringReader reader = new StringReader(logData.ToString()))
                    {
                        while (true)
                        {
                            string line = reader.ReadLine();
                            if (line == null) { break; }
                            workSheetInput.Cells[r++, 1].Value = line;
                        }
                    }

                    // A monospaced font keeps the dashed lines and script text aligned.
                    workSheetInput.Cells.Style.Font.Name = @"Consolas";

                    // Each sheet is protected but still allows formatting, filtering and selecting
                    // locked or unlocked cells.
                    workSheetInput.Protection.AllowFormatColumns = true;
                    workSheetInput.Protection.AllowFormatRows = true;
                    workSheetInput.Protection.AllowFormatCells = true;
                    workSheetInput.Protection.AllowAutoFilter = true;
                    workSheetInput.Protection.AllowSelectLockedCells = true;
                    workSheetInput.Protection.AllowSelectUnlockedCells = true;
                    workSheetInput.Protection.IsProtected = true;

                    //-------------------

                    OfficeOpenXml.ExcelWorksheet workSheetConfig = excel.Workbook.Worksheets.Add(@"Configuration");
                    workSheetConfig.Cells.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Top;

                    // LoadFromDataTable with headers puts the header in row 1, so data rows run
                    // from 2 to Count + 1; for example, 10 rows fill rows 2 to 11.
                    DataTable dtConfig = clsAppDbProfile.CurrentProfile.ValidationDataTable2();
                    workSheetConfig.Cells.LoadFromDataTable(dtConfig, true);

                    //color-code cells

                    for (int rowIndex = 2; rowIndex <= dtConfig.Rows.Count + 1; rowIndex++)     //first row is header row
                    {
                        // An empty cell in column 4 turns the row light gray; otherwise the row is
                        // colored by the base type text in column 3.
                        if (workSheetConfig.Cells[rowIndex, 4].Value == null)
                        {
                            //the data doesn't exist in the loaded file
                            workSheetConfig.Row(rowIndex).Style.Font.Color.SetColor(System.Drawing.Color.LightGray);
                        }
                        else
                        {
                            // Text reads the cell's displayed string for the category lookup.
                            ProfileColumnTypeEnum profileColumnType = clsProfileColumn.BaseColumnCatagoryFromString(workSheetConfig.Cells[rowIndex, 3].Text);
                            switch (profileColumnType)
                            {
                                case ProfileColumnTypeEnum.NumericInteger:
                                case ProfileColumnTypeEnum.NumericReal:
                                    workSheetConfig.Row(rowIndex).Style.Font.Color.SetColor(clsAppSettings.Application_FieldColorNumber);
                                    break;
                                case ProfileColumnTypeEnum.DateTime:
                                    workSheetConfig.Row(rowIndex).Style.Font.Color.SetColor(clsAppSettings.Application_FieldColorDateTime);
                                    break;
                                case ProfileColumnTypeEnum.String:
                                    workSheetConfig.Row(rowIndex).Style.Font.Color.SetColor(clsAppSettings.Application_FieldColorString);
                                    break;
                                default:
                                    workSheetConfig.Row(rowIndex).Style.Font.Color.SetColor(clsAppSettings.Application_FieldColorOther);
                                    break;
                            }
                        }
                    }

                    //autofit
                    workSheetConfig.Cells.AutoFitColumns(12d, 100d);

                    //freeze first row
                    workSheetConfig.View.FreezePanes(2, 1);

                    //format header
                    workSheetConfig.Row(1).Style.Font.Bold = true;
                    // The header row gets a solid light fill and a thin bottom border.
                    workSheetConfig.Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    workSheetConfig.Row(1).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.WhiteSmoke);
                    workSheetConfig.Row(1).Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                    //protect
                    workSheetConfig.Protection.AllowFormatColumns = true;
                    workSheetConfig.Protection.AllowFormatRows = true;
                    workSheetConfig.Protection.AllowFormatCells = true;
                    workSheetConfig.Protection.AllowAutoFilter = true;
                    workSheetConfig.Protection.AllowSelectLockedCells = true;
                    workSheetConfig.Protection.AllowSelectUnlockedCells = true;
                    // Protection is switched on after the allowances are set.
                    workSheetConfig.Protection.IsProtected = true;

                    //-------------------

                    OfficeOpenXml.ExcelWorksheet workSheetResults = excel.Workbook.Worksheets.Add(@"Results");
                    workSheetResults.Cells.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Top;

                    // The Results sheet is loaded from ColumnsDataTable2 with headers in row 1.
                    DataTable dtResults = clsAppDbProfile.CurrentProfile.ColumnsDataTable2();
                    workSheetResults.Cells.LoadFromDataTable(dtResults, true);

                    //load in results - color-code rows

                    for (int rowIndex = 2; rowIndex <= dtResults.Rows.Count + 1; rowIndex++)     //first row is header row
                    {
                        // On this sheet the base type is in column 4.
                        ProfileColumnTypeEnum profileColumnType = clsProfileColumn.BaseColumnCatagoryFromString(workSheetResults.Cells[rowIndex, 4].Text);
                        switch (profileColumnType)
                        {
                            case ProfileColumnTypeEnum.NumericInteger:
                            case ProfileColumnTypeEnum.NumericReal:
                                workSheetResults.Row(rowIndex).Style.Font.Color.SetColor(clsAppSettings.Application_FieldColorNumber);
                                break;
                            case ProfileColumnTypeEnum.DateTime:
                                workSheetResults.Row(rowIndex).Style.Font.Color.SetColor(clsAppSettings.Application_FieldColorDateTime);
                                break;
                            case ProfileColumnTypeEnum.String:
                                workSheetResults.Row(rowIndex).Style.Font.Color.SetColor(clsAppSettings.Application_FieldColorString);
                                break;
                            default:
                                workSheetResults.Row(rowIndex).Style.Font.Color.SetColor(clsAppSettings.Application_FieldColorOther);
                                break;
                        }
                    }

                    //format percent and integer

                    for (int columnIndex = 1; columnIndex <= dtResults.Columns.Count; columnIndex++)
                    {
                        // A header prefix sets the number format for the whole column: '%' gives a
                        // percent with four decimals and '#' an integer with group separators. The
                        // prefix is then removed from the header text.
                        if (workSheetResults.Cells[1, columnIndex].Text.StartsWith(@"%"))
                        {
                            workSheetResults.Column(columnIndex).Style.Numberformat.Format = @"0.0000%";
                            workSheetResults.Cells[1, columnIndex].Value = workSheetResults.Cells[1, columnIndex].Text.Substring(1);
                        }
                        else if (workSheetResults.Cells[1, columnIndex].Text.StartsWith(@"#"))
                        {
                            workSheetResults.Column(columnIndex).Style.Numberformat.Format = @"#,##0";
                            workSheetResults.Cells[1, columnIndex].Value = workSheetResults.Cells[1, columnIndex].Text.Substring(1);
                        }
                    }

                    //autofit
                    workSheetResults.Cells.AutoFitColumns(12d, 100d);

                    //freeze first row and first 2 columns
                    workSheetResults.View.FreezePanes(2, 3);

                    //format header
                    workSheetResults.Row(1).Style.Font.Bold = true;
                    // Same header styling as the Configuration sheet.
                    workSheetResults.Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                    workSheetResults.Row(1).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.WhiteSmoke);
                    workSheetResults.Row(1).Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                    //protect
                    workSheetResults.Protection.AllowFormatColumns = true;
                    workSheetResults.Protection.AllowFormatRows = true;
                    workSheetResults.Protection.AllowFormatCells = true;
                    workSheetResults.Protection.AllowAutoFilter = true;
                    workSheetResults.Protection.AllowSelectLockedCells = true;
                    workSheetResults.Protection.AllowSelectUnlockedCells = true;
                    // Results are protected with the same allowances as the other sheets.
                    workSheetResults.Protection.IsProtected = true;


                    //------ add additional worksheets that has detail - should use same layout as above to make it flow together...

                    foreach (clsProfileColumn col in profile.ProfileColumns.Values)
                    {
                        // One sheet per included column, named 'N - name' with N the one-based
                        // index; for example, index 0 named id gives '1 - id'.
                        if (col.isConfigIncludeColumn == true)
                        {
                            OfficeOpenXml.ExcelWorksheet workSheetColumn = excel.Workbook.Worksheets.Add($"{col.Index + 1} - {col.Name}");
                            workSheetColumn.Cells.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Top;

                            // Starts from the same table the left detail grid shows. A third
                            // column is added because each section row appended below has three
                            // values.
                            DataTable dtColumnDetail = profile.ColumnDetail(col.Index);

                            // Add a dummy column to fill the right side:
                            dtColumnDetail.Columns.Add(@"-");                   

                            // Each enabled analysis adds a blank row, a '<b>' title and then its
                            // rows. Distinct, lengths and patterns keep at most the first 25 rows;
                            // numeric, datetime and character counts keep all of them.
                            if (col.isConfigAnalyzeDistinct)
                            {
                                DataTable dtDetail = profile.ColumnDetailDistinct(col.Index);
                                if (dtDetail.Rows.Count > 0)
                                {
                                    dtColumnDetail.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value });
                                    dtColumnDetail.Rows.Add(new object[] { @"<b>Top 25 Distinct Values", System.DBNull.Value, System.DBNull.Value });
                                    // The loop takes at most 25 rows. For example, 30 rows give 25
                                    // and 10 rows give 10.
                                    for (int j = 0; j < 25 && j < dtDetail.Rows.Count; j++)
                                    {
                                        // ItemArray copies the source row's values, so a detail
                                        // table may not have more columns than dtColumnDetail.
                                        dtColumnDetail.Rows.Add(dtDetail.Rows[j].ItemArray);
                                    }
                                }
                            }

                            // Numeric analysis rows are appended in full.
                            if (col.isConfigTestNumeric)
                            {
                                DataTable dtDetail = profile.ColumnDetailNumeric(col.Index);
                                if (dtDetail.Rows.Count > 0)
                                {
                                    dtColumnDetail.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value });
                                    dtColumnDetail.Rows.Add(new object[] { @"<b>Numeric Analysis", System.DBNull.Value, System.DBNull.Value });
                                    foreach(DataRow dr in dtDetail.Rows)
                                    {
                                        dtColumnDetail.Rows.Add(dr.ItemArray);
                                    }
                                }
                            }

                            // Datetime analysis rows are appended in full.
                            if (col.isConfigTestDateTime)
                            {
                                DataTable dtDetail = profile.ColumnDetailDatetime(col.Index);
                                if (dtDetail.Rows.Count > 0)
                                {
                                    dtColumnDetail.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value });
                                    dtColumnDetail.Rows.Add(new object[] { @"<b>DateTime Analysis", System.DBNull.Value, System.DBNull.Value });
                                    foreach (DataRow dr in dtDetail.Rows)
                                    {
                                        dtColumnDetail.Rows.Add(dr.ItemArray);
                                    }
                                }
                            }

                            // String analysis adds five sections in order: trimmed lengths,
                            // pattern X, pattern A9, pattern Aa9 and character counts.
                            if (col.isConfigAnalyzeString)
                            {
                                DataTable dtDetail = profile.ColumnDetailLengthTrimmed(col.Index);
                                if (dtDetail.Rows.Count > 0)
                                {
                                    dtColumnDetail.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value });
                                    dtColumnDetail.Rows.Add(new object[] { @"<b>Top 25 Field Lengths", System.DBNull.Value, System.DBNull.Value });
                                    for (int j = 0; j < 25 && j < dtDetail.Rows.Count; j++)
                                    {
                                        dtColumnDetail.Rows.Add(dtDetail.Rows[j].ItemArray);
                                    }
                                }

                                // The same dtDetail variable is reused for each pattern section.
                                dtDetail = profile.ColumnDetailPatternX(col.Index);
                                if (dtDetail.Rows.Count > 0)
                                {
                                    dtColumnDetail.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value });
                                    dtColumnDetail.Rows.Add(new object[] { @"<b>Top 25 Pattern X", System.DBNull.Value, System.DBNull.Value });
                                    for (int j = 0; j < 25 && j < dtDetail.Rows.Count; j++)
                                    {
                                        dtColumnDetail.Rows.Add(dtDetail.Rows[j].ItemArray);
                                    }
                                }

                                dtDetail = profile.ColumnDetailPatternA9(col.Index);
                                if (dtDetail.Rows.Count > 0)
                                {
                                    dtColumnDetail.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value });
                                    dtColumnDetail.Rows.Add(new object[] { @"<b>Top 25 Pattern A9", System.DBNull.Value, System.DBNull.Value });
                                    for (int j = 0; j < 25 && j < dtDetail.Rows.Count; j++)
                                    {
                                        dtColumnDetail.Rows.Add(dtDetail.Rows[j].ItemArray);
                                    }
                                }

                                dtDetail = profile.ColumnDetailPatternAa9(col.Index);
                                if (dtDetail.Rows.Count > 0)
                                {
                                    dtColumnDetail.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value });
                                    dtColumnDetail.Rows.Add(new object[] { @"<b>Top 25 Pattern Aa9", System.DBNull.Value, System.DBNull.Value });
                                    for (int j = 0; j < 25 && j < dtDetail.Rows.Count; j++)
                                    {
                                        dtColumnDetail.Rows.Add(dtDetail.Rows[j].ItemArray);
                                    }
                                }

                                // Character counts are appended without a row limit.
                                dtDetail = profile.ColumnDetailCharacterCounts(col.Index);
                                if (dtDetail.Rows.Count > 0)
                                {
                                    dtColumnDetail.Rows.Add(new object[] { System.DBNull.Value, System.DBNull.Value, System.DBNull.Value });
                                    dtColumnDetail.Rows.Add(new object[] { @"<b>Character Analysis", System.DBNull.Value, System.DBNull.Value });

                                    foreach (DataRow dr in dtDetail.Rows)
                                    {
                                        dtColumnDetail.Rows.Add(dr.ItemArray);
                                    }
                                }
                            }


                            // Labels starting with 'dummy' are blanked; the match is made on
                            // lower-cased text.
                            for (int rowIndex = 0; rowIndex < dtColumnDetail.Rows.Count; rowIndex++)
                            {
                                if (dtColumnDetail.Rows[rowIndex][0].ToString().ToLower().StartsWith(@"dummy"))
                                {
                                    dtColumnDetail.Rows[rowIndex][0] = System.DBNull.Value;
                                }
                            }

                            // Header row 1 shows the table's column names, and data starts at row
                            // 2.
                            workSheetColumn.Cells.LoadFromDataTable(dtColumnDetail, true);

                            // Column B is left-aligned.
                            workSheetColumn.Column(2).Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Left;

                            // For each row, a '%' or '#' label sets the number format of the value
                            // cell and converts its text to a double; '<b>' and '<h>' labels
                            // become bold titles. All prefixes are removed from column A.
                            for (int rowIndex = 2; rowIndex <= dtColumnDetail.Rows.Count + 1; rowIndex++)     //first row is header row
                            {
                                string columnFormat = string.Empty;

                                if (workSheetColumn.Cells[rowIndex, 1].Text.StartsWith(@"%"))
                                {
                                    columnFormat = @"0.0000%";
                                }
                                else if (workSheetColumn.Cells[rowIndex, 1].Text.StartsWith(@"#"))
                                {
                                    columnFormat = @"#,##0";
                                }

                                if (columnFormat.Length > 0)
                                {
                                    // The prefix is removed before the format is applied to the
                                    // value cell.
                                    workSheetColumn.Cells[rowIndex, 1].Value = workSheetColumn.Cells[rowIndex, 1].Text.Substring(1);
                                    workSheetColumn.Cells[rowIndex, 2].Style.Numberformat.Format = columnFormat;
                                    //the values are loaded as text - convert them to numeric so the format applies
                                    if (workSheetColumn.Cells[rowIndex, 2].Value != null)
                                    {
                                        // double.Parse uses the current culture, so the text must
                                        // be numeric in that culture's format.
                                        workSheetColumn.Cells[rowIndex, 2].Value = double.Parse(workSheetColumn.Cells[rowIndex, 2].Value.ToString());
                                    }
                                }

                                if (workSheetColumn.Cells[rowIndex, 1].Text.StartsWith(@"<b>") || workSheetColumn.Cells[rowIndex, 1].Text.StartsWith(@"<h>"))
                                {
                                    // The three-character tag is removed and the title is made
                                    // bold.
                                    workSheetColumn.Cells[rowIndex, 1].Value = workSheetColumn.Cells[rowIndex, 1].Text.Substring(3);
                                    workSheetColumn.Cells[rowIndex, 1].Style.Font.Bold = true;
                                }

                            }

                            //autofit
                            workSheetColumn.Cells.AutoFitColumns(12d, 100d);

                            //freeze first row
                            workSheetColumn.View.FreezePanes(2, 1);

                            //format header
                            workSheetColumn.Row(1).Style.Font.Bold = true;
                            // Each column sheet gets the same header styling and protection as the
                            // summary sheets.
                            workSheetColumn.Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            workSheetColumn.Row(1).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.WhiteSmoke);
                            workSheetColumn.Row(1).Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                            //protect
                            workSheetColumn.Protection.AllowFormatColumns = true;
                            workSheetColumn.Protection.AllowFormatRows = true;
                            workSheetColumn.Protection.AllowFormatCells = true;
                            workSheetColumn.Protection.AllowAutoFilter = true;
                            workSheetColumn.Protection.AllowSelectLockedCells = true;
                            workSheetColumn.Protection.AllowSelectUnlockedCells = true;
                            // Protection is switched on last.
                            workSheetColumn.Protection.IsProtected = true;
                        }
                    }


                    //save
                    excel.Save();

                    // Set only after Save has finished, so the open prompt appears only for a
                    // workbook that was written.
                    isSavedToEexcel = true;
                    tsslStatus.Text = string.Empty;

                    Cursor = Cursors.Default;
                }
            }
            catch (Exception exception)
            {
                // On failure the status and cursor are restored and the message is shown; the open
                // prompt below is skipped.
                tsslStatus.Text = string.Empty;

                Cursor = Cursors.Default;

                clsAppDbProfile.AppMessageBoxError(@"Error exporting to Excel:" + "\n\n" + exception.Message);
            }

            if (isSavedToEexcel)
            {
                // After a successful export the user may open the workbook through
                // clsAppUtility.ShellExecute.
                if (clsAppDbProfile.AppMessageBoxQuestion_YES_No("Profile successfully exported to Excel workbook:\n\n" + excelFileName + "\n\n" + @"Open in Excel?") == DialogResult.Yes)
                {
                    clsAppUtility.ShellExecute(excelFileName);
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for components such as the two context menus created in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// When called with disposing true, releases the component container before disposing the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: a menu, a toolbar, three tabs (input, results, log), two
        /// context menus and a status strip, and wires their events and the form's Load, Shown and
        /// FormClosing handlers. Some controls start hidden or disabled, and the constructor and
        /// usrLoadProfile adjust docking and visibility afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAppDbProfile));
            this.msApp = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToolsSearchLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsApp = new System.Windows.Forms.ToolStrip();
            this.tsbAppFileNew = new System.Windows.Forms.ToolStripButton();
            this.tsbAppFileOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAppExportToExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAppProfileClear = new System.Windows.Forms.ToolStripButton();
            this.tsbAppFileSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsbAppSearchLog = new System.Windows.Forms.ToolStripButton();
            this.tpgProfileResults = new System.Windows.Forms.TabPage();
            this.pnlProfileResultsColumnDetail = new System.Windows.Forms.Panel();
            this.pnlProfileResultsColumnDetail2 = new System.Windows.Forms.Panel();
            this.pnlProfileResultsColumnDetail2Header = new System.Windows.Forms.Panel();
            this.tsProfileResultsColumnDetail2 = new System.Windows.Forms.ToolStrip();
            this.tsbProfileResultsColumnDetail2Distinct = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbProfileResultsColumnDetail2Numeric = new System.Windows.Forms.ToolStripButton();
            this.tsbProfileResultsColumnDetail2DateTime = new System.Windows.Forms.ToolStripButton();
            this.tsbProfileResultsColumnDetail2String = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbProfileResultsColumnDetail2PatternX = new System.Windows.Forms.ToolStripButton();
            this.tsbProfileResultsColumnDetail2PatternA9 = new System.Windows.Forms.ToolStripButton();
            this.tsbProfileResultsColumnDetail2PatternAa9 = new System.Windows.Forms.ToolStripButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlProfileResultsColumnDetail1 = new System.Windows.Forms.Panel();
            this.pnlProfileResultsColumns = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbProfileResultsColumnsToggleDetail = new System.Windows.Forms.ToolStripButton();
            this.tsbProfileResultsColumnsShowHide = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tscboProfileResultsColumns = new System.Windows.Forms.ToolStripComboBox();
            this.tpgProfileInput = new System.Windows.Forms.TabPage();
            this.pnlInputColumns = new System.Windows.Forms.Panel();
            this.rtbInputColumnsSQLError = new System.Windows.Forms.RichTextBox();
            this.pnlInputColumnsTop = new System.Windows.Forms.Panel();
            this.linkDateTimeFormatStrings = new System.Windows.Forms.LinkLabel();
            this.tsInputColumns = new System.Windows.Forms.ToolStrip();
            this.tsbInputColumnsValidate = new System.Windows.Forms.ToolStripButton();
            this.tsbInputColumnsRun = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbInputColumnsReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.splInputSQL = new System.Windows.Forms.Splitter();
            this.pnlInputSQL = new System.Windows.Forms.Panel();
            this.pnlProfileSourceFile = new System.Windows.Forms.Panel();
            this.rtbFile = new System.Windows.Forms.RichTextBox();
            this.pnlProfileSourceDatabase = new System.Windows.Forms.Panel();
            this.pnlSQL = new System.Windows.Forms.Panel();
            this.rtbSQL = new System.Windows.Forms.RichTextBox();
            this.pnlSQLControls = new System.Windows.Forms.Panel();
            this.lblSQL = new System.Windows.Forms.Label();
            this.splProfileSourceDatabase = new System.Windows.Forms.Splitter();
            this.pnlConnection = new System.Windows.Forms.Panel();
            this.rtbConnection = new System.Windows.Forms.RichTextBox();
            this.pnlConnectionControls = new System.Windows.Forms.Panel();
            this.lnkConnection = new System.Windows.Forms.LinkLabel();
            this.lnkConnectionValidate = new System.Windows.Forms.LinkLabel();
            this.pnlProfileSourceHeader = new System.Windows.Forms.Panel();
            this.tsProfileSource = new System.Windows.Forms.ToolStrip();
            this.tsbProfileSourceDatabase = new System.Windows.Forms.ToolStripButton();
            this.tsbProfileSourceFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbProfileSourceFileResetFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsProfileSourceFileResetFileDelimited = new System.Windows.Forms.ToolStripMenuItem();
            this.tsProfileSourceFileResetFileFixedWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.tabProfile = new System.Windows.Forms.TabControl();
            this.tpgProfileLog = new System.Windows.Forms.TabPage();
            this.rtbLog = new System.Windows.Forms.RichTextBox();
            this.cmsDataGridView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDataGridViewCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDataGridViewCopySpecial = new System.Windows.Forms.ToolStripMenuItem();
            this.ssApp = new System.Windows.Forms.StatusStrip();
            this.tsslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslFileSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslAppDataFolder = new System.Windows.Forms.ToolStripStatusLabel();
            this.cmsProfileColumns = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiProfileColumnsSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProfileColumnsUnselect = new System.Windows.Forms.ToolStripMenuItem();
            this.msApp.SuspendLayout();
            this.tsApp.SuspendLayout();
            this.tpgProfileResults.SuspendLayout();
            this.pnlProfileResultsColumnDetail.SuspendLayout();
            this.pnlProfileResultsColumnDetail2Header.SuspendLayout();
            this.tsProfileResultsColumnDetail2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tpgProfileInput.SuspendLayout();
            this.pnlInputColumns.SuspendLayout();
            this.pnlInputColumnsTop.SuspendLayout();
            this.tsInputColumns.SuspendLayout();
            this.pnlInputSQL.SuspendLayout();
            this.pnlProfileSourceFile.SuspendLayout();
            this.pnlProfileSourceDatabase.SuspendLayout();
            this.pnlSQL.SuspendLayout();
            this.pnlSQLControls.SuspendLayout();
            this.pnlConnection.SuspendLayout();
            this.pnlConnectionControls.SuspendLayout();
            this.pnlProfileSourceHeader.SuspendLayout();
            this.tsProfileSource.SuspendLayout();
            this.tabProfile.SuspendLayout();
            this.tpgProfileLog.SuspendLayout();
            this.cmsDataGridView.SuspendLayout();
            this.ssApp.SuspendLayout();
            this.cmsProfileColumns.SuspendLayout();
            this.SuspendLayout();
            // 
            // msApp
            // 
            this.msApp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiTools,
            this.tsmiHelp});
            this.msApp.Location = new System.Drawing.Point(0, 0);
            this.msApp.Name = "msApp";
            this.msApp.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.msApp.Size = new System.Drawing.Size(1020, 24);
            this.msApp.TabIndex = 0;
            this.msApp.Text = "menuStrip1";
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFileNew,
            this.tsmiFileOpen,
            this.tsmiFileSaveAs,
            this.toolStripMenuItem1,
            this.tsmiFileExit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(37, 20);
            this.tsmiFile.Text = "&File";
            // 
            // tsmiFileNew
            // 
            this.tsmiFileNew.Image = global::dbProfile.Properties.Resources.FileNew;
            this.tsmiFileNew.Name = "tsmiFileNew";
            this.tsmiFileNew.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.tsmiFileNew.Size = new System.Drawing.Size(158, 22);
            this.tsmiFileNew.Text = "&New ...";
            this.tsmiFileNew.Click += new System.EventHandler(this.tsmiFileNew_Click);
            // 
            // tsmiFileOpen
            // 
            this.tsmiFileOpen.Image = global::dbProfile.Properties.Resources.FileOpen;
            this.tsmiFileOpen.Name = "tsmiFileOpen";
            this.tsmiFileOpen.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.tsmiFileOpen.Size = new System.Drawing.Size(158, 22);
            this.tsmiFileOpen.Text = "&Open ...";
            this.tsmiFileOpen.Click += new System.EventHandler(this.tsmiFileOpen_Click);
            // 
            // tsmiFileSaveAs
            // 
            this.tsmiFileSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiFileSaveAs.Image = global::dbProfile.Properties.Resources.app_file_save;
            this.tsmiFileSaveAs.Name = "tsmiFileSaveAs";
            this.tsmiFileSaveAs.Size = new System.Drawing.Size(158, 22);
            this.tsmiFileSaveAs.Text = "Save As ...";
            this.tsmiFileSaveAs.Click += new System.EventHandler(this.tsmiFileSaveAs_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(155, 6);
            // 
            // tsmiFileExit
            // 
            this.tsmiFileExit.Name = "tsmiFileExit";
            this.tsmiFileExit.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4;
            this.tsmiFileExit.Size = new System.Drawing.Size(158, 22);
            this.tsmiFileExit.Text = "E&xit";
            this.tsmiFileExit.Click += new System.EventHandler(this.tsmiFileExit_Click);
            // 
            // tsmiTools
            // 
            this.tsmiTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiToolsSearchLog});
            this.tsmiTools.Name = "tsmiTools";
            this.tsmiTools.Size = new System.Drawing.Size(46, 20);
            this.tsmiTools.Text = "Tools";
            // 
            // tsmiToolsSearchLog
            // 
            this.tsmiToolsSearchLog.Image = global::dbProfile.Properties.Resources.app_log;
            this.tsmiToolsSearchLog.Name = "tsmiToolsSearchLog";
            this.tsmiToolsSearchLog.Size = new System.Drawing.Size(144, 22);
            this.tsmiToolsSearchLog.Text = "Search Log ...";
            this.tsmiToolsSearchLog.Click += new System.EventHandler(this.Handle_tsmiToolsSearchLog_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHelpAbout});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(44, 20);
            this.tsmiHelp.Text = "Help";
            // 
            // tsmiHelpAbout
            // 
            this.tsmiHelpAbout.Name = "tsmiHelpAbout";
            this.tsmiHelpAbout.Size = new System.Drawing.Size(119, 22);
            this.tsmiHelpAbout.Text = "About ...";
            this.tsmiHelpAbout.Click += new System.EventHandler(this.Handle_tsmiHelpAbout_Click);
            // 
            // tsApp
            // 
            this.tsApp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAppFileNew,
            this.tsbAppFileOpen,
            this.toolStripSeparator3,
            this.tsbAppExportToExcel,
            this.toolStripSeparator1,
            this.tsbAppProfileClear,
            this.tsbAppFileSaveAs,
            this.tsbAppSearchLog});
            this.tsApp.Location = new System.Drawing.Point(0, 24);
            this.tsApp.Name = "tsApp";
            this.tsApp.Size = new System.Drawing.Size(1020, 25);
            this.tsApp.TabIndex = 2;
            this.tsApp.Text = "toolStrip1";
            // 
            // tsbAppFileNew
            // 
            this.tsbAppFileNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAppFileNew.Image = global::dbProfile.Properties.Resources.FileNew;
            this.tsbAppFileNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAppFileNew.Name = "tsbAppFileNew";
            this.tsbAppFileNew.Size = new System.Drawing.Size(23, 22);
            this.tsbAppFileNew.Text = "<new>";
            this.tsbAppFileNew.ToolTipText = "Create new profile";
            this.tsbAppFileNew.Click += new System.EventHandler(this.tsbAppFileNew_Click);
            // 
            // tsbAppFileOpen
            // 
            this.tsbAppFileOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAppFileOpen.Image = global::dbProfile.Properties.Resources.FileOpen;
            this.tsbAppFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAppFileOpen.Name = "tsbAppFileOpen";
            this.tsbAppFileOpen.Size = new System.Drawing.Size(23, 22);
            this.tsbAppFileOpen.Text = "<open>";
            this.tsbAppFileOpen.ToolTipText = "Open existing profile";
            this.tsbAppFileOpen.Click += new System.EventHandler(this.tsbAppFileOpen_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbAppExportToExcel
            // 
            this.tsbAppExportToExcel.Image = ((System.Drawing.Image)(resources.GetObject("tsbAppExportToExcel.Image")));
            this.tsbAppExportToExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAppExportToExcel.Name = "tsbAppExportToExcel";
            this.tsbAppExportToExcel.Size = new System.Drawing.Size(105, 22);
            this.tsbAppExportToExcel.Text = "export to excel";
            this.tsbAppExportToExcel.ToolTipText = "Export Profile and Results To MS Excel Workbook";
            this.tsbAppExportToExcel.Click += new System.EventHandler(this.tsbAppExportToExcel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbAppProfileClear
            // 
            this.tsbAppProfileClear.Image = global::dbProfile.Properties.Resources.Delete;
            this.tsbAppProfileClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAppProfileClear.Name = "tsbAppProfileClear";
            this.tsbAppProfileClear.Size = new System.Drawing.Size(89, 22);
            this.tsbAppProfileClear.Text = "clear results";
            this.tsbAppProfileClear.ToolTipText = "Clear current profile results.";
            this.tsbAppProfileClear.Click += new System.EventHandler(this.tsbAppProfileClear_Click);
            // 
            // tsbAppFileSaveAs
            // 
            this.tsbAppFileSaveAs.BackColor = System.Drawing.Color.Yellow;
            this.tsbAppFileSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAppFileSaveAs.Image = global::dbProfile.Properties.Resources.app_file_save;
            this.tsbAppFileSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAppFileSaveAs.Name = "tsbAppFileSaveAs";
            this.tsbAppFileSaveAs.Size = new System.Drawing.Size(23, 22);
            this.tsbAppFileSaveAs.Text = "Save As";
            this.tsbAppFileSaveAs.ToolTipText = "Save current profile under different name";
            this.tsbAppFileSaveAs.Visible = false;
            this.tsbAppFileSaveAs.Click += new System.EventHandler(this.tsbAppFileSaveAs_Click);
            // 
            // tsbAppSearchLog
            // 
            this.tsbAppSearchLog.BackColor = System.Drawing.Color.Yellow;
            this.tsbAppSearchLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAppSearchLog.Image = global::dbProfile.Properties.Resources.app_log;
            this.tsbAppSearchLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAppSearchLog.Name = "tsbAppSearchLog";
            this.tsbAppSearchLog.Size = new System.Drawing.Size(23, 22);
            this.tsbAppSearchLog.Text = "Search Log";
            this.tsbAppSearchLog.ToolTipText = "Search log";
            this.tsbAppSearchLog.Visible = false;
            this.tsbAppSearchLog.Click += new System.EventHandler(this.Handle_tsbAppSearchLog_Click);
            // 
            // tpgProfileResults
            // 
            this.tpgProfileResults.Controls.Add(this.pnlProfileResultsColumnDetail);
            this.tpgProfileResults.Controls.Add(this.pnlProfileResultsColumns);
            this.tpgProfileResults.Controls.Add(this.toolStrip1);
            this.tpgProfileResults.Location = new System.Drawing.Point(4, 23);
            this.tpgProfileResults.Margin = new System.Windows.Forms.Padding(4);
            this.tpgProfileResults.Name = "tpgProfileResults";
            this.tpgProfileResults.Padding = new System.Windows.Forms.Padding(4);
            this.tpgProfileResults.Size = new System.Drawing.Size(1012, 446);
            this.tpgProfileResults.TabIndex = 1;
            this.tpgProfileResults.Text = "results";
            this.tpgProfileResults.UseVisualStyleBackColor = true;
            // 
            // pnlProfileResultsColumnDetail
            // 
            this.pnlProfileResultsColumnDetail.Controls.Add(this.pnlProfileResultsColumnDetail2);
            this.pnlProfileResultsColumnDetail.Controls.Add(this.pnlProfileResultsColumnDetail2Header);
            this.pnlProfileResultsColumnDetail.Controls.Add(this.splitter1);
            this.pnlProfileResultsColumnDetail.Controls.Add(this.pnlProfileResultsColumnDetail1);
            this.pnlProfileResultsColumnDetail.Location = new System.Drawing.Point(319, 55);
            this.pnlProfileResultsColumnDetail.Name = "pnlProfileResultsColumnDetail";
            this.pnlProfileResultsColumnDetail.Size = new System.Drawing.Size(641, 344);
            this.pnlProfileResultsColumnDetail.TabIndex = 4;
            // 
            // pnlProfileResultsColumnDetail2
            // 
            this.pnlProfileResultsColumnDetail2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProfileResultsColumnDetail2.Location = new System.Drawing.Point(412, 29);
            this.pnlProfileResultsColumnDetail2.Name = "pnlProfileResultsColumnDetail2";
            this.pnlProfileResultsColumnDetail2.Size = new System.Drawing.Size(229, 315);
            this.pnlProfileResultsColumnDetail2.TabIndex = 2;
            // 
            // pnlProfileResultsColumnDetail2Header
            // 
            this.pnlProfileResultsColumnDetail2Header.BackColor = System.Drawing.SystemColors.Control;
            this.pnlProfileResultsColumnDetail2Header.Controls.Add(this.tsProfileResultsColumnDetail2);
            this.pnlProfileResultsColumnDetail2Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProfileResultsColumnDetail2Header.Location = new System.Drawing.Point(412, 0);
            this.pnlProfileResultsColumnDetail2Header.Name = "pnlProfileResultsColumnDetail2Header";
            this.pnlProfileResultsColumnDetail2Header.Size = new System.Drawing.Size(229, 29);
            this.pnlProfileResultsColumnDetail2Header.TabIndex = 3;
            // 
            // tsProfileResultsColumnDetail2
            // 
            this.tsProfileResultsColumnDetail2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbProfileResultsColumnDetail2Distinct,
            this.toolStripSeparator4,
            this.tsbProfileResultsColumnDetail2Numeric,
            this.tsbProfileResultsColumnDetail2DateTime,
            this.tsbProfileResultsColumnDetail2String,
            this.toolStripSeparator5,
            this.tsbProfileResultsColumnDetail2PatternX,
            this.tsbProfileResultsColumnDetail2PatternA9,
            this.tsbProfileResultsColumnDetail2PatternAa9});
            this.tsProfileResultsColumnDetail2.Location = new System.Drawing.Point(0, 0);
            this.tsProfileResultsColumnDetail2.Name = "tsProfileResultsColumnDetail2";
            this.tsProfileResultsColumnDetail2.Size = new System.Drawing.Size(229, 25);
            this.tsProfileResultsColumnDetail2.TabIndex = 8;
            this.tsProfileResultsColumnDetail2.Text = "toolStrip1";
            // 
            // tsbProfileResultsColumnDetail2Distinct
            // 
            this.tsbProfileResultsColumnDetail2Distinct.BackColor = System.Drawing.SystemColors.Control;
            this.tsbProfileResultsColumnDetail2Distinct.Checked = true;
            this.tsbProfileResultsColumnDetail2Distinct.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbProfileResultsColumnDetail2Distinct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbProfileResultsColumnDetail2Distinct.Image = ((System.Drawing.Image)(resources.GetObject("tsbProfileResultsColumnDetail2Distinct.Image")));
            this.tsbProfileResultsColumnDetail2Distinct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileResultsColumnDetail2Distinct.Name = "tsbProfileResultsColumnDetail2Distinct";
            this.tsbProfileResultsColumnDetail2Distinct.Size = new System.Drawing.Size(50, 22);
            this.tsbProfileResultsColumnDetail2Distinct.Text = "distinct";
            this.tsbProfileResultsColumnDetail2Distinct.ToolTipText = "show distinct values";
            this.tsbProfileResultsColumnDetail2Distinct.Click += new System.EventHandler(this.tsbProfileResultsColumnDetail2Button_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbProfileResultsColumnDetail2Numeric
            // 
            this.tsbProfileResultsColumnDetail2Numeric.BackColor = System.Drawing.SystemColors.Control;
            this.tsbProfileResultsColumnDetail2Numeric.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbProfileResultsColumnDetail2Numeric.Image = ((System.Drawing.Image)(resources.GetObject("tsbProfileResultsColumnDetail2Numeric.Image")));
            this.tsbProfileResultsColumnDetail2Numeric.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileResultsColumnDetail2Numeric.Name = "tsbProfileResultsColumnDetail2Numeric";
            this.tsbProfileResultsColumnDetail2Numeric.Size = new System.Drawing.Size(55, 22);
            this.tsbProfileResultsColumnDetail2Numeric.Text = "numeric";
            this.tsbProfileResultsColumnDetail2Numeric.ToolTipText = "show numeric analysis";
            this.tsbProfileResultsColumnDetail2Numeric.Click += new System.EventHandler(this.tsbProfileResultsColumnDetail2Button_Click);
            // 
            // tsbProfileResultsColumnDetail2DateTime
            // 
            this.tsbProfileResultsColumnDetail2DateTime.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbProfileResultsColumnDetail2DateTime.Image = ((System.Drawing.Image)(resources.GetObject("tsbProfileResultsColumnDetail2DateTime.Image")));
            this.tsbProfileResultsColumnDetail2DateTime.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileResultsColumnDetail2DateTime.Name = "tsbProfileResultsColumnDetail2DateTime";
            this.tsbProfileResultsColumnDetail2DateTime.Size = new System.Drawing.Size(58, 22);
            this.tsbProfileResultsColumnDetail2DateTime.Text = "datetime";
            this.tsbProfileResultsColumnDetail2DateTime.ToolTipText = "show datetime analysis";
            this.tsbProfileResultsColumnDetail2DateTime.Click += new System.EventHandler(this.tsbProfileResultsColumnDetail2Button_Click);
            // 
            // tsbProfileResultsColumnDetail2String
            // 
            this.tsbProfileResultsColumnDetail2String.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbProfileResultsColumnDetail2String.Image = ((System.Drawing.Image)(resources.GetObject("tsbProfileResultsColumnDetail2String.Image")));
            this.tsbProfileResultsColumnDetail2String.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileResultsColumnDetail2String.Name = "tsbProfileResultsColumnDetail2String";
            this.tsbProfileResultsColumnDetail2String.Size = new System.Drawing.Size(41, 19);
            this.tsbProfileResultsColumnDetail2String.Text = "string";
            this.tsbProfileResultsColumnDetail2String.ToolTipText = "show string analysis";
            this.tsbProfileResultsColumnDetail2String.Click += new System.EventHandler(this.tsbProfileResultsColumnDetail2Button_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbProfileResultsColumnDetail2PatternX
            // 
            this.tsbProfileResultsColumnDetail2PatternX.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbProfileResultsColumnDetail2PatternX.Image = ((System.Drawing.Image)(resources.GetObject("tsbProfileResultsColumnDetail2PatternX.Image")));
            this.tsbProfileResultsColumnDetail2PatternX.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileResultsColumnDetail2PatternX.Name = "tsbProfileResultsColumnDetail2PatternX";
            this.tsbProfileResultsColumnDetail2PatternX.Size = new System.Drawing.Size(64, 19);
            this.tsbProfileResultsColumnDetail2PatternX.Text = "patterns X";
            this.tsbProfileResultsColumnDetail2PatternX.ToolTipText = "show patterns X";
            this.tsbProfileResultsColumnDetail2PatternX.Click += new System.EventHandler(this.tsbProfileResultsColumnDetail2Button_Click);
            // 
            // tsbProfileResultsColumnDetail2PatternA9
            // 
            this.tsbProfileResultsColumnDetail2PatternA9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbProfileResultsColumnDetail2PatternA9.Image = ((System.Drawing.Image)(resources.GetObject("tsbProfileResultsColumnDetail2PatternA9.Image")));
            this.tsbProfileResultsColumnDetail2PatternA9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileResultsColumnDetail2PatternA9.Name = "tsbProfileResultsColumnDetail2PatternA9";
            this.tsbProfileResultsColumnDetail2PatternA9.Size = new System.Drawing.Size(71, 19);
            this.tsbProfileResultsColumnDetail2PatternA9.Text = "patterns A9";
            this.tsbProfileResultsColumnDetail2PatternA9.ToolTipText = "show patterns A9";
            this.tsbProfileResultsColumnDetail2PatternA9.Click += new System.EventHandler(this.tsbProfileResultsColumnDetail2Button_Click);
            // 
            // tsbProfileResultsColumnDetail2PatternAa9
            // 
            this.tsbProfileResultsColumnDetail2PatternAa9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbProfileResultsColumnDetail2PatternAa9.Image = ((System.Drawing.Image)(resources.GetObject("tsbProfileResultsColumnDetail2PatternAa9.Image")));
            this.tsbProfileResultsColumnDetail2PatternAa9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileResultsColumnDetail2PatternAa9.Name = "tsbProfileResultsColumnDetail2PatternAa9";
            this.tsbProfileResultsColumnDetail2PatternAa9.Size = new System.Drawing.Size(77, 19);
            this.tsbProfileResultsColumnDetail2PatternAa9.Text = "patterns Aa9";
            this.tsbProfileResultsColumnDetail2PatternAa9.ToolTipText = "show patterns Aa9";
            this.tsbProfileResultsColumnDetail2PatternAa9.Click += new System.EventHandler(this.tsbProfileResultsColumnDetail2Button_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(406, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(6, 344);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // pnlProfileResultsColumnDetail1
            // 
            this.pnlProfileResultsColumnDetail1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlProfileResultsColumnDetail1.Location = new System.Drawing.Point(0, 0);
            this.pnlProfileResultsColumnDetail1.Name = "pnlProfileResultsColumnDetail1";
            this.pnlProfileResultsColumnDetail1.Size = new System.Drawing.Size(406, 344);
            this.pnlProfileResultsColumnDetail1.TabIndex = 1;
            // 
            // pnlProfileResultsColumns
            // 
            this.pnlProfileResultsColumns.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlProfileResultsColumns.Location = new System.Drawing.Point(64, 55);
            this.pnlProfileResultsColumns.Name = "pnlProfileResultsColumns";
            this.pnlProfileResultsColumns.Size = new System.Drawing.Size(192, 344);
            this.pnlProfileResultsColumns.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbProfileResultsColumnsToggleDetail,
            this.tsbProfileResultsColumnsShowHide,
            this.toolStripSeparator2,
            this.tscboProfileResultsColumns});
            this.toolStrip1.Location = new System.Drawing.Point(4, 4);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1004, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbProfileResultsColumnsToggleDetail
            // 
            this.tsbProfileResultsColumnsToggleDetail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbProfileResultsColumnsToggleDetail.Image = ((System.Drawing.Image)(resources.GetObject("tsbProfileResultsColumnsToggleDetail.Image")));
            this.tsbProfileResultsColumnsToggleDetail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileResultsColumnsToggleDetail.Name = "tsbProfileResultsColumnsToggleDetail";
            this.tsbProfileResultsColumnsToggleDetail.Size = new System.Drawing.Size(102, 22);
            this.tsbProfileResultsColumnsToggleDetail.Text = "show field details";
            this.tsbProfileResultsColumnsToggleDetail.Click += new System.EventHandler(this.tsbProfileResultsColumnsToggleDetail_Click);
            // 
            // tsbProfileResultsColumnsShowHide
            // 
            this.tsbProfileResultsColumnsShowHide.BackColor = System.Drawing.Color.Yellow;
            this.tsbProfileResultsColumnsShowHide.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbProfileResultsColumnsShowHide.Image = ((System.Drawing.Image)(resources.GetObject("tsbProfileResultsColumnsShowHide.Image")));
            this.tsbProfileResultsColumnsShowHide.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileResultsColumnsShowHide.Name = "tsbProfileResultsColumnsShowHide";
            this.tsbProfileResultsColumnsShowHide.Size = new System.Drawing.Size(125, 22);
            this.tsbProfileResultsColumnsShowHide.Text = "show empty columns";
            this.tsbProfileResultsColumnsShowHide.Visible = false;
            this.tsbProfileResultsColumnsShowHide.Click += new System.EventHandler(this.tsbProfileResultsColumnsShowHide_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tscboProfileResultsColumns
            // 
            this.tscboProfileResultsColumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscboProfileResultsColumns.Name = "tscboProfileResultsColumns";
            this.tscboProfileResultsColumns.Size = new System.Drawing.Size(121, 25);
            this.tscboProfileResultsColumns.SelectedIndexChanged += new System.EventHandler(this.tscboProfileResultsColumns_SelectedIndexChanged);
            // 
            // tpgProfileInput
            // 
            this.tpgProfileInput.BackColor = System.Drawing.SystemColors.Control;
            this.tpgProfileInput.Controls.Add(this.pnlInputColumns);
            this.tpgProfileInput.Controls.Add(this.splInputSQL);
            this.tpgProfileInput.Controls.Add(this.pnlInputSQL);
            this.tpgProfileInput.Location = new System.Drawing.Point(4, 23);
            this.tpgProfileInput.Margin = new System.Windows.Forms.Padding(4);
            this.tpgProfileInput.Name = "tpgProfileInput";
            this.tpgProfileInput.Padding = new System.Windows.Forms.Padding(4);
            this.tpgProfileInput.Size = new System.Drawing.Size(1012, 446);
            this.tpgProfileInput.TabIndex = 0;
            this.tpgProfileInput.Text = "input";
            // 
            // pnlInputColumns
            // 
            this.pnlInputColumns.Controls.Add(this.rtbInputColumnsSQLError);
            this.pnlInputColumns.Controls.Add(this.pnlInputColumnsTop);
            this.pnlInputColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInputColumns.Location = new System.Drawing.Point(515, 4);
            this.pnlInputColumns.Name = "pnlInputColumns";
            this.pnlInputColumns.Size = new System.Drawing.Size(493, 438);
            this.pnlInputColumns.TabIndex = 26;
            // 
            // rtbInputColumnsSQLError
            // 
            this.rtbInputColumnsSQLError.BackColor = System.Drawing.SystemColors.Window;
            this.rtbInputColumnsSQLError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbInputColumnsSQLError.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbInputColumnsSQLError.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbInputColumnsSQLError.Location = new System.Drawing.Point(0, 25);
            this.rtbInputColumnsSQLError.Name = "rtbInputColumnsSQLError";
            this.rtbInputColumnsSQLError.ReadOnly = true;
            this.rtbInputColumnsSQLError.Size = new System.Drawing.Size(493, 413);
            this.rtbInputColumnsSQLError.TabIndex = 2;
            this.rtbInputColumnsSQLError.Text = "";
            // 
            // pnlInputColumnsTop
            // 
            this.pnlInputColumnsTop.Controls.Add(this.linkDateTimeFormatStrings);
            this.pnlInputColumnsTop.Controls.Add(this.tsInputColumns);
            this.pnlInputColumnsTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInputColumnsTop.Location = new System.Drawing.Point(0, 0);
            this.pnlInputColumnsTop.Name = "pnlInputColumnsTop";
            this.pnlInputColumnsTop.Size = new System.Drawing.Size(493, 25);
            this.pnlInputColumnsTop.TabIndex = 1;
            // 
            // linkDateTimeFormatStrings
            // 
            this.linkDateTimeFormatStrings.AutoSize = true;
            this.linkDateTimeFormatStrings.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkDateTimeFormatStrings.Location = new System.Drawing.Point(177, 5);
            this.linkDateTimeFormatStrings.Name = "linkDateTimeFormatStrings";
            this.linkDateTimeFormatStrings.Size = new System.Drawing.Size(190, 15);
            this.linkDateTimeFormatStrings.TabIndex = 8;
            this.linkDateTimeFormatStrings.TabStop = true;
            this.linkDateTimeFormatStrings.Text = ".NET Date and Time Format Strings";
            this.linkDateTimeFormatStrings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDateTimeFormatStrings_LinkClicked);
            // 
            // tsInputColumns
            // 
            this.tsInputColumns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbInputColumnsValidate,
            this.tsbInputColumnsRun,
            this.toolStripSeparator7,
            this.tsbInputColumnsReset,
            this.toolStripLabel1,
            this.toolStripSeparator8});
            this.tsInputColumns.Location = new System.Drawing.Point(0, 0);
            this.tsInputColumns.Name = "tsInputColumns";
            this.tsInputColumns.Size = new System.Drawing.Size(493, 25);
            this.tsInputColumns.TabIndex = 7;
            this.tsInputColumns.Text = "toolStrip1";
            // 
            // tsbInputColumnsValidate
            // 
            this.tsbInputColumnsValidate.Image = global::dbProfile.Properties.Resources.Validate;
            this.tsbInputColumnsValidate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInputColumnsValidate.Name = "tsbInputColumnsValidate";
            this.tsbInputColumnsValidate.Size = new System.Drawing.Size(68, 22);
            this.tsbInputColumnsValidate.Text = "validate";
            this.tsbInputColumnsValidate.ToolTipText = "Validate input";
            this.tsbInputColumnsValidate.Click += new System.EventHandler(this.tsbInputColumnsValidate_Click);
            // 
            // tsbInputColumnsRun
            // 
            this.tsbInputColumnsRun.Image = global::dbProfile.Properties.Resources.Run;
            this.tsbInputColumnsRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInputColumnsRun.Name = "tsbInputColumnsRun";
            this.tsbInputColumnsRun.Size = new System.Drawing.Size(45, 22);
            this.tsbInputColumnsRun.Text = "run";
            this.tsbInputColumnsRun.ToolTipText = "Run profile";
            this.tsbInputColumnsRun.Click += new System.EventHandler(this.tsbInputColumnsRun_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbInputColumnsReset
            // 
            this.tsbInputColumnsReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbInputColumnsReset.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputColumnsReset.Image")));
            this.tsbInputColumnsReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInputColumnsReset.Name = "tsbInputColumnsReset";
            this.tsbInputColumnsReset.Size = new System.Drawing.Size(36, 22);
            this.tsbInputColumnsReset.Text = "reset";
            this.tsbInputColumnsReset.ToolTipText = "Reset input column selections to default values";
            this.tsbInputColumnsReset.Click += new System.EventHandler(this.tsbInputColumnsReset_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(0, 22);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // splInputSQL
            // 
            this.splInputSQL.Location = new System.Drawing.Point(509, 4);
            this.splInputSQL.Name = "splInputSQL";
            this.splInputSQL.Size = new System.Drawing.Size(6, 438);
            this.splInputSQL.TabIndex = 25;
            this.splInputSQL.TabStop = false;
            // 
            // pnlInputSQL
            // 
            this.pnlInputSQL.Controls.Add(this.pnlProfileSourceFile);
            this.pnlInputSQL.Controls.Add(this.pnlProfileSourceDatabase);
            this.pnlInputSQL.Controls.Add(this.pnlProfileSourceHeader);
            this.pnlInputSQL.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlInputSQL.Enabled = false;
            this.pnlInputSQL.Location = new System.Drawing.Point(4, 4);
            this.pnlInputSQL.Name = "pnlInputSQL";
            this.pnlInputSQL.Size = new System.Drawing.Size(505, 438);
            this.pnlInputSQL.TabIndex = 18;
            // 
            // pnlProfileSourceFile
            // 
            this.pnlProfileSourceFile.Controls.Add(this.rtbFile);
            this.pnlProfileSourceFile.Location = new System.Drawing.Point(4, 55);
            this.pnlProfileSourceFile.Name = "pnlProfileSourceFile";
            this.pnlProfileSourceFile.Size = new System.Drawing.Size(228, 329);
            this.pnlProfileSourceFile.TabIndex = 21;
            this.pnlProfileSourceFile.Visible = false;
            // 
            // rtbFile
            // 
            this.rtbFile.BackColor = System.Drawing.SystemColors.Window;
            this.rtbFile.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbFile.ForeColor = System.Drawing.SystemColors.GrayText;
            this.rtbFile.Location = new System.Drawing.Point(19, 23);
            this.rtbFile.Name = "rtbFile";
            this.rtbFile.ReadOnly = true;
            this.rtbFile.ShowSelectionMargin = true;
            this.rtbFile.Size = new System.Drawing.Size(194, 306);
            this.rtbFile.TabIndex = 0;
            this.rtbFile.Text = "";
            this.rtbFile.WordWrap = false;
            // 
            // pnlProfileSourceDatabase
            // 
            this.pnlProfileSourceDatabase.Controls.Add(this.pnlSQL);
            this.pnlProfileSourceDatabase.Controls.Add(this.splProfileSourceDatabase);
            this.pnlProfileSourceDatabase.Controls.Add(this.pnlConnection);
            this.pnlProfileSourceDatabase.Location = new System.Drawing.Point(249, 55);
            this.pnlProfileSourceDatabase.Name = "pnlProfileSourceDatabase";
            this.pnlProfileSourceDatabase.Size = new System.Drawing.Size(241, 329);
            this.pnlProfileSourceDatabase.TabIndex = 19;
            // 
            // pnlSQL
            // 
            this.pnlSQL.Controls.Add(this.rtbSQL);
            this.pnlSQL.Controls.Add(this.pnlSQLControls);
            this.pnlSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSQL.Location = new System.Drawing.Point(0, 144);
            this.pnlSQL.Name = "pnlSQL";
            this.pnlSQL.Size = new System.Drawing.Size(241, 185);
            this.pnlSQL.TabIndex = 1;
            // 
            // rtbSQL
            // 
            this.rtbSQL.BackColor = System.Drawing.SystemColors.Window;
            this.rtbSQL.DetectUrls = false;
            this.rtbSQL.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbSQL.ForeColor = System.Drawing.SystemColors.GrayText;
            this.rtbSQL.Location = new System.Drawing.Point(19, 48);
            this.rtbSQL.Name = "rtbSQL";
            this.rtbSQL.ReadOnly = true;
            this.rtbSQL.ShowSelectionMargin = true;
            this.rtbSQL.Size = new System.Drawing.Size(185, 127);
            this.rtbSQL.TabIndex = 1;
            this.rtbSQL.Text = "";
            this.rtbSQL.WordWrap = false;
            // 
            // pnlSQLControls
            // 
            this.pnlSQLControls.Controls.Add(this.lblSQL);
            this.pnlSQLControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSQLControls.Location = new System.Drawing.Point(0, 0);
            this.pnlSQLControls.Name = "pnlSQLControls";
            this.pnlSQLControls.Size = new System.Drawing.Size(241, 25);
            this.pnlSQLControls.TabIndex = 4;
            // 
            // lblSQL
            // 
            this.lblSQL.AutoSize = true;
            this.lblSQL.Location = new System.Drawing.Point(5, 4);
            this.lblSQL.Name = "lblSQL";
            this.lblSQL.Size = new System.Drawing.Size(32, 14);
            this.lblSQL.TabIndex = 3;
            this.lblSQL.Text = "&SQL";
            // 
            // splProfileSourceDatabase
            // 
            this.splProfileSourceDatabase.Dock = System.Windows.Forms.DockStyle.Top;
            this.splProfileSourceDatabase.Location = new System.Drawing.Point(0, 136);
            this.splProfileSourceDatabase.Name = "splProfileSourceDatabase";
            this.splProfileSourceDatabase.Size = new System.Drawing.Size(241, 8);
            this.splProfileSourceDatabase.TabIndex = 2;
            this.splProfileSourceDatabase.TabStop = false;
            // 
            // pnlConnection
            // 
            this.pnlConnection.Controls.Add(this.rtbConnection);
            this.pnlConnection.Controls.Add(this.pnlConnectionControls);
            this.pnlConnection.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlConnection.Location = new System.Drawing.Point(0, 0);
            this.pnlConnection.Name = "pnlConnection";
            this.pnlConnection.Size = new System.Drawing.Size(241, 136);
            this.pnlConnection.TabIndex = 0;
            // 
            // rtbConnection
            // 
            this.rtbConnection.BackColor = System.Drawing.SystemColors.Window;
            this.rtbConnection.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbConnection.ForeColor = System.Drawing.SystemColors.GrayText;
            this.rtbConnection.Location = new System.Drawing.Point(19, 42);
            this.rtbConnection.Name = "rtbConnection";
            this.rtbConnection.ReadOnly = true;
            this.rtbConnection.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbConnection.ShowSelectionMargin = true;
            this.rtbConnection.Size = new System.Drawing.Size(185, 71);
            this.rtbConnection.TabIndex = 0;
            this.rtbConnection.Text = "";
            this.rtbConnection.WordWrap = false;
            this.rtbConnection.TextChanged += new System.EventHandler(this.rtbConnection_TextChanged);
            // 
            // pnlConnectionControls
            // 
            this.pnlConnectionControls.Controls.Add(this.lnkConnection);
            this.pnlConnectionControls.Controls.Add(this.lnkConnectionValidate);
            this.pnlConnectionControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlConnectionControls.Location = new System.Drawing.Point(0, 0);
            this.pnlConnectionControls.Name = "pnlConnectionControls";
            this.pnlConnectionControls.Size = new System.Drawing.Size(241, 26);
            this.pnlConnectionControls.TabIndex = 1;
            // 
            // lnkConnection
            // 
            this.lnkConnection.AutoSize = true;
            this.lnkConnection.LinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkConnection.Location = new System.Drawing.Point(3, 7);
            this.lnkConnection.Name = "lnkConnection";
            this.lnkConnection.Size = new System.Drawing.Size(75, 14);
            this.lnkConnection.TabIndex = 2;
            this.lnkConnection.TabStop = true;
            this.lnkConnection.Text = "connection";
            this.lnkConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConnection_LinkClicked);
            // 
            // lnkConnectionValidate
            // 
            this.lnkConnectionValidate.AutoSize = true;
            this.lnkConnectionValidate.LinkColor = System.Drawing.SystemColors.ControlText;
            this.lnkConnectionValidate.Location = new System.Drawing.Point(99, 6);
            this.lnkConnectionValidate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lnkConnectionValidate.Name = "lnkConnectionValidate";
            this.lnkConnectionValidate.Size = new System.Drawing.Size(125, 14);
            this.lnkConnectionValidate.TabIndex = 17;
            this.lnkConnectionValidate.TabStop = true;
            this.lnkConnectionValidate.Text = "enable intellisense";
            this.lnkConnectionValidate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConnectionValidate_LinkClicked);
            // 
            // pnlProfileSourceHeader
            // 
            this.pnlProfileSourceHeader.Controls.Add(this.tsProfileSource);
            this.pnlProfileSourceHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProfileSourceHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlProfileSourceHeader.Name = "pnlProfileSourceHeader";
            this.pnlProfileSourceHeader.Size = new System.Drawing.Size(505, 25);
            this.pnlProfileSourceHeader.TabIndex = 20;
            // 
            // tsProfileSource
            // 
            this.tsProfileSource.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbProfileSourceDatabase,
            this.tsbProfileSourceFile,
            this.toolStripSeparator6,
            this.tsddbProfileSourceFileResetFile});
            this.tsProfileSource.Location = new System.Drawing.Point(0, 0);
            this.tsProfileSource.Name = "tsProfileSource";
            this.tsProfileSource.Size = new System.Drawing.Size(505, 25);
            this.tsProfileSource.TabIndex = 3;
            this.tsProfileSource.Text = "toolStrip1";
            // 
            // tsbProfileSourceDatabase
            // 
            this.tsbProfileSourceDatabase.Checked = true;
            this.tsbProfileSourceDatabase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbProfileSourceDatabase.Image = global::dbProfile.Properties.Resources.db_database;
            this.tsbProfileSourceDatabase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileSourceDatabase.Name = "tsbProfileSourceDatabase";
            this.tsbProfileSourceDatabase.Size = new System.Drawing.Size(74, 22);
            this.tsbProfileSourceDatabase.Text = "database";
            this.tsbProfileSourceDatabase.ToolTipText = "Profile a database query";
            this.tsbProfileSourceDatabase.Click += new System.EventHandler(this.tsbProfileSourceButton_Click);
            // 
            // tsbProfileSourceFile
            // 
            this.tsbProfileSourceFile.Image = global::dbProfile.Properties.Resources.FileNew;
            this.tsbProfileSourceFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProfileSourceFile.Name = "tsbProfileSourceFile";
            this.tsbProfileSourceFile.Size = new System.Drawing.Size(66, 22);
            this.tsbProfileSourceFile.Text = "text file";
            this.tsbProfileSourceFile.ToolTipText = "Profile a text file";
            this.tsbProfileSourceFile.Click += new System.EventHandler(this.tsbProfileSourceButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tsddbProfileSourceFileResetFile
            // 
            this.tsddbProfileSourceFileResetFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbProfileSourceFileResetFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsProfileSourceFileResetFileDelimited,
            this.tsProfileSourceFileResetFileFixedWidth});
            this.tsddbProfileSourceFileResetFile.Image = ((System.Drawing.Image)(resources.GetObject("tsddbProfileSourceFileResetFile.Image")));
            this.tsddbProfileSourceFileResetFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbProfileSourceFileResetFile.Name = "tsddbProfileSourceFileResetFile";
            this.tsddbProfileSourceFileResetFile.Size = new System.Drawing.Size(68, 22);
            this.tsddbProfileSourceFileResetFile.Text = "reset text";
            this.tsddbProfileSourceFileResetFile.ToolTipText = "reset text file script";
            // 
            // tsProfileSourceFileResetFileDelimited
            // 
            this.tsProfileSourceFileResetFileDelimited.Name = "tsProfileSourceFileResetFileDelimited";
            this.tsProfileSourceFileResetFileDelimited.Size = new System.Drawing.Size(177, 22);
            this.tsProfileSourceFileResetFileDelimited.Text = "delimited text file";
            this.tsProfileSourceFileResetFileDelimited.Click += new System.EventHandler(this.tsProfileSourceFileResetFileDelimited_Click);
            // 
            // tsProfileSourceFileResetFileFixedWidth
            // 
            this.tsProfileSourceFileResetFileFixedWidth.Name = "tsProfileSourceFileResetFileFixedWidth";
            this.tsProfileSourceFileResetFileFixedWidth.Size = new System.Drawing.Size(177, 22);
            this.tsProfileSourceFileResetFileFixedWidth.Text = "fixed-width text file";
            this.tsProfileSourceFileResetFileFixedWidth.Click += new System.EventHandler(this.tsProfileSourceFileResetFileFixedWidth_Click);
            // 
            // tabProfile
            // 
            this.tabProfile.Controls.Add(this.tpgProfileInput);
            this.tabProfile.Controls.Add(this.tpgProfileResults);
            this.tabProfile.Controls.Add(this.tpgProfileLog);
            this.tabProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabProfile.Location = new System.Drawing.Point(0, 49);
            this.tabProfile.Margin = new System.Windows.Forms.Padding(4);
            this.tabProfile.Name = "tabProfile";
            this.tabProfile.SelectedIndex = 0;
            this.tabProfile.Size = new System.Drawing.Size(1020, 473);
            this.tabProfile.TabIndex = 4;
            // 
            // tpgProfileLog
            // 
            this.tpgProfileLog.Controls.Add(this.rtbLog);
            this.tpgProfileLog.Location = new System.Drawing.Point(4, 23);
            this.tpgProfileLog.Name = "tpgProfileLog";
            this.tpgProfileLog.Padding = new System.Windows.Forms.Padding(3);
            this.tpgProfileLog.Size = new System.Drawing.Size(1012, 446);
            this.tpgProfileLog.TabIndex = 2;
            this.tpgProfileLog.Text = "log";
            this.tpgProfileLog.UseVisualStyleBackColor = true;
            // 
            // rtbLog
            // 
            this.rtbLog.BackColor = System.Drawing.SystemColors.Window;
            this.rtbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbLog.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbLog.Location = new System.Drawing.Point(3, 3);
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.ReadOnly = true;
            this.rtbLog.ShowSelectionMargin = true;
            this.rtbLog.Size = new System.Drawing.Size(1006, 440);
            this.rtbLog.TabIndex = 0;
            this.rtbLog.Text = "";
            this.rtbLog.WordWrap = false;
            // 
            // cmsDataGridView
            // 
            this.cmsDataGridView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDataGridViewCopy,
            this.tsmiDataGridViewCopySpecial});
            this.cmsDataGridView.Name = "cmsDataGridView";
            this.cmsDataGridView.Size = new System.Drawing.Size(229, 48);
            // 
            // tsmiDataGridViewCopy
            // 
            this.tsmiDataGridViewCopy.Name = "tsmiDataGridViewCopy";
            this.tsmiDataGridViewCopy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.tsmiDataGridViewCopy.Size = new System.Drawing.Size(228, 22);
            this.tsmiDataGridViewCopy.Text = "Copy";
            this.tsmiDataGridViewCopy.Click += new System.EventHandler(this.tsmiDataGridViewCopy_Click);
            // 
            // tsmiDataGridViewCopySpecial
            // 
            this.tsmiDataGridViewCopySpecial.Name = "tsmiDataGridViewCopySpecial";
            this.tsmiDataGridViewCopySpecial.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.C;
            this.tsmiDataGridViewCopySpecial.Size = new System.Drawing.Size(228, 22);
            this.tsmiDataGridViewCopySpecial.Text = "Copy Special ...";
            this.tsmiDataGridViewCopySpecial.Click += new System.EventHandler(this.tsmiDataGridViewCopySpecial_Click);
            // 
            // ssApp
            // 
            this.ssApp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslStatus,
            this.tsslFileSize,
            this.tsslAppDataFolder});
            this.ssApp.Location = new System.Drawing.Point(0, 522);
            this.ssApp.Name = "ssApp";
            this.ssApp.Size = new System.Drawing.Size(1020, 24);
            this.ssApp.TabIndex = 5;
            this.ssApp.Text = "statusStrip1";
            // 
            // tsslStatus
            // 
            this.tsslStatus.Name = "tsslStatus";
            this.tsslStatus.Size = new System.Drawing.Size(867, 19);
            this.tsslStatus.Spring = true;
            this.tsslStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsslFileSize
            // 
            this.tsslFileSize.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.tsslFileSize.ForeColor = System.Drawing.SystemColors.GrayText;
            this.tsslFileSize.Name = "tsslFileSize";
            this.tsslFileSize.Size = new System.Drawing.Size(65, 19);
            this.tsslFileSize.Text = "<file size>";
            this.tsslFileSize.ToolTipText = "file size";
            // 
            // tsslAppDataFolder
            // 
            this.tsslAppDataFolder.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.tsslAppDataFolder.ForeColor = System.Drawing.SystemColors.GrayText;
            this.tsslAppDataFolder.Name = "tsslAppDataFolder";
            this.tsslAppDataFolder.Size = new System.Drawing.Size(73, 19);
            this.tsslAppDataFolder.Text = "<app data>";
            this.tsslAppDataFolder.ToolTipText = "application data folder";
            // 
            // cmsProfileColumns
            // 
            this.cmsProfileColumns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiProfileColumnsSelect,
            this.tsmiProfileColumnsUnselect});
            this.cmsProfileColumns.Name = "cmsProfileColumns";
            this.cmsProfileColumns.Size = new System.Drawing.Size(120, 48);
            // 
            // tsmiProfileColumnsSelect
            // 
            this.tsmiProfileColumnsSelect.Name = "tsmiProfileColumnsSelect";
            this.tsmiProfileColumnsSelect.Size = new System.Drawing.Size(119, 22);
            this.tsmiProfileColumnsSelect.Text = "Select";
            this.tsmiProfileColumnsSelect.Click += new System.EventHandler(this.tsmiProfileColumnsSelect_Click);
            // 
            // tsmiProfileColumnsUnselect
            // 
            this.tsmiProfileColumnsUnselect.Name = "tsmiProfileColumnsUnselect";
            this.tsmiProfileColumnsUnselect.Size = new System.Drawing.Size(119, 22);
            this.tsmiProfileColumnsUnselect.Text = "Unselect";
            this.tsmiProfileColumnsUnselect.Click += new System.EventHandler(this.tsmiProfileColumnsUnselect_Click);
            // 
            // frmAppDbProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1020, 546);
            this.Controls.Add(this.tabProfile);
            this.Controls.Add(this.tsApp);
            this.Controls.Add(this.msApp);
            this.Controls.Add(this.ssApp);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.msApp;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmAppDbProfile";
            this.Text = "<frmMain>";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.msApp.ResumeLayout(false);
            this.msApp.PerformLayout();
            this.tsApp.ResumeLayout(false);
            this.tsApp.PerformLayout();
            this.tpgProfileResults.ResumeLayout(false);
            this.tpgProfileResults.PerformLayout();
            this.pnlProfileResultsColumnDetail.ResumeLayout(false);
            this.pnlProfileResultsColumnDetail2Header.ResumeLayout(false);
            this.pnlProfileResultsColumnDetail2Header.PerformLayout();
            this.tsProfileResultsColumnDetail2.ResumeLayout(false);
            this.tsProfileResultsColumnDetail2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tpgProfileInput.ResumeLayout(false);
            this.pnlInputColumns.ResumeLayout(false);
            this.pnlInputColumnsTop.ResumeLayout(false);
            this.pnlInputColumnsTop.PerformLayout();
            this.tsInputColumns.ResumeLayout(false);
            this.tsInputColumns.PerformLayout();
            this.pnlInputSQL.ResumeLayout(false);
            this.pnlProfileSourceFile.ResumeLayout(false);
            this.pnlProfileSourceDatabase.ResumeLayout(false);
            this.pnlSQL.ResumeLayout(false);
            this.pnlSQLControls.ResumeLayout(false);
            this.pnlSQLControls.PerformLayout();
            this.pnlConnection.ResumeLayout(false);
            this.pnlConnectionControls.ResumeLayout(false);
            this.pnlConnectionControls.PerformLayout();
            this.pnlProfileSourceHeader.ResumeLayout(false);
            this.pnlProfileSourceHeader.PerformLayout();
            this.tsProfileSource.ResumeLayout(false);
            this.tsProfileSource.PerformLayout();
            this.tabProfile.ResumeLayout(false);
            this.tpgProfileLog.ResumeLayout(false);
            this.cmsDataGridView.ResumeLayout(false);
            this.ssApp.ResumeLayout(false);
            this.ssApp.PerformLayout();
            this.cmsProfileColumns.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Menu and toolbar at the top of the form; their items call the file, tools and help
        /// handlers.
        /// </summary>
        private System.Windows.Forms.MenuStrip msApp;
        private System.Windows.Forms.ToolStrip tsApp;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileNew;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileExit;
        private System.Windows.Forms.ToolStripButton tsbAppFileNew;
        private System.Windows.Forms.ToolStripButton tsbAppFileOpen;
        /// <summary>
        /// Results tab; its summary and detail panels take turns filling it.
        /// </summary>
        private System.Windows.Forms.TabPage tpgProfileResults;
        private System.Windows.Forms.TabPage tpgProfileInput;
        /// <summary>
        /// usrLoadProfile switches this tab control between the input, results and log pages.
        /// </summary>
        private System.Windows.Forms.TabControl tabProfile;
        private System.Windows.Forms.Label lblSQL;
        private System.Windows.Forms.LinkLabel lnkConnection;
        private System.Windows.Forms.Panel pnlSQL;
        private System.Windows.Forms.Panel pnlConnection;
        /// <summary>
        /// Read-only view of the query, shown for completed profiles instead of txeSQL.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtbSQL;
        /// <summary>
        /// Read-only connection text. It changes only through the connection dialog or a loaded
        /// profile, and its TextChanged handler resets intellisense and run.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtbConnection;
        private System.Windows.Forms.ToolStripButton tsbAppProfileClear;
        private System.Windows.Forms.Panel pnlProfileResultsColumns;
        private System.Windows.Forms.Panel pnlProfileResultsColumnDetail;
        private System.Windows.Forms.TabPage tpgProfileLog;
        private System.Windows.Forms.RichTextBox rtbLog;
        /// <summary>
        /// Its text and color show whether intellisense is on.
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkConnectionValidate;
        private System.Windows.Forms.Panel pnlInputSQL;
        /// <summary>
        /// Copy menu shared by the three results grids through _contextDGV.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsDataGridView;
        private System.Windows.Forms.ToolStripMenuItem tsmiDataGridViewCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmiDataGridViewCopySpecial;
        private System.Windows.Forms.StatusStrip ssApp;
        /// <summary>
        /// Shows progress text while the workbook export runs.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel tsslStatus;
        private System.Windows.Forms.ToolStripStatusLabel tsslAppDataFolder;
        /// <summary>
        /// Shows the size of the profile file.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel tsslFileSize;
        private System.Windows.Forms.ToolStripMenuItem tsmiTools;
        private System.Windows.Forms.ToolStripMenuItem tsmiToolsSearchLog;
        private System.Windows.Forms.ToolStripButton tsbAppSearchLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// Select/Unselect menu for the checkbox cells of the column-settings grid.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsProfileColumns;
        private System.Windows.Forms.Panel pnlInputColumns;
        private System.Windows.Forms.Splitter splInputSQL;
        private System.Windows.Forms.Panel pnlInputColumnsTop;
        /// <summary>
        /// Shows schema-read errors in place of the column-settings grid.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtbInputColumnsSQLError;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileSaveAs;
        private System.Windows.Forms.ToolStripButton tsbAppFileSaveAs;
        private System.Windows.Forms.Panel pnlProfileSourceDatabase;
        private System.Windows.Forms.Panel pnlProfileSourceFile;
        /// <summary>
        /// Read-only view of the file script, shown for completed profiles instead of txeFile.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtbFile;
        private System.Windows.Forms.Panel pnlProfileSourceHeader;
        private System.Windows.Forms.Panel pnlProfileResultsColumnDetail2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel pnlProfileResultsColumnDetail1;
        private System.Windows.Forms.Panel pnlProfileResultsColumnDetail2Header;
        /// <summary>
        /// Button strip that chooses the right detail grid's view.
        /// </summary>
        private System.Windows.Forms.ToolStrip tsProfileResultsColumnDetail2;
        private System.Windows.Forms.ToolStripButton tsbProfileResultsColumnDetail2PatternA9;
        private System.Windows.Forms.ToolStripButton tsbProfileResultsColumnDetail2Distinct;
        private System.Windows.Forms.ToolStripButton tsbProfileResultsColumnDetail2Numeric;
        private System.Windows.Forms.ToolStripButton tsbProfileResultsColumnDetail2DateTime;
        private System.Windows.Forms.ToolStripButton tsbProfileResultsColumnDetail2PatternX;
        private System.Windows.Forms.ToolStripButton tsbProfileResultsColumnDetail2String;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmiProfileColumnsSelect;
        private System.Windows.Forms.ToolStripMenuItem tsmiProfileColumnsUnselect;
        /// <summary>
        /// Source strip; disabled for completed profiles.
        /// </summary>
        private System.Windows.Forms.ToolStrip tsProfileSource;
        private System.Windows.Forms.ToolStripButton tsbProfileSourceDatabase;
        private System.Windows.Forms.ToolStripButton tsbProfileSourceFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStrip tsInputColumns;
        private System.Windows.Forms.ToolStripButton tsbInputColumnsValidate;
        /// <summary>
        /// Enabled at the end of usrValidateProfile, and disabled by changes to the connection, the
        /// script or the source.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsbInputColumnsRun;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsbInputColumnsReset;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.LinkLabel linkDateTimeFormatStrings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        /// <summary>
        /// Reset-text dropdown, shown only for the file source.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton tsddbProfileSourceFileResetFile;
        private System.Windows.Forms.ToolStripMenuItem tsProfileSourceFileResetFileDelimited;
        private System.Windows.Forms.ToolStripMenuItem tsProfileSourceFileResetFileFixedWidth;
        private System.Windows.Forms.Panel pnlSQLControls;
        private System.Windows.Forms.Splitter splProfileSourceDatabase;
        private System.Windows.Forms.Panel pnlConnectionControls;
        private System.Windows.Forms.ToolStripButton tsbProfileResultsColumnDetail2PatternAa9;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbProfileResultsColumnsToggleDetail;
        /// <summary>
        /// Toggles usrIsDisplayEmptyColumns; InitializeComponent sets it hidden.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsbProfileResultsColumnsShowHide;
        /// <summary>
        /// Enabled only after loading a completed profile without errors.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsbAppExportToExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Lists column names while the detail view is showing, and moves the summary grid to the
        /// chosen column.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox tscboProfileResultsColumns;

        #endregion

    }
}

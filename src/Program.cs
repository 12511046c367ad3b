using System;
using System.Threading;
using System.Windows.Forms;

using System.Data.SQLite;
using DaldaTra.Database;

namespace dbProfile
{
    public static class Program
    {
        private static frmAppDbProfile frmAppDbProfile;

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its dialogs and clipboard access.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Register all user defined functions with SQLite.
            SQLiteFunction.RegisterFunction(typeof(MySQLiteReplicate));
            // System.Data.SQLite binds registered functions to connections as they open, so
            // registration comes before any connection is made.
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRegExpLike));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRegExpInStr));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRegExpSubStr));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRPad));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteLPad));
            SQLiteFunction.RegisterFunction(typeof(MySQLitePatternA9));
            SQLiteFunction.RegisterFunction(typeof(MySQLitePatternX));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteCDate));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteCDateFmt));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteSqrt));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteMD5));
            SQLiteFunction.RegisterFunction(typeof(CobolSNumToInt));

            // Add the event handler for handling UI thread exceptions.
            Application.ThreadException += new ThreadExceptionEventHandler(HandleAppThreadException);
            
            // Set the unhandled exception mode to force all Windows
            // Forms errors to go through our handler.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.Automatic);

            // Run this application.
            Application.EnableVisualStyles();
            // This call and SetUnhandledExceptionMode throw if made after the first window exists,
            // so both stay ahead of creating the form below.
            Application.SetCompatibleTextRenderingDefault(false);


            // Create the main form and hand it to clsAppDbProfile.
            //
            // Whenever clsAppDbProfile needs to display a messagebox,
            // or whatever, it will use this as the parent form.
            frmAppDbProfile = new frmAppDbProfile();
            // Set before Run so any message from clsAppDbProfile has a parent form once the loop
            // starts.
            clsAppDbProfile.AppForm = frmAppDbProfile;

            Application.Run(frmAppDbProfile);
        }

        /// <summary>
        /// Receives exceptions thrown on the UI thread. With this handler attached, the application
        /// reports only the message and keeps running.
        /// </summary>
        private static void HandleAppThreadException(object sender,
                                                     ThreadExceptionEventArgs eargs)
        {
            // If the frmAppDbProfile is setup, display a friendly UI errormessage.
            // Otherwise show a plain message box.
            if (frmAppDbProfile != null)
            {
                clsAppDbProfile.AppMessageBoxError(eargs.Exception.Message);
            }
            else
            {
                // The caption reads "dbProfile Error".
                MessageBox.Show(eargs.Exception.Message,
                                String.Format("{0} Error",
                                                clsAppDbProfile.AppTitle),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }
        }
    }
    
}

namespace dbProfile
{
    public enum ProfileColumnTypeEnum
    {
        Unknown,
        String,
        NumericInteger,
        NumericReal,
        DateTime,
        Other,
        Ignored
    }

    public enum ProfileTypeEnum
    {
        Database,
        File
    }

    /// <summary>
    /// These are the types of the clsProfile events that frmCancelProfile handles. The status text
    /// gets " ..." appended there.
    /// </summary>
    public delegate void UpdateUIStatisticsDelegate();
    public delegate void UpdateUIStatusDelegate(string message);
}

/*
 * Static application-wide state and dialog helpers: the app title, the main form and current
 * profile references, and message-box wrappers that share one owner and caption. Each overload
 * without a caption supplies AppTitle and calls its captioned partner. Format strings for dates
 * and integers also live here.
 */
using DaldaTra.Database;
using System.Windows.Forms;
using DaldaTra.Common;
using System.Collections.Concurrent;
using System.Data.OleDb;

namespace dbProfile
{
    class clsAppDbProfile
    {

        #region CONSTANTS
        
        public const string AppTitle = "dbProfile";

        #endregion


        #region GLOBAL OBJECTS

        /// <summary>
        /// Passed as the owner window to every MessageBox.Show below, so dialogs are parented to it
        /// once it has been assigned.
        /// </summary>
        public static frmAppDbProfile AppForm;
        public static clsProfile CurrentProfile;

        #endregion



        #region APPGLOBAL SUBROUTINES
        /// <summary>
        /// The uppercase word in the name marks the default button: here Yes (Button1), so pressing
        /// Enter answers Yes.
        /// </summary>
        public static DialogResult AppMessageBoxQuestion_YES_No(string text)
        {
            return AppMessageBoxQuestion_YES_No(text, AppTitle);
        }
        public static DialogResult AppMessageBoxQuestion_YES_No(string text, string caption)
        {
            return MessageBox.Show(AppForm, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// Default is No (Button2), so pressing Enter declines.
        /// </summary>
        public static DialogResult AppMessageBoxQuestion_yes_NO(string text)
        {
            return AppMessageBoxQuestion_yes_NO(text, AppTitle);
        }
        public static DialogResult AppMessageBoxQuestion_yes_NO(string text, string caption)
        {
            return MessageBox.Show(AppForm, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
        public static void AppMessageBoxInfo(string text)
        {
            AppMessageBoxInfo(text, AppTitle);
        }
        /// <summary>
        /// Uses the fixed caption "Not Yet Done" instead of AppTitle.
        /// </summary>
        public static void AppMessageBoxNotYetDone(string text)
        {
            AppMessageBoxInfo(text, "Not Yet Done");
        }
        public static void AppMessageBoxInfo(string text, string caption)
        {
            MessageBox.Show(AppForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        public static void AppMessageBoxWarning(string text)
        {
            AppMessageBoxWarning(text, AppTitle);
        }
        public static void AppMessageBoxWarning(string text, string caption)
        {
            MessageBox.Show(AppForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        public static void AppMessageBoxError(string text)
        {
            AppMessageBoxError(text, AppTitle);
        }
        public static void AppMessageBoxError(string text, string caption)
        {
            MessageBox.Show(AppForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Sortable 24-hour timestamp pattern.
        /// </summary>
        public const string FORMAT_STRING_DATETIME = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Rounds to a whole number with group separators, e.g. 1234567.8 gives "1,234,568" under a
        /// comma-grouping culture.
        /// </summary>
        public const string FORMAT_STRING_INTEGER = "#,##0";

        #endregion

    }

}

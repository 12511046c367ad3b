// Stand-in for the DaldaTra library's clsAppSettings: application settings kept in one plain
// "name=value" file in the application data folder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using DaldaTra.Controls.sbDataGridView;

namespace DaldaTra.Common
{
    public static class clsAppSettings
    {
        #region declare variables

        private const string SETTINGS_FILE_NAME = "dbTools.settings.txt";

        private static Dictionary<string, string> _settings = new Dictionary<string, string>();
        private static bool _isImmediateExecute = true;

        #endregion

        #region initialize and persist

        public static void Initialize()
        {
            Directory.CreateDirectory(Application_DataFolder);

            _settings.Clear();

            if (!File.Exists(SettingsFileName)) { return; }

            foreach (string line in File.ReadAllLines(SettingsFileName))
            {
                int equalsIndex = line.IndexOf('=');
                if (equalsIndex > 0)
                {
                    _settings[line.Substring(0, equalsIndex)] = line.Substring(equalsIndex + 1);
                }
            }
        }

        /// <summary>
        /// While false, setters change only memory; setting it back to true writes the file.
        /// </summary>
        public static bool IsImmediateExecute
        {
            get { return _isImmediateExecute; }
            set
            {
                _isImmediateExecute = value;
                if (_isImmediateExecute) { Save(); }
            }
        }

        private static string SettingsFileName
        {
            get { return Path.Combine(Application_DataFolder, SETTINGS_FILE_NAME); }
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application_DataFolder);

            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> setting in _settings)
            {
                lines.Add(setting.Key + "=" + setting.Value);
            }

            File.WriteAllLines(SettingsFileName, lines);
        }

        private static string GetValue(string name, string defaultValue)
        {
            string value;
            return _settings.TryGetValue(name, out value) ? value : defaultValue;
        }

        private static void SetValue(string name, object value)
        {
            // Line breaks would split the setting over two lines of the file.
            _settings[name] = Convert.ToString(value).Replace("\r", " ").Replace("\n", " ");
            if (_isImmediateExecute) { Save(); }
        }

        private static int GetInt(string name, int defaultValue)
        {
            int value;
            return int.TryParse(GetValue(name, string.Empty), out value) ? value : defaultValue;
        }

        private static bool GetBool(string name, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetValue(name, string.Empty), out value) ? value : defaultValue;
        }

        private static Color GetColor(string name, Color defaultValue)
        {
            string value = GetValue(name, string.Empty);
            return value.Length == 0 ? defaultValue : Color.FromName(value);
        }

        #endregion

        #region application

        public static string Application_DataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "dbTools"); }
        }

        public static Color Application_FieldColorNumber
        {
            get { return GetColor("Application_FieldColorNumber", Color.Blue); }
            set { SetValue("Application_FieldColorNumber", value.Name); }
        }

        public static Color Application_FieldColorDateTime
        {
            get { return GetColor("Application_FieldColorDateTime", Color.DarkGreen); }
            set { SetValue("Application_FieldColorDateTime", value.Name); }
        }

        public static Color Application_FieldColorString
        {
            get { return GetColor("Application_FieldColorString", Color.Black); }
            set { SetValue("Application_FieldColorString", value.Name); }
        }

        public static Color Application_FieldColorOther
        {
            get { return GetColor("Application_FieldColorOther", Color.Purple); }
            set { SetValue("Application_FieldColorOther", value.Name); }
        }

        /// <summary>
        /// The date after which the program tells its user that this version is becoming dated.
        /// </summary>
        public static DateTime dbToolsRefreshDate
        {
            get { return new DateTime(2027, 2, 1); }
        }

        #endregion

        #region copy special

        public static CopySpecialFormatEnum CopySpecial_Format
        {
            get
            {
                CopySpecialFormatEnum value;
                return Enum.TryParse(GetValue("CopySpecial_Format", string.Empty), out value) ? value : CopySpecialFormatEnum.TabDelimited;
            }
            set { SetValue("CopySpecial_Format", value); }
        }

        public static bool CopySpecial_WrapColumnText
        {
            get { return GetBool("CopySpecial_WrapColumnText", false); }
            set { SetValue("CopySpecial_WrapColumnText", value); }
        }

        public static int CopySpecial_FixedWidthWrapLength
        {
            get { return GetInt("CopySpecial_FixedWidthWrapLength", 40); }
            set { SetValue("CopySpecial_FixedWidthWrapLength", value); }
        }

        public static int CopySpecial_FixedWithColumnLength
        {
            get { return GetInt("CopySpecial_FixedWithColumnLength", 2); }
            set { SetValue("CopySpecial_FixedWithColumnLength", value); }
        }

        public static bool CopySpecial_ColumnDividers
        {
            get { return GetBool("CopySpecial_ColumnDividers", false); }
            set { SetValue("CopySpecial_ColumnDividers", value); }
        }

        public static bool CopySpecial_RowDividers
        {
            get { return GetBool("CopySpecial_RowDividers", false); }
            set { SetValue("CopySpecial_RowDividers", value); }
        }

        public static bool CopySpecial_IncludeRowNumbers
        {
            get { return GetBool("CopySpecial_IncludeRowNumbers", false); }
            set { SetValue("CopySpecial_IncludeRowNumbers", value); }
        }

        public static int CopySpecial_HtmlFontSize
        {
            get { return GetInt("CopySpecial_HtmlFontSize", 10); }
            set { SetValue("CopySpecial_HtmlFontSize", value); }
        }

        #endregion

        #region editor

        public static int Editor_TabSize
        {
            get { return GetInt("Editor_TabSize", 4); }
            set { SetValue("Editor_TabSize", value); }
        }

        public static bool Editor_IsAutoConvertTabsToSpaces
        {
            get { return GetBool("Editor_IsAutoConvertTabsToSpaces", true); }
            set { SetValue("Editor_IsAutoConvertTabsToSpaces", value); }
        }

        #endregion

        #region folders and files

        public static string ProfileToExcel_LastFolder
        {
            get { return GetValue("ProfileToExcel_LastFolder", string.Empty); }
            set { SetValue("ProfileToExcel_LastFolder", value); }
        }

        public static string dbProfile_Application_LastFile
        {
            get { return GetValue("dbProfile_Application_LastFile", string.Empty); }
            set { SetValue("dbProfile_Application_LastFile", value); }
        }

        public static string dbProfile_Application_LastFolder
        {
            get { return GetValue("dbProfile_Application_LastFolder", string.Empty); }
            set { SetValue("dbProfile_Application_LastFolder", value); }
        }

        public static string dbProfile_Application_LastRunDate
        {
            get { return GetValue("dbProfile_Application_LastRunDate", string.Empty); }
            set { SetValue("dbProfile_Application_LastRunDate", value); }
        }

        public static string dbProfile_Application_LastTextFile
        {
            get { return GetValue("dbProfile_Application_LastTextFile", string.Empty); }
            set { SetValue("dbProfile_Application_LastTextFile", value); }
        }

        public static string dbProfile_Application_LastTextFileFolder
        {
            get { return GetValue("dbProfile_Application_LastTextFileFolder", string.Empty); }
            set { SetValue("dbProfile_Application_LastTextFileFolder", value); }
        }

        #endregion
    }
}

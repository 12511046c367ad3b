// Stand-in for the DaldaTra library's clsAppUtility.
using System.Diagnostics;

namespace DaldaTra.Common
{
    public static class clsAppUtility
    {
        /// <summary>
        /// A SQL string literal: "it's" gives 'it''s', and null gives the word null.
        /// </summary>
        public static string DelimitString(string value)
        {
            if (value == null) { return "null"; }

            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Opens the file with the desktop's handler for its type.
        /// </summary>
        public static void ShellExecute(string fileName)
        {
            Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
        }
    }
}

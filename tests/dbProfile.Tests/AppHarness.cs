using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace dbProfile.Tests
{
    /// <summary>
    /// Runs dbProfile's own Program.Main on the test thread, with its settings and log in a fresh
    /// folder, and runs a test body on the main window once it is shown. Modal dialogs that open
    /// meanwhile are handed to OnDialog, which answers and closes them.
    /// </summary>
    public class AppHarness
    {
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "dbProfile.Tests." + Guid.NewGuid().ToString("N"));

        public readonly string Folder;
        public frmAppDbProfile Form;
        public Func<Form, bool> OnDialog = f => false;
        public List<string> Dialogs = new List<string>();

        public AppHarness()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataHome);
            Folder = Path.Combine(DataHome, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
        }

        public string PathOf(string name) { return Path.Combine(Folder, name); }

        /// <summary>
        /// Starts the program, runs body on the shown main window, then closes the program.
        /// </summary>
        public void Run(Action<frmAppDbProfile> body)
        {
            Exception failure = null;
            bool isBodyStarted = false;
            int quietTicks = 0;
            var seen = new HashSet<Form>();
            Timer dialogTimer = null;
            Timer bodyTimer = null;

            // Two timers: a timer does not tick again while its own handler runs, so the dialogs
            // that the body opens are answered by the other one.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Application.Idle -= idle;
                bodyTimer = new Timer { Interval = 10 };
                bodyTimer.Tick += (s2, e2) =>
                {
                    bodyTimer.Stop();
                    try { body(Form); }
                    catch (Exception ex) { failure = ex; }
                    Form.Close();
                };

                dialogTimer = new Timer { Interval = 50 };
                dialogTimer.Tick += (s2, e2) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => !(f is frmAppDbProfile) && f.Visible).ToList())
                    {
                        if (seen.Add(dialog)) { Dialogs.Add(Describe(dialog)); }
                        if (!OnDialog(dialog) && !(dialog is frmCancelProfile)) { dialog.Close(); }
                    }

                    // The body starts once the window has been up, with no dialog, for a few ticks,
                    // so the start-up dialogs of Form_Shown have come and gone.
                    Form = Application.OpenForms.OfType<frmAppDbProfile>().FirstOrDefault();
                    quietTicks = (Form != null && Form.Visible && Application.OpenForms.Count == 1) ? quietTicks + 1 : 0;
                    if (isBodyStarted || quietTicks < 4) { return; }

                    isBodyStarted = true;
                    bodyTimer.Start();
                };
                dialogTimer.Start();
            };
            Application.Idle += idle;

            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            dialogTimer.Stop();
            dialogTimer.Dispose();
            bodyTimer.Dispose();

            if (failure != null) { throw new Exception(failure.Message, failure); }
            if (!isBodyStarted) { throw new Exception("the main window never came up"); }
        }

        /// <summary>
        /// A dialog's caption, and a message box's text.
        /// </summary>
        public static string Describe(Form dialog)
        {
            FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return dialog.Text + (text == null ? string.Empty : ": " + text.GetValue(dialog));
        }

        /// <summary>
        /// Answers a message box with the result given; other dialogs are left alone.
        /// </summary>
        public static bool Answer(Form dialog, DialogResult result)
        {
            if (dialog.GetType().Name != "MessageBoxForm") { return false; }
            dialog.DialogResult = result;
            dialog.Close();
            return true;
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args);
        }

        public static void Click(object target, string name)
        {
            Get<ToolStripItem>(target, name).PerformClick();
        }

        /// <summary>
        /// Fills in a file dialog's name box and presses its Open or Save button.
        /// </summary>
        public static bool ChooseFile(Form dialog, string fileName)
        {
            Control nameBox = All(dialog).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown);
            nameBox.Text = fileName;
            All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick();
            return true;
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child)) { yield return grandChild; }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace OliviaAddIn.Tests
{
    /// <summary>
    /// Answers the modal windows (message boxes, pickers, editors) that open while an action runs
    /// on the test thread, as a user would. Each message box's text is kept in Shown.
    /// </summary>
    public static class Modal
    {
        public static List<string> Shown = new List<string>();

        /// <summary>
        /// Runs action; every new modal form goes to answer (a message box is closed with OK when
        /// answer returns false). Returns the texts of the message boxes seen.
        /// </summary>
        public static List<string> Run(Action action, Func<Form, bool> answer = null)
        {
            Shown = new List<string>();
            var seen = new HashSet<Form>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
                    seen.Add(f);
                    if (answer != null && answer(f)) continue;
                    FieldInfo txt = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (txt != null) Shown.Add((string)txt.GetValue(f));
                    f.DialogResult = DialogResult.OK;
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return Shown;
        }

        /// <summary>
        /// Pumps the UI thread until cond holds or the time runs out.
        /// </summary>
        public static bool Until(Func<bool> cond, int ms = 20000)
        {
            DateTime fin = DateTime.Now.AddMilliseconds(ms);
            while (!cond() && DateTime.Now < fin)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return cond();
        }

        /// <summary>
        /// Types a file name in Mono's file dialog and presses Open or Save.
        /// </summary>
        public static void Fichero(Form f, string path)
        {
            f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        }

        /// <summary>
        /// Finds a control by name anywhere in a form.
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).FirstOrDefault();
        }
    }
}

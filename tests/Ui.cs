using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using HardwareExplorer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the explorer's code on one UI thread, starts it once as Program does, and answers the
    /// message boxes it shows so that no modal box blocks a run.
    /// </summary>
    static class Ui
    {
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private static bool started;

        static Ui()
        {
            Thread thread = new Thread(() => { foreach (Action action in queue.GetConsumingEnumerable()) action(); });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static string InstallDir => Environment.GetEnvironmentVariable("G_API_INSTALL_DIR");

        public static string SettingsFile => Path.Combine(InstallDir, "bin", "g_settings.xml");

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
            return result;
        }

        public static void Run(Action action) => Run(() => { action(); return 0; });

        /// <summary>
        /// Runs the action on the UI thread and closes every message box it shows with the given
        /// answer; returns the texts of those boxes. A file dialog it shows (under Mono a form of
        /// its own) is answered with the given file name and its Open or Save button.
        /// </summary>
        public static List<string> Answering(DialogResult answer, Action action, string fileName = null)
        {
            return Run(() =>
            {
                List<string> texts = new List<string>();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm").ToList())
                    {
                        dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        dialog.Controls.OfType<Button>().Single(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                    }
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box));
                        box.DialogResult = answer;
                        box.Close();
                    }
                };
                timer.Start();
                try { action(); }
                finally { timer.Stop(); timer.Dispose(); }
                return texts;
            });
        }

        public static void WriteSettings(string ethernet, string serial = "")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            File.WriteAllText(SettingsFile, "<Settings><HardwareExplorer><Settings><Application><Ethernet>" + ethernet +
                "</Ethernet><Serial><ComPorts>" + serial + "</ComPorts></Serial></Application></Settings></HardwareExplorer></Settings>");
        }

        /// <summary>
        /// The explorer as Program.Main starts it, scanning the stand-in's Ethernet devices and
        /// COM3; started once for all tests.
        /// </summary>
        public static void Start()
        {
            Run(() =>
            {
                if (started)
                    return;
                WriteSettings("<ScanMode>1</ScanMode><IPList><IPAddress value=\"127.0.0.10\" checkState=\"1\" /><IPAddress value=\"127.0.0.11\" checkState=\"1\" /></IPList>",
                    "<ComPort portNumber=\"3\" checkState=\"1\" />");
                Common.StartApplication();
                started = true;
            });
        }
    }
}

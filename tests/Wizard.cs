using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WelmeVio.BA.BackupJobs;
using WelmeVio.BA.Daemons.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeedWizard.Tests {
    /// <summary>
    /// Runs a test on an STA thread against a fresh copy of stubs/sample, opens the wizard as the
    /// program does, presses its buttons while pumping the message loop, and answers the modal
    /// dialogs that open meanwhile.
    /// </summary>
    internal static class Wizard {
        /// <summary>
        /// The texts of the dialogs answered so far, a message box's text or a dialog's type name.
        /// </summary>
        public static readonly List<string> Dialogs = new List<string>();

        public static DialogResult Answer = DialogResult.OK;

        public static string Root { get; private set; }

        /// <summary>
        /// Windows Forms under Mono keeps to the thread that it starts on, so every test runs on
        /// this one STA thread.
        /// </summary>
        private static readonly BlockingCollection<Action> UiThread = StartUiThread();

        private static BlockingCollection<Action> StartUiThread() {
            var work = new BlockingCollection<Action>();
            var thread = new Thread(() => {
                foreach(Action action in work.GetConsumingEnumerable()) {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return work;
        }

        public static void Run(Action test) {
            Root = Path.Combine(Path.GetTempPath(), "seedwizard-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample"), Root);
            Environment.SetEnvironmentVariable("SEEDWIZARD_STANDINS", Root);
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Dialogs.Clear();
            Answer = DialogResult.OK;

            Exception failure = null;
            using(var done = new ManualResetEventSlim()) {
                UiThread.Add(() => {
                    try {
                        using(var answering = new System.Windows.Forms.Timer { Interval = 100 }) {
                            answering.Tick += (sender, e) => AnswerDialogs();
                            answering.Start();
                            try {
                                test();
                            } finally {
                                foreach(Form form in Application.OpenForms.Cast<Form>().ToArray()) {
                                    form.Dispose();
                                }
                            }
                        }
                    } catch(Exception ex) {
                        failure = ex;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if(failure != null) {
                throw new TargetInvocationException(failure);
            }
        }

        /// <summary>
        /// The wizard form for the job, made by the program and shown.
        /// </summary>
        public static Form Open(string jobKey) {
            var program = new Program(new[] { jobKey });
            var form = (Form)typeof(Program).GetMethod("CreateMainForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program, null);
            form.Show();
            return form;
        }

        public static void Main(params string[] args) {
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        public static T Find<T>(Control parent, string name) where T : Control {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button) {
            Find<Button>(form, button).PerformClick();
        }

        public static bool Shows(Form form, string step) {
            return Find<Control>(form, step).Visible;
        }

        /// <summary>
        /// Pumps the message loop until the condition holds; fails after the timeout.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what, int seconds = 30) {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while(!condition()) {
                Assert.True(DateTime.Now < end, "Timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Pumps the message loop for a while.
        /// </summary>
        public static void Pump(int milliseconds) {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while(DateTime.Now < end) {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static BackupJob StoredJob(string jobKey) {
            return FlexibleBADaemonProxy.Instance.Jobs.FetchJob(jobKey);
        }

        public static string InRoot(params string[] parts) {
            return Path.Combine(Root, Path.Combine(parts));
        }

        public static string Log() {
            return File.Exists(InRoot("log.txt")) ? File.ReadAllText(InRoot("log.txt")) : "";
        }

        /// <summary>
        /// Step 1 of the job: ticks seeding and moves on once the empty container is checked.
        /// </summary>
        public static Form ToStep2(string jobKey) {
            Form form = Open(jobKey);
            Find<CheckBox>(form, "checkboxEnableSeeding").Checked = true;
            WaitFor(() => Find<Button>(form, "btnNext").Enabled, "the container check");
            Click(form, "btnNext");
            Assert.True(Shows(form, "PrepareDriveStep"));
            return form;
        }

        /// <summary>
        /// Step 2 with drive E: confirmed, formatted (and encrypted for Azure), on to step 3.
        /// </summary>
        public static Form ToStep3(string jobKey) {
            Form form = ToStep2(jobKey);
            var drives = Find<ComboBox>(form, "comboDrives");
            drives.SelectedItem = drives.Items.Cast<object>().Single(d => d.ToString() == @"E:\");
            Find<CheckBox>(form, "checkboxMediaOkConfirmation").Checked = true;
            Answer = DialogResult.Yes;
            Click(form, "btnNext");
            WaitFor(() => Shows(form, "BackupStep"), "step 3");
            return form;
        }

        /// <summary>
        /// Step 3 until the run has ended, then Next to step 4.
        /// </summary>
        public static Form ToStep4(string jobKey) {
            Form form = ToStep3(jobKey);
            WaitFor(() => Find<Button>(form, "buttonReport").Visible, "the end of the run");
            Click(form, "btnNext");
            Assert.True(Shows(form, "PrepareShippmentStep"));
            return form;
        }

        /// <summary>
        /// Clicks the link of a link label, as a user does.
        /// </summary>
        public static void ClickLink(Form form, string linkLabel) {
            var link = Find<LinkLabel>(form, linkLabel);
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>
        /// Cancels the wizard and waits until the backup run that it cancels has left its report.
        /// </summary>
        public static void CancelRun(Form form) {
            Click(form, "btnCancel");
            WaitFor(() => Directory.Exists(InRoot("reports")) && Directory.GetFiles(InRoot("reports")).Any(r => File.ReadAllText(r).Contains("Status: ")), "the report of the cancelled run");
        }

        private static void AnswerDialogs() {
            foreach(Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Dialogs.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
                form.DialogResult = Answer;
            }
        }

        private static void Copy(string from, string to) {
            Directory.CreateDirectory(to);
            foreach(string file in Directory.GetFiles(from)) {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach(string folder in Directory.GetDirectories(from)) {
                Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
            }
        }
    }
}

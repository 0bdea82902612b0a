/*
 * Starts the seeding wizard for one backup job named on the command line. Main allows a single
 * running instance through a named mutex. It also checks that the settings daemon answers over IPC
 * before constructing Program and calling Run. CreateMainForm reads the job key from the first
 * argument, fetches the job from the daemon and builds a SeedWizardForm for it; when the key is
 * missing or unknown it shows a message and returns null. HandleException logs every exception,
 * drops three known GDI and window-handle failures, and otherwise shows a popup owned by the
 * wizard form.
 */
using WelmeVio.BA.BackupJobs;
using WelmeVio.BA.Daemons.Core;
using WelmeVio.BackupAssist;
using WelmeVio.BackupAssist.Diagnostics.UI;
using WelmeVio.Daemons.Settings;
using WelmeVio.Commands.Remoting;
using WelmeVio.Logging;

namespace SeedWizard {
    using System;
    using System.Windows.Forms;

    public class Program : BackupAssistExceptionCatchingProgram {
        /// <summary>
        /// Wizard window, kept as the owner for exception popups; null until CreateMainForm
        /// succeeds.
        /// </summary>
        private Form form;

        public string[] Args { get; set; }

        public Program(string[] args) {
            this.Args = args;
        }

        /// <summary>
        /// One instance at a time, and only while the backup service is available.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            string name = BackupAssist.Wizards.SeedingTool.lsName;
            bool createdNew;
            // The mutex is requested as initially owned. createdNew is false when another process
            // already holds the name; this process then never owns it, so ReleaseMutex is reached
            // only on the path that created it.
            using(var mutex = new System.Threading.Mutex(true, "SeedWizard", out createdNew)) {
                if(!createdNew) {
                    MessageBox.Show(null, string.Format(SeedWizardForm.lsAnotherInstanceRunning, name), name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                try {
                    if(!ServicesAreAvailable()) {
                        MessageBox.Show(null, string.Format(SeedWizardForm.lsBAServiceRequired, name), name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    new Program(args).Run();
                } finally {
                    mutex.ReleaseMutex();
                }
            }
        }

        protected override void HandleException(WelmeVio.ExceptionCatchMethod method, string exceptionTypeDescription, object exceptionObject) {
            var ex = exceptionObject as Exception;

            // Logging failures are swallowed so they cannot replace the exception being handled.
            try {
                EventLog.LogError(ErrorLevel.Warning, "exceptions", "", "possible exception being handled", ex);
            } catch {
            }

            // We are not that interested in borked bitmap clones.
            if(ex != null && ex.Message != null)
            {
                // Exceptions with these messages stop here after logging, with no base handling
                // and no popup.
                if (ex.Message.Contains("Object is currently in use elsewhere")) return;
                if (ex.Message.Contains("A generic error occurred in GDI+")) return;
                if (ex.Message.Contains("Error creating window handle")) return;
            }

            base.HandleException(method, exceptionTypeDescription, exceptionObject);

            // Only Exception objects get a popup; other thrown objects still go through base
            // handling.
            if (ex != null) {
                using (var popup = new ExceptionPopup(ex)) {
                    popup.ShowDialog(this.form);
                }
            }
        }

        protected override Form CreateMainForm() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            BackupJob job = null;
            if(Args.Length > 0) {
                // Surrounding double quotes are trimmed from the key before lookup, and a blank
                // key falls through to Usage.
                string jobKey = Args[0].Trim('"');
                if(!String.IsNullOrWhiteSpace(jobKey)) {
                    job = GetBackupJob(jobKey);
                    if(job == null) {
                        string message = string.Format(SeedWizardForm.lsJobNotFound, jobKey);
                        MessageBox.Show(null, message, System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                }
            }

            if(job == null) {
                Usage();
                return null;
            }

            var f = new SeedWizardForm();
            f.Setup(job);
            this.form = f;

            return this.form;
        }

        protected void Usage() {
            var name = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName;

            string usageMessageFormat = "Usage:\n{0} \"jobId\"";

            string message = string.Format(usageMessageFormat, name);
            MessageBox.Show(null, message, name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private BackupJob GetBackupJob(string jobKey) {
            return FlexibleBADaemonProxy.Instance.Jobs.FetchJob(jobKey);
        }

        /// <summary>
        /// Sets up the program to point at our
        /// daemons and check if the Daemons are available.
        ///
        /// Returns false if services are unavailable, true otherwise.
        /// </summary>
        static private bool ServicesAreAvailable() {
            bool available;

            // The proxy connects over IPC. A failed availability check is retried once before the
            // service is reported as unavailable.
            SettingsDaemonProxy settings = new SettingsDaemonProxy(new SettingsDaemonCommandInvoker(new IpcConnectionSpecification()), false);

            available = settings.IsServerAvailable();

            if(!available) {
                available = settings.IsServerAvailable();
            }

            if(!available) {
                return false;
            }

            return true;
        }
    }
}

// Stand-in for the backup service's runs, a server that cannot be had here, run in-process: a run
// copies the job's source folder onto its seeding drive, shows as an activity while it runs, and
// leaves a summary and a report (reports/<execution key>.txt). Also the framework's activity
// monitor and report window that show them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WelmeVio.Activities;
using WelmeVio.BA.BackupJobs;
using WelmeVio.BA.BackupReporting;
using WelmeVio.BA.Poller;
using WelmeVio.Text;

namespace WelmeVio.BA.Daemons.Core {
    internal static class BackupRun {
        private static readonly Dictionary<string, CancellationTokenSource> runs = new Dictionary<string, CancellationTokenSource>();

        public static void Start(string jobKey, string executionKey, RunNowConfiguration configuration) {
            var cancellation = new CancellationTokenSource();
            lock(runs) {
                runs[executionKey] = cancellation;
            }
            Task.Run(() => Execute(jobKey, executionKey, configuration, cancellation.Token));
        }

        public static void Cancel(string executionKey) {
            lock(runs) {
                CancellationTokenSource cancellation;
                if(runs.TryGetValue(executionKey, out cancellation)) {
                    cancellation.Cancel();
                }
            }
        }

        /// <summary>
        /// Waits for the configuration's time, then copies the stored job's source folder onto
        /// the seeding drive that the stored job names.
        /// </summary>
        private static void Execute(string jobKey, string executionKey, RunNowConfiguration configuration, CancellationToken token) {
            string name = configuration.Overrides.OfType<ScheduleOverride>()
                .Select(o => o.ScheduleInstance == null ? null : o.ScheduleInstance.Name)
                .FirstOrDefault() ?? jobKey;
            var activity = new Activity(executionKey, name);
            var report = new StringBuilder("Job: " + jobKey + Environment.NewLine);
            bool successful = false;

            try {
                TimeSpan wait = configuration.RunTime - DateTime.Now;
                if(wait > TimeSpan.Zero) {
                    token.WaitHandle.WaitOne(wait);
                }
                token.ThrowIfCancellationRequested();
                ActivityCache.Instance.Add(activity);

                BackupJob job = FlexibleBADaemonProxy.Instance.Jobs.FetchJob(jobKey);
                string drive = job == null || job.Destination == null || job.Destination.Seeding == null ? null : job.Destination.Seeding.Drive;
                if(drive.IsNullOrEmpty()) {
                    throw new InvalidOperationException("The job has no seeding drive.");
                }
                string target = StandInRoot.DriveFolder(drive);
                if(!Directory.Exists(target)) {
                    throw new DirectoryNotFoundException("The seeding drive {0} is not attached.".FormatWith(drive));
                }
                string source = StandInRoot.Combine(job.SourceFolder ?? "");
                if(job.SourceFolder.IsNullOrEmpty() || !Directory.Exists(source)) {
                    throw new DirectoryNotFoundException("The folder {0} is not found.".FormatWith(job.SourceFolder));
                }

                string[] files = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
                for(int i = 0; i < files.Length; i++) {
                    token.ThrowIfCancellationRequested();
                    string relative = files[i].Substring(source.Length).TrimStart(Path.DirectorySeparatorChar);
                    string copy = Path.Combine(target, relative);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(files[i], copy, true);
                    activity.Progress = (i + 1) * 100 / files.Length;
                    report.AppendLine("Copied " + relative + " to " + drive);
                }
                successful = true;
            } catch(OperationCanceledException) {
                report.AppendLine("The run was cancelled.");
            } catch(Exception ex) {
                report.AppendLine(ex.Message);
            } finally {
                BackupStatus status = successful ? BackupStatus.Successful : BackupStatus.Failed;
                report.AppendLine("Status: " + status);
                Directory.CreateDirectory(StandInRoot.Combine("reports"));
                File.WriteAllText(StandInRoot.Combine("reports", executionKey + ".txt"), report.ToString());

                ActivityCache.Instance.Complete(activity, successful);
                HistoryCache.Instance.Add(executionKey, new BackupJobExecutionSummary(status));
                lock(runs) {
                    runs.Remove(executionKey);
                }
            }
        }
    }
}

namespace WelmeVio.Activities {
    public enum ActivityState {
        InProgress,
        Completed,
        Failed
    }

    public class Activity {
        public Activity(string key, string name) {
            Key = key;
            Name = name;
            Guid = Guid.NewGuid();
        }

        /// <summary>
        /// The execution key of the run.
        /// </summary>
        public string Key { get; private set; }

        public Guid Guid { get; private set; }

        public string Name { get; private set; }

        public ActivityState State { get; internal set; }

        public int Progress { get; internal set; }
    }
}

namespace WelmeVio.BA.Poller {
    public class ActivityCache {
        public static readonly ActivityCache Instance = new ActivityCache();

        private readonly List<Activity> inProgress = new List<Activity>();
        private readonly List<Activity> completed = new List<Activity>();

        /// <summary>
        /// The latest count activities in progress; -1 gives all.
        /// </summary>
        public Activity[] GetActivitiesInProgress(int count) {
            return Latest(inProgress, count);
        }

        /// <summary>
        /// The latest count completed activities; -1 gives all.
        /// </summary>
        public Activity[] GetCompletedActivities(int count) {
            return Latest(completed, count);
        }

        internal void Add(Activity activity) {
            lock(this) {
                inProgress.Add(activity);
            }
        }

        internal void Complete(Activity activity, bool successful) {
            lock(this) {
                activity.State = successful ? ActivityState.Completed : ActivityState.Failed;
                inProgress.Remove(activity);
                completed.Add(activity);
            }
        }

        internal Activity Find(Guid guid) {
            lock(this) {
                return inProgress.Concat(completed).FirstOrDefault(a => a.Guid == guid);
            }
        }

        private Activity[] Latest(List<Activity> activities, int count) {
            lock(this) {
                return (count < 0 ? activities : activities.Skip(Math.Max(0, activities.Count - count))).ToArray();
            }
        }
    }

    public class HistoryCache {
        public static readonly HistoryCache Instance = new HistoryCache();

        private readonly Dictionary<string, BackupJobExecutionSummary> summaries = new Dictionary<string, BackupJobExecutionSummary>();

        /// <summary>
        /// The summary of the run, or null until it has ended.
        /// </summary>
        public BackupJobExecutionSummary GetSummaryByKey(string executionKey) {
            lock(summaries) {
                BackupJobExecutionSummary summary;
                return executionKey != null && summaries.TryGetValue(executionKey, out summary) ? summary : null;
            }
        }

        internal void Add(string executionKey, BackupJobExecutionSummary summary) {
            lock(summaries) {
                summaries[executionKey] = summary;
            }
        }
    }
}

namespace WelmeVio.BA.BackupReporting {
    public enum BackupStatus {
        Successful,
        Failed
    }

    public enum ReportAction {
        DontReport
    }

    public class BackupJobExecutionSummary {
        public BackupJobExecutionSummary(BackupStatus status) {
            Status = status;
        }

        public BackupStatus Status { get; private set; }

        public bool IsSuccessful() {
            return Status == BackupStatus.Successful;
        }
    }

    /// <summary>
    /// A window with a run's report.
    /// </summary>
    public class HTMLReportForm : Form {
        private HTMLReportForm(string report) {
            var textReport = new TextBox();
            textReport.Name = "textReport";
            textReport.Multiline = true;
            textReport.ReadOnly = true;
            textReport.ScrollBars = ScrollBars.Both;
            textReport.Dock = DockStyle.Fill;
            textReport.Text = report.Replace("\n", Environment.NewLine);

            this.Text = "Backup report";
            this.ClientSize = new System.Drawing.Size(560, 360);
            this.Controls.Add(textReport);
        }

        /// <summary>
        /// Shows the report of the run; throws when there is none.
        /// </summary>
        public static void ShowReport(string executionKey) {
            string file = StandInRoot.Combine("reports", executionKey + ".txt");
            if(executionKey.IsNullOrEmpty() || !File.Exists(file)) {
                throw new FileNotFoundException("There is no report for the run '{0}'.".FormatWith(executionKey));
            }
            new HTMLReportForm(File.ReadAllText(file)).Show();
        }
    }
}

namespace WelmeVio.BA.Activities.Controls {
    /// <summary>
    /// Follows one activity: its name, its state and its progress.
    /// </summary>
    public class ActivityMonitor : UserControl {
        private readonly Label labelName;
        private readonly Label labelState;
        private readonly ProgressBar progressActivity;
        private readonly System.Windows.Forms.Timer timerRefresh;
        private Guid activityGuid;

        public ActivityMonitor() {
            labelName = new Label();
            labelName.Name = "labelName";
            labelName.Location = new System.Drawing.Point(12, 40);
            labelName.AutoSize = true;

            labelState = new Label();
            labelState.Name = "labelState";
            labelState.Location = new System.Drawing.Point(12, 60);
            labelState.AutoSize = true;

            progressActivity = new ProgressBar();
            progressActivity.Location = new System.Drawing.Point(12, 80);
            progressActivity.Size = new System.Drawing.Size(400, 18);

            timerRefresh = new System.Windows.Forms.Timer();
            timerRefresh.Interval = 250;
            timerRefresh.Tick += (sender, e) => ShowActivity();

            Controls.Add(labelName);
            Controls.Add(labelState);
            Controls.Add(progressActivity);
        }

        public bool GroupSubActivities { get; set; }

        public void BindToActivity(Guid guid) {
            activityGuid = guid;
            ShowActivity();
            timerRefresh.Start();
        }

        public void Reset() {
            timerRefresh.Stop();
            activityGuid = Guid.Empty;
            labelName.Text = labelState.Text = "";
            progressActivity.Value = 0;
        }

        private void ShowActivity() {
            Activity activity = ActivityCache.Instance.Find(activityGuid);
            if(activity == null) {
                return;
            }

            labelName.Text = activity.Name;
            labelState.Text = "{0}: {1}%".FormatWith(activity.State, activity.Progress);
            progressActivity.Value = activity.Progress;
            if(activity.State != ActivityState.InProgress) {
                timerRefresh.Stop();
            }
        }
    }
}

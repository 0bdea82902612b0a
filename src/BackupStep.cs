/*
 * Runs the seeding backup as a wizard step. Entering the step through Next asks the daemon to run
 * the chosen job once, about five seconds ahead, with a one-shot cloud-location schedule override,
 * and keeps the execution key it returns. Two timers then poll in turn: the 250 ms timer searches
 * cached activities for that key until the job shows up and binds the monitor to it, and the 1 s
 * timer checks the history cache until a summary exists. A summary's presence counts as
 * completion; it gates Back and Next, fills the report panel and, on success, advances the seeding
 * stage. Cancelling the wizard before completion cancels the execution.
 */
namespace SeedWizard
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;
    using WelmeVio;
    using WelmeVio.BA.BackupDestinations;
    using WelmeVio.BA.BackupJobs;
    using WelmeVio.BA.BackupReporting;
    using WelmeVio.BA.BackupSchemes;
    using WelmeVio.BA.CloudCity.Destinations;
    using WelmeVio.BA.Daemons.Core;
    using WelmeVio.BA.Images;
    using WelmeVio.BA.Poller;
    using WelmeVio.Diagnostics;
    using WelmeVio.Functional;
    using WelmeVio.Globalization;
    using WelmeVio.Help;
    using WelmeVio.Text;
    using WelmeVio.Windows.Forms.Wizard;
    using Activity = WelmeVio.Activities.Activity;
    using ActivityCache = WelmeVio.BA.Poller.ActivityCache;
    using EventLog = WelmeVio.Logging.EventLog;

#pragma warning disable 1591

    public partial class BackupStep : WizardStep
    {
        /// <summary>
        /// Set only by Setup, which must run before the step is entered through Next, because
        /// StartBackup reads the job from it.
        /// </summary>
        private SeedWizardDataContainer DataContainer { get; set; }
        /// <summary>
        /// Key of the current run, used for activity lookup, history lookup, cancellation and the
        /// report; reset on each entry through Next before a new run is requested.
        /// </summary>
        private string SeedingJobExecutionKey { get; set; }

        /// <summary>
        /// Measures only the wait until the job appears: restarted in StartBackup and stopped once
        /// its activity is found.
        /// </summary>
        private readonly Stopwatch waitingTimeMeasurement = new Stopwatch();

        #region Localized strings

        [TargetedLocalizedSetting(new[] { "labelWaitingForReport", "Text" })]
        static string lsLabelWaitingForReportText = "Waiting for backup to complete...";

        [TargetedLocalizedSetting("Heading")]
        static string lsHeading = "Backing up to Seeding Drive";

        [TargetedLocalizedSetting(new[] { "labelWaiting", "Text" })]
        static string lsLabelWaitingText = "Waiting for seeding job to start... May take a while if other backup jobs are running.";

        [TargetedLocalizedSetting(new[] { "buttonReport", "Text" })]
        static string lsButtonReportText = "       &Report...";

        /// <summary>
        /// {0} receives the elapsed wait, formatted by FormatTimeSpan, and is refreshed on every
        /// start-wait tick.
        /// </summary>
        [LocalizedSetting]
        [LocalizedSettingVerification(1)]
        protected static string lsElapsedTime = "Elapsed Time: {0}...";

        /// <summary>
        /// {0} receives the seeding drive, filled in when the step is entered through Next.
        /// </summary>
        [LocalizedSetting]
        [LocalizedSettingVerification(1)]
        protected static string lsStepDescription = "Copy selections to {0}...";

        #endregion Localized strings

        public BackupStep()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the controls named by the targeted settings
            // already exist.
            LocalizedSettings.LocalizeControl(this, typeof(BackupStep));

            HelpLink = HelpFactory.GetHelpDictionary().Get(WelmeVio.BA.Help.Keys.References.Main.SeedingTool);
        }

        public void Setup(SeedWizardDataContainer dataContainer)
        {
            DataContainer = dataContainer;
        }

        public override bool QueryMoveBack()
        {
            return IsBackupCompleted();
        }

        /// <summary>
        /// With a summary, Next is allowed only for a successful run; without one, the report panel
        /// is shown only if the completion timer is running, so the user sees the waiting
        /// indicator, and the move is refused.
        /// </summary>
        public override bool QueryMoveNext()
        {
            var summary = GetBackupExecutionSummary();

            if (summary != null)
            {
                return summary.IsSuccessful();
            }

            panelReport.Visible = timerWaitForBackupToComplete.Enabled;
            return false;
        }

        public override void WizardGotFocus(WizardAction action)
        {
            // Entering through Back leaves the current run and its display untouched; only Next
            // starts a new backup, with Back and Next disabled until completion.
            if (action == WizardAction.NextButton)
            {
                SeedingJobExecutionKey = string.Empty;
                panelReport.Visible = false;
                UpdateWizardButtons(false);

                StartBackup();

                var seeding = DataContainer.GetSeeding();
                if (seeding != null)
                {
                    Description = lsStepDescription.FormatWith(seeding.Drive);
                }
            }
        }

        public override void WizardFinalize(WizardAction action)
        {
            // All three must hold: the user cancelled, a run was requested, and no summary has
            // been recorded for it yet.
            if (WizardAction.CancelButton == action && !SeedingJobExecutionKey.IsNullOrEmpty() && !IsBackupCompleted())
            {
                FlexibleBADaemonProxy.Instance.Jobs.CancelJobExecution(SeedingJobExecutionKey);

                EventLog.AlternateLog("BackupStep", "Wizard exists. Canceling job '{0}'...".FormatWith(SeedingJobExecutionKey));
            }
        }

        /// <summary>
        /// Reset failures are swallowed so that the components and the base class are still
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (monitor != null)
                    monitor.Reset();
            }
            catch { }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancel is always enabled; Back and Next are always switched together.
        /// </summary>
        private void UpdateWizardButtons(bool enableNavigationButtons)
        {
            OnRequestButtonsEnable(WizardAction.CancelButton);

            if (enableNavigationButtons)
            {
                OnRequestButtonsEnable(WizardAction.BackButton);
                OnRequestButtonsEnable(WizardAction.NextButton);
            }
            else
            {
                OnRequestButtonsDisable(WizardAction.BackButton);
                OnRequestButtonsDisable(WizardAction.NextButton);
            }
        }

        /// <summary>
        /// Null means no summary has been recorded for the key yet, which this class treats as not
        /// completed.
        /// </summary>
        private BackupJobExecutionSummary GetBackupExecutionSummary()
        {
            return HistoryCache.Instance.GetSummaryByKey(SeedingJobExecutionKey);
        }

        private bool IsBackupCompleted()
        {
            return GetBackupExecutionSummary() != null;
        }

        private bool StartBackup()
        {
            GenericMedium location = new CloudLocation();

            var name = BackupAssist.Wizards.SeedingTool.lsBackupLabel;
            var comment = BackupAssist.Wizards.SeedingTool.lsBackupLabel;

            // The same instant, five seconds from now, is used both as the run-now time and as the
            // one-shot occurrence.
            var now = DateTimeEx.Now.AddSeconds(5);
            var scheduleOverride = new ScheduleOverride(now);
            var job = DataContainer.Job;

            // A DailyBackupScheme supplies its schedule's DayStart; any other scheme gives
            // TimeSpan.Zero.
            var dayStart = job.Destination.BackupScheme.SafeCast<DailyBackupScheme>()
                              .Select(s => s.Schedule.DayStart)
                              .FromMaybe(TimeSpan.Zero);

            scheduleOverride.ScheduleInstance =
                new ScheduleInstance(
                    ScheduleInstanceMajorType.VSS,
                    0,
                    name,
                    comment,
                    BackupMethod.Normal,
                    BackupMode.Synthetic,
                    FrequencyType.None,
                    false,
                    false,
                    new WelmeVio.Scheduling.Occurrences.Simple.OneShotDateTimeOccurrence(now, dayStart),
                    false,
                    ReportAction.DontReport)
                {
                    LinkedGenericMedium = location
                };

            var configuration = new RunNowConfiguration(now, new ManualOverride[] { scheduleOverride });

            string executionKey;
            FlexibleBADaemonProxy.Instance.Jobs.UpdateJobForRunNowForConfiguration(job.Key, configuration, out executionKey);

            // Stored before the timer starts, so the first tick already searches for the new run.
            SeedingJobExecutionKey = executionKey;

            timerWaitForJobToStart.Start();
            waitingTimeMeasurement.Restart();
            return true;
        }

        /// <summary>
        /// In-progress activities are searched before completed ones; the first match wins, and
        /// null means neither list holds the key yet.
        /// </summary>
        private Activity FindActivityByKey(string key)
        {
            foreach (var activity in ActivityCache.Instance.GetActivitiesInProgress(-1))
            {
                if (activity.Key == key)
                {
                    return activity;
                }
            }

            foreach (var activity in ActivityCache.Instance.GetCompletedActivities(-1))
            {
                if (activity.Key == key)
                {
                    return activity;
                }
            }

            return null;
        }

        private void timerWaitForJobToStart_Tick(object sender, EventArgs e)
        {
            // Each tick stops the timer and restarts it only while still waiting, so ticks never
            // overlap and polling ends once the activity is found; for example, a job that appears
            // on the third tick is bound about 750 ms after the request.
            timerWaitForJobToStart.Stop();

            labelElapsedWaiting.Text = lsElapsedTime.FormatWith(waitingTimeMeasurement.Elapsed.FormatTimeSpan());

            var activity = FindActivityByKey(SeedingJobExecutionKey);
            if (activity == null)
            {
                timerWaitForJobToStart.Start();
                panelWaiting.Visible = true;
            }
            else
            {
                // Once the monitor is bound, polling moves to the once-a-second completion check.
                monitor.BindToActivity(activity.Guid);
                panelWaiting.Visible = false;

                waitingTimeMeasurement.Stop();
                timerWaitForBackupToComplete.Start();
            }
        }

        private void timerWaitForBackupToComplete_Tick(object sender, EventArgs e)
        {
            // Uses the same stop-then-restart pattern: after a summary appears, the timer is never
            // restarted.
            timerWaitForBackupToComplete.Stop();

            var summary = GetBackupExecutionSummary();
            UpdatePanelReport(summary);

            if (summary != null)
            {
                if (summary.IsSuccessful())
                {
                    // The stage advances only on success; a failed run still re-enables navigation
                    // so the user can go back or cancel.
                    DataContainer.GetSeeding().Stage = SeedingStage.SDBackedUp;
                }

                UpdateWizardButtons(true);
                panelReport.Visible = true;
            }
            else
            {
                timerWaitForBackupToComplete.Start();
            }
        }

        /// <summary>
        /// The report button and the waiting picture with its label are shown alternately: the
        /// button only once a summary exists, with an image chosen from its status.
        /// </summary>
        private void UpdatePanelReport(BackupJobExecutionSummary summary)
        {
            var isSummaryAvailable = summary != null;
            buttonReport.Visible = isSummaryAvailable;

            pictureWaitingForReport.Visible = !isSummaryAvailable;
            labelWaitingForReport.Visible = !isSummaryAvailable;

            if (isSummaryAvailable)
            {
                buttonReport.Image = ResultImages.GetImage(summary.Status);
            }
        }

        private void buttonReport_Click(object sender, EventArgs e)
        {
            try
            {
                HTMLReportForm.ShowReport(SeedingJobExecutionKey);
            }
            catch (Exception ex)
            {
                // Messages are collected from the exception and shown in a box, so a report
                // failure never escapes the click handler.
                string message = ex.GetAllMessages();
                MessageBox.Show(this, message, BackupAssist.Wizards.SeedingTool.lsName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

#pragma warning restore 1591
}

/*
 * Runs the wizard page where the user turns on seeding of a backup job to a cloud destination, and
 * lets the user move on only after the destination is found empty. Arriving by Next, or pressing
 * Next after a non-empty or failed result, starts an asynchronous check through a one-shot timer.
 * The check stores its result in a shared tri-state field, which drives both the Next button and
 * QueryMoveNext. A Next press made while a check is still running is remembered, and the check
 * clicks Next itself once the destination proves empty. Setup must run before any check or seeding
 * toggle, since both read the data container it stores.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BackupAssist.Wizards;
using WelmeVio.BA.CloudCity.Destinations;
using WelmeVio.BA.Daemons.Core;
using WelmeVio.BA.Images;
using WelmeVio.Globalization;
using WelmeVio.Logging;
using WelmeVio.Text;
using WelmeVio.Windows.Forms.Wizard;
using WelmeVio.Functional;
using WelmeVio.BA.CloudCity.Controls;
using WelmeVio.Help;
using WelmeVio.BA.CloudCity.Abstract;
using WelmeVio.CloudDirectories;

namespace SeedWizard
{
    public class EnableSeedingStep : WizardStep
    {
        [TargetedLocalizedSetting("labelCheckingContainer", "Text")]
        static string lsLabelCheckingContainerText = "Checking cloud destination...";
        [TargetedLocalizedSetting("Heading")]
        static string lsHeading = "Enable Seeding to Cloud";
        [TargetedLocalizedSetting("Description")]
        static string lsDescription = "For large amount of data seeding may be faster and cost efficient way of transferring your data to the cloud.";

        /// <summary>
        /// The two placeholders take the tool name and the destination text.
        /// </summary>
        [LocalizedSetting]
        [LocalizedSettingVerification(2)]
        protected static string lsSeedingRequiresEmptyContainer = "{0} has detected a backup on {1}. Seeding can only be performed to an empty cloud destination.\n\nPlease select an empty cloud destination or delete the data from this one.";

        private TableLayoutPanel tableCheckContainer;
        private IContainer components;
        /// <summary>
        /// Result of the last destination check: null while none has finished since the last start,
        /// true when the destination is empty, false when it holds data or the check threw.
        /// </summary>
        private bool? cloudContainerIsReadyForSeeding = null;
        private EnableSeedingControl enableSeedingControl;
        private Timer timerCheckIfCloudContainerIsEmpty;
        private PictureBox pictureCheckingContainer;
        private Label labelCheckingContainer;
        /// <summary>
        /// Set by a Next press that QueryMoveNext held back, and cleared by the tick once the
        /// destination proves empty.
        /// </summary>
        private bool waitingForContainerCheckToSwitchNextPage;

        public EnableSeedingStep()
        {
            InitializeComponent();

            LocalizedSettings.LocalizeControl(this, typeof(EnableSeedingStep));

            this.pnlStepTitle.Visible = false;

            this.HelpLink = HelpFactory.GetHelpDictionary().Get(WelmeVio.BA.Help.Keys.References.Main.BackupAssist_Warm_Standby_AddIn);
            // Each seeding toggle refreshes the buttons and saves at once, so Setup must have
            // supplied the data container before the user can toggle.
            this.enableSeedingControl.SeedingEnabledChanged += new EventHandler(enableSeedingControl_SeedingEnabledChanged);
        }

        public override bool QueryMoveNext()
        {
            // No finished check yet, so the page stays and the press is remembered; the tick
            // clicks Next once the destination proves empty.
            if (!cloudContainerIsReadyForSeeding.HasValue)
            {
                waitingForContainerCheckToSwitchNextPage = true;
                return false;
            }

            // The destination had data or the check failed, so each Next press reruns the check;
            // the kept flag lets a passing result move on by itself.
            if (!cloudContainerIsReadyForSeeding.Value)
            {
                waitingForContainerCheckToSwitchNextPage = true;
                InitiateContainerCheck();
                return false;
            }

            // Even with an empty destination, the page is left only when seeding is switched on.
            return enableSeedingControl.SeedingEnabled;
        }

        public void Setup(SeedWizardDataContainer dataContainer, WizardControl wizard)
        {
            DataContainer = dataContainer;
            Wizard = wizard;

            // The as cast passes null when the job's destination does not implement ICanBeSeeded.
            enableSeedingControl.Setup(DataContainer.Job.Destination as ICanBeSeeded);
        }

        public override void WizardGotFocus(WizardAction action)
        {
            UpdateWizardButtons();

            // Only arrival through Next starts a check; other arrivals keep the last result and
            // the button state it implies.
            if (action == WizardAction.NextButton)
                InitiateContainerCheck();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerCheckIfCloudContainerIsEmpty = new System.Windows.Forms.Timer(this.components);
            this.pictureCheckingContainer = new System.Windows.Forms.PictureBox();
            this.labelCheckingContainer = new System.Windows.Forms.Label();
            this.enableSeedingControl = new WelmeVio.BA.CloudCity.Controls.EnableSeedingControl();
            this.tableCheckContainer = new System.Windows.Forms.TableLayoutPanel();
            this.pnlStepTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCheckingContainer)).BeginInit();
            this.tableCheckContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlStepTitle
            // 
            this.pnlStepTitle.Size = new System.Drawing.Size(600, 37);
            // 
            // sepStepTitle
            // 
            this.sepStepTitle.Size = new System.Drawing.Size(1400, 1);
            this.sepStepTitle.SWidth = 1400;
            // 
            // timerCheckIfCloudContainerIsEmpty
            // 
            this.timerCheckIfCloudContainerIsEmpty.Interval = 1;
            this.timerCheckIfCloudContainerIsEmpty.Tick += new System.EventHandler(this.timerCheckIfCloudContainerIsEmpty_Tick);
            // 
            // pictureCheckingContainer
            // 
            this.pictureCheckingContainer.Image = global::SeedWizard.Properties.Resources.wait;
            this.pictureCheckingContainer.Location = new System.Drawing.Point(3, 0);
            this.pictureCheckingContainer.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
            this.pictureCheckingContainer.Name = "pictureCheckingContainer";
            this.pictureCheckingContainer.Size = new System.Drawing.Size(17, 17);
            this.pictureCheckingContainer.TabIndex = 15;
            this.pictureCheckingContainer.TabStop = false;
            // 
            // labelCheckingContainer
            // 
            this.labelCheckingContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCheckingContainer.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelCheckingContainer.Location = new System.Drawing.Point(23, 2);
            this.labelCheckingContainer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.labelCheckingContainer.Name = "labelCheckingContainer";
            this.labelCheckingContainer.Size = new System.Drawing.Size(570, 64);
            this.labelCheckingContainer.TabIndex = 16;
            this.labelCheckingContainer.Text = "Checking cloud destination...";
            // 
            // enableSeedingControl
            // 
            this.enableSeedingControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.enableSeedingControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enableSeedingControl.Location = new System.Drawing.Point(0, 10);
            this.enableSeedingControl.Name = "enableSeedingControl";
            this.enableSeedingControl.ScrollLocked = false;
            this.enableSeedingControl.SeedingEnabled = false;
            this.enableSeedingControl.Size = new System.Drawing.Size(600, 300);
            this.enableSeedingControl.TabIndex = 2;
            // 
            // tableCheckContainer
            // 
            this.tableCheckContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableCheckContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableCheckContainer.ColumnCount = 2;
            this.tableCheckContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableCheckContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableCheckContainer.Controls.Add(this.pictureCheckingContainer, 0, 0);
            this.tableCheckContainer.Controls.Add(this.labelCheckingContainer, 1, 0);
            this.tableCheckContainer.Location = new System.Drawing.Point(8, 334);
            this.tableCheckContainer.Name = "tableCheckContainer";
            this.tableCheckContainer.RowCount = 1;
            this.tableCheckContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableCheckContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableCheckContainer.Size = new System.Drawing.Size(596, 66);
            this.tableCheckContainer.TabIndex = 17;
            // 
            // EnableSeedingStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableCheckContainer);
            this.Controls.Add(this.enableSeedingControl);
            this.Description = "For large amount of data seeding may be faster and cost efficient way of transferr" +
    "ing your data to the cloud.";
            this.Heading = "Enable Seeding to Cloud";
            this.Name = "EnableSeedingStep";
            this.Size = new System.Drawing.Size(600, 400);
            this.StepName = "";
            this.Controls.SetChildIndex(this.pnlStepTitle, 0);
            this.Controls.SetChildIndex(this.enableSeedingControl, 0);
            this.Controls.SetChildIndex(this.tableCheckContainer, 0);
            this.pnlStepTitle.ResumeLayout(false);
            this.pnlStepTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCheckingContainer)).EndInit();
            this.tableCheckContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties

        private SeedWizardDataContainer DataContainer { get; set; }
        private WizardControl Wizard { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// The 1 ms timer posts the check to the UI message loop, so the caller returns before any
        /// cloud call starts. The tick stops the timer, so each start runs the check once. The last
        /// result is cleared first, so Next stays disabled until this check finishes.
        /// </summary>
        private void InitiateContainerCheck()
        {
            cloudContainerIsReadyForSeeding = null;
            UpdateWizardButtons();
            this.timerCheckIfCloudContainerIsEmpty.Start();
            this.pictureCheckingContainer.Image = global::SeedWizard.Properties.Resources.wait;
            this.labelCheckingContainer.Text = lsLabelCheckingContainerText;
            this.tableCheckContainer.Visible = true;
        }

        private void enableSeedingControl_SeedingEnabledChanged(object sender, EventArgs e)
        {
            UpdateWizardButtons();
            SaveSettings();
        }

        private void UpdateWizardButtons()
        {
            // On this page Finish is always offered and Back is always off.
            OnRequestButtonsEnable(WizardAction.FinishButton);
            OnRequestButtonsDisable(WizardAction.BackButton);

            // A null result means no check has finished since the last start, so Next stays off. A
            // false result still enables Next, so pressing it can rerun the check.
            bool cloudContainerIsBeingChecked = !cloudContainerIsReadyForSeeding.HasValue;

            if (enableSeedingControl.SeedingEnabled && !cloudContainerIsBeingChecked)
                OnRequestButtonsEnable(WizardAction.NextButton);
            else
                OnRequestButtonsDisable(WizardAction.NextButton);
        }

        private void SaveSettings()
        {
            ISeedingProgress seedProgress = DataContainer.GetSeeding();
            // Without seeding progress for the job nothing is saved, so a toggle then changes only
            // the on-screen state.
            if (seedProgress == null)
                return;

            enableSeedingControl.SaveMe();

            // The job is sent to the daemon after SaveMe, so the update carries whatever SaveMe
            // changed.
            FlexibleBADaemonProxy.Instance.Jobs.UpdateJob(DataContainer.Job);
        }

        private async void timerCheckIfCloudContainerIsEmpty_Tick(object sender, EventArgs e)
        {
            // The AppStarting cursor shows that work is running while the page stays usable during
            // the awaits.
            Cursor = Cursors.AppStarting;

            // Stopped before any await, so the 1 ms timer cannot tick again while this check is
            // suspended.
            timerCheckIfCloudContainerIsEmpty.Stop();

            CloudDestinationBase cloudDestination = DataContainer.GetCloudDestination();

            try
            {
                ICloudBackupManager cloudBackupManager = await cloudDestination.GetCloudBackupManager(true);
                // FromMaybe(null) turns an absent container into null, which is passed to
                // ContainerIsEmptyAsync as it is.
                ICloudFileContainerAsync container = (await cloudDestination.GetContainer(false, System.Threading.CancellationToken.None)).FromMaybe(null);
                cloudContainerIsReadyForSeeding = await cloudBackupManager.ContainerIsEmptyAsync(container, System.Threading.CancellationToken.None);

                if (cloudContainerIsReadyForSeeding.Value)
                {
                    tableCheckContainer.Visible = false;

                    // Clicking Next reenters QueryMoveNext, which now sees a true result and
                    // returns the seeding choice. The flag is cleared first so that a later check
                    // does not advance again by itself.
                    if (Wizard != null && waitingForContainerCheckToSwitchNextPage)
                    {
                        waitingForContainerCheckToSwitchNextPage = false;
                        Wizard.ClickNextButton();
                    }
                }
                else
                {
                    // The status row stays visible with a warning, and the finally block
                    // re-enables Next so the user can check again.
                    pictureCheckingContainer.Image = ResultImages.GetImage(ResultImagesType.Exclamation);
                    labelCheckingContainer.Text = lsSeedingRequiresEmptyContainer.FormatWith(SeedingTool.lsName, cloudDestination.ToString());
                }
            }
            catch (Exception ex)
            {
                // The same message is shown in the status row and written to the log.
                string error = CloudDestinationBase.GetExceptionError(ex, cloudDestination.ToString());
                pictureCheckingContainer.Image = ResultImages.GetImage(ResultImagesType.Cancel);
                labelCheckingContainer.Text = error;
                // A failed check counts as not ready, so Next is enabled and runs the check again.
                cloudContainerIsReadyForSeeding = false;
                EventLog.AlternateLog("EnableSeedingStep", error);
            }
            finally
            {
                Cursor = DefaultCursor;
                // Runs after success and failure alike, so the cursor is restored and the buttons
                // match the new result.
                UpdateWizardButtons();
            }
        }
        #endregion
    }
}

/*
 * Prepares a seeding drive as one wizard step. The user picks a non-system drive and, for most
 * destinations, confirms it meets the hardware requirements. The drive is then quick-formatted on
 * a background worker and, for AzureRegular destinations, BitLocker-encrypted by an external
 * wizard process that two UI timers watch. QueryMoveNext controls the flow: each call starts the
 * next unfinished stage and returns false, and the format and encryption completion handlers call
 * ClickNextButton to enter it again. The fields driveSuccessfullyFormatted and
 * driveSuccessfullyBitLocked record which drive passed each stage, so picking another drive runs
 * the stages again. When every stage has passed, the job is suspended and the drive and stage are
 * saved through the daemon proxy.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using WelmeVio.Globalization;
using WelmeVio.IO;
using WelmeVio.Diagnostics;
using WelmeVio.WMI;
using WelmeVio.BitLocker;
using WelmeVio.Windows.Forms.Wizard;
using WelmeVio.Help;
using WelmeVio.Windows.Forms;
using WelmeVio.Text;
using WelmeVio.BA.Daemons.Core;
using WelmeVio.BA.CloudCity.Destinations;
using WelmeVio.BA.Images;
using WelmeVio.BA.BackupDestinations;
using BackupAssist.UI.ContentPanels.Job.PrepareMedia;
using BackupAssist.Wizards;

namespace SeedWizard {
    public partial class PrepareDriveStep: WizardStep {
        /// <summary>
        /// Localization runs after InitializeComponent because the targeted settings below name
        /// controls, such as labelSelectDrive, that InitializeComponent creates. The link area of
        /// the requirements label comes from the [U]…[/U] markers in lsHardwareRequirementsLink.
        /// </summary>
        public PrepareDriveStep() {
            InitializeComponent();
            LocalizedSettings.LocalizeControl(this, typeof(PrepareDriveStep));
            HelpLink = HelpFactory.GetHelpDictionary().Get(WelmeVio.BA.Help.Keys.References.Main.SeedingTool);
            buttonRefreshDrives.Image = MenuImages.GetImage(MenuImagesType16.Refresh);
            LocalizedSettings.SetupLinkArea(linkMediaRequiementsLink, lsHardwareRequirementsLink);
        }

        /// <summary>
        /// Call Setup before the step is used. BitLockEncryptionRequired,
        /// IsHardwareRequirementsConfirmationRequired, SuspendJob and the link handler read
        /// DataContainer without a null check; only RefreshDrives and SaveSettings test it.
        /// </summary>
        public void Setup(SeedWizardDataContainer dataContainer, WizardControl wizard) {
            DataContainer = dataContainer;
            Wizard = wizard;
            RefreshDrives();
        }

        #region Wizard Navigation

        public override bool QueryMoveNext() {
            // While the formatter runs or either BitLocker timer is enabled, Next is refused
            // without a message, so a call that arrives mid-operation does nothing.
            bool isFormatting = null != bkgFormatter && bkgFormatter.IsBusy;
            bool isEncrypting = timerBitLockerWizardStarted.Enabled || timerBitLockerWizardFinished_EncryptionOngoing.Enabled;
            if (isFormatting | isEncrypting) {
                return false;
            }

            string mediaDrive = GetSelectedDrive();
            if (mediaDrive.IsNullOrEmpty()) {
                MessageBox.Show(this, lsSelectDrive, SeedingTool.lsName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboDrives.DroppedDown = true;
                return false;
            }

            // UpdateUIWhenDriveSelected forces this checkbox on when no confirmation is needed, so
            // this check only blocks destinations that require confirmation.
            if (!checkboxMediaOkConfirmation.Checked) {
                string strConfirmDrive = StringHelper.FormatWith(lsConfirmDriveMeetsRequirements, mediaDrive);
                MessageBox.Show(this, strConfirmDrive, SeedingTool.lsName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Format the drive first
            if (mediaDrive != driveSuccessfullyFormatted) {
                FormatDrive(mediaDrive);
                return false;
            }
            // Shows the format success line again, because ClearUI blanks it when the step regains
            // focus.
            OnFormatSucceeded(driveSuccessfullyFormatted);

            // Runs on every pass that reaches this point, but SuspendJob writes only while the job
            // is not yet suspended.
            SuspendJob();

            // Then encrypt it if needed
            if (BitLockEncryptionRequired && mediaDrive != driveSuccessfullyBitLocked) {
                BitLockDrive(mediaDrive);
                return false;
            }

            // Reached only when the selected drive has passed formatting and, if required,
            // encryption.
            SaveSettings(mediaDrive);
            return true;
        }

        public override bool QueryMoveBack() {
            return true;
        }

        /// <summary>
        /// Resets the buttons and the progress lines, but keeps the driveSuccessfully… fields, so a
        /// drive already prepared is not formatted again when the user comes back.
        /// </summary>
        public override void WizardGotFocus(WizardAction action) {
            ChangeButtons(true);
            ClearUI();
        }

        #endregion

        private SeedWizardDataContainer DataContainer { get; set; }

        /// <summary>
        /// Only AzureRegular destinations need BitLocker; every other type skips the encryption
        /// stage.
        /// </summary>
        private bool BitLockEncryptionRequired { get { return DataContainer.Job.Destination.DestinationType == DestinationType.AzureRegular; } }

        #region Drive List

        /// <summary>
        /// Does nothing before Setup. The list is rebuilt from a fresh scan of the destination's
        /// non-system drives, and because the combo is sorted the items appear in order.
        /// </summary>
        private void RefreshDrives() {
            if (null == DataContainer) {
                return;
            }

            DriveLetter[] driveLetters = PrepareMediaTools.ScanForNonSystemDrives(DataContainer.Job.Destination);

            comboDrives.Items.Clear();
            comboDrives.Items.AddRange(driveLetters);
        }

        /// <summary>
        /// Returns null when nothing is selected; callers test the result with IsNullOrEmpty.
        /// </summary>
        private string GetSelectedDrive() {
            DriveLetter driveLetter = comboDrives.SelectedItem as DriveLetter;
            return null != driveLetter ? driveLetter.Drive : null;
        }

        #endregion


        #region UI

        private WizardControl Wizard { get; set; }

        /// <summary>
        /// The drive the user last ticked the checkbox for, which lets the tick survive a change of
        /// selection. For example, confirm E:, switch to F: (unticked), then back to E:, and the
        /// box is ticked again. Unticking does not clear it.
        /// </summary>
        private string driveConfirmedToMeetRequirements;

        /// <summary>
        /// Scans only when the list is empty, so moving focus into the step keeps the current
        /// selection; the refresh button always rescans.
        /// </summary>
        private void RefreshDrivesWhenEnteringStep() {
            if (comboDrives.Items.Count < 1) {
                RefreshDrives();
            }
        }

        /// <summary>
        /// The checkbox and link appear only when a drive is selected and the destination needs
        /// confirmation.
        /// </summary>
        private void UpdateUIWhenDriveSelected() {
            var mediaSelected = comboDrives.SelectedItem as DriveLetter;
            bool isDriveSelected = null != mediaSelected;
            bool isHardwareRequirementsConfirmationRequired = IsHardwareRequirementsConfirmationRequired();

            bool showConfirmationCheckbox = isDriveSelected & isHardwareRequirementsConfirmationRequired;
            checkboxMediaOkConfirmation.Visible = showConfirmationCheckbox;
            linkMediaRequiementsLink.Visible = showConfirmationCheckbox;

            if (isDriveSelected) {
                // update checkbox text
                checkboxMediaOkConfirmation.Text = StringHelper.FormatWith(lsCheckboxMediaOkConfirmationText, mediaSelected);

                bool isDriveConfimedToMeetRequiements = driveConfirmedToMeetRequirements == mediaSelected.Drive;
                // When no confirmation is needed the box is ticked anyway, so QueryMoveNext lets
                // it pass. Setting Checked to true also fires the CheckedChanged handler, which
                // records the selected drive.
                checkboxMediaOkConfirmation.Checked = !isHardwareRequirementsConfirmationRequired | isDriveConfimedToMeetRequiements;
            }
        }

        /// <summary>
        /// Every destination type except MicrosoftAzureFileStorage requires the confirmation.
        /// </summary>
        private bool IsHardwareRequirementsConfirmationRequired() {
            return DataContainer.Job.Destination.DestinationType != DestinationType.MicrosoftAzureFileStorage;
        }

        private void checkboxMediaOkConfirmation_CheckedChanged(object sender, EventArgs e) {
            if (checkboxMediaOkConfirmation.Checked) {
                driveConfirmedToMeetRequirements = GetSelectedDrive();
            }
        }


        private void ClearUI() {
            UpdateUIWhenDriveSelected();

            UpdateFormattingProgress(null, "");
            UpdateBitLockProgress(null, "");
        }

        /// <summary>
        /// Cancel stays enabled in both cases; Next and Back are switched together.
        /// </summary>
        private void ChangeButtons(bool enableNavigationButtons) {
            OnRequestButtonsEnable(WizardAction.CancelButton);

            if (enableNavigationButtons) {
                OnRequestButtonsEnable(WizardAction.NextButton);
                OnRequestButtonsEnable(WizardAction.BackButton);
            }
            else {
                OnRequestButtonsDisable(WizardAction.NextButton);
                OnRequestButtonsDisable(WizardAction.BackButton);
            }
        }

        #region Event handlers

        private void PrepareDriveStep_Enter(Object sender, EventArgs e) {
            RefreshDrivesWhenEnteringStep();
        }

        private void buttonRefreshDrives_Click(Object sender, EventArgs e) {
            RefreshDrives();
        }

        private void comboDrives_SelectedIndexChanged(Object sender, EventArgs e) {
            UpdateUIWhenDriveSelected();
        }

        #endregion

        #endregion

        #region Quick Format

        /// <summary>
        /// The default button is No. Any answer other than Yes, including Cancel or closing the
        /// box, returns false without starting the worker. QueryMoveNext, the caller, refuses while
        /// the worker is busy, so RunWorkerAsync is not reached mid-format from that path.
        /// </summary>
        private bool FormatDrive(String driveToPrepare) {
            String strAskToFormat = String.Format(lsAskToFormatDrive, driveToPrepare);
            DialogResult result = MessageBox.Show(this, strAskToFormat, SeedingTool.lsName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result != DialogResult.Yes) {
                return false;
            }

            // Start the format
            bkgFormatter.RunWorkerAsync(driveToPrepare);

            Cursor = Cursors.AppStarting;
            ChangeButtons(false);

            UpdateFormattingProgress(Properties.Resources.wait, StringHelper.FormatWith(lsFormattingDrive, driveToPrepare));

            return true;
        }

        private void UpdateFormattingProgress(Image image, String text) {
            pictureFormatting.Image = image;
            labelFomatting.Text = text;
        }

        #region Event Handlers
        /// <summary>
        /// Runs on the worker thread, so it touches no controls. Any exception, including the
        /// ArgumentNullException, reaches RunWorkerCompleted as e.Error. The volume GUID is passed
        /// as a braced string ("B" format) to build the WMI volume, which is then quick-formatted
        /// with defaultVolumeName as its label. The Sleep holds the worker for two seconds before
        /// completion.
        /// </summary>
        private void bkgFormatter_DoWork(Object sender, DoWorkEventArgs e) {
            var drive = e.Argument as string;
            if (drive.IsNullOrEmpty()) {
                throw new ArgumentNullException("drive");
            }

            WmiWin32Volume wmiVolume = new WmiWin32Volume(Volume.GetVolumeGUID(drive).ToString("B"));
            uint size = 0;
            wmiVolume.Format(Win32VolumeFileSystem.None, true, size, defaultVolumeName);
            e.Result = drive;

            System.Threading.Thread.Sleep(2000);
        }

        /// <summary>
        /// Shows and logs the failure. driveSuccessfullyFormatted is not changed, so the next Next
        /// click offers to format again.
        /// </summary>
        private void OnFormatFailed(String drive, String errorDetails) {
            String strError = String.Format(lsFormatDriveError, drive, errorDetails);
            UpdateFormattingProgress(ResultImages.GetImage(ResultImagesType.Failed), strError);
            WelmeVio.Logging.EventLog.AlternateLog("PrepareDriveStep", strError);
        }

        private void OnFormatSucceeded(String drive) {
            UpdateFormattingProgress(ResultImages.GetImage(ResultImagesType.Success), StringHelper.FormatWith(lsDriveFormatted, drive));
        }

        /// <summary>
        /// Runs on the UI thread. The cursor and buttons are restored first, on every outcome. On
        /// success the Next button is clicked, and QueryMoveNext then passes the format stage.
        /// </summary>
        private void bkgFormatter_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e) {
            Cursor = DefaultCursor;
            ChangeButtons(true);

            string mediaDrive = GetSelectedDrive();

            // Show any errors
            if (null != e.Error) {
                OnFormatFailed(mediaDrive, e.Error.GetAllMessages());
                return;
            }

            driveSuccessfullyFormatted = e.Result as string;
            if (driveSuccessfullyFormatted.IsNullOrEmpty()) {
                OnFormatFailed(mediaDrive, new ArgumentException("driveSuccessfullyFormatted").Message);
                return;
            }

            // success
            OnFormatSucceeded(driveSuccessfullyFormatted);
            // For convenience click next automatically
            if (null != Wizard) {
                Wizard.ClickNextButton();
            }
        }

        #endregion

        private string driveSuccessfullyFormatted;
        /// <summary>
        /// Protected and not static, so a derived step can set another volume label before
        /// formatting.
        /// </summary>
        protected string defaultVolumeName = "BA Seeding Drive";

        #endregion

        #region BitLocker Encryption

        /// <summary>
        /// Returns false when BitLocker is missing or the wizard cannot be launched. Both cases
        /// report through OnBitLockerEncryptionCompleted, which re-enables the buttons. Otherwise
        /// polling starts.
        /// </summary>
        private bool BitLockDrive(String drive) {
            if (!BitLockerVolume.IsBitLockerInstalled) {
                string strBitLockEncriptionFailed = StringHelper.FormatWith(lsBitLockerEncryptionFailed, drive, lsBitLockerNotInstalled);
                OnBitLockerEncryptionCompleted(false, strBitLockEncriptionFailed);
                return false;
            }

            if (!LaunchBitLockerWizardForDrive(drive)) {
                return false;
            }

            OnBitLockerEncryptionStarted(drive);

            return true;
        }

        private bool LaunchBitLockerWizardForDrive(String drive) {
            const string processToStart = "BitLockerWizard.exe";
            const char decryptValue = 'T';
            // The arguments are the drive and the constant separated by a space, for example "E:
            // T".
            string arguments = StringHelper.FormatWith("{0} {1}", drive, decryptValue);

            try {
                processBitLockerWizard = Process.Start(processToStart, arguments);
            }
            catch (Exception ex) {
                string details = ex.Message + "\n" + processToStart + arguments;
                string strBitLockEncriptionFailed = StringHelper.FormatWith(lsBitLockerEncryptionFailed, drive, details);
                OnBitLockerEncryptionCompleted(false, strBitLockEncriptionFailed);
                return false;
            }

            return true;
        }

        private void UpdateBitLockProgress(Image image, String text) {
            pictureBitLock.Image = image;
            labelBitLock.Text = text;
        }

        /// <summary>
        /// Disables navigation and starts the first timer, which checks every 250 ms whether the
        /// wizard process has exited.
        /// </summary>
        private void OnBitLockerEncryptionStarted(String drive) {
            this.Cursor = Cursors.AppStarting;
            UpdateBitLockProgress(Properties.Resources.wait, StringHelper.FormatWith(lsEncryptingDrive, drive));
            ChangeButtons(false);

            timerBitLockerWizardStarted.Interval = 250;
            timerBitLockerWizardStarted.Start();
        }

        /// <summary>
        /// Runs on both success and failure: it restores the cursor and buttons, logs the status
        /// and shows it with a Success or Failed image.
        /// </summary>
        private void OnBitLockerEncryptionCompleted(bool encryptioonSucceeded, string statusMessage) {
            this.Cursor = this.DefaultCursor;
            ChangeButtons(true);

            Image image = encryptioonSucceeded ? ResultImages.GetImage(ResultImagesType.Success) : ResultImages.GetImage(ResultImagesType.Failed);

            WelmeVio.Logging.EventLog.AlternateLog("PrepareDriveStep", statusMessage);
            UpdateBitLockProgress(image, statusMessage);
        }

        private Process processBitLockerWizard;

        /// <summary>
        /// Set only when the volume reports ProtectionOn and FullyEncrypted; QueryMoveNext compares
        /// it with the selected drive.
        /// </summary>
        private string driveSuccessfullyBitLocked;

        /// <summary>
        /// First stage of polling. Once the wizard process exits, it is disposed and the second
        /// timer takes over, with its first tick after 2000 ms.
        /// </summary>
        private void timerBitLockerWizardStarted_Tick(Object sender, EventArgs e) {
            if (!processBitLockerWizard.HasExited) {
                return;
            }

            processBitLockerWizard.Dispose();
            timerBitLockerWizardStarted.Stop();
            timerBitLockerWizardFinished_EncryptionOngoing.Interval = 2000;
            timerBitLockerWizardFinished_EncryptionOngoing.Start();
        }

        /// <summary>
        /// The timer is stopped first and restarted at 250 ms only while encryption is unfinished.
        /// This makes Enabled, which QueryMoveNext reads as "encrypting", turn false as soon as a
        /// final result is reached. Next is clicked only after a success has set
        /// driveSuccessfullyBitLocked.
        /// </summary>
        private void timerBitLockerWizardFinished_EncryptionOngoing_Tick(Object sender, EventArgs e) {
            timerBitLockerWizardFinished_EncryptionOngoing.Stop();
            // if encryption complete, break out, otherwise, update display and restart timer
            if (!BitLockerEncryptionCompleted()) {
                timerBitLockerWizardFinished_EncryptionOngoing.Interval = 250;
                timerBitLockerWizardFinished_EncryptionOngoing.Start();
            } else {
                if (!driveSuccessfullyBitLocked.IsNullOrEmpty() && null != Wizard) {
                    Wizard.ClickNextButton();
                }
            }
        }

        /// <summary>
        /// A true result means "stop polling", not success. ProtectionOn with FullyEncrypted is
        /// success. Protection off with EncryptionInProgress shows the percentage and returns
        /// false. Every other combination, including ProtectionOn while still converting, and any
        /// exception are reported as failure and return true.
        /// </summary>
        private bool BitLockerEncryptionCompleted() {
            string mediaDrive = GetSelectedDrive();

            try {
                BitLockerVolume currentDriveVolume = new BitLockerVolume(WelmeVio.Traverser.Path.FromString(mediaDrive));

                ProtectionStatus protectionStatus = currentDriveVolume.ProtectionStatus;
                UInt32 encryptionPercentage;
                ConversionStatus conversionStatus = currentDriveVolume.GetConversionStatus(out encryptionPercentage);

                if (ProtectionStatus.ProtectionOn == protectionStatus) {
                    if (ConversionStatus.FullyEncrypted == conversionStatus) {
                        driveSuccessfullyBitLocked = mediaDrive;

                        OnBitLockerEncryptionCompleted(true, StringHelper.FormatWith(lsDriveEncrypted, mediaDrive));
                        return true;
                    }
                } else if (ConversionStatus.EncryptionInProgress == conversionStatus) {
                    UpdateBitLockProgress(Properties.Resources.wait, StringHelper.FormatWith(lsEncryptingDriveWithPercent, mediaDrive, encryptionPercentage));
                    return false;
                }
                
                string strBitLockEncriptionFailed = StringHelper.FormatWith(lsBitLockerEncryptionFailed, mediaDrive, protectionStatus + " " + conversionStatus);
                OnBitLockerEncryptionCompleted(false, strBitLockEncriptionFailed);
                return true;

            } catch (Exception ex) {
                string strBitLockEncriptionFailed = StringHelper.FormatWith(lsBitLockerEncryptionFailed, mediaDrive, ex.GetAllMessages());
                OnBitLockerEncryptionCompleted(false, strBitLockEncriptionFailed);
                return true;
            }
        }

        #endregion

        #region Job Suspense

        /// <summary>
        /// The job is written back only when it is not already suspended, so repeated passes
        /// through QueryMoveNext do not resend it.
        /// </summary>
        private void SuspendJob() {
            var job = DataContainer.Job;
            if (job != null && !job.Suspended) {
                job.Suspended = true;
                FlexibleBADaemonProxy.Instance.Jobs.UpdateJob(job);
            }
        }
        #endregion

        #region Save Seeding Progress

        /// <summary>
        /// Records the drive and moves the seeding stage to PrepareBeforeSeed, then sends the whole
        /// job to the daemon. It does nothing when there is no container or seeding record.
        /// </summary>
        private void SaveSettings(string drive) {
            // Save settings if we get past those format and BitLocker hurdles
            if (null != DataContainer) {
                SeedingProgress seeding = DataContainer.GetSeeding();

                if (null != seeding) {
                    seeding.Drive = drive;
                    seeding.Stage = SeedingStage.PrepareBeforeSeed;

                    FlexibleBADaemonProxy.Instance.Jobs.UpdateJob(DataContainer.Job);
                }
            }
        }

        #endregion

        #region Links

        /// <summary>
        /// The URL defaults to the step's help link and is replaced for AzureRegular and AwsRegular
        /// destinations. The cloud destination is used without a null check.
        /// </summary>
        private void linkMediaRequiementsLink_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e) {
            var url = HelpLink;
            CloudDestinationBase cloudDestination = DataContainer.GetCloudDestination();
            if (cloudDestination.DestinationType == DestinationType.AzureRegular) {
                url = SeedingTool.urlDriveHardwareRequirements_Azure;
            } else if (cloudDestination.DestinationType == DestinationType.AwsRegular) {
                url = SeedingTool.urlDriveHardwareRequirements_AWS;
            }

            HelpFile.DisplayTopic(url);
        }

        #endregion

        #region Resources

        #region LocalizedSettings
        [LocalizedSetting]
        protected static string lsSelectDrive = "Please select the seeding drive.";

        /// <summary>
        /// In these strings, the number passed to LocalizedSettingVerification matches the count of
        /// {n} placeholders: one for {0}, two for {0} and {1}.
        /// </summary>
        [LocalizedSetting, LocalizedSettingVerification(1)]
        protected static string lsConfirmDriveMeetsRequirements = "Please confirm that {0} meets hardware requirements.";

        [LocalizedSetting, LocalizedSettingVerification(1)]
        protected static string lsAskToFormatDrive = "Drive {0} is about to be quickly formatted to erase all the data.\n\nProceed?";

        [LocalizedSetting, LocalizedSettingVerification(1)]
        protected static string lsCheckboxMediaOkConfirmationText = "I confirm that {0} meets cloud provider hardware requirements";

        [LocalizedSetting, LocalizedSettingVerification(1)]
        protected static string lsFormattingDrive = "Formatting {0}...";

        [LocalizedSetting, LocalizedSettingVerification(1)]
        protected static string lsDriveFormatted = "{0} formatted.";

        [LocalizedSetting, LocalizedSettingVerification(2)]
        protected static string lsFormatDriveError = "Failed to format the drive {0}\nDetails:{1}";

        [TargetedLocalizedSetting("Heading")]
        private static string lsHeading = "Prepare Seeding Drive";

        [TargetedLocalizedSetting("labelSelectDrive", "Text")]
        private static string lsLabelSelectDriveText = "Select &drive:";

        /// <summary>
        /// The checkbox text is replaced at run time from lsCheckboxMediaOkConfirmationText, so its
        /// designer text is left out of targeted localization.
        /// </summary>
        [IgnoreTargetedLocalizedSetting("checkboxMediaOkConfirmation", "Text")]
        static private string lsIgnoreCheckboxMediaOkConfirmationText = "I confirm that  meets cloud provider hardware requirements";

        [LocalizedSetting, LocalizedSettingVerification("[U]", "[/U]")]
        static private string lsHardwareRequirementsLink = "Drive hardware requirements explained [U]here[/U].";
        #endregion

        #region BitLocker

        [LocalizedSetting, LocalizedSettingVerification(1)]
        protected static string lsEncryptingDrive = "Turning on BitLocker Encryption for {0}...";

        [LocalizedSetting, LocalizedSettingVerification(1)]
        protected static string lsDriveEncrypted = "{0} is BitLocker Encrypted.";

        [LocalizedSetting, LocalizedSettingVerification(2)]
        protected static string lsEncryptingDriveWithPercent = "BitLocker Encryption of {0} is {1}% complete...";

        [LocalizedSetting, LocalizedSettingVerification(2)]
        protected static string lsBitLockerEncryptionFailed = "BitLocker Encryption of {0} failed.\nDetails: {1}";

        [LocalizedSetting]
        protected static string lsBitLockerNotInstalled = "BitLocker is not installed. Please install it.";
        #endregion

        #endregion
    }
}

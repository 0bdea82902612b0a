/*
 * Final seeding-wizard page: it shows shipping instructions chosen by the job's destination type,
 * marks the job's seeding as ready and suspends the job, and can eject the seeding drive before
 * finishing. QueryMoveNext drives the flow. It saves settings once, then, if ejection is requested
 * and not yet done, it starts bgrEject and refuses to move on. bgrEject_DoWork removes the drive
 * off the UI thread, and bgrEject_RunWorkerCompleted reports the outcome, records the ejected
 * drive and clicks Finish. Setup must supply the data container before the step gains focus or is
 * asked to move on.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WelmeVio.BA.BackupJobs;
using WelmeVio.BA.CloudCity.Destinations;
using WelmeVio.BA.Daemons.Core;
using WelmeVio.BA.Images;
using WelmeVio.Diagnostics;
using WelmeVio.Globalization;
using WelmeVio.Help;
using WelmeVio.IO;
using WelmeVio.Logging;
using WelmeVio.Text;
using WelmeVio.Windows.Forms.Wizard;

namespace SeedWizard {
    public partial class PrepareShippmentStep : WizardStep {
        
        [TargetedLocalizedSetting("Heading")]
        private static string lsHeading = "Finally...";
        
        /// <summary>
        /// Format with one argument, the seeding drive; UpdateUI uses it as the eject checkbox
        /// caption.
        /// </summary>
        [LocalizedSetting]
        [LocalizedSettingVerification(1)]
        protected static string lsEjectDrive = "Eject {0}";

        [LocalizedSetting]
        protected static string lsAzureParagraph1 = "Now that your drive contains the data to be seeded, you can proceed with the steps required to send the drive to your local Azure data center.";

        [LocalizedSetting]
        [LocalizedSettingVerification("WAImportExport")]
        protected static string lsAzureParagraph2 = "Next steps:" +
            "\n\n1.\tDownload the WAImportExport tool" +
            "\n2.\tCreate and run the import script" +
            "\n3.\tCreate an import job" +
            "\n4.\tShip the drive to an Azure data center";

        [LocalizedSetting]
        protected static string lsAzureParagraph3 = "Once you receive an email confirmation from the Azure data center that the seeding was completed successfully, you can check the destination and then run the backup job to the seeded location.";

        [LocalizedSetting]
        protected static string lsAWSParagraph1 = "Now that your drive contains the data to be seeded, you can proceed with the steps required to send the drive to Amazon web Services.";

        [LocalizedSetting]
        [LocalizedSettingVerification("AWS Import/Export Web Service Tool")]
        protected static string lsAWSParagraph2 = "Next steps:" +
            "\n\n1.\tDownload the AWS Import/Export Web Service Tool" +
            "\n2.\tFill in the AWS credentials file" +
            "\n3.\tCreate an AWS manifest file" +
            "\n4.\tSend a CreateJob request" +
            "\n5.\tCopy the Signature file" +
            "\n6.\tGenerate Shipping label" +
            "\n7.\tShip the device to AWS";

        [LocalizedSetting]
        protected static string lsAWSParagraph3 = "Once you receive an email confirmation from AWS that the seeding was completed successfully, you can check the destination and then run the backup job to the seeded location";

        [LocalizedSetting]
        protected static string lsWebDAVParagraph1 = "Now you can proceed to attach the drive to the WebDAV host and manually copy the data to the container folder.";

        /// <summary>
        /// Closing paragraph shared by every destination type. The part between [U] and [/U] is
        /// passed to SetupLinkArea with linkLastParagraph, whose click opens a destination-specific
        /// help topic.
        /// </summary>
        [LocalizedSetting]
        [LocalizedSettingVerification("[U]", "[/U]")]
        protected static string lsGenericParagraph4 = "All of these steps are detailed in the [U]Seeding documentation[/U], which should be read before proceeding with the next steps.";

        [LocalizedSetting]
        [LocalizedSettingVerification(1)]
        protected static string lsEjectingDrive = "Ejecting {0}...";

        [LocalizedSetting]
        [LocalizedSettingVerification(1)]
        protected static string lsDriveEjected = "{0} ejected.";
        
        /// <summary>
        /// Formatted by OnEjectFailed with the drive and the error details; the details are empty
        /// when the worker returned no drive.
        /// </summary>
        [LocalizedSetting]
        [LocalizedSettingVerification(2)]
        protected static string lsEjectError = "Failed to eject {0}.\n{1}";
        
        private IContainer components;
        private TableLayoutPanel tableContent;
        private CheckBox checkboxEjectDrive;
        private BackgroundWorker bgrEject;
        private PictureBox pictureEjecting;
        private Label labelEjecting;
        private Panel panelParagraphs;
        private Label labelParagraph1;
        private Label labelParagraph2;
        private Label labelParagraph3;
        private LinkLabel linkLastParagraph;

        /// <summary>
        /// Drive string returned by the last successful eject. QueryMoveNext compares it with the
        /// current seeding drive, so a finished eject lets the step move on instead of ejecting
        /// again.
        /// </summary>
        private string driveSuccessfullyEjected;

        // Whether we've already saved the seeding info into the job.
        private bool settingsSaved = false;

        public PrepareShippmentStep() {
            InitializeComponent();
            // Localization runs after InitializeComponent so the designer-created controls exist
            // when their texts are replaced.
            LocalizedSettings.LocalizeControl(this, typeof(PrepareShippmentStep));
            this.HelpLink = HelpFactory.GetHelpDictionary().Get(WelmeVio.BA.Help.Keys.References.Main.SeedingTool);
        }

        /// <summary>
        /// Must be called before the step is used. SaveSettings and GetSeedingDrive dereference
        /// DataContainer without a null check, and bgrEject_RunWorkerCompleted needs Wizard to
        /// click Finish.
        /// </summary>
        public void Setup(SeedWizardDataContainer dataContainer, WizardControl wizard) {
            DataContainer = dataContainer;
            Wizard = wizard;
        }

        /// <summary>
        /// Called when the user tries to leave the step. It returns false while an eject runs or
        /// when a new eject has just been started. After a successful eject of drive E:,
        /// driveSuccessfullyEjected equals E:, so a repeat call returns true.
        /// </summary>
        public override bool QueryMoveNext() {
            // Runs before any early return so the job is updated even when leaving is refused; the
            // settingsSaved flag limits this to one daemon update.
            SaveSettings();

            if(bgrEject.IsBusy) return false;

            if(checkboxEjectDrive.Checked) {
                string drive = GetSeedingDrive();
                if(!StringHelper.IsNullOrEmpty(drive) && driveSuccessfullyEjected != drive) {
                    this.Cursor = Cursors.AppStarting;
                    UpdateEjectProgress(Properties.Resources.wait, StringHelper.FormatWith(lsEjectingDrive, drive));
                    UpdateWizardButtons(false);
                    // The drive string becomes e.Argument in bgrEject_DoWork. Back, Next and
                    // Finish stay disabled until the completion handler re-enables Finish.
                    bgrEject.RunWorkerAsync(drive); // Spawn another thread to not block the UI while ejecting.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string rather than null when the destination has no seeding data, so
        /// callers can test it with IsNullOrEmpty.
        /// </summary>
        private string GetSeedingDrive() {
            SeedingProgress seeding = DataContainer.GetSeeding();
            return (seeding == null) ? "" : seeding.Drive;
        }

        /// <summary>
        /// Rebuilds the texts and re-enables Finish each time the step gains focus, using the job's
        /// current destination and seeding drive.
        /// </summary>
        public override void WizardGotFocus(WizardAction action) {
            UpdateUI();
        }

        private SeedWizardDataContainer DataContainer { get; set; }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tableContent = new System.Windows.Forms.TableLayoutPanel();
            this.checkboxEjectDrive = new System.Windows.Forms.CheckBox();
            this.pictureEjecting = new System.Windows.Forms.PictureBox();
            this.labelEjecting = new System.Windows.Forms.Label();
            this.bgrEject = new System.ComponentModel.BackgroundWorker();
            this.panelParagraphs = new System.Windows.Forms.Panel();
            this.linkLastParagraph = new System.Windows.Forms.LinkLabel();
            this.labelParagraph3 = new System.Windows.Forms.Label();
            this.labelParagraph2 = new System.Windows.Forms.Label();
            this.labelParagraph1 = new System.Windows.Forms.Label();
            this.pnlStepTitle.SuspendLayout();
            this.tableContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEjecting)).BeginInit();
            this.panelParagraphs.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlStepTitle
            // 
            this.pnlStepTitle.Size = new System.Drawing.Size(593, 37);
            // 
            // sepStepTitle
            // 
            this.sepStepTitle.Size = new System.Drawing.Size(1157, 1);
            this.sepStepTitle.SWidth = 1157;
            // 
            // tableContent
            // 
            this.tableContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableContent.ColumnCount = 2;
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableContent.Controls.Add(this.checkboxEjectDrive, 0, 0);
            this.tableContent.Controls.Add(this.pictureEjecting, 0, 1);
            this.tableContent.Controls.Add(this.labelEjecting, 1, 1);
            this.tableContent.Location = new System.Drawing.Point(11, 277);
            this.tableContent.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.tableContent.Name = "tableContent";
            this.tableContent.RowCount = 2;
            this.tableContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableContent.Size = new System.Drawing.Size(570, 149);
            this.tableContent.TabIndex = 12;
            // 
            // checkboxEjectDrive
            // 
            this.checkboxEjectDrive.AutoSize = true;
            this.tableContent.SetColumnSpan(this.checkboxEjectDrive, 2);
            this.checkboxEjectDrive.Location = new System.Drawing.Point(3, 3);
            this.checkboxEjectDrive.Name = "checkboxEjectDrive";
            this.checkboxEjectDrive.Size = new System.Drawing.Size(15, 14);
            this.checkboxEjectDrive.TabIndex = 4;
            this.checkboxEjectDrive.UseVisualStyleBackColor = true;
            // 
            // pictureEjecting
            // 
            this.pictureEjecting.Location = new System.Drawing.Point(1, 20);
            this.pictureEjecting.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.pictureEjecting.Name = "pictureEjecting";
            this.pictureEjecting.Size = new System.Drawing.Size(17, 17);
            this.pictureEjecting.TabIndex = 15;
            this.pictureEjecting.TabStop = false;
            // 
            // labelEjecting
            // 
            this.labelEjecting.AutoSize = true;
            this.labelEjecting.Location = new System.Drawing.Point(24, 21);
            this.labelEjecting.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this.labelEjecting.Name = "labelEjecting";
            this.labelEjecting.Size = new System.Drawing.Size(0, 13);
            this.labelEjecting.TabIndex = 41;
            // 
            // bgrEject
            // 
            this.bgrEject.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgrEject_DoWork);
            this.bgrEject.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgrEject_RunWorkerCompleted);
            // 
            // panelParagraphs
            // 
            this.panelParagraphs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelParagraphs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelParagraphs.Controls.Add(this.linkLastParagraph);
            this.panelParagraphs.Controls.Add(this.labelParagraph3);
            this.panelParagraphs.Controls.Add(this.labelParagraph2);
            this.panelParagraphs.Controls.Add(this.labelParagraph1);
            this.panelParagraphs.Location = new System.Drawing.Point(11, 14);
            this.panelParagraphs.Name = "panelParagraphs";
            this.panelParagraphs.Size = new System.Drawing.Size(570, 261);
            this.panelParagraphs.TabIndex = 13;
            // 
            // linkLastParagraph
            // 
            this.linkLastParagraph.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLastParagraph.Location = new System.Drawing.Point(0, 214);
            this.linkLastParagraph.Margin = new System.Windows.Forms.Padding(0, 6, 0, 6);
            this.linkLastParagraph.Name = "linkLastParagraph";
            this.linkLastParagraph.Size = new System.Drawing.Size(570, 38);
            this.linkLastParagraph.TabIndex = 13;
            this.linkLastParagraph.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLastParagraph_LinkClicked);
            // 
            // labelParagraph3
            // 
            this.labelParagraph3.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelParagraph3.Location = new System.Drawing.Point(0, 166);
            this.labelParagraph3.Margin = new System.Windows.Forms.Padding(0, 6, 0, 6);
            this.labelParagraph3.Name = "labelParagraph3";
            this.labelParagraph3.Size = new System.Drawing.Size(570, 48);
            this.labelParagraph3.TabIndex = 9;
            // 
            // labelParagraph2
            // 
            this.labelParagraph2.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelParagraph2.Location = new System.Drawing.Point(0, 38);
            this.labelParagraph2.Margin = new System.Windows.Forms.Padding(0, 6, 0, 6);
            this.labelParagraph2.Name = "labelParagraph2";
            this.labelParagraph2.Size = new System.Drawing.Size(570, 128);
            this.labelParagraph2.TabIndex = 8;
            // 
            // labelParagraph1
            // 
            this.labelParagraph1.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelParagraph1.Location = new System.Drawing.Point(0, 0);
            this.labelParagraph1.Margin = new System.Windows.Forms.Padding(0, 6, 0, 6);
            this.labelParagraph1.Name = "labelParagraph1";
            this.labelParagraph1.Size = new System.Drawing.Size(570, 38);
            this.labelParagraph1.TabIndex = 7;
            // 
            // PrepareShippmentStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelParagraphs);
            this.Controls.Add(this.tableContent);
            this.Description = "";
            this.Heading = "Finally...";
            this.Name = "PrepareShippmentStep";
            this.Size = new System.Drawing.Size(593, 430);
            this.Controls.SetChildIndex(this.pnlStepTitle, 0);
            this.Controls.SetChildIndex(this.tableContent, 0);
            this.Controls.SetChildIndex(this.panelParagraphs, 0);
            this.pnlStepTitle.ResumeLayout(false);
            this.pnlStepTitle.PerformLayout();
            this.tableContent.ResumeLayout(false);
            this.tableContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEjecting)).EndInit();
            this.panelParagraphs.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Wizard hosting this step; used only to click Finish after a successful eject, and
        /// skipped when null.
        /// </summary>
        private WizardControl Wizard { get; set; }

        /// <summary>
        /// Destination types other than AzureRegular and AwsRegular all get the WebDAV text.
        /// Labels and checkbox are left untouched when there is no seeding data, but the buttons
        /// are always reset.
        /// </summary>
        private void UpdateUI() {
            if(DataContainer != null) {
                SeedingProgress seeding = DataContainer.GetSeeding();

                if(seeding != null) {
                    var destinationType = DataContainer.Job.Destination.DestinationType;
                    if(destinationType == WelmeVio.BA.BackupDestinations.DestinationType.AzureRegular) {
                        labelParagraph1.Text = lsAzureParagraph1;
                        labelParagraph2.Text = lsAzureParagraph2;
                        labelParagraph3.Text = lsAzureParagraph3;
                    } else if(destinationType == WelmeVio.BA.BackupDestinations.DestinationType.AwsRegular) {
                        labelParagraph1.Text = lsAWSParagraph1;
                        labelParagraph2.Text = lsAWSParagraph2;
                        labelParagraph3.Text = lsAWSParagraph3;
                    } else {
                        labelParagraph1.Text = lsWebDAVParagraph1;
                        labelParagraph2.Text = "";
                        labelParagraph3.Text = "";
                    }

                    // Hiding an empty label takes it out of the top-docked stack in
                    // panelParagraphs, so the link paragraph moves up under paragraph 1 on the
                    // WebDAV branch.
                    labelParagraph2.Visible = !StringHelper.IsNullOrWhiteSpace(labelParagraph2.Text);
                    labelParagraph3.Visible = !StringHelper.IsNullOrWhiteSpace(labelParagraph3.Text);

                    LocalizedSettings.SetupLinkArea(linkLastParagraph, lsGenericParagraph4);
                    checkboxEjectDrive.Text = StringHelper.FormatWith(lsEjectDrive, seeding.Drive);
                }
            }
            UpdateWizardButtons(true);
        }

        /// <summary>
        /// Back and Next are disabled in every case on this last page. Only Finish is toggled: off
        /// while ejecting and on otherwise.
        /// </summary>
        private void UpdateWizardButtons(bool enableFinish) {
            OnRequestButtonsDisable(WizardAction.BackButton);
            OnRequestButtonsDisable(WizardAction.NextButton);

            if(enableFinish) {
                OnRequestButtonsEnable(WizardAction.FinishButton);
            } else {
                OnRequestButtonsDisable(WizardAction.FinishButton);
            }
        }

        /// <summary>
        /// Sets the seeding stage to ReadyToSeed, suspends the job and sends the whole job to the
        /// daemon. The flag is set only after UpdateJob returns. If UpdateJob throws or there is no
        /// seeding data, the flag stays false and the next QueryMoveNext tries again.
        /// </summary>
        private void SaveSettings() {
            if(settingsSaved) return;

            SeedingProgress seeding = DataContainer.GetSeeding();
            if(seeding != null) {
                BackupJob job = DataContainer.Job;
                seeding.Stage = SeedingStage.ReadyToSeed;
                job.Suspended = true;

                FlexibleBADaemonProxy.Instance.Jobs.UpdateJob(job);

                settingsSaved = true;
            }
        }

        /// <summary>
        /// Picks the help topic with the same destination-type branching as UpdateUI. Any type
        /// other than AzureRegular and AwsRegular keeps the WebDAV topic.
        /// </summary>
        private void linkLastParagraph_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            string helpLink = BackupAssist.Wizards.SeedingTool.helpLink_WebDAVSeeding;
            var destinationType = DataContainer.Job.Destination.DestinationType;
            if(destinationType == WelmeVio.BA.BackupDestinations.DestinationType.AzureRegular) {
                helpLink = BackupAssist.Wizards.SeedingTool.helpLink_AzureSeeding;
            } else if(destinationType == WelmeVio.BA.BackupDestinations.DestinationType.AwsRegular) {
                helpLink = BackupAssist.Wizards.SeedingTool.helpLink_AWSSeeding;
            }
            HelpFile.DisplayTopic(helpLink);
        }

        /// <summary>
        /// Runs on a worker thread and touches no controls. Only the first character of the drive
        /// is used, so E:\ ejects drive letter E. If removal throws, the exception reaches the
        /// completion handler as e.Error, and an empty argument leaves e.Result null.
        /// </summary>
        private void bgrEject_DoWork(object sender, DoWorkEventArgs e) {
            string drive = e.Argument as string;
            if(!StringHelper.IsNullOrEmpty(drive)) {
                // Eject thy self!
                Drive.RemoveByDriveLetter(drive[0]);

                e.Result = drive;
            }
        }

        /// <summary>
        /// Shared by the start, success and failure paths to set the status icon and text side by
        /// side in tableContent.
        /// </summary>
        private void UpdateEjectProgress(Image image, string text) {
            pictureEjecting.Image = image;
            labelEjecting.Text = text;
        }

        /// <summary>
        /// Shows the error icon and message, and also writes the message to the event log under
        /// this step's name.
        /// </summary>
        private void OnEjectFailed(string drive, string errorDetails) {
            string errorMessage = string.Format(lsEjectError, drive, errorDetails);
            UpdateEjectProgress(ResultImages.GetImage(ResultImagesType.Error), errorMessage);
            EventLog.AlternateLog("PrepareShippmentStep", errorMessage);
        }

        private void OnEjectSucceeded(string drive) {
            UpdateEjectProgress(ResultImages.GetImage(ResultImagesType.Success), StringHelper.FormatWith(lsDriveEjected, drive));
        }

        /// <summary>
        /// Raised on the UI thread because RunWorkerAsync was called from it, so controls are
        /// updated directly here.
        /// </summary>
        private void bgrEject_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Reset cursor and wizard buttons.
            this.Cursor = this.DefaultCursor;
            // Finish is re-enabled before the result is checked, so the user can try again after a
            // failure.
            UpdateWizardButtons(true);

            // The failure message takes the drive from the data container, because a failed worker
            // carries no result.
            string drive = GetSeedingDrive();
            if(e.Error != null) {
                OnEjectFailed(drive, e.Error.GetAllMessages());
                return;
            }

            // Fetch returned string.
            driveSuccessfullyEjected = e.Result as string;

            // If no string was returned, inform of an anonymous error.
            if(StringHelper.IsNullOrEmpty(driveSuccessfullyEjected)) {
                // An empty result means the worker had no drive to eject, so the message is shown
                // with empty details.
                OnEjectFailed(drive, "");
                return;
            }

            OnEjectSucceeded(driveSuccessfullyEjected);

            // Finish is clicked here so the user does not have to click it again; a repeat
            // QueryMoveNext now returns true because driveSuccessfullyEjected matches the drive.
            if(Wizard != null)
                Wizard.ClickFinishButton();
        }
    }
}

/*
 * Window holding the seeding wizard control, plus three localized messages that Program shows
 * before any window exists. Setup wraps the job in a SeedWizardDataContainer and passes it to the
 * control. The control's Finish event sets DialogResult to OK and closes the form.
 */
using BackupAssist.Wizards;
using WelmeVio.Globalization;

namespace SeedWizard {
    using WelmeVio.BA.BackupJobs;
    using System.Windows.Forms;

    public partial class SeedWizardForm : Form {

        [LocalizedSetting]
        [LocalizedSettingVerification(1)]
        public static string lsAnotherInstanceRunning = "Another instance of {0} is running.";

        [LocalizedSetting]
        [LocalizedSettingVerification(1)]
        public static string lsBAServiceRequired = "{0} requires BackupAssistService to be running.";

        [LocalizedSetting]
        [LocalizedSettingVerification(1)]
        public static string lsJobNotFound = "Job {0} is not found.";

        private System.ComponentModel.IContainer components = null;
        private SeedWizardControl seedWizardControl1;

        public SeedWizardForm() {
            InitializeComponent();
            LocalizedSettings.LocalizeControl(this, typeof(SeedWizardForm));

            this.Icon = Properties.Resources.SeedWizard;
            this.Text = SeedingTool.lsName;

            seedWizardControl1.BringToFront();
            // The Finish handler is attached in the constructor, so it is in place before Setup
            // and before any step can finish the wizard.
            this.seedWizardControl1.Finish += new WelmeVio.Windows.Forms.Wizard.FinishHandler(this.seedWizardControl1_Finish);
        }

        /// <summary>
        /// Call after construction; each call builds a new container for the given job and links
        /// the control's cancel button to this form.
        /// </summary>
        public void Setup(BackupJob job) {
            this.DataContainer = new SeedWizardDataContainer(job);
            seedWizardControl1.Setup(DataContainer);
            this.seedWizardControl1.LinkCancelButtonWithForm(this);
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeedWizardForm));
            this.seedWizardControl1 = new SeedWizardControl();
            this.SuspendLayout();
            //
            // seedWizardControl1
            //
            this.seedWizardControl1.AllowMouseBack = false;
            this.seedWizardControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.seedWizardControl1.BackColor = System.Drawing.Color.Transparent;
            this.seedWizardControl1.ButtonsVisible = true;
            this.seedWizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.seedWizardControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seedWizardControl1.HeaderImage = ((System.Drawing.Image)(resources.GetObject("seedWizardControl1.HeaderImage")));
            this.seedWizardControl1.HeaderImageLocation = System.Windows.Forms.DockStyle.Left;
            this.seedWizardControl1.HeaderPanelHeight = 38;
            this.seedWizardControl1.HelpInHeaderVisible = false;
            this.seedWizardControl1.Location = new System.Drawing.Point(0, 0);
            this.seedWizardControl1.Name = "seedWizardControl1";
            this.seedWizardControl1.SideBarVisible = false;
            this.seedWizardControl1.Size = new System.Drawing.Size(741, 561);
            this.seedWizardControl1.StepNumberVisible = true;
            this.seedWizardControl1.TabIndex = 0;
            //
            // SeedWizardForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 561);
            this.Controls.Add(this.seedWizardControl1);
            this.MinimumSize = new System.Drawing.Size(600, 500);
            this.Name = "SeedWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private SeedWizardDataContainer DataContainer { get; set; }

        /// <summary>
        /// Sets DialogResult before closing, so a caller that shows the form modally gets OK.
        /// </summary>
        private void seedWizardControl1_Finish() {
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}

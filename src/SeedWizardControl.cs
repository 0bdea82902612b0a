/*
 * Hosts the four seeding wizard steps. AddPages creates the steps and registers them in order:
 * enabling seeding, preparing the drive, backing up and preparing shipment. Setup hands the same
 * data container to every step and also passes this control to all but the backup step. The Close
 * button closes the parent form when one is found.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using WelmeVio.Windows.Forms.Wizard;

namespace SeedWizard {
    public partial class SeedWizardControl : WizardControlWithHeader {

        private IContainer components;
        private EnableSeedingStep step0;
        private PrepareDriveStep step1;
        private BackupStep step2;
        private PrepareShippmentStep step3;

        public SeedWizardControl() {
            InitializeComponent();
            AddPages();

            this.HeaderImage = Properties.Resources.CloudSeed32;
        }

        public void Setup(SeedWizardDataContainer dataContainer) {
            DataContainer = dataContainer;
            step0.Setup(DataContainer, this);
            step1.Setup(DataContainer, this);
            step2.Setup(DataContainer);
            step3.Setup(DataContainer, this);
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // SeedWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.HelpInHeaderVisible = false;
            this.Name = "SeedWizardControl";
            this.SideBarVisible = false;
            this.Size = new System.Drawing.Size(812, 557);
            this.ResumeLayout(false);
        }

        private SeedWizardDataContainer DataContainer { get; set; }

        /// <summary>
        /// Registration order sets the step order, and Ready is called only after all four steps
        /// are added.
        /// </summary>
        private void AddPages() {
            step0 = new EnableSeedingStep();
            step1 = new PrepareDriveStep();
            step2 = new BackupStep();
            step3 = new PrepareShippmentStep();

            AddStep(step0);
            AddStep(step1);
            AddStep(step2);
            AddStep(step3);

            Ready();
        }

        /// <summary>
        /// Does nothing when no parent form is found.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e) {
            if(this.FoundParentForm != null) {
                this.FoundParentForm.Close();
            }
        }
    }
}

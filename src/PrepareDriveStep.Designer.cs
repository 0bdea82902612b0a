namespace SeedWizard {
    partial class PrepareDriveStep {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.labelTopText = new System.Windows.Forms.LinkLabel();
            this.labelSelectDrive = new System.Windows.Forms.Label();
            this.comboDrives = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonRefreshDrives = new System.Windows.Forms.Button();
            this.checkboxMediaOkConfirmation = new System.Windows.Forms.CheckBox();
            this.linkMediaRequiementsLink = new System.Windows.Forms.LinkLabel();
            this.pictureFormatting = new System.Windows.Forms.PictureBox();
            this.labelFomatting = new System.Windows.Forms.Label();
            this.pictureBitLock = new System.Windows.Forms.PictureBox();
            this.labelBitLock = new System.Windows.Forms.Label();
            this.timerBitLockerWizardStarted = new System.Windows.Forms.Timer(this.components);
            this.bkgFormatter = new System.ComponentModel.BackgroundWorker();
            this.timerBitLockerWizardFinished_EncryptionOngoing = new System.Windows.Forms.Timer(this.components);
            this.pnlStepTitle.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureFormatting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBitLock)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlStepTitle
            // 
            this.pnlStepTitle.Size = new System.Drawing.Size(600, 37);
            // 
            // sepStepTitle
            // 
            ((System.Windows.Forms.Control)(this.sepStepTitle)).Size = new System.Drawing.Size(1640, 1);
            this.sepStepTitle.SWidth = 1640;
            // 
            // labelTopText
            // 
            this.labelTopText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTopText.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelTopText.Location = new System.Drawing.Point(13, 13);
            this.labelTopText.Name = "labelTopText";
            this.labelTopText.Size = new System.Drawing.Size(575, 33);
            this.labelTopText.TabIndex = 2;
            // 
            // labelSelectDrive
            // 
            this.labelSelectDrive.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.labelSelectDrive, 2);
            this.labelSelectDrive.Location = new System.Drawing.Point(0, 0);
            this.labelSelectDrive.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelSelectDrive.Name = "labelSelectDrive";
            this.labelSelectDrive.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.labelSelectDrive.Size = new System.Drawing.Size(67, 19);
            this.labelSelectDrive.TabIndex = 20;
            this.labelSelectDrive.Text = "Select &drive:";
            this.labelSelectDrive.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboDrives
            // 
            this.comboDrives.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDrives.FormattingEnabled = true;
            this.comboDrives.Location = new System.Drawing.Point(73, 3);
            this.comboDrives.Name = "comboDrives";
            this.comboDrives.Size = new System.Drawing.Size(91, 21);
            this.comboDrives.Sorted = true;
            this.comboDrives.TabIndex = 21;
            this.comboDrives.SelectedIndexChanged += new System.EventHandler(this.comboDrives_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.labelSelectDrive, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboDrives, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonRefreshDrives, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkboxMediaOkConfirmation, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.linkMediaRequiementsLink, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pictureFormatting, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelFomatting, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.pictureBitLock, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelBitLock, 1, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 11);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(576, 264);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // buttonRefreshDrives
            // 
            this.buttonRefreshDrives.Location = new System.Drawing.Point(170, 3);
            this.buttonRefreshDrives.Name = "buttonRefreshDrives";
            this.buttonRefreshDrives.Size = new System.Drawing.Size(22, 22);
            this.buttonRefreshDrives.TabIndex = 22;
            this.buttonRefreshDrives.UseVisualStyleBackColor = true;
            this.buttonRefreshDrives.Click += new System.EventHandler(this.buttonRefreshDrives_Click);
            // 
            // checkboxMediaOkConfirmation
            // 
            this.checkboxMediaOkConfirmation.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.checkboxMediaOkConfirmation, 4);
            this.checkboxMediaOkConfirmation.Location = new System.Drawing.Point(3, 63);
            this.checkboxMediaOkConfirmation.Name = "checkboxMediaOkConfirmation";
            this.checkboxMediaOkConfirmation.Size = new System.Drawing.Size(328, 17);
            this.checkboxMediaOkConfirmation.TabIndex = 30;
            this.checkboxMediaOkConfirmation.Text = "I confirm that {0} meets cloud provider hardware requirements";
            this.checkboxMediaOkConfirmation.UseVisualStyleBackColor = true;
            this.checkboxMediaOkConfirmation.CheckedChanged += new System.EventHandler(this.checkboxMediaOkConfirmation_CheckedChanged);
            // 
            // linkMediaRequiementsLink
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.linkMediaRequiementsLink, 3);
            this.linkMediaRequiementsLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkMediaRequiementsLink.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.linkMediaRequiementsLink.Location = new System.Drawing.Point(26, 83);
            this.linkMediaRequiementsLink.Name = "linkMediaRequiementsLink";
            this.linkMediaRequiementsLink.Padding = new System.Windows.Forms.Padding(18, 0, 0, 0);
            this.linkMediaRequiementsLink.Size = new System.Drawing.Size(550, 40);
            this.linkMediaRequiementsLink.TabIndex = 32;
            this.linkMediaRequiementsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMediaRequiementsLink_LinkClicked);
            // 
            // pictureFormatting
            // 
            this.pictureFormatting.Location = new System.Drawing.Point(3, 123);
            this.pictureFormatting.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.pictureFormatting.Name = "pictureFormatting";
            this.pictureFormatting.Size = new System.Drawing.Size(17, 17);
            this.pictureFormatting.TabIndex = 14;
            this.pictureFormatting.TabStop = false;
            // 
            // labelFomatting
            // 
            this.labelFomatting.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.labelFomatting, 3);
            this.labelFomatting.Location = new System.Drawing.Point(26, 124);
            this.labelFomatting.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this.labelFomatting.Name = "labelFomatting";
            this.labelFomatting.Size = new System.Drawing.Size(0, 13);
            this.labelFomatting.TabIndex = 40;
            // 
            // pictureBitLock
            // 
            this.pictureBitLock.Location = new System.Drawing.Point(3, 143);
            this.pictureBitLock.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.pictureBitLock.Name = "pictureBitLock";
            this.pictureBitLock.Size = new System.Drawing.Size(17, 17);
            this.pictureBitLock.TabIndex = 16;
            this.pictureBitLock.TabStop = false;
            // 
            // labelBitLock
            // 
            this.labelBitLock.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.labelBitLock, 3);
            this.labelBitLock.Location = new System.Drawing.Point(26, 144);
            this.labelBitLock.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this.labelBitLock.Name = "labelBitLock";
            this.labelBitLock.Size = new System.Drawing.Size(0, 13);
            this.labelBitLock.TabIndex = 50;
            // 
            // timerBitLockerWizardStarted
            // 
            this.timerBitLockerWizardStarted.Interval = 250;
            this.timerBitLockerWizardStarted.Tick += new System.EventHandler(this.timerBitLockerWizardStarted_Tick);
            // 
            // bkgFormatter
            // 
            this.bkgFormatter.WorkerSupportsCancellation = true;
            this.bkgFormatter.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkgFormatter_DoWork);
            this.bkgFormatter.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkgFormatter_RunWorkerCompleted);
            // 
            // timerBitLockerWizardFinished_EncryptionOngoing
            // 
            this.timerBitLockerWizardFinished_EncryptionOngoing.Interval = 250;
            this.timerBitLockerWizardFinished_EncryptionOngoing.Tick += new System.EventHandler(this.timerBitLockerWizardFinished_EncryptionOngoing_Tick);
            // 
            // PrepareDriveStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.labelTopText);
            this.Description = "";
            this.Heading = "Prepare Seeding Drive";
            this.Name = "PrepareDriveStep";
            this.Size = new System.Drawing.Size(600, 400);
            this.Enter += new System.EventHandler(this.PrepareDriveStep_Enter);
            this.Controls.SetChildIndex(this.labelTopText, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.pnlStepTitle, 0);
            this.pnlStepTitle.ResumeLayout(false);
            this.pnlStepTitle.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureFormatting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBitLock)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timerBitLockerWizardStarted;
        private System.Windows.Forms.Timer timerBitLockerWizardFinished_EncryptionOngoing;
        private System.ComponentModel.BackgroundWorker bkgFormatter;
        private System.Windows.Forms.Label labelSelectDrive;
        private System.Windows.Forms.ComboBox comboDrives;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button buttonRefreshDrives;
        private System.Windows.Forms.LinkLabel labelTopText;
        private System.Windows.Forms.CheckBox checkboxMediaOkConfirmation;
        private System.Windows.Forms.PictureBox pictureFormatting;
        private System.Windows.Forms.LinkLabel linkMediaRequiementsLink;
        private System.Windows.Forms.Label labelFomatting;
        private System.Windows.Forms.PictureBox pictureBitLock;
        private System.Windows.Forms.Label labelBitLock;
    }
}

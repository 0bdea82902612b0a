namespace SeedWizard
{
    partial class BackupStep
    {
        private System.ComponentModel.IContainer components;
        private WelmeVio.BA.Activities.Controls.ActivityMonitor monitor;
        private System.Windows.Forms.Timer timerWaitForJobToStart;
        private System.Windows.Forms.Panel panelReport;
        private System.Windows.Forms.Timer timerWaitForBackupToComplete;
        private System.Windows.Forms.Button buttonReport;
        private System.Windows.Forms.Panel panelWaiting;
        private System.Windows.Forms.Label labelElapsedWaiting;
        private System.Windows.Forms.Label labelWaiting;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutForBackupReport;
        private System.Windows.Forms.PictureBox pictureWaitingForReport;
        private System.Windows.Forms.Label labelWaitingForReport;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.monitor = new WelmeVio.BA.Activities.Controls.ActivityMonitor();
            this.timerWaitForJobToStart = new System.Windows.Forms.Timer(this.components);
            this.panelReport = new System.Windows.Forms.Panel();
            this.flowLayoutForBackupReport = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonReport = new System.Windows.Forms.Button();
            this.pictureWaitingForReport = new System.Windows.Forms.PictureBox();
            this.labelWaitingForReport = new System.Windows.Forms.Label();
            this.timerWaitForBackupToComplete = new System.Windows.Forms.Timer(this.components);
            this.panelWaiting = new System.Windows.Forms.Panel();
            this.labelElapsedWaiting = new System.Windows.Forms.Label();
            this.labelWaiting = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlStepTitle.SuspendLayout();
            this.panelReport.SuspendLayout();
            this.flowLayoutForBackupReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureWaitingForReport)).BeginInit();
            this.panelWaiting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlStepTitle
            // 
            this.pnlStepTitle.Size = new System.Drawing.Size(625, 37);
            // 
            // sepStepTitle
            // 
            this.sepStepTitle.Size = new System.Drawing.Size(1805, 1);
            this.sepStepTitle.SWidth = 1805;
            // 
            // monitor
            // 
            this.monitor.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.monitor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monitor.GroupSubActivities = true;
            this.monitor.Location = new System.Drawing.Point(0, 37);
            this.monitor.Name = "monitor";
            this.monitor.Size = new System.Drawing.Size(625, 393);
            this.monitor.TabIndex = 2;
            // 
            // timerWaitForJobToStart
            // 
            this.timerWaitForJobToStart.Interval = 250;
            this.timerWaitForJobToStart.Tick += new System.EventHandler(this.timerWaitForJobToStart_Tick);
            // 
            // panelReport
            // 
            this.panelReport.BackColor = System.Drawing.Color.White;
            this.panelReport.Controls.Add(this.flowLayoutForBackupReport);
            this.panelReport.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelReport.Location = new System.Drawing.Point(0, 402);
            this.panelReport.Name = "panelReport";
            this.panelReport.Size = new System.Drawing.Size(625, 28);
            this.panelReport.TabIndex = 3;
            this.panelReport.Visible = false;
            // 
            // flowLayoutForBackupReport
            // 
            this.flowLayoutForBackupReport.Controls.Add(this.buttonReport);
            this.flowLayoutForBackupReport.Controls.Add(this.pictureWaitingForReport);
            this.flowLayoutForBackupReport.Controls.Add(this.labelWaitingForReport);
            this.flowLayoutForBackupReport.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutForBackupReport.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutForBackupReport.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutForBackupReport.Name = "flowLayoutForBackupReport";
            this.flowLayoutForBackupReport.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.flowLayoutForBackupReport.Size = new System.Drawing.Size(625, 25);
            this.flowLayoutForBackupReport.TabIndex = 6;
            // 
            // buttonReport
            // 
            this.buttonReport.AutoSize = true;
            this.buttonReport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonReport.Location = new System.Drawing.Point(9, 1);
            this.buttonReport.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.buttonReport.Name = "buttonReport";
            this.buttonReport.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.buttonReport.Size = new System.Drawing.Size(89, 23);
            this.buttonReport.TabIndex = 5;
            this.buttonReport.Text = "       &Report...";
            this.buttonReport.UseVisualStyleBackColor = true;
            this.buttonReport.Click += new System.EventHandler(this.buttonReport_Click);
            // 
            // pictureWaitingForReport
            // 
            this.pictureWaitingForReport.Image = global::SeedWizard.Properties.Resources.wait;
            this.pictureWaitingForReport.Location = new System.Drawing.Point(101, 3);
            this.pictureWaitingForReport.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.pictureWaitingForReport.Name = "pictureWaitingForReport";
            this.pictureWaitingForReport.Size = new System.Drawing.Size(18, 18);
            this.pictureWaitingForReport.TabIndex = 6;
            this.pictureWaitingForReport.TabStop = false;
            // 
            // labelWaitingForReport
            // 
            this.labelWaitingForReport.AutoSize = true;
            this.labelWaitingForReport.Location = new System.Drawing.Point(119, 6);
            this.labelWaitingForReport.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.labelWaitingForReport.Name = "labelWaitingForReport";
            this.labelWaitingForReport.Size = new System.Drawing.Size(223, 13);
            this.labelWaitingForReport.TabIndex = 7;
            this.labelWaitingForReport.Text = "Waiting for backup to complete...";
            // 
            // timerWaitForBackupToComplete
            // 
            this.timerWaitForBackupToComplete.Interval = 1000;
            this.timerWaitForBackupToComplete.Tick += new System.EventHandler(this.timerWaitForBackupToComplete_Tick);
            // 
            // panelWaiting
            // 
            this.panelWaiting.BackColor = System.Drawing.Color.White;
            this.panelWaiting.Controls.Add(this.labelElapsedWaiting);
            this.panelWaiting.Controls.Add(this.labelWaiting);
            this.panelWaiting.Controls.Add(this.pictureBox1);
            this.panelWaiting.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelWaiting.Location = new System.Drawing.Point(0, 37);
            this.panelWaiting.Name = "panelWaiting";
            this.panelWaiting.Size = new System.Drawing.Size(625, 28);
            this.panelWaiting.TabIndex = 5;
            // 
            // labelElapsedWaiting
            // 
            this.labelElapsedWaiting.AutoSize = true;
            this.labelElapsedWaiting.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelElapsedWaiting.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.labelElapsedWaiting.Location = new System.Drawing.Point(625, 0);
            this.labelElapsedWaiting.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.labelElapsedWaiting.Name = "labelElapsedWaiting";
            this.labelElapsedWaiting.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.labelElapsedWaiting.Size = new System.Drawing.Size(0, 19);
            this.labelElapsedWaiting.TabIndex = 4;
            this.labelElapsedWaiting.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelWaiting
            // 
            this.labelWaiting.AutoSize = true;
            this.labelWaiting.Location = new System.Drawing.Point(29, 7);
            this.labelWaiting.Name = "labelWaiting";
            this.labelWaiting.Size = new System.Drawing.Size(412, 13);
            this.labelWaiting.TabIndex = 3;
            this.labelWaiting.Text = "Waiting for seeding job to start... May take a while if other backup jobs are running.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::SeedWizard.Properties.Resources.wait;
            this.pictureBox1.Location = new System.Drawing.Point(8, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(18, 18);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // BackupStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelWaiting);
            this.Controls.Add(this.panelReport);
            this.Controls.Add(this.monitor);
            this.Description = "";
            this.Heading = "Backing up to Seeding Drive";
            this.Name = "BackupStep";
            this.Size = new System.Drawing.Size(625, 430);
            this.Controls.SetChildIndex(this.pnlStepTitle, 0);
            this.Controls.SetChildIndex(this.monitor, 0);
            this.Controls.SetChildIndex(this.panelReport, 0);
            this.Controls.SetChildIndex(this.panelWaiting, 0);
            this.pnlStepTitle.ResumeLayout(false);
            this.pnlStepTitle.PerformLayout();
            this.panelReport.ResumeLayout(false);
            this.flowLayoutForBackupReport.ResumeLayout(false);
            this.flowLayoutForBackupReport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureWaitingForReport)).EndInit();
            this.panelWaiting.ResumeLayout(false);
            this.panelWaiting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

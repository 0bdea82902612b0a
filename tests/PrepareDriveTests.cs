using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelmeVio.BA.BackupJobs;
using WelmeVio.BA.CloudCity.Destinations;
using Xunit;

namespace SeedWizard.Tests {
    public class PrepareDriveTests {
        [Fact]
        public void AzureJobFormatsEncryptsAndSavesTheSeedingDrive() {
            Wizard.Run(() => {
                Form form = Wizard.ToStep3("azure-job");

                // Comparing with a one-element array requires that the format prompt was the only
                // dialog shown on the way to step 3.
                Assert.Equal(new[] { "Drive E:\\ is about to be quickly formatted to erase all the data.\n\nProceed?" }, Wizard.Dialogs);
                Assert.Equal(@"E:\ formatted.", Wizard.Find<Label>(form, "labelFomatting").Text);
                Assert.Equal(@"E:\ is BitLocker Encrypted.", Wizard.Find<Label>(form, "labelBitLock").Text);
                Assert.False(File.Exists(Wizard.InRoot("drives", "E", "old.txt")));
                Assert.True(File.Exists(Wizard.InRoot("drives", "F", "old.txt")));
                // The stored job must now point at E:\, be at stage PrepareBeforeSeed and be
                // suspended.
                AssertSavedWithDriveE(Wizard.StoredJob("azure-job"));

                Wizard.ClickLink(form, "linkMediaRequiementsLink");
                Assert.Contains("Help: Displaying topic " + BackupAssist.Wizards.SeedingTool.urlDriveHardwareRequirements_Azure, Wizard.Log());
                Wizard.CancelRun(form);
            });
        }

        [Fact]
        public void AwsJobSkipsBitLocker() {
            Wizard.Run(() => {
                Form form = Wizard.ToStep3("aws-job");

                // An AWS job leaves labelBitLock empty and creates no drives/E.bitlocker entry.
                Assert.Equal("", Wizard.Find<Label>(form, "labelBitLock").Text);
                Assert.False(File.Exists(Wizard.InRoot("drives", "E.bitlocker")));
                AssertSavedWithDriveE(Wizard.StoredJob("aws-job"));

                Wizard.ClickLink(form, "linkMediaRequiementsLink");
                Assert.Contains("Help: Displaying topic " + BackupAssist.Wizards.SeedingTool.urlDriveHardwareRequirements_AWS, Wizard.Log());
                Wizard.CancelRun(form);
            });
        }

        [Fact]
        public void DrivesRefreshAndMistakesAreShownUntilNextIsTriedAgain() {
            Wizard.Run(() => {
                Form form = Wizard.ToStep2("azure-job");
                var drives = Wizard.Find<ComboBox>(form, "comboDrives");
                var confirmation = Wizard.Find<CheckBox>(form, "checkboxMediaOkConfirmation");
                var next = Wizard.Find<Button>(form, "btnNext");
                Directory.CreateDirectory(Wizard.InRoot("drives", "G"));
                // A folder made after the step opened shows up only after buttonRefreshDrives. The
                // list then reads E:\, F:\ and G:\ in that order.
                Wizard.Click(form, "buttonRefreshDrives");
                Assert.Equal(new[] { @"E:\", @"F:\", @"G:\" }, drives.Items.Cast<object>().Select(d => d.ToString()));

                // Each mistake below is shown as a dialog and keeps the wizard on
                // PrepareDriveStep: no drive, an unticked hardware confirmation, a declined
                // format.
                Wizard.Click(form, "btnNext");
                Assert.Equal("Please select the seeding drive.", Wizard.Dialogs.Last());

                // Picking a drive shows the confirmation checkbox and leaves it unticked, so every
                // newly picked drive has to be confirmed again.
                drives.SelectedItem = drives.Items.Cast<object>().Single(d => d.ToString() == @"F:\");
                Assert.True(confirmation.Visible);
                Assert.False(confirmation.Checked);
                Wizard.Click(form, "btnNext");
                Assert.Equal(@"Please confirm that F:\ meets hardware requirements.", Wizard.Dialogs.Last());

                confirmation.Checked = true;
                Wizard.Answer = DialogResult.No;
                Wizard.Click(form, "btnNext");
                Assert.StartsWith(@"Drive F:\ is about to be quickly formatted", Wizard.Dialogs.Last());
                // Answering No to the format prompt leaves drive F untouched.
                Assert.True(File.Exists(Wizard.InRoot("drives", "F", "old.txt")));

                Directory.Delete(Wizard.InRoot("drives", "F"), true);
                Wizard.Answer = DialogResult.Yes;
                Wizard.Click(form, "btnNext");
                var formatting = Wizard.Find<Label>(form, "labelFomatting");
                Wizard.WaitFor(() => formatting.Text.StartsWith("Failed"), "the format to fail");
                // With drives/F deleted the drive no longer exists, so the format fails with the
                // volume not found. Next is enabled again so the user can retry.
                Assert.Equal("Failed to format the drive F:\\\nDetails:The volume F:\\ is not found.", formatting.Text);
                Assert.True(next.Enabled);

                string bitLockerWizard = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BitLockerWizard.exe");
                // Moving BitLockerWizard.exe out of the program folder makes the BitLocker check
                // fail. The finally block puts it back so later tests find it.
                File.Move(bitLockerWizard, bitLockerWizard + ".away");
                try {
                    drives.SelectedItem = drives.Items.Cast<object>().Single(d => d.ToString() == @"E:\");
                    confirmation.Checked = true;
                    Wizard.Click(form, "btnNext");
                    var bitLock = Wizard.Find<Label>(form, "labelBitLock");
                    Wizard.WaitFor(() => bitLock.Text != "", "the BitLocker check");
                    Assert.Equal("BitLocker Encryption of E:\\ failed.\nDetails: BitLocker is not installed. Please install it.", bitLock.Text);
                } finally {
                    File.Move(bitLockerWizard + ".away", bitLockerWizard);
                }
                // After the failed BitLocker check, Next is enabled and the wizard is still on
                // PrepareDriveStep. The stored job stays suspended.
                Assert.True(next.Enabled);
                Assert.True(Wizard.Shows(form, "PrepareDriveStep"));
                Assert.True(Wizard.StoredJob("azure-job").Suspended);
            });
        }

        /// <summary>
        /// Checks the seeding settings saved once drive E has been prepared.
        /// </summary>
        private static void AssertSavedWithDriveE(BackupJob job) {
            Assert.Equal(@"E:\", job.Destination.Seeding.Drive);
            Assert.Equal(SeedingStage.PrepareBeforeSeed, job.Destination.Seeding.Stage);
            Assert.True(job.Suspended);
        }
    }
}

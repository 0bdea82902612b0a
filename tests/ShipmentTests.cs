/*
 * Drives the wizard to its last step for an Azure job and a WebDAV job using Wizard.ToStep4, then
 * checks what Finish does when the eject box is ticked. Drive E: is a folder under drives in the
 * temporary root that Wizard.Run copies from the sample folder. A successful eject moves that
 * folder to ejected/E and leaves a report.txt. Each test reads the stored job back through the
 * daemon proxy to confirm that it was saved.
 */
using System.IO;
using System.Windows.Forms;
using WelmeVio.BA.BackupJobs;
using WelmeVio.BA.CloudCity.Destinations;
using Xunit;

namespace SeedWizard.Tests {
    public class ShipmentTests {
        [Fact]
        public void FinishWithEjectSavesTheJobEjectsTheDriveAndCloses() {
            Wizard.Run(() => {
                Form form = Wizard.ToStep4("azure-job");
                Assert.StartsWith("Now that your drive contains the data to be seeded, you can proceed with the steps required to send the drive to your local Azure data center.", Wizard.Find<Label>(form, "labelParagraph1").Text);
                Assert.False(Wizard.Find<Button>(form, "btnBack").Enabled);
                Assert.False(Wizard.Find<Button>(form, "btnNext").Enabled);
                var eject = Wizard.Find<CheckBox>(form, "checkboxEjectDrive");
                Assert.Equal(@"Eject E:\", eject.Text);
                // Only log.txt in the root records the help request, so the test reads that log.
                Wizard.ClickLink(form, "linkLastParagraph");
                Assert.Contains("Help: Displaying topic seeding-azure.htm", Wizard.Log());

                eject.Checked = true;
                Wizard.Click(form, "btnFinish");
                Assert.Equal(@"Ejecting E:\...", Wizard.Find<Label>(form, "labelEjecting").Text);
                // WaitFor pumps the message loop, which lets the eject finish and the form close;
                // a plain wait on this thread would never see the form disposed.
                Wizard.WaitFor(() => form.IsDisposed, "the wizard to close");

                Assert.Equal(DialogResult.OK, form.DialogResult);
                // The job must come back ready to seed and suspended, the state that
                // AssertReadyToSeed checks.
                AssertReadyToSeed(Wizard.StoredJob("azure-job"));
                Assert.False(Directory.Exists(Wizard.InRoot("drives", "E")));
                Assert.True(File.Exists(Wizard.InRoot("ejected", "E", "report.txt")));
            });
        }

        [Fact]
        public void FailedEjectIsShownAndFinishTriesAgain() {
            Wizard.Run(() => {
                Form form = Wizard.ToStep4("webdav-job");
                Assert.Equal("Now you can proceed to attach the drive to the WebDAV host and manually copy the data to the container folder.", Wizard.Find<Label>(form, "labelParagraph1").Text);
                // The WebDAV text fits in the first paragraph, so the second one is hidden.
                Assert.False(Wizard.Find<Label>(form, "labelParagraph2").Visible);
                Wizard.ClickLink(form, "linkLastParagraph");
                Assert.Contains("Help: Displaying topic seeding-webdav.htm", Wizard.Log());

                Wizard.Find<CheckBox>(form, "checkboxEjectDrive").Checked = true;
                // Moving the folder out of drives makes E: look unattached, so the eject fails.
                Directory.Move(Wizard.InRoot("drives", "E"), Wizard.InRoot("E-away"));
                Wizard.Click(form, "btnFinish");
                var ejecting = Wizard.Find<Label>(form, "labelEjecting");
                // The failure text arrives while the loop pumps, so the test waits for it instead
                // of asserting right away.
                Wizard.WaitFor(() => ejecting.Text.StartsWith("Failed"), "the eject to fail");

                Assert.Equal("Failed to eject E:\\.\nNo drive E: is attached.", ejecting.Text);
                Assert.True(Wizard.Find<Button>(form, "btnFinish").Enabled);
                // The job is already stored as ready to seed even though the eject failed.
                AssertReadyToSeed(Wizard.StoredJob("webdav-job"));

                // Putting the folder back lets the second Finish eject the drive and close the
                // wizard.
                Directory.Move(Wizard.InRoot("E-away"), Wizard.InRoot("drives", "E"));
                Wizard.Click(form, "btnFinish");
                Wizard.WaitFor(() => form.IsDisposed, "the wizard to close");
                Assert.True(Directory.Exists(Wizard.InRoot("ejected", "E")));
            });
        }

        private static void AssertReadyToSeed(BackupJob job) {
            Assert.Equal(SeedingStage.ReadyToSeed, job.Destination.Seeding.Stage);
            Assert.True(job.Suspended);
        }
    }
}

using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelmeVio.Windows.Forms.Wizard;
using Xunit;

namespace SeedWizard.Tests {
    public class BackupTests {
        [Fact]
        public void RunCopiesTheSourceOntoTheDriveAndNextMovesOn() {
            Wizard.Run(() => {
                Form form = Wizard.ToStep3("aws-job");
                Assert.Equal(@"Copy selections to E:\...", ((WizardStep)Wizard.Find<Control>(form, "BackupStep")).Description);
                // The prefix matches only in the run's first seconds, so this catches the waiting
                // panel before the run ends.
                Wizard.WaitFor(() => Wizard.Find<Label>(form, "labelElapsedWaiting").Text.StartsWith("Elapsed Time: 0:00:0"), "the waiting panel");
                Assert.True(Wizard.Find<Panel>(form, "panelWaiting").Visible);

                Wizard.WaitFor(() => Wizard.Find<Button>(form, "buttonReport").Visible, "the end of the run");
                Assert.Equal("Seeding backup", Wizard.Find<Label>(form, "labelName").Text);
                Assert.Equal("Completed: 100%", Wizard.Find<Label>(form, "labelState").Text);
                foreach(string file in new[] { "report.txt", "clients.csv", Path.Combine("docs", "notes.txt") }) {
                    // The copy under drives/E must match each source file, including one in the
                    // docs subfolder, so nested folders are copied too.
                    Assert.Equal(File.ReadAllText(Wizard.InRoot("source", file)), File.ReadAllText(Wizard.InRoot("drives", "E", file)));
                }

                Wizard.Click(form, "buttonReport");
                // Single requires exactly one open form titled "Backup report", so one click opens
                // one report window.
                Form report = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Backup report");
                Assert.Contains("Status: Successful", Wizard.Find<TextBox>(report, "textReport").Text);

                Wizard.Click(form, "btnNext");
                Assert.True(Wizard.Shows(form, "PrepareShippmentStep"));
                Assert.StartsWith("Now that your drive contains the data to be seeded, you can proceed with the steps required to send the drive to Amazon", Wizard.Find<Label>(form, "labelParagraph1").Text);
                Wizard.ClickLink(form, "linkLastParagraph");
                // A successful run lets Next reach PrepareShippmentStep. There the help link logs
                // the AWS seeding topic.
                Assert.Contains("Help: Displaying topic seeding-aws.htm", Wizard.Log());
            });
        }

        /// <summary>
        /// Deleting drives/E right after step 3 appears makes the run fail, because the seeding
        /// drive counts as not attached.
        /// </summary>
        [Fact]
        public void FailedRunRefusesNext() {
            Wizard.Run(() => {
                Form form = Wizard.ToStep3("aws-job");
                Directory.Delete(Wizard.InRoot("drives", "E"), true);

                Wizard.WaitFor(() => Wizard.Find<Button>(form, "buttonReport").Visible, "the end of the run");
                Wizard.Click(form, "btnNext");

                Assert.True(Wizard.Shows(form, "BackupStep"));
                // Single also requires that exactly one report file was written to the reports
                // folder.
                string report = File.ReadAllText(Directory.GetFiles(Wizard.InRoot("reports")).Single());
                Assert.Contains(@"The seeding drive E:\ is not attached.", report);
                Assert.Contains("Status: Failed", report);
            });
        }

        [Fact]
        public void CancelDuringTheRunCancelsIt() {
            Wizard.Run(() => {
                Form form = Wizard.ToStep3("aws-job");

                // CancelRun closes the form mid-run. The run must then end with a cancelled report
                // and leave drives/E empty.
                Wizard.CancelRun(form);

                Assert.True(form.IsDisposed);
                Assert.Contains("The run was cancelled.", File.ReadAllText(Directory.GetFiles(Wizard.InRoot("reports")).Single()));
                Assert.Empty(Directory.GetFileSystemEntries(Wizard.InRoot("drives", "E")));
                Assert.Contains("BackupStep: Wizard exists. Canceling job", Wizard.Log());
            });
        }
    }
}

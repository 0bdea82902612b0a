using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SeedWizard.Tests {
    public class EnableSeedingTests {
        [Fact]
        public void TickingSeedingSavesTheJobAndAnEmptyContainerMovesOn() {
            Wizard.Run(() => {
                Wizard.ToStep2("azure-job");

                Assert.True(Wizard.StoredJob("azure-job").Destination.Seeding.Enabled);
            });
        }

        [Fact]
        public void ContainerWithDataWarnsUntilItIsEmptied() {
            Wizard.Run(() => {
                Form form = Wizard.Open("used-job");
                Wizard.Find<CheckBox>(form, "checkboxEnableSeeding").Checked = true;
                var label = Wizard.Find<Label>(form, "labelCheckingContainer");
                Wizard.WaitFor(() => label.Text.Contains("has detected a backup"), "the warning");
                Assert.StartsWith("Seeding Tool has detected a backup on AzureRegular container 'used-container'.", label.Text);

                // While the warning stands, Next must not leave EnableSeedingStep, even after the
                // form has had time to pump messages.
                Wizard.Click(form, "btnNext");
                Wizard.Pump(500);
                Assert.True(Wizard.Shows(form, "EnableSeedingStep"));
                Assert.Contains("has detected a backup", label.Text);

                File.Delete(Wizard.InRoot("cloud", "used-container", "backup.dat"));
                Wizard.Click(form, "btnNext");
                // Once backup.dat is deleted the container is empty, so the same Next reaches
                // PrepareDriveStep.
                Wizard.WaitFor(() => Wizard.Shows(form, "PrepareDriveStep"), "step 2");
            });
        }

        [Fact]
        public void UnreadableContainerShowsTheErrorAndNextChecksAgain() {
            Wizard.Run(() => {
                // A plain file where the container's folder should be makes the container
                // unreadable.
                File.WriteAllText(Wizard.InRoot("cloud", "aws-container"), "not a folder");
                Form form = Wizard.Open("aws-job");
                Wizard.Find<CheckBox>(form, "checkboxEnableSeeding").Checked = true;
                var label = Wizard.Find<Label>(form, "labelCheckingContainer");
                Wizard.WaitFor(() => label.Text.StartsWith("Cannot access"), "the error");

                Assert.StartsWith("Cannot access AwsRegular container 'aws-container'.", label.Text);
                Assert.Contains("EnableSeedingStep: Cannot access", Wizard.Log());

                // With nothing at that path, the check repeated by Next passes and the wizard
                // reaches step 2.
                File.Delete(Wizard.InRoot("cloud", "aws-container"));
                Assert.True(Wizard.Find<Button>(form, "btnNext").Enabled);
                Wizard.Click(form, "btnNext");
                Wizard.WaitFor(() => Wizard.Shows(form, "PrepareDriveStep"), "step 2");
            });
        }
    }
}

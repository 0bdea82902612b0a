/*
 * Tests the program's start path through Wizard.Main, which calls the private static Main by
 * reflection, and the private HandleException. A good key opens the wizard at step 1. Each bad
 * start leaves one message box, which the dialog answerer in Wizard records in order. Crash
 * handling is checked by calling HandleException on a Program that is never run.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using WelmeVio;
using Xunit;

namespace SeedWizard.Tests {
    public class StartTests {
        [Fact]
        public void KnownKeyOpensTheWizardAtStep1() {
            Wizard.Run(() => {
                string title = null, header = null;
                bool[] stepsShown = null;
                // Main keeps the thread in the wizard's message loop until the wizard closes, so
                // the checks must run from a timer that ticks inside that loop.
                var script = new System.Windows.Forms.Timer { Interval = 200 };
                script.Tick += (sender, e) => {
                    Form form = Application.OpenForms.OfType<SeedWizardForm>().FirstOrDefault();
                    // The form may not exist yet on an early tick, so the timer keeps polling
                    // every 200 ms.
                    if(form == null) {
                        return;
                    }
                    // The timer stops before Close is clicked, so no later tick can find a form
                    // that is closing.
                    script.Stop();
                    title = form.Text;
                    header = Wizard.Find<Label>(form, "labelStepNumber").Text;
                    stepsShown = new[] { "EnableSeedingStep", "PrepareDriveStep", "BackupStep", "PrepareShippmentStep" }
                        .Select(step => Wizard.Shows(form, step)).ToArray();
                    Wizard.Click(form, "btnClose");
                };
                script.Start();

                // The key arrives wrapped in double quotes, and the test still expects the
                // azure-job wizard, so the quotes must not reach the job lookup.
                Wizard.Main("\"azure-job\"");

                Assert.Equal("Seeding Tool", title);
                Assert.Equal("Step 1 of 4", header);
                Assert.Equal(new[] { true, false, false, false }, stepsShown);
                Assert.Empty(Wizard.Dialogs);
            });
        }

        [Fact]
        public void WrongStartsShowTheirMessages() {
            Wizard.Run(() => {
                Wizard.Main();
                Wizard.Main("  ");
                Wizard.Main("nope");
                // The variable now points at a folder that does not exist, which gives the service
                // message.
                Environment.SetEnvironmentVariable("SEEDWIZARD_STANDINS", Wizard.InRoot("missing"));
                Wizard.Main("azure-job");
                // For about a second, this thread holds the named mutex that the program uses to
                // detect another instance. The 200 ms sleep lets it take the mutex before Main
                // runs.
                var otherInstance = new Thread(() => {
                    using(var mutex = new Mutex(true, "SeedWizard")) {
                        Thread.Sleep(1000);
                        mutex.ReleaseMutex();
                    }
                });
                otherInstance.Start();
                Thread.Sleep(200);
                Wizard.Main("azure-job");
                otherInstance.Join();

                // One message per Main call. The variable still points at the missing folder, yet
                // the last message is about the other instance, so the instance check comes before
                // the service check.
                Assert.Equal(5, Wizard.Dialogs.Count);
                Assert.StartsWith("Usage:\n", Wizard.Dialogs[0]);
                Assert.StartsWith("Usage:\n", Wizard.Dialogs[1]);
                Assert.Equal("Job nope is not found.", Wizard.Dialogs[2]);
                Assert.Equal("Seeding Tool requires BackupAssistService to be running.", Wizard.Dialogs[3]);
                Assert.Equal("Another instance of Seeding Tool is running.", Wizard.Dialogs[4]);
            });
        }

        [Fact]
        public void CrashesAreLoggedAndOnlyUnknownOnesOpenThePopup() {
            Wizard.Run(() => {
                var program = new Program(new[] { "azure-job" });
                MethodInfo handle = typeof(Program).GetMethod("HandleException", BindingFlags.NonPublic | BindingFlags.Instance);
                // All four errors are logged, but only the fourth, unknown message opens the
                // popup; it is recorded by its type name because it is not a message box.
                foreach(string message in new[] { "Object is currently in use elsewhere.", "A generic error occurred in GDI+.", "Error creating window handle.", "Something else broke." }) {
                    handle.Invoke(program, new object[] { ExceptionCatchMethod.ThreadException, "UI thread exception", new InvalidOperationException(message) });
                }

                Assert.Equal(new[] { "ExceptionPopup" }, Wizard.Dialogs);
                Assert.Equal(4, Regex.Matches(Wizard.Log(), "possible exception being handled").Count);
            });
        }
    }
}

/*
 * These tests drive the licence activation wizard through its dialog against a separate
 * activation-server process. ActivationServer is an xUnit class fixture, so one process serves the
 * whole test class. It starts that process, waits for it, and sets the default web proxy so the
 * wizard's web requests reach it. Start opens the wizard, picks an activation type and clicks OK.
 * Each test then sets view-model properties, clicks buttons and waits for StepKind to change,
 * checking the failure page and its reason.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Garvanex.Wizards.ActivationWizard;
using Garvanex.Wizards.Infrastructure.Tools;
using Xunit;

namespace Garvanex.Wizards.Tests
{
    /// <summary>Starts the activation-server stand-in and points the web requests at it.</summary>
    public sealed class ActivationServer : IDisposable
    {
        /// <summary>
        /// The process started in the constructor and killed in Dispose.
        /// </summary>
        private readonly Process _process;

        public ActivationServer()
        {
            // Port 0 makes the system choose a free loopback port. The listener is stopped again
            // at once so the other process can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The executable path is resolved from the test output folder, four levels up, into
            // the stubs build output.
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../stubs/ActivationServer/bin/Debug/net48/ActivationServer.exe"));
            // The process runs under mono with the port as its only argument. Standard output is
            // redirected so the next line can wait on it.
            _process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the process writes its first line, which serves as the ready signal.
            // The line's content is ignored.
            _process.StandardOutput.ReadLine();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        }

        public void Dispose()
        {
            // Kill ends the process before its handle is released, so no process is left running
            // after the test class.
            _process.Kill();
            _process.Dispose();
        }
    }

    /// <summary>The licence activation wizard.</summary>
    public class LicenseWizardTests : IClassFixture<ActivationServer>
    {
        /// <summary>
        /// Asserts that a new wizard begins at StartActivation before the type is chosen. The
        /// dialog comes back through out so the caller disposes it.
        /// </summary>
        private static LicenseActivationWizardViewModel Start(ActivationType activationType, out System.Windows.Forms.Form dialog)
        {
            var viewModel = new LicenseActivationWizardViewModel();
            dialog = Ui.Open(new LicenseActivationWizardDialogView { ViewModel = viewModel });
            Assert.Equal(ActivationWizardStepViewKind.StartActivation, viewModel.StepKind);
            viewModel.ActivationType = activationType;
            Ui.Click(dialog, "_ok");
            return viewModel;
        }

        [Fact]
        public void OnlineActivation_ChecksTheKey_AndShowsTheRefusal()
        {
            using (var data = new DataFolder("PtVigilS"))
            {
                data.SetUp();
                var viewModel = Start(ActivationType.ActivateOnline, out var dialog);
                using (dialog)
                {
                    Assert.Equal(ActivationWizardStepViewKind.ActivateOnlineEdit, viewModel.StepKind);
                    // With no key entered, the activate command cannot run.
                    Assert.False(viewModel.ActivateCommand.CanExecute(null));

                    viewModel.LicenseKey = "not a key";
                    Ui.Click(dialog, "_activate");
                    // A malformed key keeps the wizard on the edit step, and the LicenseKey
                    // indexer then reports an error.
                    Assert.Equal(ActivationWizardStepViewKind.ActivateOnlineEdit, viewModel.StepKind);
                    Assert.NotNull(viewModel["LicenseKey"]);

                    // A new GUID is accepted locally, so the request reaches the local server.
                    // That server's refusal shows on the failed page with "refused" in the reason.
                    viewModel.LicenseKey = Guid.NewGuid().ToString();
                    Ui.Click(dialog, "_activate");
                    Ui.WaitFor(() => viewModel.StepKind == ActivationWizardStepViewKind.ActivateOnlineFailed);
                    Assert.Contains("refused", viewModel.FailureReason);

                    // Restart takes the wizard back to choosing an activation type.
                    Ui.Click(dialog, "_restart");
                    Assert.Equal(ActivationWizardStepViewKind.StartActivation, viewModel.StepKind);
                }
            }
        }

        [Fact]
        public void OfflineActivation_RefusesAFileThatIsNoLicence()
        {
            using (var data = new DataFolder("PtVigilHd"))
            {
                data.SetUp();
                var viewModel = Start(ActivationType.ActivateOffline, out var dialog);
                using (dialog)
                {
                    Assert.Equal(ActivationWizardStepViewKind.ActivateOfflineEdit, viewModel.StepKind);
                    viewModel.LicenseFilePath = data.Path("missing.lic");
                    // A path to a file that does not exist leaves the command disabled.
                    Assert.False(viewModel.ActivateCommand.CanExecute(null));

                    File.WriteAllText(data.Path("junk.lic"), "junk");
                    viewModel.LicenseFilePath = data.Path("junk.lic");
                    // Update is called after pointing at the new file and before clicking.
                    // Ui.Click throws if the button is still disabled.
                    viewModel.Update();
                    Ui.Click(dialog, "_activate");
                    Ui.WaitFor(() => viewModel.StepKind == ActivationWizardStepViewKind.ActivateOfflineFailed);
                    Assert.False(string.IsNullOrEmpty(viewModel.FailureReason));
                }
            }
        }

        [Fact]
        public void TrialRequest_NeedsAValidForm_AndShowsTheRefusal()
        {
            using (var data = new DataFolder("PtVigilS"))
            {
                data.SetUp();
                var viewModel = Start(ActivationType.RequestTrial, out var dialog);
                using (dialog)
                {
                    Assert.Equal(ActivationWizardStepViewKind.RequestFreeFullHdEdit, viewModel.StepKind);
                    var form = viewModel.RequestFormViewModel;
                    form.Firstname = "Ann";
                    form.LastName = "Lee";
                    form.Email = "ann@example";
                    // "ann@example" has no dot in its domain part, so it is rejected: the command
                    // stays disabled and the Email indexer holds an error.
                    Assert.False(viewModel.ActivateCommand.CanExecute(null));
                    Assert.NotNull(form["Email"]);

                    form.Email = "ann@example.org";
                    // Adding ".org" makes the whole form valid and enables activation.
                    Assert.True(viewModel.ActivateCommand.CanExecute(null));
                    Ui.Click(dialog, "_activate");
                    Ui.WaitFor(() => viewModel.StepKind == ActivationWizardStepViewKind.RequestFreeFullHdFailed);
                    Assert.Contains("refused", viewModel.FailureReason);
                }
            }
        }

        [Fact]
        public void InstalledLicence_IsNeverValid_SoTheWizardStartsAtActivation()
        {
            using (var data = new DataFolder("PtVigilS"))
            {
                data.SetUp();
                // The licence file holds arbitrary text, so HasValidLicense is false and a fresh
                // wizard starts at StartActivation.
                File.WriteAllText(data.Path("License.lic"), "a licence file");

                Assert.False(ServerHelpers.HasValidLicense());
                Assert.Equal(ActivationWizardStepViewKind.StartActivation, new LicenseActivationWizardViewModel().StepKind);
            }
        }
    }
}

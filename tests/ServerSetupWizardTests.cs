/*
 * These tests drive the server setup wizard dialog in the test process, entering values through
 * its text editors or view model. They check field errors, what is written to LocalConfig.xml and
 * ConfigurationDB.xml, and which page shows for each product type. Tests that skip SetUp begin
 * with no configuration, so the wizard offers a default name.
 */
using System.IO;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Wizards.ServerSetupWizard;
using Xunit;

namespace Garvanex.Wizards.Tests
{
    /// <summary>The server setup wizard.</summary>
    public class ServerSetupWizardTests
    {
        [Fact]
        public void Setup_ShowsFieldErrors_ThenConfiguresTheServer()
        {
            using (var data = new DataFolder())
            {
                var viewModel = new ServerSetupWizardViewModel();
                using (var dialog = Ui.Open(new ServerSetupWizardDialogView { ViewModel = viewModel }))
                {
                    // On an empty folder the name editor is prefilled with "Central Server".
                    Assert.Equal("Central Server", Ui.Find<GarvanexTextEdit>(dialog, "_name").EditValue);
                    // A blank name and an out-of-range port keep the wizard on ServerSetup. Both
                    // indexers report errors and nothing is written.
                    Ui.Find<GarvanexTextEdit>(dialog, "_name").EditValue = " ";
                    Ui.Find<GarvanexTextEdit>(dialog, "_port").EditValue = "70000";
                    Ui.Click(dialog, "_ok");

                    Assert.Equal(ServerSetupWizardStepViewKind.ServerSetup, viewModel.StepKind);
                    Assert.NotNull(viewModel["Name"]);
                    Assert.NotNull(viewModel["Port"]);
                    Assert.False(File.Exists(data.Path("LocalConfig.xml")));

                    // The surrounding spaces are gone in the saved database, so the name is
                    // trimmed before it is stored.
                    Ui.Find<GarvanexTextEdit>(dialog, "_name").EditValue = " Main ";
                    var port = Ui.Find<GarvanexTextEdit>(dialog, "_port");
                    port.EditValue = "61000";
                    // Validating the children makes the port editor drop the non-numeric text and
                    // keep 61000.
                    port.EditValue = "abc";
                    dialog.ValidateChildren();
                    Assert.Equal("61000", port.EditValue);
                    Ui.Click(dialog, "_ok");
                    // The page may change after Click returns, so WaitFor pumps messages until it
                    // does, for up to 30 seconds.
                    Ui.WaitFor(() => viewModel.StepKind == ServerSetupWizardStepViewKind.ServerSetupCompleted);
                }

                Assert.Contains("<Port>61000</Port>", File.ReadAllText(data.Path("LocalConfig.xml")));
                Assert.Contains("<Name>Main</Name>", File.ReadAllText(data.Path("ConfigurationDB.xml")));
            }
        }

        [Fact]
        public void Setup_OfAnUnchangedServer_OnlyClosesTheWizard()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                var database = File.ReadAllText(data.Path("ConfigurationDB.xml"));
                var viewModel = new ServerSetupWizardViewModel();
                using (var dialog = Ui.Open(new ServerSetupWizardDialogView { ViewModel = viewModel }))
                {
                    // After SetUp the name editor is disabled. OK then only closes the dialog, and
                    // the database text stays byte for byte the same.
                    Assert.False(Ui.Find<GarvanexTextEdit>(dialog, "_name").Enabled);
                    Ui.Click(dialog, "_ok");
                    Ui.WaitFor(() => !dialog.Visible);
                }

                Assert.Equal(database, File.ReadAllText(data.Path("ConfigurationDB.xml")));
            }
        }

        [Fact]
        public void LanInternetConnection_NeedsAValidPublicAddress()
        {
            using (var data = new DataFolder("csProductGlobal"))
            {
                var viewModel = new ServerSetupWizardViewModel();
                using (var dialog = Ui.Open(new ServerSetupWizardDialogView { ViewModel = viewModel }))
                {
                    // For csProductGlobal the public-address field is shown, and an invalid host
                    // name fails validation with an InternetIp error.
                    Assert.True(Ui.Find<GarvanexTextEdit>(dialog, "_internetIp").Visible);
                    viewModel.InternetIp = "not a host!";
                    Assert.False(viewModel.Validate());
                    Assert.NotNull(viewModel["InternetIp"]);

                    viewModel.ConnectionType = ConnectionType.Internet;
                    // DoEvents lets the view react to the new connection type. With Internet the
                    // field is hidden and validation passes despite the bad address.
                    Application.DoEvents();
                    Assert.False(dialog.Controls.Find("_internetIp", true)[0].Visible);
                    Assert.True(viewModel.Validate());

                    // A Lan-only connection keeps no public address.
                    viewModel.ConnectionType = ConnectionType.Lan;
                    // With Lan, setup completes and the invalid address text is absent from the
                    // database.
                    Ui.Click(dialog, "_ok");
                    Ui.WaitFor(() => viewModel.StepKind == ServerSetupWizardStepViewKind.ServerSetupCompleted);
                }

                Assert.DoesNotContain("not a host!", File.ReadAllText(data.Path("ConfigurationDB.xml")));
            }
        }

        [Fact]
        public void UnknownProductType_ShowsTheFailedPage()
        {
            // For PtVigilS the setup wizard goes straight to the failed page with a non-empty
            // reason.
            using (new DataFolder("PtVigilS"))
            {
                var viewModel = new ServerSetupWizardViewModel();
                Assert.Equal(ServerSetupWizardStepViewKind.ServerSetupFailed, viewModel.StepKind);
                Assert.False(string.IsNullOrEmpty(viewModel.FailureReason));
            }
        }
    }
}

/*
 * Drives the backup and restore wizard through its dialog. Most tests set up a DataFolder, open a
 * BackupRestoreDialogView over a new BackupRestoreViewModel with Ui.Open, click its controls by
 * name, and check which step the view model displays and what ends up on disk. Steps that follow
 * the backup or restore run are awaited with Ui.WaitFor rather than asserted right after the
 * click. Restore tests first create restore points by calling data.Run with /backup and expect it
 * to return 0. The last test builds RestorePointGridItem objects directly and opens no dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Wizards.BackupRestore;
using Xunit;

namespace Garvanex.Wizards.Tests
{
    /// <summary>The backup and restore wizard.</summary>
    public class BackupRestoreWizardTests
    {
        /// <summary>
        /// Gives null while no step is displayed. The step kind is returned as object, so both
        /// Assert.Equal and Equals compare the boxed enum by value against a BackupRestoreStepKind.
        /// </summary>
        private static object Page(BackupRestoreViewModel viewModel)
        {
            return viewModel.DisplayStep?.ViewKind;
        }

        [Fact]
        public void Backup_WritesTheChosenFile()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                var viewModel = new BackupRestoreViewModel();
                using (var dialog = Ui.Open(new BackupRestoreDialogView { ViewModel = viewModel }))
                {
                    // FlowKind is left as constructed here, so the first Next leads to the backup
                    // options, which the assertions below check together with their defaults.
                    Ui.Click(dialog, "_next");
                    Assert.Equal(BackupRestoreStepKind.BackupOptions, Page(viewModel));
                    Assert.Equal(data.Path("Backups"), Path.GetDirectoryName(viewModel.BackupViewModel.Filename));
                    Assert.True(viewModel.BackupViewModel.IncludeConfiguration);
                    Assert.False(viewModel.BackupViewModel.AllowChangeConfiguration);

                    viewModel.BackupViewModel.Filename = data.Path("mine.lxb");
                    Ui.Click(dialog, "_next");
                    // The page only changes once the backup has run, so the test polls for it
                    // instead of asserting at once.
                    Ui.WaitFor(() => Equals(Page(viewModel), BackupRestoreStepKind.BackupSuccess));

                    // Restart while the flow is still Backup starts the wizard again.
                    viewModel.RestartCommand.Execute(null);
                    Assert.Equal(BackupRestoreStepKind.Start, Page(viewModel));
                }

                // Checked after the dialog is disposed, so the backup file must outlive the
                // dialog.
                Assert.True(File.Exists(data.Path("mine.lxb")));
            }
        }

        [Fact]
        public void FailedBackup_ShowsTheFailedPage_AndRestartGoesBack()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                var viewModel = new BackupRestoreViewModel();
                using (var dialog = Ui.Open(new BackupRestoreDialogView { ViewModel = viewModel }))
                {
                    Ui.Click(dialog, "_next");
                    // A plain file named blocker cannot also be a folder, so blocker/x.lxb has no
                    // place to be written and the backup must fail.
                    File.WriteAllText(data.Path("blocker"), string.Empty);
                    viewModel.BackupViewModel.Filename = data.Path("blocker/x.lxb");
                    Ui.Click(dialog, "_next");
                    Ui.WaitFor(() => Equals(Page(viewModel), BackupRestoreStepKind.BackupFailed));
                    // A failure must leave a nonzero ErrorCode and a non-blank description on the
                    // page.
                    Assert.NotEqual(0, viewModel.ErrorCode);
                    Assert.False(string.IsNullOrWhiteSpace(Ui.Find<Label>(dialog, "_description").Text));

                    Ui.Click(dialog, "_restart");
                    Assert.Equal(BackupRestoreStepKind.Start, Page(viewModel));
                }
            }
        }

        [Fact]
        public void Restore_PutsBackTheChosenRestorePoint()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                // Events.dat holds "old" in point.lxb and "newer" in newer.lxb, and "new" stays
                // live. Only restoring point.lxb makes the final check read "old".
                File.WriteAllText(data.Path("Events.dat"), "old");
                Directory.CreateDirectory(data.Path("Backups"));
                Assert.Equal(0, data.Run("/backup", "/output", data.Path("Backups/point.lxb")));
                File.WriteAllText(data.Path("Events.dat"), "newer");
                Assert.Equal(0, data.Run("/backup", "/output", data.Path("Backups/newer.lxb")));
                File.WriteAllText(data.Path("Events.dat"), "new");

                var viewModel = new BackupRestoreViewModel();
                using (var dialog = Ui.Open(new BackupRestoreDialogView { ViewModel = viewModel }))
                {
                    // Set before the first Next so the wizard takes the restore branch.
                    viewModel.FlowKind = FlowKind.Restore;
                    Ui.Click(dialog, "_next");
                    Assert.Equal(BackupRestoreStepKind.RestorePoints, Page(viewModel));
                    // The restore points appear only after a while, so the test waits until one is
                    // current before touching the grid.
                    Ui.WaitFor(() => viewModel.RestoreViewModel.RestorePointsViewModel.Current != null);
                    // The user picks the second row, the older point (newest first).
                    var grid = Ui.Find<Control>(dialog, "_restorePointsTableView").Controls.OfType<DataGridView>().First();
                    // Row 1 has to be point.lxb for the "old" check below to pass.
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    Ui.Click(dialog, "_next");
                    Assert.Equal(BackupRestoreStepKind.RestoreOptions, Page(viewModel));
                    Ui.Click(dialog, "_next");

                    Ui.WaitFor(() => Equals(Page(viewModel), BackupRestoreStepKind.RestoreSuccess));
                }

                Assert.Equal("old", File.ReadAllText(data.Path("Events.dat")));
                // Three files: the two points made above and one more that the restore leaves in
                // Backups.
                Assert.Equal(3, Directory.GetFiles(data.Path("Backups")).Length);
            }
        }

        [Fact]
        public void FailedRestore_ShowsTheRestoreFailedPage()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                // Only one restore point exists, so the test picks no row and relies on the
                // current one.
                Assert.Equal(0, data.Run("/backup", "/output", data.Path("Backups/point.lxb")));
                var viewModel = new BackupRestoreViewModel();
                using (var dialog = Ui.Open(new BackupRestoreDialogView { ViewModel = viewModel }))
                {
                    viewModel.FlowKind = FlowKind.Restore;
                    Ui.Click(dialog, "_next");
                    Ui.WaitFor(() => viewModel.RestoreViewModel.RestorePointsViewModel.Current != null);
                    Ui.Click(dialog, "_next");
                    // The chosen point is overwritten after it is selected and before the last
                    // Next, so the restore reads a file that is not a package.
                    File.WriteAllText(data.Path("Backups/point.lxb"), "not a package");
                    Ui.Click(dialog, "_next");

                    Ui.WaitFor(() => Equals(Page(viewModel), BackupRestoreStepKind.RestoreFailed));
                    Assert.StartsWith("Restore has failed:", Ui.Find<Label>(dialog, "_description").Text);
                }
            }
        }

        [Fact]
        public void CrossRestore_AsksBeforeRestoring_AndNoStays()
        {
            using (var data = new DataFolder("Cross"))
            {
                data.SetUp();
                // This backup goes to the default output, since no /output is given.
                Assert.Equal(0, data.Run("/backup"));
                var viewModel = new BackupRestoreViewModel();
                using (var dialog = Ui.Open(new BackupRestoreDialogView { ViewModel = viewModel }))
                {
                    viewModel.FlowKind = FlowKind.Restore;
                    Ui.Click(dialog, "_next");
                    Ui.WaitFor(() => viewModel.RestoreViewModel.RestorePointsViewModel.Current != null);
                    Ui.Click(dialog, "_next");
                    // This Next does not start the restore in this data folder; it stops on
                    // RestoreOptions2.
                    Ui.Click(dialog, "_next");
                    Assert.Equal(BackupRestoreStepKind.RestoreOptions2, Page(viewModel));

                    // Ui.Answer is the reply the next question receives. With No the wizard stays
                    // on the page, and only Yes lets the restore run.
                    Ui.Answer = DialogResult.No;
                    Ui.Click(dialog, "_next");
                    Assert.Equal(BackupRestoreStepKind.RestoreOptions2, Page(viewModel));

                    Ui.Answer = DialogResult.Yes;
                    Ui.Click(dialog, "_next");
                    Ui.WaitFor(() => Equals(Page(viewModel), BackupRestoreStepKind.RestoreSuccess));
                }
            }
        }

        [Fact]
        public void RestorePoint_StatusFollowsResultAndCompatibility()
        {
            using (new DataFolder())
            {
                // Each item gets one Events file, so only Succeeded and Version vary between the
                // three cases.
                var files = new[] { new BackupFileData { Type = (int)BackupFileGroup.Events, Group = BackupFileGroup.Events } }.ToList();
                Func<bool, string, RestorePointStatus> status = (succeeded, version) => new RestorePointGridItem(
                    new BackupResultData { Succeeded = succeeded, Version = version, Path = "x.lxb", Files = files }).Status;

                Assert.Equal(RestorePointStatus.Ok, status(true, "1.0.0.0"));
                Assert.Equal(RestorePointStatus.Incompatible, status(true, "9.0.0.0"));
                Assert.Equal(RestorePointStatus.Failed, status(false, "1.0.0.0"));
            }
        }
    }
}

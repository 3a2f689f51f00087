/*
 * Restore options page that wires previous, next and cancel to the shared view model's navigation
 * commands and adds one check box for resetting recording servers. The designer hides only the
 * exit button.
 */
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.Controls;

namespace Garvanex.Wizards.BackupRestore
{
    public partial class RestoreOptions2View : BackupRestorePageView
    {
        public RestoreOptions2View()
        {
            InitializeComponent();
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            ControlBindings.AddCommandBinding(_previous, BackupRestoreViewModel.PreviousCommand);
            ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand);
            ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand);
            // The check box binds to the nested RestoreViewModel, not to BackupRestoreViewModel
            // itself.
            ControlBindings.AddBinding(_resetRecordingServers.CheckEdit, c => c.EditValue, BackupRestoreViewModel.RestoreViewModel, r => r.ResetRecordingServers);
        }
    }
}

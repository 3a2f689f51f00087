/*
 * Shows a failed restore with the same bindings as the backup failure page: exit and restart run
 * the shared view model's commands, and the description reports its error code.
 */
using System.Linq.Expressions;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Controls;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
    public partial class RestoreFailedView : BackupRestorePageView
    {
        public RestoreFailedView()
        {
            InitializeComponent();
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel.ExitCommand);
            ControlBindings.AddCommandBinding(_restart, BackupRestoreViewModel.RestartCommand);     
            // The label only reads from the view model: each ErrorCode change is result-formatted
            // and placed into the restore failure format string.
            ControlBindings.AddOneWayBinding(_description, c => c.Text, BackupRestoreViewModel, i => i.ErrorCode, x => string.Format( Resources.RestoreFailedView_Restore_failed_format,x.FormatWith(UiGlobals.FormaterCollection.ResultFormatter)));
        }
    }
}

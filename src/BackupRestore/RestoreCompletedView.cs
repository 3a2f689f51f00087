/*
 * Final restore page. The designer hides cancel, next and previous, and the only binding wires
 * exit to the shared view model's exit command.
 */
using System.Linq.Expressions;
using Garvanex.Controls.Controls;

namespace Garvanex.Wizards.BackupRestore
{
    public partial class RestoreCompletedView : BackupRestorePageView
    {
        public RestoreCompletedView()
        {
            InitializeComponent();
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel.ExitCommand);
        }
    }
}

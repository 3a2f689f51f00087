/*
 * Presents the restore wizard page where the user picks which parts of a backup to restore. The
 * constructor builds the designer layout. BindViewModel then links the page to the wizard's view
 * model: the navigation buttons run its previous, next and cancel commands. Each check box reads
 * and writes one Include flag of the restore view model, and a matching AllowChange flag enables
 * or disables it.
 */
using System.Windows.Forms;

namespace Garvanex.Wizards.BackupRestore
{
  public partial class RestoreOptionsView : BackupRestorePageView
  {
    public RestoreOptionsView()
    {
      // Creates the check boxes and memo box that the bindings in BindViewModel attach to.
      InitializeComponent();
    }

    protected override void BindViewModel()
    {
      // The base page bindings are added first, and this page adds its own on top.
      base.BindViewModel();

      ControlBindings.AddCommandBinding(_previous, BackupRestoreViewModel.PreviousCommand);
      ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand);
      ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand);

      // OnPropertyChanged pushes each tick into the view model as soon as it changes, not only
      // when the editor validates or loses focus.
      ControlBindings.AddBinding(_configuration.CheckEdit, x => x.EditValue, BackupRestoreViewModel.RestoreViewModel, x => x.IncludeConfiguration, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_configuration.CheckEdit, x => x.Enabled, BackupRestoreViewModel.RestoreViewModel, x => x.AllowChangeConfiguration, DataSourceUpdateMode.OnPropertyChanged);

      ControlBindings.AddBinding(_events.CheckEdit, x => x.EditValue, BackupRestoreViewModel.RestoreViewModel, x => x.IncludeEvents, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_events.CheckEdit, x => x.Enabled, BackupRestoreViewModel.RestoreViewModel, x => x.AllowChangeEvents, DataSourceUpdateMode.OnPropertyChanged);

      ControlBindings.AddBinding(_audit.CheckEdit, x => x.EditValue, BackupRestoreViewModel.RestoreViewModel, x => x.IncludeAudit, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_audit.CheckEdit, x => x.Enabled, BackupRestoreViewModel.RestoreViewModel, x => x.AllowChangeAudit, DataSourceUpdateMode.OnPropertyChanged);

      ControlBindings.AddBinding(_vca.CheckEdit, x => x.EditValue, BackupRestoreViewModel.RestoreViewModel, x => x.IncludeVca, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_vca.CheckEdit, x => x.Enabled, BackupRestoreViewModel.RestoreViewModel, x => x.AllowChangeVca, DataSourceUpdateMode.OnPropertyChanged);
      
      ControlBindings.AddBinding(_tags.CheckEdit, x => x.EditValue, BackupRestoreViewModel.RestoreViewModel, x => x.IncludeTags, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_tags.CheckEdit, x => x.Enabled, BackupRestoreViewModel.RestoreViewModel, x => x.AllowChangeTags, DataSourceUpdateMode.OnPropertyChanged);

      ControlBindings.AddBinding(_cloud.CheckEdit, x => x.EditValue, BackupRestoreViewModel.RestoreViewModel, x => x.IncludeCloud, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_cloud.CheckEdit, x => x.Enabled, BackupRestoreViewModel.RestoreViewModel, x => x.AllowChangeCloud, DataSourceUpdateMode.OnPropertyChanged);
      // Unlike the other rows, the cloud row is hidden outright, not just disabled, when
      // AllowCloud is false.
      ControlBindings.AddBinding(_cloud, x => x.Visible, BackupRestoreViewModel.RestoreViewModel, x => x.AllowCloud, DataSourceUpdateMode.OnPropertyChanged);

      // The memo is set read-only in the designer, so this binding in practice only shows the view
      // model's Description.
      ControlBindings.AddBinding(_description.MemoEdit, x => x.EditValue, BackupRestoreViewModel.RestoreViewModel, x => x.Description, DataSourceUpdateMode.OnPropertyChanged);
    }
  }
}

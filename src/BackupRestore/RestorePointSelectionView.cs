/*
 * Lets the user pick a restore point either by scanning a folder or by choosing a single backup
 * file. Two check boxes act as one radio-style group, and its Value decides which of the two input
 * panels is visible and how the table row holding the folder panel is sized. That Value, both path
 * boxes and their browse buttons are bound to the restore view model. The restore-points table
 * gets its view model directly when binding and has it cleared again when unbinding.
 */
using System.Diagnostics.CodeAnalysis;

namespace Garvanex.Wizards.BackupRestore
{
    using System.Windows.Forms;

    using Garvanex.Controls.Helpers;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;

    using Controls;

    public partial class RestorePointSelectionView : BackupRestorePageView
    {
        /// <summary>
        /// Maps each check edit to the selection kind it stands for, so Value reflects the checked
        /// box.
        /// </summary>
        private readonly CheckEditGroup<RestorePointSelectionKind> _radioEditGroup;

        public RestorePointSelectionView()
        {
            this.InitializeComponent();

            this._radioEditGroup = new CheckEditGroup<RestorePointSelectionKind>
                                       {
                                           { this._folder.CheckEdit, RestorePointSelectionKind.Folder },
                                           { this._file.CheckEdit, RestorePointSelectionKind.File }
                                       };

            // The handler is attached before the default of Folder is set, so that first
            // assignment can already drive panel visibility.
            this._radioEditGroup.PropertyChanged += this._radioEditGroup_PropertyChanged;
            this._radioEditGroup.Value = RestorePointSelectionKind.Folder;
        }

        /// <summary>
        /// Layout is suspended so the visibility changes and the row-style change are applied in
        /// one pass on ResumeLayout(true).
        /// </summary>
        private void _radioEditGroup_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this._table.SuspendLayout();
            this._scanFolderPanel.Visible = this._radioEditGroup.Value == RestorePointSelectionKind.Folder;
            this._singleFilePanel.Visible = this._radioEditGroup.Value == RestorePointSelectionKind.File;

            var rowIndex = this._table.GetRow(this._scanFolderPanel);
            this._table.GetRowSpan(this._scanFolderPanel);
            // With the folder panel visible its row takes a percentage of the height so the
            // restore-points table can fill the space; when hidden the row falls back to AutoSize
            // and collapses.
            this._table.RowStyles[rowIndex].SizeType = this._scanFolderPanel.Visible ? SizeType.Percent : SizeType.AutoSize;
            this._table.ResumeLayout(true);
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            this.ControlBindings.AddCommandBinding(this._previous, this.BackupRestoreViewModel.PreviousCommand, BindingOptions.DisableOnClick);
            this.ControlBindings.AddCommandBinding(this._next, this.BackupRestoreViewModel.NextCommand, BindingOptions.DisableOnClick);
            this.ControlBindings.AddCommandBinding(this._cancel, this.BackupRestoreViewModel.CancelCommand, BindingOptions.DisableOnClick);
            // The browse buttons inside the two edit boxes go to the restore view model's folder
            // and file selection commands.
            this.ControlBindings.AddCommandBinding(this._selectFolder.GarvanexIconTextEditButton.SimpleButton, this.BackupRestoreViewModel.RestoreViewModel.SelectFolderCommand, BindingOptions.DisableOnClick);
            this.ControlBindings.AddCommandBinding(this._filename.GarvanexIconTextEditButton.SimpleButton, this.BackupRestoreViewModel.RestoreViewModel.SelectFileCommand, BindingOptions.DisableOnClick);

            this.ControlBindings.AddBinding(
                this._filename.GarvanexIconTextEditButton.IconTextEdit,
                x => x.EditValue,
                this.BackupRestoreViewModel.RestoreViewModel,
                x => x.Filename);

            this.ControlBindings.AddBinding(
                this._selectFolder.GarvanexIconTextEditButton.IconTextEdit,
                x => x.EditValue,
                this.BackupRestoreViewModel.RestoreViewModel,
                x => x.FolderName);

            // Ties the group's Value to the view model's RestorePointSelectionKind through
            // property-change notification, so the chosen kind and the visible panel follow the
            // model.
            this.ControlBindings.AddNotifyPropertyChangedBinding(
                this._radioEditGroup,
                x => x.Value,
                this.BackupRestoreViewModel.RestoreViewModel,
                x => x.RestorePointSelectionKind);

            // The table view is handed its view model directly rather than through
            // ControlBindings.
            this._restorePointsTableView.ViewModel = this.BackupRestoreViewModel.RestoreViewModel.RestorePointsViewModel;
        }

        protected override void UnbindViewModel()
        {
            // Cleared by hand before the base unbind, since this assignment is outside
            // ControlBindings.
            this._restorePointsTableView.ViewModel = null;

            base.UnbindViewModel();
        }
    }
}

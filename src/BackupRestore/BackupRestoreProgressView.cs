/*
 * Shows the progress of a backup or restore run. BindViewModel wires the wizard buttons to the
 * view model's commands, shows the view model's Percent in the progress label, and, whenever
 * FlowKind is reported, picks the titles, the wait message and whether Cancel is shown for that
 * kind of run.
 */
using System.Diagnostics.CodeAnalysis;

namespace Garvanex.Wizards.BackupRestore
{
    public partial class BackupRestoreProgressView : BackupRestorePageView
    {
        public BackupRestoreProgressView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The base binding runs first, then this page adds its own entries to ControlBindings.
        /// </summary>
        protected override void BindViewModel()
        {
            base.BindViewModel();
            // Previous, Next and Cancel each go to the matching view-model command, all with the
            // DisableOnClick option.
            this.ControlBindings.AddCommandBinding(this._previous, this.BackupRestoreViewModel.PreviousCommand, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.DisableOnClick);
            this.ControlBindings.AddCommandBinding(this._next, this.BackupRestoreViewModel.NextCommand, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.DisableOnClick);
            this.ControlBindings.AddCommandBinding(this._cancel, this.BackupRestoreViewModel.CancelCommand, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.DisableOnClick);

            // One-way from the view model's Percent to the label text, formatted with a trailing
            // percent sign, so a Percent of 42 shows as "42 %".
            this.ControlBindings.AddOneWayBinding(
                this._progress,
                x => x.Text,
                this.BackupRestoreViewModel,
                x => x.Percent,
                x => $"{x} %");

            this.ControlBindings.AddActionBinding(
                this,
                this.BackupRestoreViewModel,
                x => x.FlowKind,
                (view, model) =>
                {
                    // A FlowKind other than Backup or Restore matches no case and leaves the texts
                    // and Cancel visibility unchanged.
                    switch (model.FlowKind)
                    {
                        case FlowKind.Backup:
                            // The chained assignment puts the same resource string into the
                            // header, the caption and the marquee title.
                            this._header.Text = this._caption.Text = this._marqueeProgress.Text = Garvanex.Wizards.Properties.Resources.BackupRestoreProgressView_Creating_backup;
                            this._description.Text = Garvanex.Wizards.Properties.Resources.BackupRestoreProgressView_BackupWaitMessage;
                            this.IsCancelVisible = true;
                            break;

                        case FlowKind.Restore:
                            this._header.Text = this._caption.Text = this._marqueeProgress.Text = Garvanex.Wizards.Properties.Resources.BackupRestoreProgressView_Restoring_from_backup;
                            this._description.Text = Garvanex.Wizards.Properties.Resources.BackupRestoreProgressView_RestoreWaitMessage;
                            // A restore run hides Cancel, while a backup run shows it.
                            this.IsCancelVisible = false;
                            break;
                    }
                });
        }
    }
}

/*
 * Lists the backup and restore wizard steps, each tagged with its view type by the View attribute.
 * Values are implicit, so inserting a member renumbers every member after it.
 */
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
    public enum BackupRestoreStepKind
    {
        [View(typeof (BackupRestoreStartView))]
        Start,

        [View(typeof (BackupOptionsView))]
        BackupOptions,

        [View(typeof (BackupRestoreProgressView))]
        BackupProgress,

        [View(typeof (BackupCompletedView))]
        BackupSuccess,

        [View(typeof (BackupFailedView))]
        BackupFailed,

        [View(typeof (RestorePointSelectionView))]
        RestorePoints,

        [View(typeof (RestoreOptionsView))]
        RestoreOptions,

        [View(typeof (RestoreOptions2View))]
        RestoreOptions2,

        /// <summary>
        /// Uses the same BackupRestoreProgressView as BackupProgress, so one view type serves both
        /// progress steps.
        /// </summary>
        [View(typeof (BackupRestoreProgressView))]
        RestoreProgress,

        [View(typeof (RestoreCompletedView))]
        RestoreSuccess,

        [View(typeof (RestoreFailedView))]
        RestoreFailed,
    }
}

/*
 * Separates backup from restore and their failed outcomes; Unknown is the zero default.
 */
namespace Garvanex.Wizards.BackupRestore
{
    public enum FlowKind
    {
        Unknown,
        Backup,
        Restore,
        BackupFailed,
        RestoreFailed
    }
}

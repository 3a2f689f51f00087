/*
 * Kinds of restore point selection, folder or file, with Unknown as the zero default.
 */
namespace Garvanex.Wizards.BackupRestore
{
    public enum RestorePointSelectionKind
    {
        Unknown,
        Folder,
        File
    }
}

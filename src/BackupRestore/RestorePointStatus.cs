/*
 * States of a restore point, each with a name from the Display attribute; the first member
 * displays as Unknown.
 */
using System.ComponentModel.DataAnnotations;

namespace Garvanex.Wizards.BackupRestore
{
    public enum RestorePointStatus
    {
        [Display(Name = "Unknown")]
        Unkonwn,
        [Display(Name = "OK")]
        Ok,
        [Display(Name="Incompatible")]
        Incompatible,
        [Display(Name = "Failed")]
        Failed,
   }
}

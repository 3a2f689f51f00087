/*
 * Turns each backup result from the server into a grid row for choosing a restore point. The row
 * constructor copies the result's path, description, error and success flag, converts its
 * timestamp and parses its version. It then flags which file groups the backup holds and derives
 * compatibility, applicability and a status from success and compatibility. RestorePointsViewModel
 * hands a caller's list of these rows to the generic grid view model.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Validation;
using Garvanex.Views.Grids;
using Garvanex.Shell.Helpers;
namespace Garvanex.Wizards.BackupRestore
{
    public class RestorePointGridItem : ValidatableGridItem
    {
        public RestorePointGridItem(BackupResultData backupResultData)
            : base(null)
        {
            BackupResultData = backupResultData;
            // Name is the last path segment: a Path of D:\Backups\nightly.bak gives nightly.bak.
            Name = System.IO.Path.GetFileName(backupResultData.Path);
            Path = backupResultData.Path;
            // Timestamp holds the UI-time form of the server value, not the raw server timestamp.
            Timestamp = ConversionHelpers.FromServerToUiTime(backupResultData.Timestamp);
            Description = backupResultData.Description;
            ErrorCode = backupResultData.Error;
            IsSucceeded = backupResultData.Succeeded;

            Version version;
            // If the version string is null or is not a valid version, TryParse returns false and
            // Version stays null.
            if (System.Version.TryParse(backupResultData.Version, out version))    
                Version = version;

            // Each Has flag is true when at least one file belongs to that group. A null Files
            // list makes all six flags false instead of throwing.
            HasConfiguration = backupResultData.Files != null && backupResultData.Files.Any(x => x.Group == BackupFileGroup.Configuration);
            HasAudit = backupResultData.Files != null && backupResultData.Files.Any(x => x.Group == BackupFileGroup.Audit);
            HasEvents = backupResultData.Files != null && backupResultData.Files.Any(x => x.Group == BackupFileGroup.Events);
            HasVca = backupResultData.Files != null && backupResultData.Files.Any(x => x.Group == BackupFileGroup.Vca);
            HasTags = backupResultData.Files != null && backupResultData.Files.Any(x => x.Group == BackupFileGroup.Tags);
            HasCloud = backupResultData.Files != null && backupResultData.Files.Any(x => x.Group == BackupFileGroup.CloudDatabase);

            // Compatibility is checked against the Full group for the whole result.
            IsCompatible = InformationHelper.IsBackupCompatible(BackupFileGroup.Full, backupResultData);
            // At construction this is true only for Ok rows, but the setter lets it change
            // later.
            IsApplicable = IsSucceeded && IsCompatible;
            // Succeeded and compatible gives Ok, succeeded but incompatible gives Incompatible,
            // and any failed backup gives Failed whatever its compatibility.
            Status = IsSucceeded && IsCompatible ? RestorePointStatus.Ok : (IsSucceeded ? RestorePointStatus.Incompatible : RestorePointStatus.Failed);
        }

        public BackupResultData BackupResultData { get; }

        public string Description { get; }

        public int ErrorCode { get; set; }

        public bool HasAudit { get; }

        public bool HasConfiguration { get; }

        public bool HasEvents { get; }

        public bool HasVca { get; }

        public bool HasTags { get; }

        public bool HasCloud { get; }
        
        public bool IsApplicable { get; set; }

        public bool IsCompatible { get; }

        public bool IsSucceeded { get; }

        public string Name { get; }

        public string Path { get; }

        public RestorePointStatus Status { get; }

        public DateTime Timestamp { get; }

        public Version Version { get; }
    }

    public class RestorePointsViewModel : GridViewModel<RestorePointGridItem>
    {
        /// <summary>
        /// Adds no behaviour; the caller's binding list is passed straight to the base grid view
        /// model.
        /// </summary>
        public RestorePointsViewModel(BindingList<RestorePointGridItem> items)
            : base(items)
        {
        }
    }
}

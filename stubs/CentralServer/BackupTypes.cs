// Stand-in for the central server's client API: the backup and restore types. A backup is a zip
// package of data-folder files plus a metadata entry (backup.xml, a serialized BackupResultData).
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CentralServer
{
    [Flags]
    public enum BackupFileGroup
    {
        ConfigurationDB = 1,
        ConfigurationLocalFile = 2,
        Configuration = ConfigurationDB | ConfigurationLocalFile,
        Events = 4,
        Audit = 8,
        Vca = 16,
        Tags = 32,
        CloudDatabase = 64,
        Cloud = CloudDatabase,
        Full = Configuration | Events | Audit | Vca | Tags | Cloud,
        All = Full
    }

    /// <summary>
    /// One file of a backup: its entry name in the package, its own group (Type) and the group it
    /// is shown and chosen under (Group). Path is set once the file is unpacked.
    /// </summary>
    public class BackupFileData
    {
        public string Name { get; set; }

        public int Type { get; set; }

        public BackupFileGroup Group { get; set; }

        [XmlIgnore]
        public string Path { get; set; }
    }

    public class BackupResult
    {
        [XmlIgnore]
        public bool Succeeded { get; set; }

        public bool Failed => !Succeeded;

        [XmlIgnore]
        public int Error { get; set; }

        [XmlIgnore]
        public string Path { get; set; }
    }

    /// <summary>
    /// A backup result with the package's metadata; serialized as the package's backup.xml.
    /// </summary>
    public class BackupResultData : BackupResult
    {
        /// <summary>
        /// Time of the backup, in UTC.
        /// </summary>
        public DateTime Timestamp { get; set; }

        public string Version { get; set; }

        public string Description { get; set; }

        public List<BackupFileData> Files { get; set; } = new List<BackupFileData>();
    }

    public class RestoreResult : BackupResultData
    {
    }

    public interface IBackupEventHandler
    {
        void OnBackupStarted();

        /// <summary>
        /// Returns false to stop the backup.
        /// </summary>
        bool OnBackupProgress(int percent);

        void OnBackupFinished();
    }

    public interface IRestoreEventHandler
    {
        void OnRestoreStarted();

        /// <summary>
        /// Returns false to stop the restore.
        /// </summary>
        bool OnRestoreProgress(int percent);

        void OnRestoreFinished();
    }
}

// Stand-in for the central server's client API: the data folder that holds all of the stand-in
// server's state in plain files. It is named by CENTRAL_SERVER_DATA, else
// <local application data>/CentralServerData.
using System;
using System.IO;
using System.Xml.Serialization;

namespace CentralServer
{
    internal static class DataFolder
    {
        public const string InstallationFile = "Installation.txt";
        public const string DatabaseFile = "ConfigurationDB.xml";
        public const string LocalConfigFile = "LocalConfig.xml";
        public const string LicenseFile = "License.lic";
        public const string RequestDataFile = "RequestData.bin";
        public const string BackupsFolder = "Backups";

        /// <summary>
        /// The files of the data groups, each with its own group and the group it is chosen under.
        /// </summary>
        public static readonly (string Name, BackupFileGroup Type, BackupFileGroup Group)[] GroupFiles =
        {
            (DatabaseFile, BackupFileGroup.ConfigurationDB, BackupFileGroup.Configuration),
            (LocalConfigFile, BackupFileGroup.ConfigurationLocalFile, BackupFileGroup.Configuration),
            ("Events.dat", BackupFileGroup.Events, BackupFileGroup.Events),
            ("Audit.dat", BackupFileGroup.Audit, BackupFileGroup.Audit),
            ("Vca.dat", BackupFileGroup.Vca, BackupFileGroup.Vca),
            ("Tags.dat", BackupFileGroup.Tags, BackupFileGroup.Tags),
            ("Cloud.dat", BackupFileGroup.CloudDatabase, BackupFileGroup.CloudDatabase)
        };

        public static string Root
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("CENTRAL_SERVER_DATA");
                return string.IsNullOrEmpty(folder)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CentralServerData")
                    : folder;
            }
        }

        public static string GetPath(string name)
        {
            return Path.Combine(Root, name);
        }

        /// <summary>
        /// Reads one value of the installation file, a text file of key=value lines.
        /// </summary>
        public static string GetInstallationValue(string key)
        {
            var path = GetPath(InstallationFile);
            if (!File.Exists(path))
            {
                throw new CSException((int)ErrorCodes.ErrorCodes_FileNotFound);
            }

            foreach (var line in File.ReadAllLines(path))
            {
                var index = line.IndexOf('=');
                if (index > 0 && string.Equals(line.Substring(0, index).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(index + 1).Trim();
                }
            }

            throw new InvalidDataException(string.Format("{0} has no {1}= line.", path, key));
        }

        public static T Load<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static void Save<T>(string path, T value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }

        public static void ChangeDatabase(Action<ConfigurationDatabase> change)
        {
            var path = GetPath(DatabaseFile);
            var database = Load<ConfigurationDatabase>(path);
            change(database);
            Save(path, database);
        }
    }
}

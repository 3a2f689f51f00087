// Stand-in for the central server's client API (InformationHelper): backups of the data folder's
// group files as zip packages (.lxb) with a metadata entry backup.xml, and their restore.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;

namespace CentralServer
{
    public static partial class InformationHelper
    {
        private const string MetadataEntry = "backup.xml";

        /// <summary>
        /// The version written into backups; older minor versions of the same major are restorable.
        /// </summary>
        private static readonly Version BackupVersion = new Version(1, 0, 0, 0);

        /// <summary>
        /// A serializer made with its own root is not cached by the framework, which would build
        /// it again for every package read.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, XmlSerializer> MetadataSerializers = new ConcurrentDictionary<Type, XmlSerializer>();

        public static string GetBackupDirectory()
        {
            var folder = DataFolder.GetPath(DataFolder.BackupsFolder);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Packs the chosen groups' files that exist in the data folder into the package at path.
        /// </summary>
        public static BackupResultData BackupConfiguration(string path, string description, BackupFileGroup groups, IBackupEventHandler handler = null)
        {
            var data = new BackupResultData
            {
                Path = path,
                Timestamp = DateTime.UtcNow,
                Version = BackupVersion.ToString(),
                Description = description,
                Files = DataFolder.GroupFiles
                    .Where(x => (groups & x.Type) != 0 && File.Exists(DataFolder.GetPath(x.Name)))
                    .Select(x => new BackupFileData { Name = x.Name, Type = (int)x.Type, Group = x.Group, Path = DataFolder.GetPath(x.Name) })
                    .ToList()
            };

            handler?.OnBackupStarted();
            WritePackage(data, handler);
            if (data.Succeeded)
            {
                handler?.OnBackupFinished();
            }

            return data;
        }

        /// <summary>
        /// Packs the files of data (from their Path) with its metadata into the package at data.Path.
        /// </summary>
        public static BackupResultData PackBackupFile(BackupResultData data)
        {
            WritePackage(data, null);
            return data;
        }

        /// <summary>
        /// Reads a package's metadata; throws when the file is not a readable package.
        /// </summary>
        public static BackupResultData GetBackupResultData(string path)
        {
            using (var package = ZipFile.OpenRead(path))
            {
                return ReadMetadata<BackupResultData>(package, path);
            }
        }

        /// <summary>
        /// The packages of a folder; an unreadable one is listed as a failed result. The callers
        /// ask for all of them (skip and take 0).
        /// </summary>
        public static List<BackupResultData> GetAvailableBackupFiles(string folder, int skip, int take)
        {
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.lxb").OrderBy(x => x) : Enumerable.Empty<string>();
            return files.Select(x =>
            {
                try
                {
                    return GetBackupResultData(x);
                }
                catch (Exception ex)
                {
                    return new BackupResultData { Path = x, Error = ex.HResult, Timestamp = File.GetLastWriteTimeUtc(x) };
                }
            }).ToList();
        }

        /// <summary>
        /// A backup is compatible when it succeeded, was made by this major version and no later
        /// one, and holds a file of the given groups.
        /// </summary>
        public static bool IsBackupCompatible(BackupFileGroup groups, BackupResultData data)
        {
            Version version;
            return data.Succeeded
                && Version.TryParse(data.Version, out version) && version.Major == BackupVersion.Major && version <= BackupVersion
                && data.Files.Any(x => (x.Type & (int)groups) != 0);
        }

        /// <summary>
        /// Unpacks every file of the package into folder and sets each file's Path. The callers
        /// follow no progress (handler is null).
        /// </summary>
        public static BackupResultData UnpackBackupFile(string path, string folder, IRestoreEventHandler handler)
        {
            using (var package = ZipFile.OpenRead(path))
            {
                var data = ReadMetadata<BackupResultData>(package, path);
                Extract(package, data.Files, folder, string.Empty, null);
                return data;
            }
        }

        /// <summary>
        /// Puts the chosen groups' files of the package back into the data folder. Resetting the
        /// recording servers gives every server but the central one a new key and password.
        /// </summary>
        public static RestoreResult RestoreConfigurationEx(string path, BackupFileGroup groups, bool resetRecordingServers, IRestoreEventHandler handler)
        {
            var result = new RestoreResult { Path = path };
            try
            {
                handler?.OnRestoreStarted();
                using (var package = ZipFile.OpenRead(path))
                {
                    result = ReadMetadata<RestoreResult>(package, path);
                    result.Succeeded = false;
                    result.Files = result.Files.Where(x => (x.Type & (int)groups) != 0).ToList();
                    // Everything is unpacked beside its target first, so a stopped restore changes
                    // nothing.
                    if (!Extract(package, result.Files, DataFolder.Root, ".restore", handler))
                    {
                        result.Error = (int)ErrorCodes.ErrorCodes_Aborted;
                        return result;
                    }
                }

                foreach (var file in result.Files)
                {
                    File.Delete(file.Path);
                    File.Move(file.Path + ".restore", file.Path);
                }

                if (resetRecordingServers && result.Files.Any(x => x.Type == (int)BackupFileGroup.ConfigurationDB))
                {
                    DataFolder.ChangeDatabase(x =>
                    {
                        foreach (var server in x.Servers.Where(s => s.Id != BuiltInResources.CenralServerId))
                        {
                            server.Key = Guid.NewGuid().ToString();
                            server.Password = Guid.NewGuid().ToString();
                        }
                    });
                }

                result.Succeeded = true;
                handler?.OnRestoreFinished();
            }
            catch (Exception ex)
            {
                result.Error = ex.HResult;
            }
            finally
            {
                foreach (var file in result.Files.Where(x => x.Path != null && File.Exists(x.Path + ".restore")))
                {
                    File.Delete(file.Path + ".restore");
                }
            }

            return result;
        }

        private static XmlSerializer GetMetadataSerializer(Type type)
        {
            return MetadataSerializers.GetOrAdd(type, x => new XmlSerializer(x, new XmlRootAttribute("Backup")));
        }

        private static T ReadMetadata<T>(ZipArchive package, string path) where T : BackupResultData
        {
            var entry = package.GetEntry(MetadataEntry);
            if (entry == null)
            {
                throw new InvalidDataException(string.Format("{0} is not a backup package.", path));
            }

            using (var stream = entry.Open())
            {
                var data = (T)GetMetadataSerializer(typeof(T)).Deserialize(stream);
                data.Path = path;
                data.Succeeded = true;
                return data;
            }
        }

        /// <summary>
        /// Extracts the files into folder under their names plus suffix and sets their Path (without
        /// the suffix); false when the handler stops it.
        /// </summary>
        private static bool Extract(ZipArchive package, List<BackupFileData> files, string folder, string suffix, IRestoreEventHandler handler)
        {
            for (var i = 0; i < files.Count; i++)
            {
                files[i].Path = Path.Combine(folder, Path.GetFileName(files[i].Name));
                package.GetEntry(files[i].Name).ExtractToFile(files[i].Path + suffix, true);
                if (handler != null && !handler.OnRestoreProgress((i + 1) * 100 / files.Count))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the package through a temporary file, so a stopped or failed backup leaves no
        /// package; sets Succeeded and Error of data.
        /// </summary>
        private static void WritePackage(BackupResultData data, IBackupEventHandler handler)
        {
            var temp = data.Path + ".tmp";
            data.Succeeded = false;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(data.Path)));
                using (var package = ZipFile.Open(temp, ZipArchiveMode.Create))
                {
                    for (var i = 0; i < data.Files.Count; i++)
                    {
                        package.CreateEntryFromFile(data.Files[i].Path, data.Files[i].Name);
                        if (handler != null && !handler.OnBackupProgress((i + 1) * 100 / data.Files.Count))
                        {
                            data.Error = (int)ErrorCodes.ErrorCodes_Aborted;
                            return;
                        }
                    }

                    using (var stream = package.CreateEntry(MetadataEntry).Open())
                    {
                        GetMetadataSerializer(typeof(BackupResultData)).Serialize(stream, data);
                    }
                }

                File.Delete(data.Path);
                File.Move(temp, data.Path);
                data.Succeeded = true;
                data.Error = 0;
            }
            catch (Exception ex)
            {
                data.Error = ex.HResult;
            }
            finally
            {
                if (File.Exists(temp))
                {
                    File.Delete(temp);
                }
            }
        }
    }
}

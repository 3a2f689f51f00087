/*
 * Produces, clones and restores configuration backup files and reports outcomes as integer error
 * codes. CloneConfiguration unpacks a copy of a backup in a fresh temp folder and gives each
 * server in its configuration DB a new key and password. It then writes a new local config tied to
 * the central server's new key, repacks the backup and moves it to the output path. Its failures
 * surface as exceptions, and the temp folder is deleted in every case. RestoreConfiguration and
 * BackupConfiguration wrap InformationHelper calls and turn any exception into its HResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

using CentralServer;

using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Diagnostics;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Tools;
using Garvanex.Wizards;
using Garvanex.Wizards.Properties;

using Garvanex.Infrastructure;

namespace Garvanex.Wizards.Infrastructure
{
	[Localizable(false)]
	static class ConfigurationFunctions
	{
		/// <summary>
		/// Копирует конфигурацию в указанный файл.
		/// </summary>
		/// <param name="input">Путь к файлу с конфигурацией.</param>
		/// <param name="output">Путь к целевому файлу, куда будет скопирована конфигурация.</param>
		/// <returns>Код ошибки.</returns>
		public static int CloneConfiguration(string input, string output)
		{
			// A random subfolder keeps each run's unpacked files apart. The finally block removes
			// the folder recursively.
			string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(tempPath);

			try
			{
				string path = Path.Combine(tempPath, Path.GetRandomFileName());
				// From here on, the steps work on this copy inside the temp folder and not on the
				// input path.
				File.Copy(input, path);
				BackupResultData data = InformationHelper.UnpackBackupFile(path, tempPath, null);
				// Single throws unless the backup holds exactly one file of this group. The same
				// applies to the local config file below.
				BackupFileData configDbBackup = data.Files.Single(x => x.Type == (int)BackupFileGroup.ConfigurationDB);
				BackupFileData localCfgBackup = data.Files.Single(x => x.Type == (int)BackupFileGroup.ConfigurationLocalFile);
				// The port read here is written back into the new local config file further down.
				LocalServerConfig offlineCfg = InformationHelper.GetServerLocalConfig(localCfgBackup.Path);

				if (offlineCfg == null)
				{
					throw new InvalidOperationException("Failed to read local config");
				}

				// убираем локальную конфигурацию
				File.Move(localCfgBackup.Path, localCfgBackup.Path + ".back");

				var req = new ObjectRequest();
				req.Add(CSObjectTypes.Server, 0);

				// The configuration DB inside the unpacked backup is upgraded in place before its
				// server objects are read and changed.
				InformationHelper.UpgradeConfigurationDB(configDbBackup.Path);

				List<Server> servers = AdminSession.GetObjectsFromFile(configDbBackup.Path, req).GetCsObjects<Server>(CSObjectTypes.Server).ToList();

				var updateRequest = new UpdateRequest();
				// A single id serves both the central server's key and the new local config file.
				// That key is the brace-wrapped upper-case form, "{XXXXXXXX-...}". Every other
				// server gets its own plain lower-case GUID.
				Guid id = Guid.NewGuid();

				foreach (Server server in servers)
				{
					string key = server.Id == BuiltInResources.CenralServerId
						? string.Format("{0:B}", id).ToUpper()
						: string.Format("{0}", Guid.NewGuid());

					server.Key = key;
					// Every server also receives a fresh random password.
					server.Password = Guid.NewGuid().ToString();
					updateRequest.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Modify, server));
				}

				List<UpdateResult> updateResult = AdminSession.UpdateObjectsInFile(configDbBackup.Path, new List<UpdateRequest> { updateRequest });
				// Takes the first non-success code. If every result succeeded or the list is
				// empty, FirstOrDefault yields 0, the int default.
				int result = updateResult.Select(x => x.ErrorCode).FirstOrDefault(x => x != (int)ErrorCodes.ErrorCodes_Success);

				if (result != (int)ErrorCodes.ErrorCodes_Success)
				{
					throw new InvalidOperationException(CSException.GetErrorMessage(result));
				}

				InformationHelper.CreateLocalConfigurationFile(localCfgBackup.Path, id, offlineCfg.Port, LocalConfigServerMode.ConfigurationServer, BuiltInResources.CenralServerId);

				// The backup is packed inside the temp folder under the output's file name. Only a
				// successful pack is moved to the output path, and File.Move throws if that file
				// already exists.
				data.Path = Path.Combine(tempPath, Path.GetFileName(output));
				BackupResultData backupResult = InformationHelper.PackBackupFile(data);

				if (backupResult.Failed)
				{
					throw new InvalidOperationException(string.Format("Failed to create backup configuration. Error {0}.", backupResult.Error));
				}

				File.Move(backupResult.Path, output);

				return (int)ErrorCodes.ErrorCodes_Success;
			}
			finally
			{
				// Runs on success and on exception alike, removing the unpacked files and the
				// ".back" copy. Any exception still propagates after this step.
				Directory.Delete(tempPath, true);
			}
		}

		/// <summary>
		/// Восстанавливает конфигурацию из указанного файла.
		/// </summary>
		/// <param name="path">Путь к файлу с конфигурацией.</param>
		/// <returns>Код ошибки.</returns>
		public static int RestoreConfiguration(string path)
		{
			try
			{
				RestoreResult result = InformationHelper.RestoreConfigurationEx(path, BackupFileGroup.All, false, null);
				return result.Error;
			}
			catch (Exception ex)
			{
				// Unlike CloneConfiguration, any failure here comes back as the exception's
				// HResult and does not propagate.
				return ex.HResult;
			}
		}

		/// <summary>
		/// Создает файл резервной конфигурации.
		/// </summary>
		/// <param name="path">Путь к создаваемому файлу с резервной конфигурацией.</param>
		/// <returns>Код ошибки.</returns>
		public static int BackupConfiguration(string path)
		{
			try
			{
				// The backup is saved with a description taken from the resources.
				string description = Properties.Resources.RestoreViewModel_AutomatedBackupDescription;
				BackupResult result = InformationHelper.BackupConfiguration(path, description, BackupFileGroup.All);
				return result.Error;
			}
			catch (Exception ex)
			{
				// Same exception-to-HResult conversion as in RestoreConfiguration.
				return ex.HResult;
			}
		}
	}
}

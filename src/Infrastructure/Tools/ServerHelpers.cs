using System;
using System.Linq;
using System.IO;
using System.ServiceProcess;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Ralsavel.Diagnostics;

using CentralServer;

using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Diagnostics;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Wizards.Infrastructure.Tools
{
	/// <summary>
	/// Содержит обертки для работы с сервисами сервера.
	/// </summary>
	public static class ServerHelpers
	{
		/// <summary>
		/// Возвращает название службы.
		/// </summary>
		/// <returns></returns>
		public static string GetServerServiceName()
		{
			// On failure this returns null while the watchdog name returns an empty string; both
			// go into ServiceManager.
			try
			{
				return AdminSession.GetServerServiceName();
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Возвращает название сторожа серверных служб.
		/// </summary>
		/// <returns></returns>
		public static string GetWatchdogServiceName()
		{
			try
			{
				return AdminSession.GetWatchdogServiceName();
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Стопорит все серверные службы.
		/// </summary>
		public static void StopAllServices()
		{
			using (var manager = GetServiceManager())
			{
				// The stop call alone is not taken as proof: a server process still found
				// afterwards raises GarvanexException.
				manager.StopServicesAndWait(120000, 60000);
			}
			// A failed process lookup also yields 0 and so counts as stopped.
			if (GetServerProcessId() != 0)
			{
				throw new GarvanexException(Properties.Resources.ServerHelpers_StopAllServices_Error);
			}
		}

		/// <summary>
		/// Стартует все серверные службы.
		/// </summary>
		/// <param name="force">Запустить без проверки.</param>
		public static void TryStartAllServices(bool force = false)
		{
			Trace.Write($"TryStartAllServices force={force}");
			try
			{
				// Without force, services start only for an online product, or for an activated
				// product whose license file exists; a nonactivated product never starts.
				if (!force)
				{
					ProductTypes productType = InformationHelper.GetServerProductType();
					if ((productType != ProductTypes.ProductType_Online)
						&& ((productType == ProductTypes.ProductType_Nonactivated) || !LicenseExists()))
					{
						return;
					}
				}

				Trace.Write($"Call StartServicesAndWait");
				using (var manager = GetServiceManager())
				{
					manager.StartServicesAndWait(60000);
				}
			}
			catch (Exception ex)
			{
				Trace.Write(ex);
			}
		}

		/// <summary>
		/// Возвращает ID процесса сервера.
		/// </summary>
		/// <returns></returns>
		public static int GetServerProcessId()
		{
			try
			{
				return InformationHelper.GetServerProcessId();
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Возвращает true, если установленный лицензионный ключ действителен.
		/// </summary>
		/// <returns></returns>
		public static bool HasValidLicense()
		{
			if (!LicenseExists())
			{
				return false;
			}

			try
			{
				byte[] buffer = File.ReadAllBytes(InformationHelper.GetLicenceFilePath());
				License license = InformationHelper.GetLicenseInformation(buffer);
				// A null expiration date counts as valid; otherwise the license must outlast the
				// next 24 hours, so one expiring in 12 hours is already invalid. Read or parse
				// errors give false.
				return license.ExpirationDate == null || license.ExpirationDate > DateTime.Now.AddDays(1);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Возвращает информацию о действующей лицензии.
		/// </summary>
		/// <returns></returns>
		public static License GetLicense()
		{
			// Unlike HasValidLicense, read and parse errors propagate here; null is returned only
			// when no file exists.
			if (LicenseExists())
			{
				byte[] buffer = File.ReadAllBytes(InformationHelper.GetLicenceFilePath());
				return InformationHelper.GetLicenseInformation(buffer);
			}
			return null;
		}

		/// <summary>
		/// Записывает указанный лицензионный ключ.
		/// </summary>
		/// <param name="data">Лицензионный ключ.</param>
		/// <param name="resetRequestData">Осуществлять ли сброс сохраненного запроса на лицензию?</param>
		public static void WriteLicense(byte[] data, bool resetRequestData = true)
		{
			string filePath = InformationHelper.GetLicenceFilePath();

			byte[] oldData = null;
			if (File.Exists(filePath))
			{
				oldData = File.ReadAllBytes(filePath);
				// Identical bytes leave the file untouched and skip the request reset.
				if ((oldData.Length == data.Length) && oldData.SequenceEqual(data))
				{
					return;
				}
			}

			File.WriteAllBytes(filePath, data);

			if (resetRequestData == false)
			{
				return;
			}

			try
			{
				// If the reset fails, the previous state is put back: the old bytes are rewritten,
				// or the file is deleted when none existed. Errors while restoring are swallowed
				// so the reset's exception is the one rethrown.
				InformationHelper.ResetRequestData();
			}
			catch
			{
				try
				{
					if (oldData == null)
					{
						File.Delete(filePath);
					}
					else
					{
						File.WriteAllBytes(filePath, oldData);
					}
				}
				catch
				{
				}
				throw;
			}
		}

		/// <summary>
		/// Удаляет лицензионный ключ.
		/// </summary>
		public static void RemoveLicense()
		{
			// An absent file is not an error for File.Delete.
			File.Delete(InformationHelper.GetLicenceFilePath());
		}

		/// <summary>
		/// Существует ли лицензия.
		/// </summary>
		public static bool LicenseExists()
		{
			return File.Exists(InformationHelper.GetLicenceFilePath());
		}

		/// <summary>
		/// Возвращает признак конфигурирования сервера.
		/// </summary>
		public static bool IsConfigured()
		{
			try
			{
				return InformationHelper.GetServerLocalConfig() != null;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Признак установленности сервера.
		/// </summary>
		/// <returns></returns>
		public static bool GetIsInstalled()
		{
			try
			{
				return InformationHelper.GetServerProductType() != ProductTypes.ProductType_Nonactivated;
			}
			catch (CSException ex)
			{
				// Only this error code means "not installed"; any other CSException propagates.
				if (ex.ErrorCode == (int)ErrorCodes.ErrorCodes_FileNotFound)
				{
					return false;
				}
				throw;
			}
		}

		/// <summary>
		/// Проверка возможности выполнения действий с базой данных и настройками сервера.
		/// </summary>		
		/// <returns>True, если действия можно выполнять.</returns>
		public static bool CheckServer()
		{
			// The process check runs first, so the user is never asked to stop services while a
			// server process runs outside its service.
			if (!CheckServerApplication())
			{
				return false;
			}
			if (!ConfirmServicesTermination())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Проверяет, что процесс сервера не запущен в обход его службы.
		/// </summary>		
		/// <returns>True, если проверка пройдена.</returns>
		public static bool CheckServerApplication()
		{
			using (ServiceController service = ServiceManager.GetLocalService(GetServerServiceName()))
			{
				// A running server process with a stopped or missing service shows an error and
				// fails the check.
				if ((service == null || service.Status == ServiceControllerStatus.Stopped) && GetServerProcessId() != 0)
				{
					DialogUtils.ShowError(Properties.Resources.ServerHelpers_CheckServer_Server_process_is_running_Error);
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Запрашивает у пользователя подтверждение на остановку всех работающих сервисов.
		/// </summary>
		/// <returns>True, если подтверждение получено.</returns>
		public static bool ConfirmServicesTermination()
		{
			List<string> runningServices = new List<string>();
			using (ServiceManager manager = GetServiceManager())
			{
				// Every state other than Stopped, such as StopPending or Paused, counts as running
				// and is listed.
				runningServices.AddRange(manager.GetInstalledServices().Where(x => x.Status != ServiceControllerStatus.Stopped).Select(x => x.DisplayName));
			}
			// With nothing running, this returns true without asking.
			if (runningServices.Any())
			{
				StringBuilder messageBuilder = new StringBuilder();
				messageBuilder.AppendLine(Properties.Resources.ServerHelpers_CheckServer_ErrorLine);
				messageBuilder.AppendLine(string.Empty);
				runningServices.ForEach(x => messageBuilder.AppendLine("• " + x));
				// Any answer other than Yes is a refusal.
				if ((DialogResult)DialogUtils.ShowConfirmation(Properties.Resources.ServerHelpers_CheckServer_Question, messageBuilder.ToString(), Properties.Resources.ServerHelpers_CheckServer_Caption, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Возвращает менеджер сервисов.
		/// </summary>
		/// <returns></returns>
		public static ServiceManager GetServiceManager()
		{
			return new ServiceManager(new[] { GetWatchdogServiceName(), GetServerServiceName() });
		}

		/// <summary>
		/// Получить директорию хранения конфигурации.
		/// </summary>
		/// <returns></returns>
		public static string GetConfigurationDirectory()
		{
			var configurationFolder = Misc.GetRegistryValue<string>(Microsoft.Win32.RegistryHive.LocalMachine,
																	@"SOFTWARE\CYTETIX\RalsaVel\Server",
																	"Configuration Directory",
																	Microsoft.Win32.RegistryView.Default,
																	null);
			if (configurationFolder == null)
			{
				// Callers never receive null: an absent registry value throws.
				throw new NullReferenceException();
			}
			return configurationFolder;
		}
	}
}

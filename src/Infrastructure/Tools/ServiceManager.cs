/*
 * Wraps a fixed set of local Windows services, given by name, and starts, stops or kills them as a
 * group. The constructor resolves the names to ServiceController objects once. Every group action
 * goes through GetInstalledServices, which re-reads each service's start type from the service
 * control manager through P/Invoke and leaves out disabled services. StopServicesAndWait and
 * StartServicesAndWait issue the requests, then poll every 250 ms and raise Updated on each pass,
 * so a subscriber can cancel the wait or demand that the service processes be killed. The instance
 * owns the controllers and disposes them in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using Ralsavel.Diagnostics;
using Trace = Ralsavel.Diagnostics.Trace;

namespace Garvanex.Wizards.Infrastructure.Tools
{
	public class ServiceManager : IDisposable
	{
		private bool _isDisposed;

		#region  native enums

		/// <summary>
		/// Only GENERIC_ACCESS_READ is passed, when GetServiceInfo opens the manager.
		/// </summary>
		private enum SCManagerAccess : uint
		{
			GENERIC_ALL = 0x10000000,
			GENERIC_ACCESS_READ = 0x80000000
		}

		private enum ServiceAccess
		{
			QUERY_CONFIG = 0x00000001,
			CHANGE_CONFIG = 0x00000002
		}

		/// <summary>
		/// Compared with the raw start type cast in GetServiceInfo; GetInstalledServices acts only
		/// on Disabled.
		/// </summary>
		private enum StartupType
		{
			BootStart = 0,
			SystemStart = 1,
			Automatic = 2,
			Manual = 3,
			Disabled = 4
		}

		#endregion

		#region native structs

		/// <summary>
		/// Field order mirrors the native configuration record so Marshal.PtrToStructure can read
		/// it. The IntPtr fields point at strings inside the same buffer.
		/// </summary>
		private struct QueryServiceConfigStruct
		{
			#region Fields

			public readonly int serviceType;
			public readonly int startType;
			public readonly int errorControl;
			public IntPtr binaryPathName;
			public IntPtr loadOrderGroup;
			public readonly int tagID;
			public IntPtr dependencies;
			public IntPtr startName;
			public IntPtr displayName;

			#endregion
		}

		/// <summary>
		/// Managed copy with the strings already read out, so it stays valid after the native
		/// buffer is freed.
		/// </summary>
		private struct ServiceInfo
		{
			#region Fields

			public string binaryPathName;
			public string dependencies;
			public string displayName;
			public int errorControl;
			public string loadOrderGroup;
			public int serviceType;
			public string startName;
			public StartupType startType;
			public int tagID;

			#endregion
		}

		#endregion

		#region native api

		[DllImport("advapi32.dll", EntryPoint = "OpenSCManager", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr OpenSCManager([MarshalAs(UnmanagedType.LPTStr)] [Localizable(false)] string machineName, [MarshalAs(UnmanagedType.LPTStr)] string databaseName, uint desiredAccess);

		[DllImport("advapi32.dll", EntryPoint = "OpenService", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr OpenService(IntPtr scManager, [MarshalAs(UnmanagedType.LPTStr)] string serviceName, int desiredAccess);

		[DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int ChangeServiceConfig(IntPtr service, int serviceType, int startType, int errorControl, [MarshalAs(UnmanagedType.LPTStr)] string binaryPathName, [MarshalAs(UnmanagedType.LPTStr)] string loadOrderGroup, IntPtr tagID, [MarshalAs(UnmanagedType.LPTStr)] string dependencies, [MarshalAs(UnmanagedType.LPTStr)] string startName, [MarshalAs(UnmanagedType.LPTStr)] string password, [MarshalAs(UnmanagedType.LPTStr)] string displayName);

		[DllImport("advapi32.dll", EntryPoint = "QueryServiceConfig", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int QueryServiceConfig(IntPtr service, IntPtr queryServiceConfig, int bufferSize, ref int bytesNeeded);

		[DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle", SetLastError = true)]
		private static extern bool CloseServiceHandle(IntPtr handle);

		#endregion

		/// <summary>
		/// Holds only the controllers that GetLocalService resolved; the list is filled once in the
		/// constructor.
		/// </summary>
		private readonly IList<ServiceController> _services = new List<ServiceController>();
		/// <summary>
		/// WaitForStatus gives up after this one second and throws, and the methods below catch
		/// that. Longer waits are left to the 250 ms polling loops in StopServicesAndWait and
		/// StartServicesAndWait.
		/// </summary>
		private readonly TimeSpan _timeOut = new TimeSpan(0, 0, 1);

		/// <summary>
		/// Names that are blank, unknown or fail GetLocalService's exact-name check are dropped
		/// silently. The instance may therefore track fewer services than it was given, or none.
		/// </summary>
		public ServiceManager(IList<string> names)
		{
			foreach (var name in names)
			{
				var serviceController = GetLocalService(name);
				if (serviceController != null)
				{
					_services.Add(serviceController);
				}
			}
		}

		/// <summary>
		/// Disposes every controller once; a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if (_isDisposed)
			{
				return;
			}

			foreach (var serviceController in _services)
			{
				if (serviceController != null)
				{
					serviceController.Dispose();
				}
			}

			_isDisposed = true;
		}

		/// <summary>
		/// Lazy iterator: each enumeration queries the start type of every service again, so the
		/// polling loops pay that cost on every pass. A service whose configuration cannot be read
		/// is still yielded; only a confirmed Disabled start type removes it.
		/// </summary>
		public IEnumerable<ServiceController> GetInstalledServices()
		{
			foreach (var serviceController in _services)
			{
				if (serviceController != null)
				{
					try
					{
						var serviceInfo = GetServiceInfo(serviceController.ServiceName);
						if (serviceInfo.startType == StartupType.Disabled)
						{
							continue;
						}
					}
					catch
					{
					}
					yield return serviceController;
				}
			}
		}

		public void StopServices()
		{
			foreach (var serviceController in GetInstalledServices())
			{
				StopService(serviceController);
			}
		}

		/// <summary>
		/// ServiceController caches Status until Refresh, so the waiting loops call this after each
		/// sleep to see new states.
		/// </summary>
		public void Refresh()
		{
			foreach (var serviceController in GetInstalledServices())
			{
				serviceController.Refresh();
			}
		}

		public void KillServices()
		{
			foreach (var serviceController in GetInstalledServices())
			{
				KillService(serviceController);
			}
		}

		public void StartServices()
		{
			foreach (var serviceController in GetInstalledServices())
			{
				StartService(serviceController);
			}
		}

		/// <summary>
		/// An already running service returns true at once. A failing Start is only traced; the
		/// one-second WaitForStatus then decides, and its timeout exception yields false.
		/// StartServices ignores this result, and the polling loop checks the status again.
		/// </summary>
		private bool StartService(ServiceController serviceController)
		{
			Trace.Write(string.Format("StartService {0}", serviceController.ServiceName));
			try
			{
				serviceController.Refresh();
				Trace.Write(string.Format("Service {0} status = {1}", serviceController.ServiceName, serviceController.Status));
				if (serviceController.Status == ServiceControllerStatus.Running)
				{
					return true;
				}
				serviceController.Start();
			}
			catch (Exception e)
			{
				Trace.Write(e);
			}
			try
			{
				serviceController.WaitForStatus(ServiceControllerStatus.Running, _timeOut);
				Trace.Write(string.Format("Service {0} status = {1}", serviceController.ServiceName, serviceController.Status));
				return serviceController.Status == ServiceControllerStatus.Running;
			}
			catch (Exception e)
			{
				Trace.Write(e);
				return false;
			}
		}

		/// <summary>
		/// Mirrors StartService for the Stopped state, with the same one-second wait and the same
		/// false result on timeout.
		/// </summary>
		private bool StopService(ServiceController serviceController)
		{
			Trace.Write(string.Format("StopService {0}", serviceController.ServiceName));
			try
			{
				serviceController.Refresh();
				Trace.Write(string.Format("Service {0} status = {1}", serviceController.ServiceName, serviceController.Status));
				if (serviceController.Status == ServiceControllerStatus.Stopped)
				{
					return true;
				}
				serviceController.Stop();
			}
			catch (Exception e)
			{
				Trace.Write(e);
			}
			try
			{
				serviceController.WaitForStatus(ServiceControllerStatus.Stopped, _timeOut);
				Trace.Write(string.Format("Service {0} status = {1}", serviceController.ServiceName, serviceController.Status));
				return serviceController.Status == ServiceControllerStatus.Stopped;
			}
			catch (Exception e)
			{
				Trace.Write(e);
				return false;
			}
		}

		/// <summary>
		/// Kills only when the refreshed status is anything other than Stopped, for example
		/// StopPending after a stop request.
		/// </summary>
		private void KillService(ServiceController serviceController)
		{
			serviceController.Refresh();
			if (serviceController.Status == ServiceControllerStatus.Stopped)
			{
				return;
			}

			KillServiceProcess(serviceController.ServiceName);
		}

		/// <summary>
		/// A process id of 0 means no id was found, and nothing is killed. Errors from the lookup
		/// or from Kill are traced and swallowed, so one service cannot break the loop over the
		/// others.
		/// </summary>
		private void KillServiceProcess(string serviceName)
		{
			Trace.Write(string.Format("Kill service {0}", serviceName));
			try
			{
				var pid = GetProcessId(serviceName);
				if (pid == 0)
				{
					return;
				}
				using (var process = Process.GetProcessById(pid))
				{
					process.Kill();
				}
			}
			catch (Exception e)
			{
				Trace.Write(e);
			}
		}

		/// <summary>
		/// Reading ServiceName asks the service control manager and throws for an unknown service;
		/// the exception is caught. Passing a display name resolves, but the resolved ServiceName
		/// then differs from the string passed and the exact == test rejects it. A rejected
		/// controller is disposed before null is returned, so the caller owns only what it
		/// receives.
		/// </summary>
		public static ServiceController GetLocalService(string name)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(name))
				{
					return null;
				}
				var controller = new ServiceController(name);
				try
				{
					if (controller.ServiceName == name)
					{
						return controller;
					}

					controller.Dispose();
				}
				catch (Exception)
				{
					controller.Dispose();
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Reads ProcessId from the WMI Win32_Service object. The value comes back boxed as an
		/// unsigned 32-bit number, hence the double cast. Any failure, such as an unknown service,
		/// returns 0.
		/// </summary>
		public static int GetProcessId(string serviceName)
		{
			try
			{
				using (var serviceObject = new System.Management.ManagementObject("Win32_service.Name='" + serviceName + "'"))
					return (int)(uint)serviceObject.GetPropertyValue("ProcessId");
			}
			catch (Exception)
			{
				return 0;
			}

		}

		/// <summary>
		/// Handlers of Updated set Force to make the waiting loop kill the remaining service
		/// processes, and Cancel to end the wait early. The loop reads both after the handlers
		/// return.
		/// </summary>
		public class UpdatedEventArgs : EventArgs
		{
			public bool Force { get; set; }

			public bool Cancel { get; set; }
		}

		public event EventHandler<UpdatedEventArgs> Updated;

		/// <summary>
		/// timeout and forceTimeOut are in milliseconds, and 0 disables each. Example: with
		/// forceTimeOut 5000 and timeout 0, passes start with Force false. After about 5 s they
		/// start with Force true, so each later pass kills every service not yet stopped, until all
		/// have stopped. Cancel is checked before Force, so a pass that sets both kills nothing.
		/// </summary>
		public bool StopServicesAndWait(int timeout = 0, int forceTimeOut = 0)
		{
			var watch = Stopwatch.StartNew();
			StopServices();
			while (GetInstalledServices().Any(x => x.Status != ServiceControllerStatus.Stopped) && (timeout == 0 || watch.ElapsedMilliseconds <= timeout))
			{
				var eventArgs = new UpdatedEventArgs
				{
					Force = forceTimeOut != 0 && watch.ElapsedMilliseconds > forceTimeOut
				};
				OnUpdated(eventArgs);

				if (eventArgs.Cancel)
				{
					break;
				}

				if (eventArgs.Force)
				{
					KillServices();
				}

				Thread.Sleep(250);
				Refresh();
			}

			// Refreshed again because a break leaves the loop without a refresh. An empty service
			// set gives true.
			Refresh();
			return GetInstalledServices().All(x => x.Status == ServiceControllerStatus.Stopped);
		}

		/// <summary>
		/// Uses the same polling as StopServicesAndWait, but without Force, and Cancel is checked
		/// only after the sleep and refresh. With 60000, the loop runs for at most about 60 s,
		/// roughly 240 passes.
		/// </summary>
		public bool StartServicesAndWait(int timeout = 0)
		{
			var watch = Stopwatch.StartNew();
			StartServices();
			while (GetInstalledServices().Any(x => x.Status != ServiceControllerStatus.Running) && (timeout == 0 || watch.ElapsedMilliseconds <= timeout))
			{
				var eventArgs = new UpdatedEventArgs();
				OnUpdated(eventArgs);

				Thread.Sleep(250);
				Refresh();
				if (eventArgs.Cancel)
				{
					break;
				}
			}

			// There is no final Refresh here. The statuses come from the latest pass or, if the
			// loop never ran, from StartService.
			return GetInstalledServices().All(x => x.Status == ServiceControllerStatus.Running);
		}

		/// <summary>
		/// Copying the delegate first keeps a handler removed on another thread between the null
		/// test and the call from causing a null call. Handlers run synchronously on the polling
		/// thread.
		/// </summary>
		protected virtual void OnUpdated(UpdatedEventArgs e)
		{
			var handler = Updated;
			if (handler != null) handler(this, e);
		}

		private static ServiceInfo GetServiceInfo(string serviceName)
		{
			if (string.IsNullOrEmpty(serviceName))
			{
				throw new NullReferenceException();
			}

			// '.' names the local machine, and a null database name opens the default services
			// database.
			var scManager = OpenSCManager(".", null, (uint)(SCManagerAccess.GENERIC_ACCESS_READ));
			if (scManager == IntPtr.Zero)
			{
				throw new Win32Exception();
			}

			// Both handles are closed again, whether the query succeeds or throws.
			var service = IntPtr.Zero;
			try
			{
				service = OpenService(scManager, serviceName, (int)ServiceAccess.QUERY_CONFIG);
				if (service == IntPtr.Zero)
				{
					throw new Win32Exception();
				}

				var bytesNeeded = 5;
				// The first call has no buffer and only reports the size needed into bytesNeeded;
				// the second call fills a buffer of that size.
				var queryConfigCall = QueryServiceConfig(service, IntPtr.Zero, 0, ref bytesNeeded);
				if (queryConfigCall == 0 && bytesNeeded == 0)
				{
					throw new Win32Exception();
				}

				var memory = Marshal.AllocCoTaskMem(bytesNeeded);
				queryConfigCall = QueryServiceConfig(service, memory, bytesNeeded, ref bytesNeeded);
				if (queryConfigCall == 0)
				{
					throw new Win32Exception();
				}

				// Strings are copied out with PtrToStringAuto before the buffer is freed, because
				// the struct's pointers refer into it. A null pointer gives a null string.
				var configStruct = (QueryServiceConfigStruct)(Marshal.PtrToStructure(memory, typeof(QueryServiceConfigStruct)));
				var info = new ServiceInfo
				{
					binaryPathName = Marshal.PtrToStringAuto(configStruct.binaryPathName),
					dependencies = Marshal.PtrToStringAuto(configStruct.dependencies),
					displayName = Marshal.PtrToStringAuto(configStruct.displayName),
					loadOrderGroup = Marshal.PtrToStringAuto(configStruct.loadOrderGroup),
					startName = Marshal.PtrToStringAuto(configStruct.startName),
					errorControl = configStruct.errorControl,
					serviceType = configStruct.serviceType,
					startType = (StartupType)configStruct.startType,
					tagID = configStruct.tagID
				};

				Marshal.FreeCoTaskMem(memory);
				return info;
			}
			finally
			{
				if (service != IntPtr.Zero)
				{
					CloseServiceHandle(service);
				}

				CloseServiceHandle(scManager);
			}
		}
	}
}

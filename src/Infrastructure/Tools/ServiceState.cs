using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

namespace Garvanex.Wizards.Infrastructure.Tools
{
	/// <summary>
	/// The services a command-line restore handles: which of them ran before the restore, so that
	/// each can be put back as it was. A service that is not installed is left out.
	/// </summary>
	public class ServiceState
	{
		private ServiceState(IList<string> running)
		{
			Running = running;
		}

		public IList<string> Running { get; }

		public static ServiceState Read(IList<string> names)
		{
			using (var manager = new ServiceManager(names))
			{
				return new ServiceState(manager.GetInstalledServices().Where(x => x.Status == ServiceControllerStatus.Running).Select(x => x.ServiceName).ToList());
			}
		}

		public static void Stop(IList<string> names)
		{
			using (var manager = new ServiceManager(names))
			{
				manager.StopServicesAndWait();
			}
		}

		public static void Start(IList<string> names)
		{
			using (var manager = new ServiceManager(names))
			{
				manager.StartServices();
			}
		}

		/// <summary>
		/// Starts the services that ran when the state was read; the others stay stopped.
		/// </summary>
		public static void Restore(ServiceState state)
		{
			Start(state.Running);
		}
	}
}

/*
 * Stops, or stops and upgrades, a set of services on a worker task while an optional modal dialog
 * shows progress, then reports whether the services ended in the wanted state. The static entry
 * points build a fresh instance whose view model is shared by the UI thread and the worker; the
 * worker changes it only through the captured synchronization context. The dialog and a 30-second
 * timer feed two volatile flags, _cancel and _forceStop, which manager_Updated copies into the
 * service manager's polling loop on every pass. Without a dialog, IsAutoForce lets the timer
 * trigger the force-stop command by itself.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Wizards.Properties;
using Timer = System.Timers.Timer;

namespace Garvanex.Wizards.Infrastructure.Tools
{
	public class ServerManager
	{
		/// <summary>
		/// Decides whether a dialog is shown and which synchronization context is captured;
		/// IsAutoForce is always set to its opposite.
		/// </summary>
		private readonly bool _showUi;

		#region fields

		private readonly SynchronizationContext _synchronizationContext;

		/// <summary>
		/// Written on the UI thread or through the timer, and read on the worker inside
		/// manager_Updated, hence volatile.
		/// </summary>
		private volatile bool _cancel;
		private volatile bool _forceStop;
		private ServerManagerViewModel _viewModel;

		#endregion

		private ServerManager(bool showUi)
		{
			_showUi = showUi;
			// Must be constructed on the UI thread. All view-model updates from the worker task
			// are sent through this context. Without a dialog the UI thread only waits for the
			// task, so a plain context runs them on the worker instead.
			_synchronizationContext = showUi ? SynchronizationContext.Current : new SynchronizationContext();
		}

		/// <summary>
		/// Starts the services and waits up to 60000 ms. Returns true only if every service that
		/// GetInstalledServices yields now reports Running; an empty set gives true. No dialog or
		/// flags are involved.
		/// </summary>
		public bool StartServices()
		{
			using (var manager = ServerHelpers.GetServiceManager())
			{
				manager.StartServicesAndWait(60000);
				return manager.GetInstalledServices().All(x => x.Status == ServiceControllerStatus.Running);
			}
		}

		public static bool StopServices(bool showUi)
		{
			var manager = new ServerManager(showUi);
			return manager.StopServicesInternal();
		}

		public static void Upgrade(bool showUi)
		{
			var manager = new ServerManager(showUi);
			manager.UpgradeInternal();
		}

		/// <summary>
		/// A close the view model did not accept becomes a cancel request. The dialog stays open,
		/// the next manager_Updated pass sets e.Cancel so the stop loop breaks, and the task's
		/// continuation then closes the dialog.
		/// </summary>
		private void _viewModel_Closing(object sender, ClosingEventArgs e)
		{
			if (!e.IsAccepted)
			{
				_cancel = true;
				e.Cancel = true;
			}
		}

		private void _viewModel_ForceStopExecuted(object sender, EventArgs e)
		{
			_forceStop = true;
		}

		/// <summary>
		/// Runs on the worker once per polling pass. It only raises Force and Cancel and never
		/// clears them, so a Force already set by the manager's own timeout stays set.
		/// </summary>
		private void manager_Updated(object sender, ServiceManager.UpdatedEventArgs e)
		{
			if (_forceStop)
			{
				e.Force = true;
			}

			if (_cancel)
			{
				e.Cancel = true;
			}
		}

		private bool StopServicesInternal()
		{
			try
			{
				_viewModel = new ServerManagerViewModel
				{
					Caption = Resources.ServerManager_Terminating_services,
					IsCancellable = false,
					CanClose = true,
					IsForceStopCommandApplicable = true,
					IsAutoForce = !_showUi
				};
				_viewModel.ForceStopExecuted += _viewModel_ForceStopExecuted;
				_viewModel.Closing += _viewModel_Closing;

				// The continuation runs whether UiStopServices finished or threw. Unsubscribing
				// Closing first keeps _viewModel_Closing from vetoing this programmatic close or
				// marking it as a cancel.
				var task = Task.Factory.StartNew(UiStopServices)
					.ContinueWith(x =>
					{
						_viewModel.Closing -= _viewModel_Closing;
						SynchronizationContextExtensions.Send(_synchronizationContext, () => _viewModel.Close(false));
					});

				if (_showUi)
				{
					var form = DialogUtils.CreateDialog(new ServerManagerView { ViewModel = _viewModel });
					form.MaximizeBox = false;
					DialogUtils.ShowDialog(form);
				}

				// ShowDialog blocks until the continuation closes the dialog. Without a dialog
				// this is the only wait.
				task.Wait();
			}
			finally
			{
				_viewModel.ForceStopExecuted -= _viewModel_ForceStopExecuted;
			}
			// Read from a new manager after the task, so a cancelled or failed stop shows up here
			// as false.
			using (var manager = ServerHelpers.GetServiceManager())
			{
				return manager.GetInstalledServices().All(x => x.Status == ServiceControllerStatus.Stopped);
			}
		}

		/// <summary>
		/// Stopping the sender first makes the timer fire only once, 30 s after the stop began.
		/// Force-stop is then enabled, and with IsAutoForce (no dialog) the command is executed
		/// without user input.
		/// </summary>
		private void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			((Timer)sender).Stop();

			SynchronizationContextExtensions.Send(_synchronizationContext, () =>
			{
				_viewModel.IsForceStopEnabled = true;

				if (_viewModel.IsForceStopCommandApplicable && _viewModel.IsForceStopEnabled && _viewModel.IsAutoForce)
				{
					_viewModel.ForceStopCommand.Execute(null);
				}
			});
		}

		/// <summary>
		/// Runs on the worker task. The flags are reset so an earlier run cannot force or cancel
		/// this one. StopServicesAndWait(0, 0) has no time limit and no built-in force, so it ends
		/// only when all services stop or manager_Updated sets Cancel. It kills processes only
		/// after _forceStop is set.
		/// </summary>
		private void UiStopServices()
		{
			_forceStop = false;
			_cancel = false;
			SynchronizationContextExtensions.Send(_synchronizationContext, () =>
			{
				_viewModel.MarqueeText = Resources.ServerManager_Stopping_services;
				_viewModel.IsForceStopCommandApplicable = true;
				_viewModel.IsForceStopEnabled = false;
			});

			using (var manager = ServerHelpers.GetServiceManager())
			{
				var timer = new Timer { Interval = 30000 };
				try
				{
					timer.Elapsed += timer_Elapsed;
					manager.Updated += manager_Updated;

					timer.Start();
					var result = manager.StopServicesAndWait(0, 0);
					if (!result)
					{
						throw new GarvanexException(Resources.ServerManager_Unable_to_stop_services);
					}
				}
				finally
				{
					// Detaching here keeps a late timer tick or update from reaching this instance
					// after the manager is disposed.
					timer.Stop();
					timer.Elapsed -= timer_Elapsed;
					manager.Updated -= manager_Updated;
				}
			}
		}

		/// <summary>
		/// Runs the same stop phase as UiStopServices, but _cancel is not reset. After the stop,
		/// force-stop is hidden, the configuration database is upgraded, and the services are
		/// started with a 60000 ms wait whose result is ignored.
		/// </summary>
		private void UiUpgrade()
		{
			_forceStop = false;
			SynchronizationContextExtensions.Send(_synchronizationContext, () =>
			{
				_viewModel.MarqueeText = Resources.ServerManager_Stopping_services;
				_viewModel.IsForceStopEnabled = false;
				_viewModel.IsForceStopCommandApplicable = true;
			});

			using (var manager = ServerHelpers.GetServiceManager())
			{
				var timer = new Timer { Interval = 30000 };
				try
				{
					timer.Elapsed += timer_Elapsed;
					manager.Updated += manager_Updated;

					timer.Start();
					var result = manager.StopServicesAndWait(0, 0);
					if (!result)
					{
						throw new GarvanexException(Resources.ServerManager_Unable_to_stop_services);
					}
				}
				finally
				{
					timer.Stop();
					timer.Elapsed -= timer_Elapsed;
					manager.Updated -= manager_Updated;
				}
			}

			SynchronizationContextExtensions.Send(_synchronizationContext, () =>
			{
				_viewModel.MarqueeText = Resources.ServerManager_Upgrading_database;
				_viewModel.IsForceStopCommandApplicable = false;
				_viewModel.IsForceStopEnabled = false;
			});
			// Reached only if every service stopped; a failed stop throws above and skips both the
			// upgrade and the restart.
			CentralServer.InformationHelper.UpgradeConfigurationDB(true);
			_forceStop = false;
			SynchronizationContextExtensions.Send(_synchronizationContext, () =>
			{
				_viewModel.MarqueeText = Resources.ServerManager_Starting_services;
				_viewModel.IsForceStopCommandApplicable = false;
				_viewModel.IsForceStopEnabled = false;
			});

			using (var manager = ServerHelpers.GetServiceManager())
			{
				manager.StartServicesAndWait(60000);
			}
		}

		/// <summary>
		/// CanClose is false and the close box is removed, so the user cannot cancel; only
		/// ForceStopExecuted is hooked.
		/// </summary>
		private void UpgradeInternal()
		{
			try
			{
				_viewModel = new ServerManagerViewModel
				{
					Caption = Garvanex.Data.Properties.Resources.ServerSetupWizardViewModel_Initialize_Database_upgrade,
					CanClose = false,
					IsAutoForce = !_showUi
				};
				_viewModel.ForceStopExecuted += _viewModel_ForceStopExecuted;

				var task = Task.Factory.StartNew(UiUpgrade)
					.ContinueWith(x =>
					{
						SynchronizationContextExtensions.Send(_synchronizationContext, () => _viewModel.Close(false));
						// A failed stop or upgrade reaches the caller.
						x.GetAwaiter().GetResult();
					});

				if (_showUi)
				{
					var form = DialogUtils.CreateDialog(new ServerManagerView { ViewModel = _viewModel });
					form.MaximizeBox = false;
					form.CloseBox = false;
					DialogUtils.ShowDialog(form);
				}

				// Rethrows the worker's own exception, not an AggregateException as Wait would.
				task.GetAwaiter().GetResult();
			}
			finally
			{
				_viewModel.ForceStopExecuted -= _viewModel_ForceStopExecuted;
			}
		}
	}
}

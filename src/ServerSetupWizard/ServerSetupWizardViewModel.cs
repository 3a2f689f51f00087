/*
 * Drives the server setup wizard. It reads the machine's adapters, the product edition and any
 * existing local server configuration, then lets the user edit the name, port, adapter and
 * connection details and applies them. Initialize loads this state. ExecuteSetupCommand validates,
 * confirms a reset, stops services, runs ConfigureServer and restarts the services. StepKind moves
 * from ServerSetup through ServerSetupCompleting to ServerSetupCompleted or ServerSetupFailed.
 * HasName, HasConnection and IsResettable come from the edition and decide both what is validated
 * and what is saved.
 */
namespace Garvanex.Wizards.ServerSetupWizard
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using CentralServer;
    using Garvanex.Controls;
    using Garvanex.Data.Localization;
    using Garvanex.Infrastructure;
    using Garvanex.Infrastructure.Annotations;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Infrastructure.Extensions;
    using Garvanex.Infrastructure.Utililities;
    using Garvanex.Infrastructure.Validation;
    using Garvanex.Wizards.Infrastructure.Tools;
    using System.Windows.Forms;

    public class ServerSetupWizardViewModel : DialogViewModel
    {
        #region Construction
        public ServerSetupWizardViewModel()
        {
            _adapters = new BindingList<Adapter>();
            // Builds one localized lookup entry for every value of the ConnectionType enum.
            ConnectionTypes = new BindingList<ILookupEntry>(Garvanex.Data.Localization.Utils.ToLookupEntries<ConnectionType>(EnumHelpers.GetEnumValues<ConnectionType>()).Cast<ILookupEntry>().ToList());
            // Setup and Cancel are disabled while StepKind is ServerSetupCompleting. Exit has no
            // guard.
            SetupCommand = new HardCommand(ExecuteSetupCommand, CanExecuteSetupCommand);
            CancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
            ExitCommand = new HardCommand(ExecuteExitCommand);
            // Every rule passes outside the ServerSetup step. The name is required only for
            // editions with HasName, and a whitespace-only name fails.
            AddValidationRule(() => Name, () => this, x => x.StepKind != ServerSetupWizardStepViewKind.ServerSetup || !x.HasName || !String.IsNullOrWhiteSpace(x.Name), x => Properties.Resources.ServerSetupWizardViewModel_ValidationRule_Name_Empty);
            // The port must pass IsValidPort and must also be non-zero, so 0 is rejected.
            AddValidationRule(() => Port, () => this, x => x.StepKind != ServerSetupWizardStepViewKind.ServerSetup || x.Port.IsValidPort() && x.Port != 0, x => Properties.Resources.ServerSetupWizardViewModel_ValidationRule_Port_OutOfRange);
            // Adapter and internet address are required only when the server is not yet
            // configured. The internet address is checked only for editions with a connection and
            // only when ConnectionType is LanInternet; an empty address passes.
            AddValidationRule(() => Adapter, () => this, x => x.StepKind != ServerSetupWizardStepViewKind.ServerSetup || IsConfigured || x.Adapter != null, x => Properties.Resources.ServerSetupWizardViewModel_ValidationRule_Adapter_Empty);
            AddValidationRule(() => InternetIp, () => this, x => x.StepKind != ServerSetupWizardStepViewKind.ServerSetup || IsConfigured || !HasConnection || ConnectionType != ConnectionType.LanInternet || (string.IsNullOrEmpty(x.InternetIp) || x.InternetIp.IsValidHostName()), x => Properties.Resources.ServerSetupWizardViewModel_ValidationRule_InternetIp_IsInvalid);
            // Initialize catches failures from reading adapters, the edition and the config and
            // turns them into the ServerSetupFailed step instead of throwing.
            Initialize();
        }
        #endregion

        #region Fields
        public readonly BindingList<ILookupEntry> ConnectionTypes;

        private readonly BindingList<Adapter> _adapters;

        /// <summary>
        /// These six fields hold the user-editable values. GetHasChanges and ResetChanges in
        /// ExecuteSetupCommand and Initialize decide whether a configured server needs rewriting.
        /// </summary>
        [TrackChanges] private Adapter _adapter;
        [TrackChanges] private ConnectionType _connectionType;
        [TrackChanges] private string _internetIp;
        [TrackChanges] private bool _isReset;
        [TrackChanges] private string _name;
        [TrackChanges] private int _port;

        private StepInfo _stepInfo;
        #endregion

        #region Properties
        public Adapter Adapter
        {
            get { return _adapter; }
            [UsedImplicitly]
            set { SetProperty2(ref _adapter, value, nameof(Adapter)); }
        }

        public BindingList<Adapter> Adapters => _adapters;

        public ICommand CancelCommand { get; private set; }

        public ConnectionType ConnectionType
        {
            get { return _connectionType; }
            set { SetProperty2(ref _connectionType, value, nameof(ConnectionType)); }
        }

        public ICommand ExitCommand { get; private set; }

        /// <summary>
        /// Set by the catch blocks in Initialize and by ProcessException, for display on the failed
        /// step.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string FailureReason { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool HasConnection { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool HasName { get; private set; }

        public string InternetIp
        {
            get { return _internetIp; }
            [UsedImplicitly]
            set { SetProperty2(ref _internetIp, value, nameof(InternetIp)); }
        }

        [NotifyPropertyChanged(false)]
        public bool IsConfigured { get; private set; }

        public bool IsReset
        {
            get { return _isReset; }
            [UsedImplicitly]
            set { SetProperty2(ref _isReset, value, nameof(IsReset)); }
        }

        [NotifyPropertyChanged(false)]
        public bool IsResettable { get; private set; }

        public string Name
        {
            get { return _name; }
            [UsedImplicitly]
            set { SetProperty2(ref _name, value, nameof(Name)); }
        }

        [NotifyPropertyChanged(false)]
        public ProductTypes ProductType { get; private set; }

        public int Port
        {
            get { return _port; }
            [UsedImplicitly]
            set { SetProperty2(ref _port, value, nameof(Port)); }
        }

        public ICommand SetupCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public int Step { get; private set; }

        [NotifyPropertyChanged(false)]
        public ServerSetupWizardStepViewKind StepKind { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// The reset case is checked first because a configured server would otherwise always
        /// update. A configured OEM server with IsReset is reinitialized. A configured Global
        /// server ignores IsReset, since IsResettable is false, and updates. A server with no local
        /// config is initialized.
        /// </summary>
        public void ConfigureServer()
        {
            if (IsConfigured && IsResettable && IsReset)
            {
                ReinitializeServer();
            }
            else if (IsConfigured)
            {
                UpdateServerConfig();
            }
            else
            {
                InitializeServer();
            }
        }

        private void AdvanceStep(ServerSetupWizardStepViewKind stepViewKind)
        {
            StepKind = stepViewKind;
            ++Step;
        }

        private bool CanExecuteCancelCommand()
        {
            return StepKind != ServerSetupWizardStepViewKind.ServerSetupCompleting;
        }

        private bool CanExecuteSetupCommand()
        {
            return StepKind != ServerSetupWizardStepViewKind.ServerSetupCompleting;
        }

        /// <summary>
        /// Services are stopped and restarted on worker threads, and ConfigureServer runs on the
        /// calling context between them. A configuration error is held back until the services have
        /// restarted, then rethrown so the caller still sees the failure.
        /// </summary>
        private async Task ConfigureServerAsync()
        {
            await Task.Run(() =>
            {
                ServerHelpers.StopAllServices();
            }).ConfigureAwait(true);

            Exception exception = null;
            try
            {
                ConfigureServer();
            }
            catch (Exception e)
            {
                exception = e;
                Ralsavel.Diagnostics.Trace.Write(e);
            }

            await Task.Run(() =>
            {
                ServerHelpers.TryStartAllServices(true);
            }).ConfigureAwait(true);

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Cancel rereads everything through Initialize. This overwrites the edited fields and
        /// resets change tracking, so pending edits are dropped.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            Initialize();
        }

        private void ExecuteExitCommand()
        {
            Close(false);
        }

        /// <summary>
        /// async void, so both branches catch exceptions from the awaited work themselves and route
        /// them to ProcessException.
        /// </summary>
        private async void ExecuteSetupCommand()
        {
            if (!Validate())
            {
                RaiseValidationError();
                return;
            }

            if (IsReset)
            {
                var dialogResult = DialogUtils.ShowConfirmation(Properties.Resources.ServerSetupWizardViewModel_ConfirmReset_Question,
                    Properties.Resources.ServerSetupWizardViewModel_ConfirmReset_Info,
                    Properties.Resources.ServerSetupWizardViewModel_ConfirmReset_Caption,
                    MessageBoxIcon.Question);

                // Any answer other than Yes leaves the wizard on its current step with no state
                // change.
                if (dialogResult != DialogResult.Yes)
                {
                    return;
                }
            }

            if (HasName)
            {
                // Trimming happens before the change check and before saving, so the name is
                // stored without surrounding whitespace.
                Name = Name.Trim();
            }

            // Configuration runs only for a new server or changed values. An unchanged configured
            // server just restarts its services and closes the dialog.
            if (!IsConfigured || GetHasChanges())
            {
                // If CheckServer returns false, nothing is configured and the step stays
                // ServerSetup.
                if (ServerHelpers.CheckServer())
                {
                    // Closing is blocked while services are stopped and configuration is running,
                    // and finally lifts the block on every outcome.
                    CanClose = false;

                    try
                    {
                        AdvanceStep(ServerSetupWizardStepViewKind.ServerSetupCompleting);
                        // Refreshes the view so the Completing step shows before the long await
                        // starts.
                        Update();

                        await ConfigureServerAsync().ConfigureAwait(true);

                        AdvanceStep(ServerSetupWizardStepViewKind.ServerSetupCompleted);
                        Update();
                    }
                    catch (Exception ex)
                    {
                        ProcessException(ex);
                    }
                    finally
                    {
                        CanClose = true;
                        Update();
                    }
                }
            }
            else
            {
                CanClose = false;

                try
                {
                    await Task.Run(() =>
                    {
                        ServerHelpers.TryStartAllServices(true);
                    }).ConfigureAwait(true);

                    AdvanceStep(ServerSetupWizardStepViewKind.ServerSetupCompleted);

                    CanClose = true;
                    Update();

                    // Closes the dialog with false once services are running again.
                    ExecuteExitCommand();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
                finally
                {
                    CanClose = true;
                    Update();
                }
            }

            // Reached on every path except a failed validation or a declined reset.
            UpdateState();
        }

        private string GetDefaultServerName()
        {
            return CentralServer.InformationHelper.GetServerProductType() == ProductTypes.csProductGlobal
                ? UiGlobals.ToUi("[DefaultGlobalServerName]")
                : UiGlobals.ToUi("[DefaultServerName]");
        }

        private void Initialize()
        {
            Caption = Properties.Resources.ServerSetupWizardViewModel_Caption;
            Step = 1;

            try
            {
                // Suspends list change events during the rebuild, so bound controls are not
                // refreshed once per added adapter.
                using (_adapters.SuspendListChangedEvents(true))
                {
                    _adapters.Clear();
                    foreach (var adapter in CentralServer.InformationHelper.GetNetworkAdapters())
                    {
                        if (adapter.IpAddress != "0.0.0.0")
                        {
                            _adapters.Add(Adapter.FromNetworkAdapterInformation(adapter));
                        }
                    }
                }

                // Becomes null when no adapter qualifies, which fails the Adapter rule for a
                // server that is not configured.
                Adapter = Adapters.FirstOrDefault(x => !String.IsNullOrWhiteSpace(x.IpAddressWithMask));

                ProductType = CentralServer.InformationHelper.GetServerProductType();

                CentralServer.LocalServerConfigData localConfig;
                try
                {
                    localConfig = CentralServer.InformationHelper.GetServerLocalConfig();
                }
                catch (Exception)
                {
                    localConfig = null;
                }

                if (localConfig != null)
                {
                    IsConfigured = true;
                    // Writes the fields directly rather than through the setters, and ResetChanges
                    // below makes these loaded values the unchanged baseline.
                    _port = localConfig.Port;
                    _name = localConfig.Name;
                }
                else
                {
                    IsConfigured = false;
                    // A new server starts with port 60554 and the edition's default name.
                    _port = 60554;
                    _name = GetDefaultServerName();
                }

                // OEM has no name or connection, and is resettable only when configured. Global
                // has both a name and a connection. Local has a name only. Any other edition
                // fails.
                switch (ProductType)
                {
                    case ProductTypes.csProductOem:
                        HasName = false;
                        HasConnection = false;
                        IsResettable = IsConfigured;
                        break;

                    case ProductTypes.csProductGlobal:
                        HasName = true;
                        HasConnection = true;
                        IsResettable = false;
                        break;

                    case ProductTypes.csProductLocal:
                        HasName = true;
                        HasConnection = false;
                        IsResettable = false;
                        break;

                    default:
                        // Caught by the general catch below, so this message becomes
                        // FailureReason.
                        throw new Exception("Unable to determine product type.");
                }

                StepKind = ServerSetupWizardStepViewKind.ServerSetup;
                ResetChanges();
            }
            catch (CSException csex)
            {
                StepKind = ServerSetupWizardStepViewKind.ServerSetupFailed;
                // For server exceptions, the text shown is the message looked up from the error
                // code.
                FailureReason = CSException.GetErrorMessage(csex.ErrorCode);
            }
            catch (Exception ex)
            {
                StepKind = ServerSetupWizardStepViewKind.ServerSetupFailed;
                FailureReason = ex.Message;
            }

            UpdateState();
        }

        private void InitializeServer()
        {
            // Each fresh initialization creates a new GUID.
            CentralServer.InformationHelper.InitializeServerDatabase(Guid.NewGuid(), _port, _name);

            if (ProductType == ProductTypes.csProductGlobal)
            {
                Adapter adapter = Adapter ?? Adapter.NoNetwork();

                string ip;
                string remoteIp;

                if (ConnectionType == ConnectionType.Internet)
                {
                    ip = null;
                    remoteIp = adapter.IpAddress;
                }
                else
                {
                    ip = adapter.IpAddressWithMask;
                    // The public address is shown, checked and kept only for Lan/Internet.
                    remoteIp = ConnectionType == ConnectionType.LanInternet ? InternetIp : null;
                }

                // A server named "Main" gets the connection name "Main network". The configured
                // port and 8080 are each passed twice.
                CentralServer.InformationHelper.SaveConnection(
                    string.Format("{0} network", _name),
                    ip,
                    remoteIp,
                    _port,
                    8080,
                    _port,
                    8080);
            }
            else if (ProductType == ProductTypes.csProductLocal)
            {
                // The Local edition saves an unnamed connection with no local address and an empty
                // remote address.
                CentralServer.InformationHelper.SaveConnection(
                    null, null, string.Empty,
                    _port,
                    8080,
                    _port,
                    8080);
            }
        }

        private void ProcessException(Exception ex)
        {
            if (ex != null)
            {
                Ralsavel.Diagnostics.Trace.Write(ex);
            }

            // A null exception still produces a failure message, with an empty reason inserted
            // into the format.
            var msg = ex != null ? ex.Message : string.Empty;

            FailureReason = string.Format(Properties.Resources.ServerSetupWizardViewModel_ProcessResult_Failure_Format, msg);
            // Moves to ServerSetupFailed and counts a step, so a failure during setup lands on
            // Step 3.
            AdvanceStep(ServerSetupWizardStepViewKind.ServerSetupFailed);
        }

        private void ReinitializeServer()
        {
            // Reinitialization also creates a new GUID and keeps the current port and name.
            CentralServer.InformationHelper.ReInitializeServerDatabase(Guid.NewGuid(), _port, _name, true, true);
        }

        private void UpdateServerConfig()
        {
            // Editions without a name, which means OEM, leave the stored server name untouched.
            if (HasName)
            {
                CentralServer.InformationHelper.SetServerName(_name);
            }

            CentralServer.InformationHelper.SetServerPort(_port);

            // Reads the edition again from the server instead of using ProductType. Only Global
            // and Local have a connection whose port must follow the server port.
            var productType = CentralServer.InformationHelper.GetServerProductType();
            if ((productType == ProductTypes.csProductGlobal) || (productType == ProductTypes.csProductLocal))
            {
                CentralServer.InformationHelper.UpdateConnectionVmsPort(_port);
            }
        }
        #endregion

        private struct StepInfo
        {
            public int Step { get; set; }
            public ServerSetupWizardStepViewKind StepKind { get; set; }
        }
    }
}

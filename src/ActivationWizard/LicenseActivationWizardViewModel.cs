/*
 * Drives a license wizard through pages identified by StepKind and a Step counter, and runs
 * activation, upgrade, trial, deactivation, removal or system-file generation on a background
 * task. The user's ActivationType choice picks both the next page and which service call the
 * Activate command runs. Each long-running operation follows the same pattern: record the current
 * page, create a CancellationTokenSource, start the service call, then chain ProcessLicense and
 * FinalizeTask on the UI context. ProcessLicense moves to a success or failure page, and
 * FinalizeTask clears the task state or restores the recorded page after cancellation. SetLicense
 * turns the current license into the Edition and LicenseDetails text.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Wizards.Infrastructure.Tools;
using Garvanex.Wizards.Properties;
using Task = System.Threading.Tasks.Task;
using License = CentralServer.License;
using System.Windows.Forms;

#endregion

namespace Garvanex.Wizards.ActivationWizard
{
    /// <summary>
    /// View model behind the activation dialog; its command handlers and task continuations share
    /// the fields below, so they are read and written from the UI context except inside the
    /// background service calls.
    /// </summary>
    public class LicenseActivationWizardViewModel : DialogViewModel
    {
        #region Fields

        /// <summary>
        /// Created once per view model and used by every background operation; each call runs on a
        /// thread-pool thread started by Task.Factory.StartNew.
        /// </summary>
        private readonly LicenseActivationService _licenseActivationService;
        /// <summary>
        /// Backing field read directly by CanExecuteActivateCommand and ExecuteActivateCommand,
        /// while the property is used elsewhere.
        /// </summary>
        private ActivationType _activationType;
        /// <summary>
        /// Non-null while an operation chain is running; FinalizeTask sets it back to null, which
        /// re-enables the file-generation and file-selection commands.
        /// </summary>
        private Task _activeTask;

        /// <summary>
        /// Stays false until the first online activation attempt, so the license-key rule cannot
        /// flag a key the user is still typing; Initialize resets it.
        /// </summary>
        private bool _isActivationTried;
        /// <summary>
        /// License currently loaded from the server or returned by the last successful operation;
        /// Deactivate, Remove and the online upgrade depend on it being non-null.
        /// </summary>
        private License _license;
        private string _licenseKey;
        /// <summary>
        /// Page and step number saved just before an operation starts, so that a cancelled
        /// operation can return the wizard to the page it was launched from.
        /// </summary>
        private StepInfo _stepInfo;
        /// <summary>
        /// Non-null only while an operation is in flight. The online activate commands are disabled
        /// while it exists, and ExecuteCancelCommand cancels through it instead of resetting the
        /// wizard.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        #endregion

        #region Constructors

        /// <summary>
        /// Wires every command to its execute and can-execute handlers, sets up validation and the
        /// trial request form, then calls Initialize last so the commands, service and form already
        /// exist when it picks the first page.
        /// </summary>
        public LicenseActivationWizardViewModel()
        {
            NextCommand = new HardCommand(ExecuteNextCommand, CanExecuteNextCommand);
            CancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
            ExitCommand = new HardCommand(ExecuteExitCommand);
            ActivateCommand = new HardCommand(ExecuteActivateCommand, CanExecuteActivateCommand);
            GenerateSystemActivationFileCommand = new HardCommand(ExecuteGenerateSystemActivationFileCommand, CanExecuteGenerateSystemActivationFileCommand);
            SelectLicenseFileCommand = new HardCommand(ExecuteSelectLicenseFileCommand, CanExecuteSelectLicenseFileCommand);
            StartQuickSetupWizard = new HardCommand(ExecuteStartQuickSetupWizard, CanExecuteStartQuickSetupWizard);

            _licenseActivationService = new LicenseActivationService();

            // The key is reported invalid only when all of these hold: the current page is
            // ActivateOnlineEdit, an activation was attempted, and the key is non-blank but not a
            // GUID. For example, "abc" entered and submitted on that page raises an alert, while a
            // blank key never does.
            AddValidationRule(
                () => LicenseKey,
                () => this,
                x => x.StepKind != ActivationWizardStepViewKind.ActivateOnlineEdit || !_isActivationTried || string.IsNullOrWhiteSpace(x.LicenseKey) || ValidationHelpers.IsGuid(x.LicenseKey),
                x => Resources.LicenseActivationWizardViewModel_ValidationRule_Message,
                ValidationSeverity.Alert
            );

            // Edits in the trial request form call UpdateState, because the Activate command's
            // enablement for RequestTrial depends on RequestFormViewModel.Validate().
            RequestFormViewModel = new RequestFormViewModel();
            ((PropertyChangedNotifier) RequestFormViewModel).PropertyChanged += RequestFormViewModel_PropertyChanged;

            ProductType = InformationHelper.GetServerProductType();
            ProductVendor = (Vendors) InformationHelper.GetServerProductVendor();

            Initialize();
        }

        #endregion

        #region Public Properties

        public ICommand ActivateCommand { get; private set; }

        public ActivationType ActivationType
        {
            get { return _activationType; }
            set { SetProperty(ref _activationType, value); }
        }

        public ICommand CancelCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public string Edition { get; private set; }

        public ICommand ExitCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public string FailureReason { get; private set; }

        public ICommand GenerateSystemActivationFileCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public string LicenseDetails { get; private set; }

        [NotifyPropertyChanged(false)]
        public string LicenseFilePath { get; set; }

        public string LicenseKey
        {
            get { return _licenseKey; }
            set { SetProperty(ref _licenseKey, value); }
        }

        public ICommand NextCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ProductTypes ProductType { get; private set; }

        public RequestFormViewModel RequestFormViewModel { get; private set; }

        public ICommand SelectLicenseFileCommand { get; private set; }

        public ICommand StartQuickSetupWizard { get; private set; }

        [NotifyPropertyChanged(false)]
        public int Step { get; private set; }

        [NotifyPropertyChanged(false)]
        public ActivationWizardStepViewKind StepKind { get; private set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// Vendor of the server product, cast from the value InformationHelper returns; it is set
        /// once in the constructor.
        /// </summary>
        internal Vendors ProductVendor { get; private set; }

        #endregion

        #region Private Methods

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void ActivateOffline()
        {
            if (!ServerHelpers.CheckServer())
            {
                UpdateState();
                return;
            }

            MemorizeStepInfo(ref _stepInfo);

            _tokenSource = new CancellationTokenSource();
            // The file is read on the calling thread before the task starts, so the background
            // call gets a ready byte array rather than a path.
            var data = File.ReadAllBytes(LicenseFilePath);

            // The service call runs on the thread pool. ProcessLicense runs on the UI context with
            // the cancellation token, so a cancellation that arrives before it starts skips it and
            // marks the continuation Canceled. FinalizeTask has no token and no options, so it
            // runs in every case.
            _activeTask = Task.Factory.StartNew(() => _licenseActivationService.ImportLicense(data))
                .ContinueWith(ProcessLicense, _tokenSource.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext())
                .ContinueWith(FinalizeTask, TaskScheduler.FromCurrentSynchronizationContext());

            // Shows the in-progress page. For example, Step 2 on ActivateOfflineEdit becomes Step
            // 3 on ActivateOfflineActivating, and _stepInfo still holds Step 2.
            AdvanceStep(ActivationWizardStepViewKind.ActivateOfflineActivating);
            UpdateState();
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void ActivateOnline()
        {
            _isActivationTried = true;
            if (!Validate())
            {
                RaiseValidationError();
                return;
            }

            // Surrounding whitespace is removed before the key is parsed inside the task. A key
            // the Guid constructor rejects makes the task fault, and ProcessLicense then shows the
            // online failure page.
            LicenseKey = LicenseKey.Trim();

            if (!ServerHelpers.CheckServer())
            {
                UpdateState();
                return;
            }

            MemorizeStepInfo(ref _stepInfo);

            _tokenSource = new CancellationTokenSource();

            _activeTask = Task.Factory.StartNew(() => _licenseActivationService.ActivateLicenseKeyOnline(new Guid(LicenseKey)))
                .ContinueWith(ProcessLicense, _tokenSource.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext())
                .ContinueWith(FinalizeTask, TaskScheduler.FromCurrentSynchronizationContext());

            AdvanceStep(ActivationWizardStepViewKind.ActivateOnlineActivating);
            UpdateState();
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void ActivateTrial()
        {
            if (!Validate())
            {
                RaiseValidationError();
                return;
            }

            if (!ServerHelpers.CheckServer())
            {
                UpdateState();
                return;
            }

            MemorizeStepInfo(ref _stepInfo);

            _tokenSource = new CancellationTokenSource();

            _activeTask = Task.Factory.StartNew(() => _licenseActivationService.ActivateTrialLicense(RequestFormViewModel.CreateFreeFullHdRequestForm()))
                .ContinueWith(ProcessLicense, _tokenSource.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext())
                .ContinueWith(FinalizeTask, TaskScheduler.FromCurrentSynchronizationContext());

            AdvanceStep(ActivationWizardStepViewKind.RequestFreeFullHdActivating);
            UpdateState();
        }

        /// <summary>
        /// Sets the page and adds the increment to Step. ProcessLicense passes 0 for failure pages,
        /// so a failure replaces the in-progress page without advancing the counter.
        /// </summary>
        private void AdvanceStep(ActivationWizardStepViewKind stepViewKind, int increment = 1)
        {
            StepKind = stepViewKind;
            Step += increment;
        }

        /// <summary>
        /// Enablement depends on the chosen ActivationType. Online modes need a non-blank key and
        /// no operation in flight. Offline modes need a path to a file that exists, checked on each
        /// evaluation. The trial needs a valid request form, and deactivation or removal need a
        /// loaded license.
        /// </summary>
        private bool CanExecuteActivateCommand()
        {
            switch (_activationType)
            {
                case ActivationType.ActivateOnline:
                    return !string.IsNullOrWhiteSpace(LicenseKey) && _tokenSource == null;
                case ActivationType.ActivateOffline:
                    return !string.IsNullOrWhiteSpace(LicenseFilePath) && File.Exists(LicenseFilePath);
                case ActivationType.UpgradeOnline:
                    return !string.IsNullOrWhiteSpace(LicenseKey) && _tokenSource == null;
                case ActivationType.UpgradeOffline:
                    return !string.IsNullOrWhiteSpace(LicenseFilePath) && File.Exists(LicenseFilePath);
                case ActivationType.RequestTrial:
                    return RequestFormViewModel.Validate();
                case ActivationType.Deactivate:
                    return _license != null;
                case ActivationType.Remove:
                    return _license != null;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Cancel is disabled on these four in-progress pages; on every other page it either
        /// cancels a token or resets the wizard.
        /// </summary>
        private bool CanExecuteCancelCommand()
        {
            return StepKind != ActivationWizardStepViewKind.ActivateOfflineActivating
                && StepKind != ActivationWizardStepViewKind.ActivateOnlineActivating
                && StepKind != ActivationWizardStepViewKind.RequestFreeFullHdActivating
                && StepKind != ActivationWizardStepViewKind.DeactivateOnlineDeactivating;
        }

        /// <summary>
        /// Stays enabled until an operation chain starts and is enabled again once FinalizeTask
        /// clears _activeTask, or once the task has completed.
        /// </summary>
        private bool CanExecuteGenerateSystemActivationFileCommand()
        {
            return _activeTask == null || _activeTask.IsCompleted;
        }

        /// <summary>
        /// Next is offered only on the three pages where the user makes a choice that
        /// ExecuteNextCommand then acts on.
        /// </summary>
        private bool CanExecuteNextCommand()
        {
            return StepKind == ActivationWizardStepViewKind.StartActivation
                || StepKind == ActivationWizardStepViewKind.ManageLicense
                || StepKind == ActivationWizardStepViewKind.UpgradeOnline;
        }

        private bool CanExecuteSelectLicenseFileCommand()
        {
            return _activeTask == null || _activeTask.IsCompleted;
        }

        public bool IsStartQuickSetupWizardVisible { get; set; }

        /// <summary>
        /// Depends only on the externally set visibility flag, not on the wizard's page.
        /// </summary>
        private bool CanExecuteStartQuickSetupWizard()
        {
            return IsStartQuickSetupWizardVisible;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void Deactivate()
        {
            if (!Validate())
            {
                RaiseValidationError();
                return;
            }

            if (!ServerHelpers.CheckServer())
            {
                UpdateState();
                return;
            }

            MemorizeStepInfo(ref _stepInfo);

            _tokenSource = new CancellationTokenSource();

            _activeTask = Task.Factory.StartNew(() => _licenseActivationService.DeactivateOnline())
                .ContinueWith(ProcessLicense, _tokenSource.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext())
                .ContinueWith(FinalizeTask, TaskScheduler.FromCurrentSynchronizationContext());

            AdvanceStep(ActivationWizardStepViewKind.DeactivateOnlineDeactivating);
            UpdateState();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void ExecuteActivateCommand()
        {
            switch (_activationType)
            {
                case ActivationType.ActivateOnline:
                case ActivationType.UpgradeOnline:
                    ActivateOnline();
                    break;
                case ActivationType.ActivateOffline:
                case ActivationType.UpgradeOffline:
                    ActivateOffline();
                    break;
                case ActivationType.RequestTrial:
                    ActivateTrial();
                    break;
                case ActivationType.Deactivate:
                    Deactivate();
                    break;
                case ActivationType.Remove:
                    RemoveLicense();
                    break;
            }
        }

        /// <summary>
        /// With a token source present, this only requests cancellation, and FinalizeTask later
        /// restores the memorized page if the continuation was cancelled. Without one, the wizard
        /// starts over from its first page.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            // To cancel any active task...
            if (_tokenSource != null)
            {
                _tokenSource.Cancel();
                return;
            }
            
            Initialize();
        }

        private void ExecuteExitCommand()
        {
            Close(false);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void ExecuteGenerateSystemActivationFileCommand()
        {
            if (!ServerHelpers.CheckServer())
            {
                UpdateState();
                return;
            }

            MemorizeStepInfo(ref _stepInfo);

            _tokenSource = new CancellationTokenSource();

            // OnlyOnRanToCompletion means a faulted or cancelled generation skips saving; the
            // continuation is then Canceled and FinalizeTask restores the same page that was
            // memorized.
            _activeTask = Task.Factory.StartNew(() => _licenseActivationService.GenerateSystemData())
                .ContinueWith(x => SaveSystemDataToFile(x.Result), _tokenSource.Token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext())
                .ContinueWith(FinalizeTask, TaskScheduler.FromCurrentSynchronizationContext());

            UpdateState();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void ExecuteNextCommand()
        {
            switch (StepKind)
            {
                case ActivationWizardStepViewKind.StartActivation:
                    switch (ActivationType)
                    {
                        case ActivationType.ActivateOnline:
                            AdvanceStep(ActivationWizardStepViewKind.ActivateOnlineEdit);
                            break;
                        case ActivationType.ActivateOffline:
                            AdvanceStep(ActivationWizardStepViewKind.ActivateOfflineEdit);
                            break;
                        case ActivationType.RequestTrial:
                            AdvanceStep(ActivationWizardStepViewKind.RequestFreeFullHdEdit);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    break;
                case ActivationWizardStepViewKind.ManageLicense:
                    switch (ActivationType)
                    {
                        case ActivationType.UpgradeOnline:
                            AdvanceStep(ActivationWizardStepViewKind.UpgradeOnline);
                            break;
                        case ActivationType.UpgradeOffline:
                            // Offline upgrade uses the same file-selection page as offline
                            // activation.
                            AdvanceStep(ActivationWizardStepViewKind.ActivateOfflineEdit);
                            break;
                        case ActivationType.Deactivate:
                            AdvanceStep(ActivationWizardStepViewKind.DeactivateOnline);
                            break;
                        case ActivationType.Remove:
                            AdvanceStep(ActivationWizardStepViewKind.RemoveOffline);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    break;
                case ActivationWizardStepViewKind.UpgradeOnline:
                    switch (ActivationType)
                    {
                        case ActivationType.UpgradeOnline:
                            // Use the key from the current license instead of what the customer entered
                            LicenseKey = _license.PurchaseId.ToString();
                            // ActivateOnline advances to ActivateOnlineActivating, so the online
                            // upgrade goes from Step 2 to Step 3 when it started at ManageLicense
                            // Step 1.
                            ActivateOnline();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            UpdateState();
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void ExecuteSelectLicenseFileCommand()
        {
            var dialog = new OpenFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = Resources.LicenseActivationWizardViewModel_ExecuteSelectLicenseFileCommand_Filter,
                FilterIndex = 1
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                License license;

                var result = _licenseActivationService.TryReadLicense(File.ReadAllBytes(dialog.FileName), out license);
                if (result)
                    LicenseFilePath = dialog.FileName;
                else
                    DialogUtils.ShowError(Resources.LicenseActivationWizardViewModel_ExecuteSelectLicenseFile_Error);
            }

            UpdateState();
        }
        

        /// <summary>
        /// Starts the named executable from the folder of the executing assembly with the
        /// "/firstrun" argument. Any exception from locating or starting it is swallowed, and the
        /// wizard closes in either case.
        /// </summary>
        private void ExecuteStartQuickSetupWizard()
        {

            try
            {
                // If the directory is null, an empty folder is used, so the executable name is
                // resolved as a relative path.
                var folder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) ?? "";
                var info = new ProcessStartInfo(Path.Combine(folder, "VMSConsole.exe"),"/firstrun");

                Process.Start(info);
            
            }
            catch (Exception)
            {
            }
            ExitCommand.Execute(null);
        }

        /// <summary>
        /// Final link of every operation chain, run on the UI context whether the previous step
        /// succeeded, failed or was cancelled.
        /// </summary>
        private void FinalizeTask(Task task)
        {
            _activeTask = null;

            // ProcessLicense may already have disposed and cleared the source; the null check
            // covers that path. A source is still present here when ProcessLicense was skipped by
            // cancellation.
            if (_tokenSource != null)
                _tokenSource.Dispose();
            _tokenSource = null;

            // Canceled means the ProcessLicense or save continuation never ran, so the page and
            // counter go back to what MemorizeStepInfo saved.
            if (task.IsCanceled)
            {
                Step = _stepInfo.Step;
                StepKind = _stepInfo.StepKind;
            }

            UpdateState();
        }

        /// <summary>
        /// Reloads the server's license and resets the wizard to its first page: ManageLicense when
        /// a license is known, StartActivation otherwise. Step is set to 1 and the tried flag is
        /// cleared.
        /// </summary>
        private void Initialize()
        {
            try
            {
                // When this returns null or throws, SetLicense is not called and _license keeps
                // whatever it held before.
                var license = ServerHelpers.GetLicense();
                if (license != null)
                    SetLicense(license);
            }
            catch (Exception)
            {
                // Intentionally Ignored, License is not set
            }

            if (_license != null)
            {
                // Keeps the user's earlier choice if it belongs to the management mode and
                // otherwise defaults to UpgradeOnline; the activation branch below does the same
                // with ActivateOnline.
                if (ActivationType != ActivationType.UpgradeOnline && ActivationType != ActivationType.UpgradeOffline && ActivationType != ActivationType.Deactivate && ActivationType != ActivationType.Remove)
                {
                    ActivationType = ActivationType.UpgradeOnline;
                }

                StepKind = ActivationWizardStepViewKind.ManageLicense;
                Caption = Resources.LicenseActivationWizardViewModel_Manage_License_Caption.ToUi();
            }
            else
            {
                if (ActivationType != ActivationType.ActivateOnline && ActivationType != ActivationType.ActivateOffline && ActivationType != ActivationType.RequestTrial)
                    ActivationType = ActivationType.ActivateOnline;

                StepKind = ActivationWizardStepViewKind.StartActivation;
                Caption = Resources.LicenseActivationWizardViewModel_Activation_Caption.ToUi();
            }

            _isActivationTried = false;
            Step = 1;
            UpdateState();
        }

        /// <summary>
        /// The StepInfo struct is passed by ref so the assignments update the _stepInfo field
        /// itself rather than a copy.
        /// </summary>
        private void MemorizeStepInfo(ref StepInfo stepInfo)
        {
            stepInfo.Step = Step;
            stepInfo.StepKind = StepKind;
        }

        /// <summary>
        /// Runs on the UI context once the service call ends, unless cancellation skipped it. A
        /// fault leads to the failure page matching ActivationType. Success stores the returned
        /// license and advances to the matching result page, leaving UpdateState to FinalizeTask.
        /// </summary>
        private void ProcessLicense(Task<License> task)
        {
            _tokenSource.Dispose();
            _tokenSource = null;

            if (task.IsFaulted)
            {
                // Messages from all nested inner exceptions are joined one per line. For example,
                // inner messages "A" and "B" become "A" and "B" on separate lines inside the
                // formatted failure reason.
                var exceptionMessage = task.Exception != null ? string.Join(Environment.NewLine, task.Exception.Flatten().InnerExceptions.Select(e => e.Message)) : string.Empty;

                switch (ActivationType)
                {
                    case ActivationType.ActivateOnline:
                    case ActivationType.UpgradeOnline:
                        FailureReason = string.Format(Resources.LicenseActivationWizardViewModel_ProcessLicense_UpgradeOnline_FailureReason_Format, exceptionMessage);
                        AdvanceStep(ActivationWizardStepViewKind.ActivateOnlineFailed, 0);
                        break;
                    case ActivationType.ActivateOffline:
                    case ActivationType.UpgradeOffline:
                        FailureReason = string.Format(Resources.LicenseActivationWizardViewModel_ProcessLicense_UpgradeOffline_FailureReason_Format, exceptionMessage);
                        AdvanceStep(ActivationWizardStepViewKind.ActivateOfflineFailed, 0);
                        break;
                    case ActivationType.RequestTrial:
                        FailureReason = string.Format(Resources.LicenseActivationWizardViewModel_ProcessLicense_RequestEvaluation_FailureReason_Format, exceptionMessage);
                        AdvanceStep(ActivationWizardStepViewKind.RequestFreeFullHdFailed, 0);
                        break;
                    case ActivationType.Deactivate:
                        FailureReason = string.Format(Resources.LicenseActivationWizardViewModel_ProcessLicense_Deactivate_FailureReason_Format, exceptionMessage);
                        AdvanceStep(ActivationWizardStepViewKind.DeactivateOnlineFailed, 0);
                        break;
                    case ActivationType.Remove:
                        FailureReason = string.Format(Resources.LicenseActivationWizardViewModel_ProcessLicense_Remove_FailureReason_Format, exceptionMessage);
                        AdvanceStep(ActivationWizardStepViewKind.RemoveOfflineFailed, 0);
                        break;
                }

                UpdateState();
                return;
            }

            // Result is read only after the fault check, since reading Result on a faulted task
            // would throw.
            SetLicense(task.Result);

            switch (ActivationType)
            {
                case ActivationType.Deactivate:
                    AdvanceStep(ActivationWizardStepViewKind.DeactivateOnlineDeactivated);
                    break;
                case ActivationType.Remove:
                    AdvanceStep(ActivationWizardStepViewKind.RemoveOfflineRemoved);
                    break;
                default:
                    AdvanceStep(ActivationWizardStepViewKind.LicenseActivated);
                    break;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void RemoveLicense()
        {
            if (!Validate())
            {
                RaiseValidationError();
                return;
            }

            if (!ServerHelpers.CheckServer())
            {
                UpdateState();
                return;
            }

            MemorizeStepInfo(ref _stepInfo);

            _tokenSource = new CancellationTokenSource();

            _activeTask = Task.Factory.StartNew(() => _licenseActivationService.RemoveLicense())
                .ContinueWith(ProcessLicense, _tokenSource.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext())
                .ContinueWith(FinalizeTask, TaskScheduler.FromCurrentSynchronizationContext());

            AdvanceStep(ActivationWizardStepViewKind.RemoveOfflineRemoving);
            UpdateState();
        }

        private void RequestFormViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateState();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.EndsWith(System.String)")]
        private void SaveSystemDataToFile(byte[] data)
        {
            var dialog = new SaveFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = "Binary data file (*.bin)|*.bin|All Files (*.*)|*.*",
                FilterIndex = 1,
                FileName = Resources.LicenseActivationWizardViewModel_SaveSystemData_DefaultFileName
            };

            if (dialog.ShowDialog() == DialogResult.OK)
                File.WriteAllBytes(dialog.FileName, data);
        }

        /// <summary>
        /// Produces one line for each ModelLicenses value whose display name is not null. An empty
        /// name falls back to the enum member's name. A missing license or entry counts as 0, and
        /// the stored value 16777216 switches to the unlimited wording. For example, a stored 8
        /// yields the channel-count format with 8.
        /// </summary>
        private static IEnumerable<string> GetModelLicenses(License license)
        {
            foreach (var modelLicense in Enum.GetValues(typeof (ModelLicenses)).Cast<ModelLicenses>())
            {
                var text = License.GetModelLicenseName(modelLicense);

                if (text == null)
                    continue;

                if (string.IsNullOrEmpty(text))
                    text = string.Format("{0}", modelLicense);

                int value;
                if (license?.ModelLicenses != null && license.ModelLicenses.TryGetValue(modelLicense, out value))
                {
                    if (value != 16777216)
                        yield return string.Format(Resources.License_LicensedModel_Channel_supported_Format, text, value);
                    else
                        yield return string.Format(Resources.License_LicensedModel_Channel_supported_unlimited_Format, text);
                }
                else
                    yield return string.Format(Resources.License_LicensedModel_Channel_supported_Format, text, 0);
            }
        }

        private static IEnumerable<string> GetVAEngineLicenses(License license)
        {
            // Lines are skipped only for a FullHd license. A null license does not match, so it
            // still gets one zero-count line per engine.
            if (license?.Type == LicenseTypes.FullHd)
                yield break;

            foreach (var vaEngine in Enum.GetValues(typeof(VaEngines)).Cast<VaEngines>())
            {
                var text = License.GetVaEngineName(vaEngine);

                if (text == null)
                    continue;

                if (string.IsNullOrEmpty(text))
                    text = string.Format("{0}", vaEngine);

                int value;
                if (license?.VaChannels != null && license.VaChannels.TryGetValue(vaEngine, out value))
                    yield return string.Format(Resources.License_LicensedModel_Channel_supported_Format, text, value);
                else
                    yield return string.Format(Resources.License_LicensedModel_Channel_supported_Format, text, 0);
            }
        }

        /// <summary>
        /// A null license produces no feature lines; otherwise there is one "supported: yes" line
        /// for each of the two checked flags that is set.
        /// </summary>
        private static IEnumerable<string> GetFeatureLicenses(License license)
        {
            if (license == null)
                yield break;

            var format = "{0} supported: yes";

            if (license.FeatureFlags.HasFlag(LicenseFeatures.NedapAccessControlProduction))
                yield return string.Format(format, "NEDAP AEOS Access Control");
            if (license.FeatureFlags.HasFlag(LicenseFeatures.SecuritySystemIntegrations))
                yield return string.Format(format, "Security system integrations");
        }

        /// <summary>
        /// Stores the license and rebuilds Edition and LicenseDetails: a header, then key, expiry,
        /// support end and channel count, then engine, model and feature lines. A null license
        /// gives a "none" key, blank dates and zero channels, but still shows engine and model
        /// lines.
        /// </summary>
        private void SetLicense(License license)
        {
            _license = license;

            var builder = new List<string> { Resources.License_License_details };

            if (_license != null)
            {
                Edition = LicenseHelpers.GetLicenseEditionName(_license).ToUi();
                // The "D" format gives the hyphenated 8-4-4-4-12 form, upper-cased with the
                // invariant culture.
                builder.Add(string.Format(Resources.License_Key_Format, license.PurchaseId.ToString("D").ToUpper(CultureInfo.InvariantCulture)));

                // Dates are converted to local time and shortened; a missing date shows the
                // "never" resource text instead.
                builder.Add(string.Format(
                    Resources.License_Expiry_date_Format,
                    license.ExpirationDate.HasValue ? license.ExpirationDate.Value.ToLocalTime().ToShortDateString() : Resources.ExpirationDate_Never));

                builder.Add(string.Format(
                    Resources.License_SubscriptionValid_Format,
                    license.EndOfSupportDate.HasValue ? license.EndOfSupportDate.Value.ToLocalTime().ToShortDateString() : Resources.EndOfSupportDate_Never));

                builder.Add(string.Format(Resources.License_Channels_supported_Format, license.ChannelCount));
            }
            else
            {
                Edition = Resources.License_NoLicesne;
                builder.Add(string.Format(Resources.License_Key_Format, Resources.License_None));
                builder.Add(string.Format(Resources.License_Expiry_date_Format, ""));
                builder.Add(string.Format(Resources.License_SubscriptionValid_Format, ""));
                builder.Add(string.Format(Resources.License_Channels_supported_Format, 0));
            }

            builder.AddRange(GetVAEngineLicenses(license));
            builder.AddRange(GetModelLicenses(license));
            builder.AddRange(GetFeatureLicenses(license));

            // Null entries, such as a missing resource string, are dropped before the lines are
            // joined with the platform newline.
            LicenseDetails = string.Join(
                Environment.NewLine,
                builder.Where(x => x != null));
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Snapshot of the page and counter used only to restore the wizard after a cancelled
        /// operation.
        /// </summary>
        private struct StepInfo
        {
            #region Public Properties

            public int Step { get; set; }
            public ActivationWizardStepViewKind StepKind { get; set; }

            #endregion
        }

        #endregion
    }
}

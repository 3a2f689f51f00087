/*
 * Drives the backup and restore wizard by keeping one table of every possible step, keyed by step
 * kind, and copying a subset of it into the active step list whenever FlowKind changes. Each step
 * carries delegates that the wizard base calls on entering, on cancel, on moving forward and to
 * decide whether Next, Previous and Cancel are enabled, and these delegates hand the real work to
 * the child backup and restore view models. Progress is read from whichever child matches the
 * current flow. The constructor builds every step, sets FlowKind to Backup and calls Start.
 */
using System;
using System.Collections.Generic;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views.Wizards;
using Garvanex.Wizards.Infrastructure.Tools;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
    public class BackupRestoreViewModel : WizardViewModelBase
    {
        private FlowKind _flowKind;

        [NotifyPropertyChanged(false)]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Each step object is created once in the constructor, and SetFlow only copies references
        /// from here, so the same step instance is reused by every flow and every restart.
        /// </summary>
        private readonly Dictionary<BackupRestoreStepKind, WizardStep> _allSteps = new Dictionary<BackupRestoreStepKind, WizardStep>();

        public FlowKind FlowKind
        {
            get { return _flowKind; }
            set
            {
                // Assigning the current flow again neither rebuilds nor restarts the steps;
                // Restart covers that case.
                if (_flowKind == value)
                    return;

                using (new UpdateManager(this))
                {
                    // SetFlow runs before the value is stored, so the step list already matches
                    // the new flow by the time the changed FlowKind is stored.
                    SetFlow(value);

                    SetProperty(ref _flowKind, value);
                }
            }
        }

        [NotifyPropertyChanged(false)]
        public int Percent
        {
            get
            {
                // Failed flows have no progress source and report 0.
                switch (_flowKind)
                {
                    case FlowKind.Backup:
                        return BackupViewModel.Percent;
                    case FlowKind.Restore:
                        return RestoreViewModel.Percent;
                    default:
                        return 0;
                }
            }
        }

        public ICommand RestartCommand { get; }

        public BackupViewModel BackupViewModel { get; }

        public RestoreViewModel RestoreViewModel { get; }

        public BackupRestoreViewModel()
        {
            Caption = "Backup and restore wizard";

            CreateNavigationCommands();

            BackupViewModel = new BackupViewModel(this);
            RestoreViewModel = new RestoreViewModel(this);

            _allSteps.Add(BackupRestoreStepKind.Start, new BackupRestoreWizardStep(BackupRestoreStepKind.Start)
            {
                CanExecuteNextStepDelegate =  () => true,
                CanExecuteCancelDelegate = () => true
            });
            // Entering loads the backup settings; Next stays disabled until CanBackup holds, and
            // moving forward also depends on the ConfirmOverwrite result.
            _allSteps.Add(BackupRestoreStepKind.BackupOptions, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupOptions)
            {
                EnterDelegate = _ =>
                {
                    BackupViewModel.Load(false);
                },
                CanExecuteNextStepDelegate = () => BackupViewModel.CanBackup(),
                CanExecutePreviousStepDelegate = () => true,
                CanExecuteCancelDelegate = () => true,
                OnForward = () => BackupViewModel.ConfirmOverwrite(),
                IsIndexed = true,
                IndexGroup = 1
            });
            // The backup starts as soon as this step is entered, and cancelling here is forwarded
            // to the backup view model; no Next delegate is set on this step.
            _allSteps.Add(BackupRestoreStepKind.BackupProgress, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupProgress)
            {
                EnterDelegate = _ =>
                {
                    BackupViewModel.StartBackup();
                },
                CancelDelegate = () =>
                {
                    BackupViewModel.Cancel();
                },
                CanExecuteCancelDelegate = () => true
            }); 
            // Success and failure steps are end pages with no delegates attached.
            _allSteps.Add(BackupRestoreStepKind.BackupSuccess, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupSuccess));
            _allSteps.Add(BackupRestoreStepKind.RestorePoints, new BackupRestoreWizardStep(BackupRestoreStepKind.RestorePoints)
            {
                EnterDelegate = _ =>
                {
                    RestoreViewModel.LoadRestorePoints(false);
                },
                CanExecuteNextStepDelegate = () => RestoreViewModel.HasApplicableRestorePoint(),
                CanExecutePreviousStepDelegate = () => true,
                CanExecuteCancelDelegate = () => true,
                IsIndexed = true,
                IndexGroup = 1
            });
            _allSteps.Add(BackupRestoreStepKind.RestoreOptions, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreOptions)
            {
                EnterDelegate = _ =>
                {
                    RestoreViewModel.LoadRestoreOptions();
                },
                CanExecuteNextStepDelegate = () => RestoreViewModel.CanRestore(),
                CanExecutePreviousStepDelegate = () => true,
                CanExecuteCancelDelegate = () => true,
                IsIndexed = true,
                IndexGroup = 2,
                OnForward = () =>
                    (Equals(_steps[CurrentStepIndex + 1].ViewKind, BackupRestoreStepKind.RestoreOptions2) || ServerHelpers.CheckServer())
            });
            _allSteps.Add(BackupRestoreStepKind.RestoreOptions2, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreOptions2)
            {
                CanExecuteNextStepDelegate = () => true,
                CanExecutePreviousStepDelegate = () => true,
                CanExecuteCancelDelegate = () => true,
                IsIndexed = true,
                IndexGroup = 3,
                OnForward = () => ShowRestoreWarning() && ServerHelpers.CheckServer()
            });
            _allSteps.Add(BackupRestoreStepKind.RestoreProgress, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreProgress)
            {
                EnterDelegate = _ =>
                {
                    RestoreViewModel.StartRestore();
                }
            });
            _allSteps.Add(BackupRestoreStepKind.RestoreSuccess, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreSuccess)); _allSteps.Add(BackupRestoreStepKind.BackupFailed, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupFailed)); _allSteps.Add(BackupRestoreStepKind.RestoreFailed, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreFailed));


            RestartCommand = new HardCommand(ExecuteRestartCommand, CanExecuteRestartCommand);

            // Sets the initial flow through the setter, which rebuilds the step list through
            // SetFlow whenever the value actually changes.
            FlowKind = FlowKind.Backup;

            Start();
        }


        /// <summary>
        /// Updates stay suspended while the flow is switched and the wizard restarted, and the
        /// finally block resumes them even if either step throws.
        /// </summary>
        public void Restart(FlowKind flowKind)
        {
            SuspendUpdates();
            try
            {
                FlowKind = flowKind;
                // When the flow changed, SetFlow has already called Start; this check skips
                // calling Start again when the wizard already shows the Start step.
                if (!Equals(CurrentStep?.ViewKind, BackupRestoreStepKind.Start))
                    Start();
            }
            finally
            {
                ResumeUpdates();
            }
        }

        /// <summary>
        /// Restart is always available, whatever the current step.
        /// </summary>
        private bool CanExecuteRestartCommand()
        {
            return true;
        }

        private void ExecuteRestartCommand()
        {
            // Restart also starts again when the flow is already Backup (the FlowKind setter
            // alone would do nothing then).
            Restart(FlowKind.Backup);
        }

        private void SetFlow(FlowKind kind)
        {
            // The wizard is stopped before its step list is cleared and refilled, and Start is
            // called again at the end.
            Stop();
            _steps.Clear();

            switch (kind)
            {
                case FlowKind.Backup:
                    _steps.Add(_allSteps[BackupRestoreStepKind.Start]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.BackupOptions]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.BackupProgress]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.BackupSuccess]);
                    break;

                case FlowKind.Restore:
                    _steps.Add(_allSteps[BackupRestoreStepKind.Start]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.RestorePoints]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.RestoreOptions]);
                    // A Cross server adds RestoreOptions2, so a restore flow has six steps instead
                    // of five.
                    if (InformationHelper.GetServerProductType() == ServerProductType.Cross)
                        _steps.Add(_allSteps[BackupRestoreStepKind.RestoreOptions2]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.RestoreProgress]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.RestoreSuccess]);
                    break;

                // The failure flows consist of one step each.
                case FlowKind.BackupFailed:
                    _steps.Add(_allSteps[BackupRestoreStepKind.BackupFailed]);
                    break;

                case FlowKind.RestoreFailed:
                    _steps.Add(_allSteps[BackupRestoreStepKind.RestoreFailed]);
                    break;

                default:
                    // This throws after Stop and Clear have run, so an unknown kind leaves the
                    // step list empty.
                    throw new ArgumentOutOfRangeException();
            }

            Start();
        }

        private bool ShowRestoreWarning()
        {
            // Returns true only when the user answers Yes; any other answer keeps the wizard on
            // the current step.
            return DialogUtils.ShowConfirmation(Resources.RestoreViewModel_Warn_Header, Resources.RestoreViewModel_Warn_Text, Resources.RestoreViewModel_Confirmation, System.Windows.Forms.MessageBoxIcon.Exclamation).DialogResult == System.Windows.Forms.DialogResult.Yes;
        }
    }
}

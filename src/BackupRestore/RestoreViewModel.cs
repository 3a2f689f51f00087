/*
 * Drives the restore page of the same wizard. Restore points come either from a folder listing
 * shown in RestorePointsViewModel or from a single opened file, and RestorePointSelectionKind
 * chooses which one counts. LoadRestoreOptions sets the group boxes from what the chosen point
 * contains. StartRestore runs RestoreInternal on a worker task, which makes a full safety backup,
 * stops the services, restores the ticked groups and restarts the services on success. The shared
 * callbacks split Percent into a 0–50 backup half and a 50–100 restore half, and ProcessTask turns
 * the outcome into wizard navigation.
 */
namespace Garvanex.Wizards.BackupRestore
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Wizards.Infrastructure.Tools;

    using CentralServer;

    public class RestoreViewModel : ChangeableViewModel, IRestoreEventHandler, IBackupEventHandler
    {
        private readonly BackupRestoreViewModel _parent;
        /// <summary>
        /// Folder listing shared with RestorePointsViewModel; ReadFolder replaces its contents.
        /// </summary>
        private readonly UiBindingList<RestorePointGridItem> _restorePoints;

        private bool _includeAudit;

        private bool _includeCloud;

        private bool _includeConfiguration;

        private bool _includeEvents;

        private bool _includeTags;

        private bool _includeVca;

        private bool _isLoaded;

        /// <summary>
        /// Passed unchanged to the restore call.
        /// </summary>
        private bool _resetRecordingServers;

        /// <summary>
        /// Point read from a file picked in the open dialog; used only while the selection kind is
        /// File.
        /// </summary>
        private RestorePointGridItem _restorePoint;

        private RestorePointSelectionKind _restorePointSelectionKind;

        /// <summary>
        /// Non-null only between StartRestore and the end of ProcessTask; RestoreInternal also
        /// cancels it to stop its own run.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        public RestoreViewModel(BackupRestoreViewModel parent)
        {
            // Starts in folder mode, so RestorePoint follows the grid's current row until the kind
            // is changed.
            _restorePointSelectionKind = RestorePointSelectionKind.Folder;
            _restorePoints = new UiBindingList<RestorePointGridItem>();

            _parent = parent;
            // Captured from the constructing thread. RestoreInternal blocks on it with Send for
            // its question and for stopping services, so it must be the UI context.
            SynchronizationContext = SynchronizationContext.Current;

            SelectFileCommand = new HardCommand(ExecuteSelectFileCommand, CanExecuteSelectFileCommand);
            SelectFolderCommand = new HardCommand(ExecuteSelectFolderCommand, CanExecuteSelectFolderCommand);

            RestorePointsViewModel = new RestorePointsViewModel(_restorePoints);
            // A new grid selection refreshes this page, which in turn refreshes the parent through
            // the handler wired below.
            RestorePointsViewModel.StateChanged += RestorePointsViewModel_CurrentChanged;
            StateChanged += RestoreViewModel_StateChanged;
        }

        [NotifyPropertyChanged(false)]
        public bool AllowChangeAudit { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool AllowChangeConfiguration { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool AllowChangeEvents { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool AllowChangeVca { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool AllowChangeTags { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool AllowChangeCloud { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool AllowCloud { get; private set; } 

        [NotifyPropertyChanged(false)]
        public string Description
        {
            get
            {
                return RestorePoint?.Description;
            }
        }

        [NotifyPropertyChanged(false)]
        public string Filename { get; private set; }

        [NotifyPropertyChanged(false)]
        public string FolderName { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool IncludeAudit
        {
            get
            {
                return _includeAudit;
            }

            set
            {
                SetField2(ref _includeAudit, value);
            }
        }

        [NotifyPropertyChanged(false)]
        public bool IncludeConfiguration
        {
            get
            {
                return _includeConfiguration;
            }

            set
            {
                SetField2(ref _includeConfiguration, value);
            }
        }

        [NotifyPropertyChanged(false)]
        public bool IncludeEvents
        {
            get
            {
                return _includeEvents;
            }

            set
            {
                SetField2(ref _includeEvents, value);
            }
        }

        [NotifyPropertyChanged(false)]
        public bool IncludeVca
        {
            get
            {
                return _includeVca;
            }

            set
            {
                SetField2(ref _includeVca, value);
            }
        }

        [NotifyPropertyChanged(false)]
        public bool IncludeTags
        {
            get
            {
                return _includeTags;
            }

            set
            {
                SetField2(ref _includeTags, value);
            }
        }

        [NotifyPropertyChanged(false)]
        public bool IncludeCloud
        {
            get
            {
                return _includeCloud;
            }

            set
            {
                SetField2(ref _includeCloud, value);
            }
        }

        [NotifyPropertyChanged(false)]
        public int Percent { get; set; }

        public RestorePointSelectionKind RestorePointSelectionKind
        {
            get
            {
                return _restorePointSelectionKind;
            }

            set
            {
                // Switching kind changes what RestorePoint, Description and CanRestore see without
                // clearing either stored point.
                SetProperty2(ref _restorePointSelectionKind, value, nameof(RestorePointSelectionKind));
            }
        }

        [NotifyPropertyChanged(false)]
        public bool ResetRecordingServers
        {
            get
            {
                return _resetRecordingServers;
            }

            set
            {
                SetField2(ref _resetRecordingServers, value);
            }
        }

        public RestorePointsViewModel RestorePointsViewModel { get; }

        public ICommand SelectFileCommand { get; }

        public ICommand SelectFolderCommand { get; }

        public SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>
        /// Folder mode uses the grid's current row and File mode the point read from the chosen
        /// file; any other kind yields null, which the checks below treat as no restore point.
        /// </summary>
        private RestorePointGridItem RestorePoint
        {
            get
            {
                switch (_restorePointSelectionKind)
                {
                    case RestorePointSelectionKind.Folder:
                        return RestorePointsViewModel.Current;
                    case RestorePointSelectionKind.File:
                        return _restorePoint;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// These backup callbacks serve the safety backup made by RestoreInternal and fill the
        /// first half of the bar. As in the restore start, the worker is held for two seconds after
        /// the reset is queued.
        /// </summary>
        void IBackupEventHandler.OnBackupStarted()
        {
            Helpers.Post(
                SynchronizationContext,
                () =>
                {
                    Percent = 0;
                    UpdateState();
                });

            Thread.Sleep(2000);
        }

        /// <summary>
        /// Backup progress is halved by integer division, so 37 becomes 18 and the backup never
        /// moves the bar past 50; false is returned once cancellation has been asked for.
        /// </summary>
        bool IBackupEventHandler.OnBackupProgress(int percent)
        {
            if (_tokenSource != null && _tokenSource.IsCancellationRequested)
            {
                return false;
            }

            Helpers.Post(
                SynchronizationContext,
                () =>
                {
                    Percent = percent / 2;
                    UpdateState();
                });
            return true;
        }

        void IBackupEventHandler.OnBackupFinished()
        {
            Helpers.Post(
                SynchronizationContext,
                () =>
                {
                    // The end of the safety backup leaves the bar at the midpoint where the
                    // restore half begins.
                    Percent = 50;
                    UpdateState();
                });
        }

        void IRestoreEventHandler.OnRestoreStarted()
        {
            Helpers.Post(
                SynchronizationContext,
                () =>
                {
                    Percent = 50;
                    UpdateState();
                });

            Thread.Sleep(2000);
        }

        /// <summary>
        /// Restore progress fills the second half: 37 maps to 50 + 18 = 68, and 100 maps to 100.
        /// </summary>
        bool IRestoreEventHandler.OnRestoreProgress(int percent)
        {
            if (_tokenSource != null && _tokenSource.IsCancellationRequested)
            {
                return false;
            }

            Helpers.Post(
                SynchronizationContext,
                () =>
                {
                    Percent = 50 + (percent / 2);
                    UpdateState();
                });
            return true;
        }

        void IRestoreEventHandler.OnRestoreFinished()
        {
            Helpers.Post(
                SynchronizationContext,
                () =>
                {
                    Percent = 100;
                    UpdateState();
                });
        }

        public void Cancel()
        {
            // Trips the source shared by the callbacks and RestoreInternal; does nothing when no
            // restore is running.
            _tokenSource?.Cancel(throwOnFirstException: true);
        }

        /// <summary>
        /// True only when the current kind has a selected point and that point reports itself
        /// applicable.
        /// </summary>
        public bool HasApplicableRestorePoint()
        {
            return RestorePoint?.IsApplicable == true;
        }

        public bool CanRestore()
        {
            // Besides an applicable point, at least one local group must be ticked; a point
            // holding only cloud data leaves this false.
            return RestorePoint?.IsApplicable == true && (IncludeConfiguration || IncludeAudit || IncludeEvents || IncludeVca || IncludeTags);
        }

        /// <summary>
        /// Only the first call, or a forced one, lists the default backup directory; later calls
        /// keep the folder the user browsed to.
        /// </summary>
        public void LoadRestorePoints(bool force)
        {
            if (_isLoaded && !force)
            {
                return;
            }

            _isLoaded = true;

            FolderName = InformationHelper.GetBackupDirectory();
            ReadFolder(FolderName);
            UpdateState();
        }

        public void LoadRestoreOptions()
        {
            // Each box is ticked when the point holds that group and is changeable only then, so
            // groups missing from the backup cannot be asked for. Configuration is ticked when
            // present but is never changeable.
            IncludeConfiguration = RestorePoint?.HasConfiguration == true;
            AllowChangeConfiguration = false;

            IncludeEvents = RestorePoint?.HasEvents == true;
            AllowChangeEvents = IncludeEvents;

            IncludeAudit = RestorePoint?.HasAudit == true;
            AllowChangeAudit = IncludeAudit;

            IncludeVca = RestorePoint?.HasVca == true;
            AllowChangeVca = IncludeVca;

            IncludeTags = RestorePoint?.HasTags == true;
            AllowChangeTags = IncludeTags;

            IncludeCloud = RestorePoint?.HasCloud == true;
            AllowChangeCloud = IncludeCloud;
            // The cloud option is shown when the point has cloud data or the server is of that
            // product type, but it is ticked and changeable only when the point has cloud data.
            AllowCloud = IncludeCloud || InformationHelper.GetServerProductType() == ServerProductType.O3VideoManagementAsAService;

            UpdateState();
        }

        public void StartRestore()
        {
            _tokenSource = new CancellationTokenSource();
            var token = _tokenSource.Token;

            // The continuation is bound to the context current at this call and runs with
            // CancellationToken.None, so ProcessTask sees every outcome. The token given to
            // StartNew means a run cancelled before it starts never calls RestoreInternal.
            Task.Factory.StartNew(() => RestoreInternal(token), token).ContinueWith(ProcessTask, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool CanExecuteSelectFileCommand()
        {
            return true;
        }

        private bool CanExecuteSelectFolderCommand()
        {
            return true;
        }

        private void ExecuteSelectFileCommand()
        {
            // The dialog always opens in the default backup directory, not the folder currently
            // listed.
            var folder = InformationHelper.GetBackupDirectory();
            var dialog = new OpenFileDialog
            {
                Title = Properties.Resources.RestoreViewModel_ExecuteSelectFileCommand_Title,
                InitialDirectory = folder,
                Filter = string.Format(Properties.Resources.Backup_file_format, "lxb"),
                FilterIndex = 1
            };

            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The file is read before anything changes; if reading fails, an error is shown and
            // the previous file point and Filename stay in place.
            try
            {
                var result = InformationHelper.GetBackupResultData(dialog.FileName);
                _restorePoint = new RestorePointGridItem(result);
            }
            catch
            {
                DialogUtils.ShowError(string.Format(Properties.Resources.RestoreViewModel_ExecuteSelectFileCommand_Error_occured_while_reading_file, dialog.FileName));
                return;
            }

            // Picking a file does not switch RestorePointSelectionKind; the point is used only
            // once the kind is File.
            Filename = dialog.FileName;

            UpdateState();
        }

        private void ExecuteSelectFolderCommand()
        {
            var dialog = new FolderBrowserDialog
            {
                SelectedPath = FolderName
            };

            // A cancelled dialog keeps the current folder and list, but the state is still
            // refreshed.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                FolderName = dialog.SelectedPath;

                ReadFolder(FolderName);
            }

            UpdateState();
        }

        /// <summary>
        /// Same order of checks as the backup page. Any cancellation sends the wizard back,
        /// including a refused safety backup or a failed service stop inside RestoreInternal. A
        /// fault or a non-aborted error sets the error code and restarts in the restore failure
        /// flow, and success moves forward.
        /// </summary>
        private void ProcessTask(Task<BackupResultData> task)
        {
            try
            {
                if (_tokenSource.IsCancellationRequested)
                {
                    _parent.ExecutePreviousCommand();

                    UpdateState();
                    return;
                }

                if (task.IsCanceled)
                {
                    _parent.ExecutePreviousCommand();

                    UpdateState();
                    return;
                }

                if (task.IsFaulted)
                {
                    _parent.ErrorCode = task.Exception?.InnerException?.HResult ?? 0;
                    _parent.Restart(FlowKind.RestoreFailed);
                    return;
                }

                if (task.IsCompleted)
                {
                    if (task.Result.Succeeded)
                    {
                        _parent.ExecuteNextCommand();
                        return;
                    }

                    if (task.Result.Error == (int)ErrorCodes.ErrorCodes_Aborted)
                    {
                        _parent.ExecutePreviousCommand();

                        UpdateState();
                        return;
                    }

                    _parent.ErrorCode = task.Result.Error;
                    _parent.Restart(FlowKind.RestoreFailed);
                }
            }
            finally
            {
                _tokenSource = null;
            }
        }

        private void ReadFolder(string folder)
        {
            // Each backup found in the folder becomes a grid item, and Reset swaps the whole list
            // with the newest timestamp first.
            var backups = InformationHelper.GetAvailableBackupFiles(folder, 0, 0);
            var restorePoints = backups.Select(x => new RestorePointGridItem(x));
            _restorePoints.Reset(restorePoints.OrderByDescending(x => x.Timestamp));
        }

        /// <summary>
        /// Runs on the worker task in a fixed order: safety backup, a question if it failed,
        /// cancellation check, service stop, restore, service start.
        /// </summary>
        private BackupResultData RestoreInternal(CancellationToken token)
        {
            // The safety backup always covers all six groups, whatever is ticked, and goes to a
            // fresh time-stamped file in the default backup directory.
            var folder = InformationHelper.GetBackupDirectory();

            var filename = string.Format(Properties.Resources.Backup_file_name_format, DateTime.Now, "lxb");
            var path = Path.Combine(folder, filename);
            var description = Properties.Resources.RestoreViewModel_AutomatedBackupDescription;
            BackupResultData backupResult;
            try
            {
                backupResult = InformationHelper.BackupConfiguration(path, description, BackupFileGroup.Configuration | BackupFileGroup.Events | BackupFileGroup.Audit | BackupFileGroup.Vca | BackupFileGroup.Tags | BackupFileGroup.Cloud, this);
            }
            catch
            {
                // An exception from the safety backup is handled the same as a failed result.
                backupResult = null;
            }

            if (backupResult == null || backupResult.Succeeded == false)
            {
                // Send blocks the worker until the user answers; only No cancels, so any other
                // answer goes on with the restore without a backup.
                var dialogResult = DialogResult.Cancel;
                SynchronizationContext.Send(() => dialogResult = DialogUtils.ShowQuestion(Properties.Resources.RestoreViewModel_RestoreInternal_backupFailed, Properties.Resources.RestoreViewModel_RestoreInternal_ContinueQuestion));
                if (dialogResult == DialogResult.No)
                {
                    _tokenSource.Cancel(throwOnFirstException: true);
                }
            }

            // Throws when the user said No above or pressed Cancel during the safety backup,
            // ending the task as cancelled before any service is touched.
            token.ThrowIfCancellationRequested();

            bool servicesResult = false;
            // Stop services
            SynchronizationContext.Send(() => servicesResult = ServerManager.StopServices(true));

            // If the services could not be stopped, the run cancels itself and returns null;
            // ProcessTask checks the cancellation first, so the null result is never read.
            if (servicesResult == false)
            {
                _tokenSource.Cancel(throwOnFirstException: true);
                return null;
            }

            // Built from the ticked groups when the restore runs. Cloud is included here even
            // though CanRestore does not count it.
            var fileGroup = (IncludeConfiguration ? BackupFileGroup.Configuration : 0) |
                            (IncludeEvents ? BackupFileGroup.Events : 0) |
                            (IncludeAudit ? BackupFileGroup.Audit : 0) |
                            (IncludeVca ? BackupFileGroup.Vca : 0) |
                            (IncludeTags ? BackupFileGroup.Tags : 0) |
                            (IncludeCloud ? BackupFileGroup.Cloud : 0);
            // RestorePoint is read here, on the worker, at the moment the restore begins.
            var restoreResult = InformationHelper.RestoreConfigurationEx(RestorePoint.Path, fileGroup, _resetRecordingServers, this);
            if (restoreResult.Succeeded)
            {
                // Services are started again only after a successful restore; the result goes to
                // ProcessTask either way.
                ServerHelpers.TryStartAllServices(false);
            }

            return restoreResult;
        }

        private void RestorePointsViewModel_CurrentChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void RestoreViewModel_StateChanged(object sender, EventArgs e)
        {
            _parent.UpdateState();
        }
    }
}

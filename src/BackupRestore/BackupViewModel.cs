/*
 * Drives the backup page of a backup and restore wizard. Load fills in default groups and a
 * time-stamped file path, the user may pick another path, and StartBackup runs the backup on a
 * worker task. The backup routine reports back through the IBackupEventHandler callbacks, which
 * queue Percent updates onto the captured SynchronizationContext. Cancel trips the shared token
 * source that those callbacks check. ProcessTask then runs on the UI context and moves the parent
 * wizard forward, back, or into the failure flow.
 */
namespace Garvanex.Wizards.BackupRestore
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Wizards.Infrastructure.Tools;

    using CentralServer;

    public class BackupViewModel : ChangeableViewModel, IBackupEventHandler
    {
        /// <summary>
        /// Owner wizard; it receives state refreshes, navigation calls and the error code of a
        /// failed backup.
        /// </summary>
        private readonly BackupRestoreViewModel _parent;

        private string _description;

        private string _filename;

        /// <summary>
        /// Set only when the save dialog returned a file that already exists, so ConfirmOverwrite
        /// skips its own prompt; the Filename setter clears it.
        /// </summary>
        private bool _ignoreFileExists;

        private bool _includeAudit;

        private bool _includeCloud;

        private bool _includeConfiguration;

        private bool _includeEvents;

        private bool _includeTags;

        private bool _includeVca;

        /// <summary>
        /// Guards Load so that returning to the page keeps the user's choices unless a forced
        /// reload is asked for.
        /// </summary>
        private bool _isLoaded;

        /// <summary>
        /// Non-null only between StartBackup and the end of ProcessTask; Cancel and
        /// OnBackupProgress treat null as nothing running.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        public BackupViewModel(BackupRestoreViewModel parent)
        {
            _parent = parent;
            // Captured from the constructing thread, so the view model has to be built on the UI
            // thread for posted progress updates to land there.
            SynchronizationContext = SynchronizationContext.Current;

            SelectFileCommand = new HardCommand(ExecuteSelectFileCommand, CanExecuteSelectFileCommand);
            StateChanged += BackupViewModel_StateChanged;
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
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                SetField2(ref _description, value);
            }
        }

        [NotifyPropertyChanged(false)]
        public string Filename
        {
            get
            {
                return _filename;
            }

            set
            {
                // A name not picked in the save dialog is asked about again before it is
                // overwritten.
                _ignoreFileExists = false;
                SetField2(ref _filename, value);
            }
        }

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

        public int Percent { get; set; }

        public ICommand SelectFileCommand { get; }

        public SynchronizationContext SynchronizationContext { get; set; }

        public bool AllowCloud { get; private set; }

        /// <summary>
        /// Called from the backup worker; the reset to 0 is queued to the UI context, and the
        /// callback then holds the calling thread for two seconds before returning.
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
        /// Once Cancel has run, this returns false and posts nothing; otherwise it queues the new
        /// percentage to the UI context and returns true.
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
                        Percent = percent;
                        UpdateState();
                    });
            return true;
        }

        void IBackupEventHandler.OnBackupFinished()
        {
            // Percent is set to 100 even if the last progress report was lower.
            Helpers.Post(
                SynchronizationContext,
                () =>
                    {
                        Percent = 100;
                        UpdateState();
                    });
        }

        /// <summary>
        /// Needs both a directory part and a file part: "C:\Backups\a.lxb" passes, "a.lxb" fails
        /// because its directory part is empty, and null fails because GetDirectoryName returns
        /// null. Any exception from a malformed path also counts as not ready.
        /// </summary>
        public bool CanBackup()
        {
            try
            {
                return !string.IsNullOrWhiteSpace(Path.GetDirectoryName(Filename)) && !string.IsNullOrWhiteSpace(Path.GetFileName(Filename));
            }
            catch
            {
                return false;
            }
        }

        public void Cancel()
        {
            // With throwOnFirstException true, an exception from a registered callback leaves
            // Cancel at once instead of being collected.
            _tokenSource?.Cancel(throwOnFirstException: true);
        }

        /// <summary>
        /// Returns true when the dialog already confirmed, when no file exists at Filename, or when
        /// the user answers Yes; any other answer returns false.
        /// </summary>
        public bool ConfirmOverwrite()
        {
            if (_ignoreFileExists)
            {
                return true;
            }

            if (File.Exists(Filename) == false)
            {
                return true;
            }

            if (DialogUtils.ShowConfirmation(Properties.Resources.BackupViewModel_ConfirmOverwrite_Question, string.Format(Properties.Resources.BackupViewModel_ConfirmOverwrite_Info, Path.GetFileName(Filename)), Properties.Resources.BackupViewModel_ConfirmOverwrite_Caption, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With force set, every default is reapplied, replacing the user's ticks and chosen path.
        /// </summary>
        public void Load(bool force)
        {
            if (_isLoaded && !force)
            {
                return;
            }

            _isLoaded = true;

            // Configuration is always included and its box cannot be changed; the other local
            // groups start ticked and may be cleared.
            AllowChangeConfiguration = false;

            AllowChangeEvents = true;

            AllowChangeAudit = true;

            AllowChangeVca = true;

            AllowChangeTags = true;

            IncludeConfiguration = true;

            IncludeEvents = true;

            IncludeAudit = true;

            IncludeVca = true;

            IncludeTags = true;

            // Cloud data is offered, ticked and changeable only for that server product type; on
            // any other type it stays excluded.
            AllowCloud = InformationHelper.GetServerProductType() == ServerProductType.O3VideoManagementAsAService;
            AllowChangeCloud = AllowCloud;
            IncludeCloud = AllowCloud;

            var folder = InformationHelper.GetBackupDirectory();
            var filename = string.Format(Properties.Resources.Backup_file_name_format, DateTime.Now, "lxb");
            // Assigning through the property also clears _ignoreFileExists, so a clash with an
            // existing file will still be asked about.
            Filename = Path.Combine(folder, filename);

            UpdateState();
        }

        public void StartBackup()
        {
            // Each ticked box adds its flag; with only Configuration and Events ticked the result
            // is Configuration | Events. The set is fixed here, while Filename and Description are
            // read inside the lambda when the worker runs.
            var fileGroups = (IncludeConfiguration ? BackupFileGroup.Configuration : 0) | (IncludeEvents ? BackupFileGroup.Events : 0) | (IncludeAudit ? BackupFileGroup.Audit : 0) | (IncludeVca ? BackupFileGroup.Vca : 0) | (IncludeTags ? BackupFileGroup.Tags : 0) | (IncludeCloud ? BackupFileGroup.Cloud : 0);
            _tokenSource = new CancellationTokenSource();
            var token = _tokenSource.Token;

            // The continuation is bound to the context current at this call, so StartBackup must
            // run on the UI thread; FromCurrentSynchronizationContext throws
            // InvalidOperationException when there is none. CancellationToken.None lets
            // ProcessTask run after cancellation too, while the token given to StartNew skips the
            // backup if cancelled before it starts.
            Task.Factory.StartNew(() => InformationHelper.BackupConfiguration(Filename, Description, fileGroups, this), token).ContinueWith(ProcessTask, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void BackupViewModel_StateChanged(object sender, EventArgs e)
        {
            // Keeps the parent wizard, for example whether it can move on, in step with this page.
            _parent.UpdateState();
        }
        
        private bool CanExecuteSelectFileCommand()
        {
            return true;
        }

        private void ExecuteSelectFileCommand()
        {
            // The dialog starts from the current path; if Filename cannot be split, the default
            // folder and a fresh time-stamped name are used instead.
            string folder;
            string filename;
            try
            {
                folder = Path.GetDirectoryName(Filename);
                filename = Path.GetFileName(Filename);
            }
            catch
            {
                folder = InformationHelper.GetBackupDirectory();
                filename = string.Format(Properties.Resources.Backup_file_name_format, DateTime.Now, "lxb");
            }

            var dialog = new SaveFileDialog
            {
                Title = Properties.Resources.BackupViewModel_ExecuteSelectFileCommand_Title,
                InitialDirectory = folder,
                Filter = string.Format(Properties.Resources.Backup_file_format, "lxb"),
                FilterIndex = 1,
                FileName = filename
            };

            // Cancelling the dialog leaves Filename and the flag as they were.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            Filename = dialog.FileName;
            // SaveFileDialog has already asked about overwriting, so a file picked here is not
            // asked about again. Setting Filename in any other way clears this flag.
            _ignoreFileExists = File.Exists(Filename);

            UpdateState();
        }

        /// <summary>
        /// Runs on the UI context after the worker ends. A user cancel is checked first so it
        /// always leads back. IsCompleted is also true for cancelled and faulted tasks, so those
        /// cases must be handled before the result is read.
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
                    // The HResult of the inner exception becomes the parent's error code, or 0
                    // when none is attached.
                    _parent.ErrorCode = task.Exception?.InnerException?.HResult ?? 0;
                    _parent.Restart(FlowKind.BackupFailed);
                    return;
                }

                if (task.IsCompleted)
                {
                    if (task.Result.Succeeded)
                    {
                        _parent.ErrorCode = 0;
                        _parent.ExecuteNextCommand();
                        return;
                    }

                    // A result reporting an aborted backup is handled like a cancel and sends the
                    // wizard back rather than into the failure flow.
                    if (task.Result.Error == (int)ErrorCodes.ErrorCodes_Aborted)
                    {
                        _parent.ExecutePreviousCommand();

                        UpdateState();
                        return;
                    }

                    _parent.ErrorCode = task.Result.Error;
                    _parent.Restart(FlowKind.BackupFailed);
                }
            }
            finally
            {
                // Clearing the source makes later Cancel calls and stray progress callbacks no-ops
                // until the next StartBackup.
                _tokenSource = null;
            }
        }
    }
}

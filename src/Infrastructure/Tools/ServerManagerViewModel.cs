/*
 * Holds the state behind the server manager dialog: marquee text, whether Force and Cancel are
 * visible and usable, and the commands those buttons run. Cancel marks the model cancelled and
 * closes the dialog, while force stop only raises ForceStopExecuted for subscribers to act on.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Wizards.Infrastructure.Tools
{
    public class ServerManagerViewModel : DialogViewModel
    {
        /// <summary>
        /// Backs IsForceStopEnabled and is what the force-stop can-execute check returns, so
        /// IsForceStopEnabled enables the command; IsForceStopCommandApplicable only drives the
        /// button's visibility.
        /// </summary>
        private bool _canExecuteForceStopCommand;
        private bool _isCancellable;
        private bool _isForceStopCommandApplicable;
        private string _marqueeText;
        private bool _isAutoForce;

        public ServerManagerViewModel()
        {
            ForceStopCommand = new HardCommand(ExecuteForceStopCommand, CanExecuteForceStopCommand);
            CancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
        }

        #region properties

        public bool IsAutoForce
        {
            get { return _isAutoForce; }
            set { SetProperty2(ref _isAutoForce, value, "IsAutoForce"); }
        }

        public bool IsForceStopCommandApplicable
        {
            get { return _isForceStopCommandApplicable; }
            set { SetProperty2(ref _isForceStopCommandApplicable, value, "IsForceStopCommandApplicable"); }
        }

        public bool IsCancellable
        {
            get { return _isCancellable; }
            set { SetProperty2(ref _isCancellable, value, "IsCancellable"); }
        }

        public ICommand CancelCommand { get; private set; }
        /// <summary>
        /// Set only by the cancel command and never reset, so after a cancel
        /// CanExecuteCancelCommand stays false even while IsCancellable is true.
        /// </summary>
        public bool IsCancelled { get; private set; }

        public bool IsForceStopEnabled
        {
            get { return _canExecuteForceStopCommand; }
            set { SetProperty2(ref _canExecuteForceStopCommand, value, "IsForceStopEnabled"); }
        }

        public ICommand ForceStopCommand { get; private set; }

        public string MarqueeText
        {
            get { return _marqueeText; }
            set { SetProperty2(ref _marqueeText, value, "MarqueeText"); }
        }

        #endregion


        #region private methods

        private bool CanExecuteCancelCommand()
        {
            return IsCancellable && !IsCancelled;
        }
        
        private void ExecuteCancelCommand()
        {
            // Set before closing so the command already reports it cannot run again while the
            // dialog closes.
            IsCancelled = true;
            Close(false);
        }
        
        private bool CanExecuteForceStopCommand()
        {
            return _canExecuteForceStopCommand;
        }


        private void ExecuteForceStopCommand()
        {
            OnForceStopExecuted();
        }

        #endregion

        #region Events protected 

        protected virtual void OnForceStopExecuted()
        {
            EventHandler handler = ForceStopExecuted;
            // The local copy keeps a handler removed between the null check and the call from
            // causing a NullReferenceException; with no subscribers nothing happens.
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler ForceStopExecuted;
        #endregion
    }
}

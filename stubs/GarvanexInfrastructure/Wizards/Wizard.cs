// Stand-in for the maker's wizard framework: steps, navigation and the dialog view that shows
// the view of the current step.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Views.Wizards
{
    public class WizardStep
    {
        /// <summary>The step kind; its [View] attribute names the view that shows it.</summary>
        public Enum ViewKind { get; set; }

        /// <summary>Runs on entering the step, with the step that was left (null at the start).</summary>
        public Action<WizardStep> EnterDelegate { get; set; }

        public Action CancelDelegate { get; set; }

        public Func<bool> CanExecuteNextStepDelegate { get; set; }

        public Func<bool> CanExecutePreviousStepDelegate { get; set; }

        public Func<bool> CanExecuteCancelDelegate { get; set; }

        /// <summary>Asked before moving forward; false keeps the page.</summary>
        public Func<bool> OnForward { get; set; }

        public bool IsIndexed { get; set; }

        public int IndexGroup { get; set; }
    }

    public class WizardViewModelBase : DialogViewModel
    {
        protected readonly List<WizardStep> _steps = new List<WizardStep>();

        public IList<WizardStep> Steps => _steps;

        [NotifyPropertyChanged(false)]
        public WizardStep CurrentStep { get; private set; }

        [NotifyPropertyChanged(false)]
        public int CurrentStepIndex { get; private set; } = -1;

        /// <summary>The step whose view is shown.</summary>
        [NotifyPropertyChanged(false)]
        public WizardStep DisplayStep { get; private set; }

        public ICommand NextCommand { get; private set; }

        public ICommand PreviousCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand ExitCommand { get; private set; }

        public ICommand HelpCommand { get; private set; }

        protected void CreateNavigationCommands()
        {
            NextCommand = new HardCommand(ExecuteNextCommand, () => CurrentStep?.CanExecuteNextStepDelegate?.Invoke() == true);
            PreviousCommand = new HardCommand(ExecutePreviousCommand, () => CurrentStep?.CanExecutePreviousStepDelegate?.Invoke() == true);
            CancelCommand = new HardCommand(ExecuteCancelCommand, () => CurrentStep?.CanExecuteCancelDelegate?.Invoke() == true);
            ExitCommand = new HardCommand(() => Close(false));
            HelpCommand = new HardCommand(() => { }, () => false);
        }

        /// <summary>Begins at the first step.</summary>
        public void Start()
        {
            MoveTo(0);
        }

        /// <summary>Leaves the current step; no step is shown until Start.</summary>
        public void Stop()
        {
            CurrentStepIndex = -1;
            CurrentStep = null;
        }

        public void ExecuteNextCommand()
        {
            if (CurrentStep?.OnForward != null && !CurrentStep.OnForward())
            {
                UpdateState();
                return;
            }

            MoveTo(CurrentStepIndex + 1);
        }

        public void ExecutePreviousCommand()
        {
            MoveTo(CurrentStepIndex - 1);
        }

        private void ExecuteCancelCommand()
        {
            if (CurrentStep?.CancelDelegate != null)
            {
                CurrentStep.CancelDelegate();
            }
            else
            {
                Close(false);
            }
        }

        private void MoveTo(int index)
        {
            if (index < 0 || index >= _steps.Count)
            {
                return;
            }

            var previous = CurrentStep;
            CurrentStepIndex = index;
            CurrentStep = _steps[index];
            DisplayStep = CurrentStep;
            OnPropertyChanged(nameof(DisplayStep));
            CurrentStep.EnterDelegate?.Invoke(previous);
            UpdateState();
        }
    }

    /// <summary>Shows the view of the wizard's current step and swaps it when the step changes.</summary>
    public class WizardDialogView : GarvanexXtraView
    {
        private Control _view;
        private Enum _viewKind;

        public WizardViewModelBase WizardViewModel => (WizardViewModelBase)ViewModel;

        protected override void BindViewModel()
        {
            WizardViewModel.PropertyChanged += WizardViewModel_PropertyChanged;
            DisplayStep();
        }

        protected override void UnbindViewModel()
        {
            WizardViewModel.PropertyChanged -= WizardViewModel_PropertyChanged;
            ControlBindings.Clear();
            Display(null);
        }

        private void WizardViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(WizardViewModelBase.DisplayStep))
            {
                if (IsHandleCreated && InvokeRequired)
                {
                    BeginInvoke((Action)DisplayStep);
                }
                else
                {
                    DisplayStep();
                }
            }
        }

        private void DisplayStep()
        {
            var kind = WizardViewModel.DisplayStep?.ViewKind;
            if (kind == null || Equals(kind, _viewKind) && _view != null)
            {
                return;
            }

            var attribute = kind.GetType().GetField(kind.ToString()).GetCustomAttribute<ViewAttribute>();
            _viewKind = kind;
            var view = (GarvanexXtraView)Activator.CreateInstance(attribute.ViewType);
            if (_view == null)
            {
                Size = view.Size;
            }

            view.ViewModel = ViewModel;
            Display(view);
        }

        private void Display(Control view)
        {
            SuspendLayout();
            if (view != null)
            {
                view.Dock = DockStyle.Fill;
                Controls.Add(view);
            }

            if (_view != null)
            {
                // Disposed (so unbound) before it is taken off: a grid taken off resets its
                // current row, which would otherwise reach the view model.
                _view.Dispose();
                Controls.Remove(_view);
            }

            _view = view;
            ResumeLayout();
        }
    }
}

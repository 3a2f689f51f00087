// Stand-in for the maker's view-model library: commands and the options of command bindings.
using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    public interface ICommand
    {
        bool CanExecute(object parameter);

        void Execute(object parameter);
    }

    /// <summary>A command made of an action and an optional can-execute check.</summary>
    public class HardCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public HardCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>Raised by every view model's UpdateState: all command bindings re-query.</summary>
        public static event EventHandler RequerySuggested;

        public static void InvalidateRequerySuggested()
        {
            RequerySuggested?.Invoke(null, EventArgs.Empty);
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute();
            }
        }
    }

    [Flags]
    public enum BindingOptions
    {
        Default = 0,
        BindEnabled = 1,
        DisableOnClick = 2,
        DisableOnCommandExecuting = 4,
        StayEnabled = 8,
        UpdateVisible = 16,
        UpdateWithSetEnable = 32,
        RaiseCanExecuteChanged = 64,
        ExecuteWithErrorHandling = 128,
        WaitForParentFormOrExecuteWithErrorHandling = 256,
        AddCancelBinding = 512,
        SkipValidation = 1024,
        DoNotUseErrorProvider = 2048,
        Warnings = 4096,
        OneWay = 8192
    }
}

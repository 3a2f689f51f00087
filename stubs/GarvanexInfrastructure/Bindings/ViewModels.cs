// Stand-in for the maker's view-model library: property change, change tracking, validation,
// UpdateState/StateChanged and the dialog view model that a hosting dialog closes with.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    public class PropertyChangedNotifier : INotifyPropertyChanged
    {
        private readonly List<string> _pending = new List<string>();
        private int _suspendCount;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Sets the field and announces the property when the value changed.</summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return SetProperty2(ref field, value, propertyName);
        }

        protected bool SetProperty2<T>(ref T field, T value, string propertyName)
        {
            if (!SetField2(ref field, value))
            {
                return false;
            }

            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>Sets the field only; nothing is announced.</summary>
        protected bool SetField2<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            return true;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (_suspendCount > 0)
            {
                if (!_pending.Contains(propertyName))
                {
                    _pending.Add(propertyName);
                }

                return;
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            HardCommand.InvalidateRequerySuggested();
        }

        /// <summary>Holds the announcements back until the matching ResumeUpdates.</summary>
        public void SuspendUpdates()
        {
            _suspendCount++;
        }

        public void ResumeUpdates()
        {
            if (--_suspendCount > 0)
            {
                return;
            }

            var pending = _pending.ToList();
            _pending.Clear();
            foreach (var name in pending)
            {
                OnPropertyChanged(name);
            }

            OnResumed();
        }

        protected bool IsSuspended => _suspendCount > 0;

        protected virtual void OnResumed()
        {
        }
    }

    /// <summary>A using block around changes: the announcements go out once at its end.</summary>
    public sealed class UpdateManager : IDisposable
    {
        private readonly PropertyChangedNotifier _notifier;

        public UpdateManager(PropertyChangedNotifier notifier)
        {
            _notifier = notifier;
            _notifier.SuspendUpdates();
        }

        public void Dispose()
        {
            _notifier.ResumeUpdates();
        }
    }

    /// <summary>Every failing rule is shown as an error, whatever its severity.</summary>
    public enum ValidationSeverity
    {
        Error,
        Alert
    }

    public class ChangeableViewModel : PropertyChangedNotifier, IDataErrorInfo
    {
        private readonly List<ValidationRule> _rules = new List<ValidationRule>();
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();
        private Dictionary<string, object> _announced;
        private Dictionary<FieldInfo, object> _tracked;
        private bool _updatePending;

        public event EventHandler StateChanged;

        /// <summary>Raised when the property errors change or a validation error is raised.</summary>
        public event EventHandler ValidationChanged;

        public string this[string columnName]
        {
            get
            {
                string error;
                return columnName != null && _errors.TryGetValue(columnName, out error) ? error : null;
            }
        }

        public string Error => string.Join(Environment.NewLine, _errors.Values);

        /// <summary>
        /// Announces every public property whose value changed since the last announcement (all of
        /// them the first time), then
        /// raises StateChanged and lets every command re-query CanExecute.
        /// </summary>
        public void UpdateState()
        {
            if (IsSuspended)
            {
                _updatePending = true;
                return;
            }

            var current = ReadProperties();
            var announced = _announced;
            _announced = current;
            foreach (var pair in current.ToList())
            {
                object old;
                if (announced == null || !announced.TryGetValue(pair.Key, out old) || !Equals(old, pair.Value))
                {
                    OnPropertyChanged(pair.Key);
                }
            }

            StateChanged?.Invoke(this, EventArgs.Empty);
            HardCommand.InvalidateRequerySuggested();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            if (!IsSuspended && _announced != null && propertyName != null && _announced.ContainsKey(propertyName))
            {
                _announced[propertyName] = ReadProperty(GetType().GetProperty(propertyName));
            }

            base.OnPropertyChanged(propertyName);
        }

        protected override void OnResumed()
        {
            if (_updatePending)
            {
                _updatePending = false;
                UpdateState();
            }
        }

        private Dictionary<string, object> ReadProperties()
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.CanRead && x.GetIndexParameters().Length == 0)
                .GroupBy(x => x.Name)
                .ToDictionary(x => x.Key, x => ReadProperty(x.First()));
        }

        private object ReadProperty(PropertyInfo property)
        {
            try
            {
                return property?.GetValue(this);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void AddValidationRule<TSource, TProperty>(Expression<Func<TProperty>> property, Func<TSource> source,
            Func<TSource, bool> rule, Func<TSource, string> message, ValidationSeverity severity = ValidationSeverity.Error)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            _rules.Add(new ValidationRule(name, () => rule(source()), () => message(source())));
        }

        /// <summary>Runs every rule; the failing ones become the property errors.</summary>
        public bool Validate()
        {
            var errors = new Dictionary<string, string>();
            foreach (var rule in _rules)
            {
                if (!errors.ContainsKey(rule.PropertyName) && !rule.IsValid())
                {
                    errors[rule.PropertyName] = rule.Message();
                }
            }

            if (!errors.OrderBy(x => x.Key).SequenceEqual(_errors.OrderBy(x => x.Key)))
            {
                _errors.Clear();
                foreach (var pair in errors)
                {
                    _errors.Add(pair.Key, pair.Value);
                }

                ValidationChanged?.Invoke(this, EventArgs.Empty);
            }

            return errors.Count == 0;
        }

        /// <summary>Shows the current property errors.</summary>
        public void RaiseValidationError()
        {
            ValidationChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Takes the [TrackChanges] fields' values as the unchanged state.</summary>
        public void ResetChanges()
        {
            _tracked = GetTrackedFields().ToDictionary(x => x, x => x.GetValue(this));
        }

        public bool GetHasChanges()
        {
            return _tracked == null || GetTrackedFields().Any(x => !Equals(_tracked[x], x.GetValue(this)));
        }

        private IEnumerable<FieldInfo> GetTrackedFields()
        {
            for (var type = GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(TrackChangesAttribute), false))
                    {
                        yield return field;
                    }
                }
            }
        }

        private class ValidationRule
        {
            public ValidationRule(string propertyName, Func<bool> isValid, Func<string> message)
            {
                PropertyName = propertyName;
                IsValid = isValid;
                Message = message;
            }

            public string PropertyName { get; }
            public Func<bool> IsValid { get; }
            public Func<string> Message { get; }
        }
    }

    public class ClosingEventArgs : CancelEventArgs
    {
        public ClosingEventArgs(bool isAccepted)
        {
            IsAccepted = isAccepted;
        }

        public bool IsAccepted { get; }
    }

    public interface IDialogViewModel : INotifyPropertyChanged
    {
        string Caption { get; }

        bool CanClose { get; }

        event EventHandler Closed;

        bool Close(bool accepted);
    }

    public class DialogViewModel : ChangeableViewModel, IDialogViewModel
    {
        private string _caption;
        private bool _canClose = true;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler Closed;

        public string Caption
        {
            get { return _caption; }
            set { SetProperty(ref _caption, value); }
        }

        public bool CanClose
        {
            get { return _canClose; }
            set { SetProperty(ref _canClose, value); }
        }

        /// <summary>Asks the Closing handlers (which may veto), then closes the hosting dialog.</summary>
        public bool Close(bool accepted)
        {
            var args = new ClosingEventArgs(accepted);
            Closing?.Invoke(this, args);
            if (args.Cancel)
            {
                return false;
            }

            Closed?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public void Update()
        {
            UpdateState();
        }
    }
}

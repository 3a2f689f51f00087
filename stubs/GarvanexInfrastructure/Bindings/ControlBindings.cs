// Stand-in for the maker's binding library: binds controls (or any notifying object) to view
// model properties and commands. Each binding is undone by Clear.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    public class ControlBindings
    {
        private static readonly ConditionalWeakTable<Control, BindingTarget> Targets = new ConditionalWeakTable<Control, BindingTarget>();
        private readonly List<Action> _undo = new List<Action>();

        /// <summary>The view model property a control is bound to two-way, for error display.</summary>
        public static bool TryGetBindingTarget(Control control, out object source, out string propertyName)
        {
            BindingTarget target;
            var found = Targets.TryGetValue(control, out target);
            source = found ? target.Source : null;
            propertyName = found ? target.PropertyName : null;
            return found;
        }

        public ControlBindings AddBinding<TControl, TControlProperty, TSource, TSourceProperty>(TControl control,
            Expression<Func<TControl, TControlProperty>> controlProperty, TSource source,
            Expression<Func<TSource, TSourceProperty>> sourceProperty, DataSourceUpdateMode updateMode)
            where TControl : class
        {
            return AddBinding(control, controlProperty, source, sourceProperty, null, null, updateMode);
        }

        /// <summary>Two-way: the control shows the source value and writes its changes back.</summary>
        public ControlBindings AddBinding<TControl, TControlProperty, TSource, TSourceProperty>(TControl control,
            Expression<Func<TControl, TControlProperty>> controlProperty, TSource source,
            Expression<Func<TSource, TSourceProperty>> sourceProperty, Func<TSourceProperty, TControlProperty> format = null,
            Func<TControlProperty, TSourceProperty> parse = null, DataSourceUpdateMode updateMode = DataSourceUpdateMode.OnValidation,
            bool formattingEnabled = true)
            where TControl : class
        {
            var controlMember = GetProperty(controlProperty);
            var sourceMember = GetProperty(sourceProperty);
            var updating = false;

            Action toControl = () =>
            {
                var value = sourceMember.GetValue(source);
                var shown = format != null ? format((TSourceProperty)value) : Convert(value, controlMember.PropertyType);
                if (!Equals(controlMember.GetValue(control), shown))
                {
                    updating = true;
                    try
                    {
                        controlMember.SetValue(control, shown);
                    }
                    finally
                    {
                        updating = false;
                    }
                }
            };

            EventHandler toSource = (sender, e) =>
            {
                if (updating || !sourceMember.CanWrite || sourceMember.GetSetMethod() == null)
                {
                    return;
                }

                object value;
                var shown = controlMember.GetValue(control);
                if (parse != null)
                {
                    value = parse((TControlProperty)shown);
                }
                else if (!TryConvert(shown, sourceMember.PropertyType, out value))
                {
                    return;
                }

                if (!Equals(sourceMember.GetValue(source), value))
                {
                    sourceMember.SetValue(source, value);
                }
            };

            var changedEvent = control.GetType().GetEvent(controlMember.Name + "Changed");
            if (changedEvent != null)
            {
                changedEvent.AddEventHandler(control, toSource);
                _undo.Add(() => changedEvent.RemoveEventHandler(control, toSource));
            }

            var asControl = control as Control;
            if (asControl != null)
            {
                Targets.Remove(asControl);
                Targets.Add(asControl, new BindingTarget { Source = source, PropertyName = sourceMember.Name });
                _undo.Add(() => Targets.Remove(asControl));
            }

            ObserveSource(control, source, sourceMember.Name, toControl);
            return this;
        }

        /// <summary>The control shows the source value, converted when a converter is given.</summary>
        public ControlBindings AddOneWayBinding<TControl, TControlProperty, TSource, TSourceProperty>(TControl control,
            Expression<Func<TControl, TControlProperty>> controlProperty, TSource source,
            Expression<Func<TSource, TSourceProperty>> sourceProperty, Func<TSourceProperty, TControlProperty> format = null)
            where TControl : class
        {
            var controlMember = GetProperty(controlProperty);
            var sourceMember = GetProperty(sourceProperty);
            ObserveSource(control, source, sourceMember.Name, () =>
            {
                var value = sourceMember.GetValue(source);
                controlMember.SetValue(control, format != null ? format((TSourceProperty)value) : Convert(value, controlMember.PropertyType));
            });
            return this;
        }

        /// <summary>Two notifying objects kept equal; the second one's value is taken first.</summary>
        public ControlBindings AddNotifyPropertyChangedBinding<TTarget, TTargetProperty, TSource, TSourceProperty>(TTarget target,
            Expression<Func<TTarget, TTargetProperty>> targetProperty, TSource source,
            Expression<Func<TSource, TSourceProperty>> sourceProperty, Func<TSourceProperty, TTargetProperty> format = null,
            Func<TTargetProperty, TSourceProperty> parse = null, ControlUpdateMode targetUpdateMode = ControlUpdateMode.OnPropertyChanged,
            ControlUpdateMode sourceUpdateMode = ControlUpdateMode.OnPropertyChanged)
            where TTarget : class, INotifyPropertyChanged
        {
            var targetMember = GetProperty(targetProperty);
            var sourceMember = GetProperty(sourceProperty);
            var updating = false;
            Action<Action> guarded = action =>
            {
                if (updating)
                {
                    return;
                }

                updating = true;
                try
                {
                    action();
                }
                finally
                {
                    updating = false;
                }
            };

            if (sourceUpdateMode == ControlUpdateMode.OnPropertyChanged)
            {
                ObserveObject(target, targetMember.Name, () => guarded(() =>
                {
                    var value = targetMember.GetValue(target);
                    var converted = parse != null ? parse((TTargetProperty)value) : Convert(value, sourceMember.PropertyType);
                    if (!Equals(sourceMember.GetValue(source), converted))
                    {
                        sourceMember.SetValue(source, converted);
                    }
                }));
            }

            if (targetUpdateMode == ControlUpdateMode.OnPropertyChanged)
            {
                ObserveSource(target, source, sourceMember.Name, () => guarded(() =>
                {
                    var value = sourceMember.GetValue(source);
                    var converted = format != null ? format((TSourceProperty)value) : Convert(value, targetMember.PropertyType);
                    if (!Equals(targetMember.GetValue(target), converted))
                    {
                        targetMember.SetValue(target, converted);
                    }
                }));
            }

            return this;
        }

        /// <summary>Runs the action now and each time the source property changes.</summary>
        public ControlBindings AddActionBinding<TView, TSource, TSourceProperty>(TView view, TSource source,
            Expression<Func<TSource, TSourceProperty>> sourceProperty, Action<TView, TSource> action)
            where TView : class
        {
            ObserveSource(view, source, GetProperty(sourceProperty).Name, () => action(view, source));
            return this;
        }

        /// <summary>A click runs the command; the control is enabled while the command can run.</summary>
        public ControlBindings AddCommandBinding(Control control, ICommand command, BindingOptions options = BindingOptions.Default, object parameter = null)
        {
            Action refresh = () => Invoke(control, () =>
            {
                var canExecute = command.CanExecute(parameter);
                if ((options & BindingOptions.StayEnabled) == 0)
                {
                    control.Enabled = canExecute;
                }

                if ((options & BindingOptions.UpdateVisible) != 0)
                {
                    control.Visible = canExecute;
                }
            });
            EventHandler changed = (sender, e) => refresh();
            EventHandler click = (sender, e) =>
            {
                if ((options & BindingOptions.DisableOnClick) != 0)
                {
                    control.Enabled = false;
                }

                try
                {
                    command.Execute(parameter);
                }
                finally
                {
                    refresh();
                }
            };

            control.Click += click;
            command.CanExecuteChanged += changed;
            HardCommand.RequerySuggested += changed;
            _undo.Add(() =>
            {
                control.Click -= click;
                command.CanExecuteChanged -= changed;
                HardCommand.RequerySuggested -= changed;
            });
            refresh();
            return this;
        }

        /// <summary>Binds to the command a source property holds.</summary>
        public ControlBindings AddCommandBinding<TSource>(Control control, TSource source, Expression<Func<TSource, ICommand>> command,
            BindingOptions options = BindingOptions.Default)
        {
            return AddCommandBinding(control, command.Compile()(source), options);
        }

        /// <summary>Keeps an object (an error manager) until Clear disposes it.</summary>
        public ControlBindings Register(IDisposable item)
        {
            _undo.Add(item.Dispose);
            return this;
        }

        public void Clear()
        {
            var undo = _undo.ToArray();
            _undo.Clear();
            foreach (var action in undo)
            {
                action();
            }
        }

        private void ObserveSource(object target, object source, string propertyName, Action update)
        {
            var control = target as Control;
            ObserveObject(source, propertyName, () => Invoke(control, update));
            update();
        }

        private void ObserveObject(object source, string propertyName, Action update)
        {
            var notifier = source as INotifyPropertyChanged;
            if (notifier == null)
            {
                return;
            }

            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName)
                {
                    update();
                }
            };
            notifier.PropertyChanged += handler;
            _undo.Add(() => notifier.PropertyChanged -= handler);
        }

        /// <summary>Work on a control runs on its UI thread.</summary>
        private static void Invoke(Control control, Action action)
        {
            if (control != null && control.IsHandleCreated && control.InvokeRequired)
            {
                control.BeginInvoke(action);
            }
            else if (control == null || !control.IsDisposed)
            {
                action();
            }
        }

        private static PropertyInfo GetProperty(LambdaExpression expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            var member = (MemberExpression)body;
            var owner = member.Expression?.Type ?? member.Member.DeclaringType;
            return owner.GetProperty(member.Member.Name, BindingFlags.Public | BindingFlags.Instance)
                   ?? (PropertyInfo)member.Member;
        }

        private static object Convert(object value, Type type)
        {
            object result;
            return TryConvert(value, type, out result) ? result : (type.IsValueType ? Activator.CreateInstance(type) : null);
        }

        private static bool TryConvert(object value, Type type, out object result)
        {
            result = null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is string text && text.Length == 0 && target != typeof(string))
            {
                if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                {
                    return false;
                }

                result = value == null || target == typeof(object) ? value : null;
                return true;
            }

            if (target.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }

            try
            {
                if (target == typeof(string))
                {
                    result = System.Convert.ToString(value, CultureInfo.CurrentCulture);
                }
                else if (target.IsEnum)
                {
                    result = value is string name ? Enum.Parse(target, name, true) : Enum.ToObject(target, value);
                }
                else
                {
                    var converter = TypeDescriptor.GetConverter(target);
                    result = converter.CanConvertFrom(value.GetType())
                        ? converter.ConvertFrom(null, CultureInfo.CurrentCulture, value)
                        : System.Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private class BindingTarget
        {
            public object Source;
            public string PropertyName;
        }
    }
}

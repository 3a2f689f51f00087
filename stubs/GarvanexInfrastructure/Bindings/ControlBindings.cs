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

        /// <summary>
        /// Two-way: the control shows the source value and writes its changes back, on every change
        /// (the callers pass no format or parse, and the update mode does not matter here).
        /// </summary>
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
                var shown = Convert(sourceMember.GetValue(source), controlMember.PropertyType);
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
                if (!TryConvert(controlMember.GetValue(control), sourceMember.PropertyType, out value))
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
                // As Windows Forms binding does, a control that is left shows the source's value
                // again, so a text that did not convert is replaced by the value in force.
                EventHandler validated = (sender, e) => toControl();
                asControl.Validated += validated;
                _undo.Add(() =>
                {
                    Targets.Remove(asControl);
                    asControl.Validated -= validated;
                });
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

        /// <summary>
        /// Two notifying objects kept equal both ways; the second one's value is taken first (the
        /// callers pass no format or parse and update on every change).
        /// </summary>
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

            ObserveObject(target, targetMember.Name, () => guarded(() =>
            {
                var converted = Convert(targetMember.GetValue(target), sourceMember.PropertyType);
                if (!Equals(sourceMember.GetValue(source), converted))
                {
                    sourceMember.SetValue(source, converted);
                }
            }));

            ObserveSource(target, source, sourceMember.Name, () => guarded(() =>
            {
                var converted = Convert(sourceMember.GetValue(source), targetMember.PropertyType);
                if (!Equals(targetMember.GetValue(target), converted))
                {
                    targetMember.SetValue(target, converted);
                }
            }));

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
            HardCommand.RequerySuggested += changed;
            _undo.Add(() =>
            {
                control.Click -= click;
                HardCommand.RequerySuggested -= changed;
            });
            refresh();
            return this;
        }

        /// <summary>Binds to the command a source property holds.</summary>
        public ControlBindings AddCommandBinding<TSource>(Control control, TSource source, Expression<Func<TSource, ICommand>> command)
        {
            return AddCommandBinding(control, command.Compile()(source));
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

        /// <summary>The converted value; null (the default of a value type) when it does not convert.</summary>
        private static object Convert(object value, Type type)
        {
            object result;
            TryConvert(value, type, out result);
            return result;
        }

        /// <summary>
        /// The values are of the property's type already, or texts of numbers (a port). Null or an
        /// empty text is no value for a value type; a property of type object keeps the empty text.
        /// </summary>
        private static bool TryConvert(object value, Type type, out object result)
        {
            result = null;
            if (value == null || value is string text && text.Length == 0 && type != typeof(string))
            {
                if (type.IsValueType)
                {
                    return false;
                }

                result = value == null || type == typeof(object) ? value : null;
                return true;
            }

            if (type.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }

            try
            {
                result = TypeDescriptor.GetConverter(type).ConvertFrom(null, CultureInfo.CurrentCulture, value);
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

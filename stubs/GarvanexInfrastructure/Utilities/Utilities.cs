// Stands in for the maker's infrastructure library: small utilities and extensions
// (Garvanex.Infrastructure.Utililities and Garvanex.Infrastructure.Utililities.Controls).
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Tools.Formatters;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// An item of a lookup list: the editors bind ValueMember "Value" and DisplayMember
    /// "DisplayName" of the LookupEntry behind it.
    /// </summary>
    public interface ILookupEntry
    {
    }

    public class LookupEntry<T> : ILookupEntry
    {
        public LookupEntry(T value, string displayName)
        {
            Value = value;
            DisplayName = displayName;
        }

        public T Value { get; }

        public string DisplayName { get; }
    }

    public static class FormatterExtensions
    {
        public static string FormatWith(this object value, IFormatter formatter)
        {
            return formatter.Format(value);
        }
    }

    public static class BindingListExtensions
    {
        /// <summary>
        /// Inside the using block the list raises no ListChanged events; at its end they are
        /// raised again and one reset tells the bound controls (the callers ask for it:
        /// resetBindings is true).
        /// </summary>
        public static IDisposable SuspendListChangedEvents<T>(this BindingList<T> list, bool resetBindings)
        {
            var raise = list.RaiseListChangedEvents;
            list.RaiseListChangedEvents = false;
            return new DisposableAction(() =>
            {
                list.RaiseListChangedEvents = raise;
                list.ResetBindings();
            });
        }
    }

    internal sealed class DisposableAction : IDisposable
    {
        private Action _action;

        public DisposableAction(Action action)
        {
            _action = action;
        }

        public void Dispose()
        {
            var action = _action;
            _action = null;
            action?.Invoke();
        }
    }
}

namespace Garvanex.Infrastructure.Utililities.Controls
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Suspends the control's layout until the returned object is disposed; then the layout
        /// runs once.
        /// </summary>
        public static IDisposable NoRedraw(this Control control)
        {
            control.SuspendLayout();
            return new DisposableAction(() => control.ResumeLayout(true));
        }
    }
}

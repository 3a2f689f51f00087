// Stand-in for the maker's UI library: shows the view model's property errors beside the
// editors bound to those properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Helpers
{
    public class DxPropertyErrorManager : IDisposable
    {
        private readonly Control _owner;
        private readonly ErrorProvider _errorProvider;
        private readonly List<Control> _editors = new List<Control>();
        private object _dataSource;

        public DxPropertyErrorManager(Control owner)
        {
            _owner = owner;
            _errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        }

        /// <summary>The view model whose errors are shown; null detaches it.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                Subscribe(false);
                _dataSource = value;
                Subscribe(true);
                Refresh();
            }
        }

        public void Register(Control editor)
        {
            _editors.Add(editor);
        }

        /// <summary>The error text shown beside a control, empty when none.</summary>
        public string GetError(Control control)
        {
            return _errorProvider.GetError(control);
        }

        public void Dispose()
        {
            DataSource = null;
            _errorProvider.Dispose();
        }

        private void Subscribe(bool subscribe)
        {
            var viewModel = _dataSource as ChangeableViewModel;
            if (viewModel == null)
            {
                return;
            }

            if (subscribe)
            {
                viewModel.ValidationChanged += OnChanged;
            }
            else
            {
                viewModel.ValidationChanged -= OnChanged;
            }
        }

        private void OnChanged(object sender, EventArgs e)
        {
            if (_owner.IsHandleCreated && _owner.InvokeRequired)
            {
                _owner.BeginInvoke((Action)Refresh);
            }
            else
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            foreach (var control in _editors.Concat(Descendants(_owner)).Distinct())
            {
                object source;
                string propertyName;
                if (ControlBindings.TryGetBindingTarget(control, out source, out propertyName) && ReferenceEquals(source, _dataSource))
                {
                    _errorProvider.SetError(control, ((IDataErrorInfo)source)[propertyName] ?? string.Empty);
                }
                else if (_dataSource == null)
                {
                    _errorProvider.SetError(control, string.Empty);
                }
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }

    public static class DxBiningUtils
    {
        public static void SetupErrorProvider(this Control editor, DxPropertyErrorManager manager)
        {
            manager.Register(editor);
        }
    }
}

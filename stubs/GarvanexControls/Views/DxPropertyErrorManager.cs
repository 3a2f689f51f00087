// Stand-in for the maker's UI library: shows the view model's property errors beside the
// editors bound to those properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Helpers
{
    public class DxPropertyErrorManager : IDisposable
    {
        private readonly Control _owner;
        private readonly List<Control> _editors = new List<Control>();
        private readonly Dictionary<Control, Label> _messages = new Dictionary<Control, Label>();
        private object _dataSource;

        public DxPropertyErrorManager(Control owner)
        {
            _owner = owner;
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

        public void Dispose()
        {
            DataSource = null;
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

        /// <summary>
        /// Each error is a red text laid over the view just below its editor (the view's own
        /// layout panels are left untouched). The registered editors and every other editor of the
        /// view that is bound to the data source show their errors.
        /// </summary>
        private void Refresh()
        {
            var errors = new Dictionary<Control, string>();
            var dataErrorInfo = _dataSource as IDataErrorInfo;
            foreach (var control in _editors.Concat(Descendants(_owner)).Distinct())
            {
                object source;
                string propertyName;
                if (dataErrorInfo != null && ControlBindings.TryGetBindingTarget(control, out source, out propertyName) && ReferenceEquals(source, _dataSource))
                {
                    var error = dataErrorInfo[propertyName];
                    if (!string.IsNullOrEmpty(error) && control.Visible)
                    {
                        errors[control] = error;
                    }
                }
            }

            foreach (var control in _messages.Keys.Where(x => !errors.ContainsKey(x)).ToList())
            {
                Follow(control, false);
                _messages[control].Dispose();
                _messages.Remove(control);
            }

            foreach (var pair in errors)
            {
                Label message;
                if (!_messages.TryGetValue(pair.Key, out message))
                {
                    message = new Label { AutoSize = true, ForeColor = Color.Red, BackColor = SystemColors.Control };
                    _messages.Add(pair.Key, message);
                    _owner.Controls.Add(message);
                }

                Follow(pair.Key, true);
                message.Text = pair.Value;
                message.BringToFront();
            }

            Reposition(this, EventArgs.Empty);
        }

        /// <summary>A message moves with its editor when a layout moves the editor or a panel around it.</summary>
        private void Follow(Control editor, bool follow)
        {
            for (var control = editor; control != null && control != _owner; control = control.Parent)
            {
                control.LocationChanged -= Reposition;
                control.SizeChanged -= Reposition;
                if (follow)
                {
                    control.LocationChanged += Reposition;
                    control.SizeChanged += Reposition;
                }
            }
        }

        private void Reposition(object sender, EventArgs e)
        {
            foreach (var pair in _messages)
            {
                var location = new Point(0, pair.Key.Height);
                for (var control = pair.Key; control != null && control != _owner; control = control.Parent)
                {
                    location.Offset(control.Location);
                }

                pair.Value.Location = location;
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

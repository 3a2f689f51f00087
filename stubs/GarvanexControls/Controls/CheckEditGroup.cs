// Stands in for the maker's UI library: its radio group of check editors
// (Garvanex.Controls.Helpers.CheckEditGroup). Each check editor stands for one value; exactly one
// of them is checked, and Value is the value of that one.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Garvanex.Controls.Helpers
{
    public class CheckEditGroup<T> : INotifyPropertyChanged, IEnumerable<KeyValuePair<CheckBox, T>>
    {
        private readonly List<KeyValuePair<CheckBox, T>> _items = new List<KeyValuePair<CheckBox, T>>();
        private T _value;
        private bool _hasValue;
        private bool _updating;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The value of the checked editor. Setting it checks the editor of that value and unchecks
        /// the others; a change (or the first setting) raises PropertyChanged.
        /// </summary>
        public T Value
        {
            get { return _value; }
            set
            {
                bool changed = !_hasValue || !EqualityComparer<T>.Default.Equals(_value, value);
                _value = value;
                _hasValue = true;
                UpdateChecks();
                if (changed)
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
                }
            }
        }

        public void Add(CheckBox checkEdit, T value)
        {
            _items.Add(new KeyValuePair<CheckBox, T>(checkEdit, value));
            checkEdit.CheckedChanged += CheckEdit_CheckedChanged;
        }

        /// <summary>Checks the first editor when none is checked.</summary>
        public void EnsureValue()
        {
            if (!_items.Any(x => x.Key.Checked))
            {
                Value = _items[0].Value;
            }
        }

        public IEnumerator<KeyValuePair<CheckBox, T>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void CheckEdit_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            var item = _items.First(x => x.Key == sender);
            if (item.Key.Checked)
            {
                Value = item.Value;
            }
            else
            {
                // The checked editor stays checked until another one is.
                UpdateChecks();
            }
        }

        private void UpdateChecks()
        {
            _updating = true;
            try
            {
                foreach (var item in _items)
                {
                    item.Key.Checked = _hasValue && EqualityComparer<T>.Default.Equals(item.Value, _value);
                }
            }
            finally
            {
                _updating = false;
            }
        }
    }
}

// Stands in for the maker's UI library: its lookup editor (Garvanex.Controls.Controls.GarvanexLookupEdit).
// A drop-down list (ComboBox) of the rows of Properties.DataSource. The list shows the rows'
// visible columns, the edit box the DisplayMember of the chosen row, and EditValue is the
// ValueMember of that row. A BindingList as DataSource is followed as it changes.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    public class GarvanexLookupEdit : ComboBox
    {
        private IBindingList _boundList;
        private object _editValue;
        private bool _filling;

        public GarvanexLookupEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            Properties.OwnerEdit = this;
            Properties.PropertiesChanged += (sender, e) => LoadRows();
        }

        public GarvanexControlProperties GarvanexControlProperties { get; } = new GarvanexControlProperties();

        public RepositoryItemLookUpEdit Properties { get; } = new RepositoryItemLookUpEdit();

        /// <summary>
        /// The ValueMember of the chosen row. Setting it chooses the row with that value; a value
        /// in no row is kept and shown as the "not in list" text.
        /// </summary>
        public object EditValue
        {
            get { return _editValue; }
            set
            {
                if (Equals(_editValue, value))
                {
                    return;
                }
                _editValue = value;
                SelectEditValue();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_filling && SelectedIndex >= 0)
            {
                EditValue = Properties.GetValue(Items[SelectedIndex]);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            var color = e.ForeColor;
            string text;
            if (e.Index < 0)
            {
                text = _editValue == null ? Properties.NullText : Properties.NotInListText ?? Properties.NullText;
                color = SystemColors.GrayText;
            }
            else if ((e.State & DrawItemState.ComboBoxEdit) != 0)
            {
                text = Properties.GetDisplayText(Items[e.Index]);
            }
            else
            {
                text = Properties.GetListText(Items[e.Index]);
            }
            TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Subscribe(null);
            }
            base.Dispose(disposing);
        }

        /// <summary>Loads the rows again and chooses the row of EditValue.</summary>
        private void LoadRows()
        {
            Subscribe(Properties.DataSource as IBindingList);
            _filling = true;
            try
            {
                BeginUpdate();
                Items.Clear();
                foreach (var row in Properties.GetRows())
                {
                    Items.Add(row);
                }
                EndUpdate();
                MaxDropDownItems = Math.Max(1, Math.Min(100, Properties.DropDownRows));
                DropDownWidth = Math.Max(Width, Properties.PopupWidth);
                SelectEditValue();
            }
            finally
            {
                _filling = false;
            }
            Invalidate();
        }

        private void SelectEditValue()
        {
            int index = -1;
            for (int i = 0; i < Items.Count && index < 0; i++)
            {
                if (Equals(Properties.GetValue(Items[i]), _editValue))
                {
                    index = i;
                }
            }
            bool filling = _filling;
            _filling = true;
            SelectedIndex = index;
            _filling = filling;
            Invalidate();
        }

        private void Subscribe(IBindingList list)
        {
            if (list == _boundList)
            {
                return;
            }
            if (_boundList != null)
            {
                _boundList.ListChanged -= BoundList_ListChanged;
            }
            _boundList = list;
            if (_boundList != null)
            {
                _boundList.ListChanged += BoundList_ListChanged;
            }
        }

        private void BoundList_ListChanged(object sender, ListChangedEventArgs e)
        {
            LoadRows();
        }
    }
}

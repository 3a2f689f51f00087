// Stands in for the maker's UI library: its check editor (Garvanex.Controls.Controls.GarvanexCheckEdit).
// A CheckBox whose EditValue is Checked and whose caption comes from Properties.Caption.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    public class GarvanexCheckEdit : CheckBox
    {
        public GarvanexCheckEdit()
        {
            Properties.PropertiesChanged += (sender, e) => ApplyProperties();
        }

        public GarvanexControlProperties GarvanexControlProperties { get; } = new GarvanexControlProperties();

        public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();

        /// <summary>Checked, as a bool; null sets false.</summary>
        public object EditValue
        {
            get { return Checked; }
            set { Checked = value != null && Convert.ToBoolean(value); }
        }

        /// <summary>Raised whenever Checked changes, by the user or by code.</summary>
        public event EventHandler EditValueChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ApplyProperties()
        {
            if (Properties.Caption != null)
            {
                Text = Properties.Caption;
            }
            AutoSize = Properties.AutoWidth;
        }
    }
}

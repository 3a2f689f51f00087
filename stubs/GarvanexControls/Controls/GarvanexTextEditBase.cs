// Stands in for the maker's UI library: the text editor base (Garvanex.Controls.Editors.CustomTextEdit).
// A TextBox whose EditValue is its text, with the settings of a RepositoryItemTextEdit.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Editors.CustomTextEdit
{
    public abstract class GarvanexTextEditBase : TextBox
    {
        private readonly RepositoryItemTextEdit _properties;

        protected GarvanexTextEditBase(RepositoryItemTextEdit properties)
        {
            _properties = properties;
            _properties.PropertiesChanged += (sender, e) => ApplyProperties();
        }

        public GarvanexControlProperties GarvanexControlProperties { get; } = new GarvanexControlProperties();

        /// <summary>The text; a value set here is shown as text.</summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        /// <summary>Raised on every change of the text, by the user or by code.</summary>
        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void ApplyProperties()
        {
            ReadOnly = _properties.ReadOnly;
            MaxLength = _properties.MaxLength > 0 ? _properties.MaxLength : 32767;
            CharacterCasing = _properties.CharacterCasing;
        }
    }
}

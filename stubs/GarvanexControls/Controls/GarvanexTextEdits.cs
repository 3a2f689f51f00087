// Stands in for the maker's UI library: its text and memo editors (Garvanex.Controls.Controls).
// TextBoxes whose EditValue is their text, set up by their Properties.
using System;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.Editors.CustomTextEdit;

namespace Garvanex.Controls.Controls
{
    public class GarvanexTextEdit : GarvanexTextEditBase
    {
        public GarvanexTextEdit()
            : this(new RepositoryItemTextEdit())
        {
        }

        private GarvanexTextEdit(RepositoryItemTextEdit properties)
            : base(properties)
        {
            Properties = properties;
        }

        public RepositoryItemTextEdit Properties { get; }
    }

    /// <summary>A multi-line text editor.</summary>
    public class GarvanexMemoEdit : GarvanexTextEditBase
    {
        public GarvanexMemoEdit()
            : this(new RepositoryItemMemoEdit())
        {
        }

        private GarvanexMemoEdit(RepositoryItemMemoEdit properties)
            : base(properties)
        {
            Properties = properties;
            Multiline = true;
            AcceptsReturn = true;
            ScrollBars = properties.ScrollBars;
        }

        public RepositoryItemMemoEdit Properties { get; }

        /// <summary>Accepted; the height comes from the layout.</summary>
        public bool AutoHeight { get; set; }

        /// <summary>Accepted; the scroll bars are those of Properties.ScrollBars.</summary>
        public bool AutoScrollBars { get; set; }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            ScrollBars = Properties.ScrollBars;
        }

        /// <summary>
        /// Mono keeps a text set before the handle exists wrapped at a new TextBox's default width
        /// when the handle is made in a shown parent (a wizard page is bound before it is added);
        /// wrapping it again fits it to the editor's width.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            WordWrap = false;
            WordWrap = true;
        }
    }
}

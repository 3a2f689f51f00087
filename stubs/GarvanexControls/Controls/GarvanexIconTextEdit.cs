// Stands in for the maker's UI library: its text editor with a button beside it
// (Garvanex.Controls.Editors.CustomIconTextEdit). The button ("...") is a GarvanexSimpleButton
// whose Click the views bind to a command; the editor is a GarvanexIconTextEdit.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors.CustomTextEdit;

namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    public enum ImageHorizontalAlignment
    {
        Left
    }

    public class RepositoryItemIconTextEdit : RepositoryItemTextEdit
    {
        /// <summary>Accepted; no icon is drawn in the editor.</summary>
        public Image Image { get; set; }

        public ImageHorizontalAlignment ImageHorizontalAlignment { get; set; }
    }

    public class GarvanexIconTextEdit : GarvanexTextEditBase
    {
        public GarvanexIconTextEdit()
            : this(new RepositoryItemIconTextEdit())
        {
        }

        private GarvanexIconTextEdit(RepositoryItemIconTextEdit properties)
            : base(properties)
        {
            Properties = properties;
        }

        public RepositoryItemIconTextEdit Properties { get; }
    }

    /// <summary>The editor filling the width, the button at its right.</summary>
    public class GarvanexIconTextEditButton : Panel
    {
        public GarvanexIconTextEditButton()
        {
            IconTextEdit = new GarvanexIconTextEdit { Dock = DockStyle.Fill };
            SimpleButton = new GarvanexSimpleButton { Dock = DockStyle.Right, Text = "...", Width = 30 };
            Controls.Add(IconTextEdit);
            Controls.Add(SimpleButton);
            Height = IconTextEdit.PreferredHeight;
        }

        public GarvanexIconTextEdit IconTextEdit { get; }

        public GarvanexSimpleButton SimpleButton { get; }
    }
}

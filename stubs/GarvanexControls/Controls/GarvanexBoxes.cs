// Stands in for the maker's UI library: its boxed editors (Garvanex.Controls.UserControls): the
// memo box and the text box with a button (e.g. a file name and "..." to pick it).
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors.CustomIconTextEdit;

namespace Garvanex.Controls.UserControls
{
    public class GarvanexMemoBox : GarvanexBaseUserControl
    {
        public GarvanexMemoBox()
        {
            MemoEdit = new GarvanexMemoEdit { Dock = DockStyle.Fill };
            Controls.Add(MemoEdit);
        }

        public GarvanexMemoEdit MemoEdit { get; }

        public RepositoryItemMemoEdit MemoEditProperties => MemoEdit.Properties;

        /// <summary>Largest size of the editor; 0 leaves a side free.</summary>
        public Size EditMaximumSize
        {
            get { return MemoEdit.MaximumSize; }
            set { MemoEdit.MaximumSize = value; }
        }
    }

    public class GarvanexIconEditBox : GarvanexBaseUserControl
    {
        public GarvanexIconEditBox()
        {
            GarvanexIconTextEditButton = new GarvanexIconTextEditButton { Dock = DockStyle.Fill };
            Controls.Add(GarvanexIconTextEditButton);
        }

        public GarvanexIconTextEditButton GarvanexIconTextEditButton { get; }

        public RepositoryItemIconTextEdit IconTextEditProperties => GarvanexIconTextEditButton.IconTextEdit.Properties;

        /// <summary>Largest size of the editor; 0 leaves a side free.</summary>
        public Size EditMaximumSize
        {
            get { return GarvanexIconTextEditButton.IconTextEdit.MaximumSize; }
            set { GarvanexIconTextEditButton.IconTextEdit.MaximumSize = value; }
        }

        /// <summary>Largest size of the editor with its button; 0 leaves a side free.</summary>
        public Size IconTextEditButtonMaximumSize
        {
            get { return GarvanexIconTextEditButton.MaximumSize; }
            set { GarvanexIconTextEditButton.MaximumSize = value; }
        }

        public bool IsButtonVisible
        {
            get { return GarvanexIconTextEditButton.SimpleButton.Visible; }
            set { GarvanexIconTextEditButton.SimpleButton.Visible = value; }
        }
    }
}

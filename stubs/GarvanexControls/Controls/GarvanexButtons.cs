// Stands in for the maker's UI library: its buttons (Garvanex.Controls.Controls). Plain Buttons
// carrying the style settings the designer code sets.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    public class GarvanexSimpleButton : Button
    {
        public GarvanexControlProperties GarvanexControlProperties { get; } = new GarvanexControlProperties();

        /// <summary>Accepted; the standard focus cue is drawn.</summary>
        public DefaultBoolean ShowFocusRectangle { get; set; }
    }

    /// <summary>A small image button of a view header (the help button).</summary>
    public class GarvanexHeaderIconButton : GarvanexSimpleButton
    {
        private ImageAlignToText _imageAlignToText;

        public GarvanexHeaderIconButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        /// <summary>The images of the states; accepted, no image is drawn.</summary>
        public HeaderIconButtonAppearance Appearance { get; } = new HeaderIconButtonAppearance();

        /// <summary>LeftCenter (the only one): the image at the left, before the text.</summary>
        public ImageAlignToText ImageAlignToText
        {
            get { return _imageAlignToText; }
            set
            {
                _imageAlignToText = value;
                ImageAlign = ContentAlignment.MiddleLeft;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }

        /// <summary>Accepted; the image is drawn at its size.</summary>
        public int Inflate { get; set; }

        /// <summary>Accepted; the button is square.</summary>
        public bool IsRounded { get; set; }
    }

    public class HeaderIconButtonAppearance
    {
        public Image Image { get; set; }

        public Image HoverImage { get; set; }

        public Image PressedImage { get; set; }

        public Image DisabledImage { get; set; }
    }
}

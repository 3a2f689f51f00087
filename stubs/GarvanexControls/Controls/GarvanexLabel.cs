// Stands in for the maker's UI library: its label (Garvanex.Controls.Controls.GarvanexLabel). A
// Label that sizes itself to its text; with AllowHtmlString its HTML text is shown plain.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using Garvanex.Controls.Extensions;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    public class GarvanexLabel : Label
    {
        private string _text = string.Empty;
        private bool _allowHtmlString;

        public GarvanexLabel()
        {
            AutoSize = true;
            Appearance.Changed += (sender, e) => ApplyAppearance();
        }

        public GarvanexControlProperties GarvanexControlProperties { get; } = new GarvanexControlProperties();

        public EditorAppearance Appearance { get; } = new EditorAppearance();

        /// <summary>Accepted; links are shown as text.</summary>
        public bool OpenHyperlinks { get; set; }

        public bool AllowHtmlString
        {
            get { return _allowHtmlString; }
            set { _allowHtmlString = value; Text = _text; }
        }

        /// <summary>The text as set; what is shown has its HTML tags taken out when AllowHtmlString.</summary>
        public override string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                base.Text = _allowHtmlString ? _text.StripHtml() : _text;
            }
        }

        /// <summary>The views set the text alignment only.</summary>
        private void ApplyAppearance()
        {
            TextAlign = Appearance.TextOptions.HAlignment == HorzAlignment.Center ? ContentAlignment.TopCenter : ContentAlignment.TopLeft;
        }
    }
}

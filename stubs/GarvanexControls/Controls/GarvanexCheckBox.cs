// Stands in for the maker's UI library: its check box with a description
// (Garvanex.Controls.UserControls.GarvanexCheckBox). A GarvanexCheckEdit with, below it, the
// Description in grey. The caption is CheckEditProperties.Caption, or Text where no caption is set.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Controls;

namespace Garvanex.Controls.UserControls
{
    public class GarvanexCheckBox : GarvanexBaseUserControl
    {
        private const int DescriptionIndent = 18;
        private readonly Label _description;
        private bool _isDescriptionVisible;
        private bool _showDescription;

        public GarvanexCheckBox()
        {
            _description = new Label { Dock = DockStyle.Fill, Padding = new Padding(DescriptionIndent, 0, 0, 0), ForeColor = SystemColors.GrayText, Visible = false };
            CheckEdit = new GarvanexCheckEdit { Dock = DockStyle.Top };
            Controls.Add(_description);
            Controls.Add(CheckEdit);
            CheckEdit.Properties.PropertiesChanged += (sender, e) => UpdateTexts();
        }

        public GarvanexCheckEdit CheckEdit { get; }

        public RepositoryItemCheckEdit CheckEditProperties => CheckEdit.Properties;

        public bool Checked
        {
            get { return CheckEdit.Checked; }
            set { CheckEdit.Checked = value; }
        }

        /// <summary>Accepted; the standard check box is drawn.</summary>
        public CheckStyles CheckStyle { get; set; }

        public string Description
        {
            get { return _description.Text; }
            set { _description.Text = value; UpdateTexts(); }
        }

        public bool IsDescriptionVisible
        {
            get { return _isDescriptionVisible; }
            set { _isDescriptionVisible = value; UpdateTexts(); }
        }

        /// <summary>The caption where CheckEditProperties.Caption is not set.</summary>
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; UpdateTexts(); }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateTexts();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int width = proposedSize.Width > 0 && proposedSize.Width < int.MaxValue ? proposedSize.Width : Width;
            int descriptionHeight = _showDescription
                ? TextRenderer.MeasureText(_description.Text, _description.Font, new Size(Math.Max(1, width - DescriptionIndent), 0), TextFormatFlags.WordBreak).Height
                : 0;
            return new Size(width, CheckEdit.Height + descriptionHeight);
        }

        private void UpdateTexts()
        {
            if (string.IsNullOrEmpty(CheckEditProperties.Caption))
            {
                CheckEdit.Text = Text;
            }
            _showDescription = _isDescriptionVisible && !string.IsNullOrEmpty(_description.Text);
            _description.Visible = _showDescription;
            CheckEdit.Height = CheckEdit.Font.Height + 5;
        }
    }
}

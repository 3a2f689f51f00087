// Stands in for the maker's UI library: its endless progress bar
// (Garvanex.Controls.Controls.GarvanexMarqueeProgressbar). A ProgressBar in Marquee style that,
// with Properties.ShowTitle, draws its Text over the bar.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    public class GarvanexMarqueeProgressbar : ProgressBar
    {
        public GarvanexMarqueeProgressbar()
        {
            Style = ProgressBarStyle.Marquee;
            Properties.PropertiesChanged += (sender, e) => ApplyProperties();
        }

        public GarvanexControlProperties GarvanexControlProperties { get; } = new GarvanexControlProperties();

        public RepositoryItemMarqueeProgressBar Properties { get; } = new RepositoryItemMarqueeProgressBar();

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Properties.ShowTitle)
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, System.Drawing.SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        private void ApplyProperties()
        {
            if (Properties.Appearance.Font != null)
            {
                Font = Properties.Appearance.Font;
            }
            Invalidate();
        }
    }
}

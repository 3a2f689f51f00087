// Stands in for the maker's UI library: its panel (Garvanex.Controls.Controls.GarvanexPanel). A
// Panel that draws ContentImage behind its controls at its top left corner, moved in by
// ContentImageOffset (the views align it nowhere else).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Controls.Controls
{
    public class GarvanexPanel : Panel, ISupportInitialize
    {
        private Image _contentImage;
        private Bitmap _drawnImage;
        private Point _contentImageOffset;

        public GarvanexPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        /// <summary>Accepted; the views set NoBorder, and the panel has no border.</summary>
        public new BorderStyles BorderStyle { get; set; }

        public Image ContentImage
        {
            get { return _contentImage; }
            set
            {
                _contentImage = value;
                _drawnImage?.Dispose();
                // Drawn from a 32-bit copy: under Mono a 24-bit image behind a transparent check
                // box keeps the box from drawing its glyph and caption.
                _drawnImage = value == null ? null : new Bitmap(value);
                Invalidate();
            }
        }

        /// <summary>Accepted; the views set TopLeft, where the image is drawn.</summary>
        public ContentAlignment ContentImageAlignment { get; set; }

        public Point ContentImageOffset
        {
            get { return _contentImageOffset; }
            set { _contentImageOffset = value; Invalidate(); }
        }

        /// <summary>Nothing waits for EndInit: every setting takes effect when it is set.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _drawnImage?.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (_drawnImage == null)
            {
                return;
            }
            var location = ClientRectangle.Location;
            location.Offset(_contentImageOffset);
            e.Graphics.DrawImage(_drawnImage, new Rectangle(location, _drawnImage.Size));
        }
    }
}

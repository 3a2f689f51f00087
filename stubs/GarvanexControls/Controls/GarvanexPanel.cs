// Stands in for the maker's UI library: its panel (Garvanex.Controls.Controls.GarvanexPanel). A
// Panel that draws ContentImage behind its controls at ContentImageAlignment, moved in by
// ContentImageOffset.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    public class GarvanexPanel : Panel, ISupportInitialize
    {
        private Image _contentImage;
        private Bitmap _drawnImage;
        private ContentAlignment _contentImageAlignment = ContentAlignment.MiddleCenter;
        private Point _contentImageOffset;
        private BorderStyles _borderStyle;

        public GarvanexPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public GarvanexControlProperties GarvanexControlProperties { get; } = new GarvanexControlProperties();

        public new BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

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

        public ContentAlignment ContentImageAlignment
        {
            get { return _contentImageAlignment; }
            set { _contentImageAlignment = value; Invalidate(); }
        }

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
            var area = ClientRectangle;
            var size = _drawnImage.Size;
            int x;
            int y;
            switch (_contentImageAlignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    x = area.Left + _contentImageOffset.X;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    x = area.Right - size.Width - _contentImageOffset.X;
                    break;
                default:
                    x = area.Left + (area.Width - size.Width) / 2 + _contentImageOffset.X;
                    break;
            }
            switch (_contentImageAlignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    y = area.Top + _contentImageOffset.Y;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = area.Bottom - size.Height - _contentImageOffset.Y;
                    break;
                default:
                    y = area.Top + (area.Height - size.Height) / 2 + _contentImageOffset.Y;
                    break;
            }
            e.Graphics.DrawImage(_drawnImage, new Rectangle(new Point(x, y), size));
        }
    }
}

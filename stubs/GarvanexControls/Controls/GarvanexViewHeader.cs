// Stands in for the maker's UI library: the header and footer of a view
// (Garvanex.Controls.UserControls). The header shows its Text as the page title with ControlPanel
// (for the view's own buttons) at its right; the footer holds Panel (for the command buttons)
// under a separator line.
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;

namespace Garvanex.Controls.UserControls
{
    public class GarvanexViewHeaderControl : GarvanexBaseUserControl
    {
        private readonly Label _title;
        private bool? _drawLine;

        public GarvanexViewHeaderControl()
        {
            ResizeRedraw = true;
            BackColor = SystemColors.Window;
            _title = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(12, 0, 0, 0),
                Font = new Font(Font.FontFamily, 12F, FontStyle.Bold)
            };
            ControlPanel = new Panel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            Controls.Add(_title);
            Controls.Add(ControlPanel);
            HeaderOptions = new ViewHeaderOptions(this);
        }

        public enum ViewHeaderControlMode
        {
            Default,
            ApplicationHeader,
            BigHeader,
            BigLabeledControl,
            ControlBarWithText,
            DialogHeader,
            Form,
            Information,
            LogoOnly,
            Mode3,
            ModernDarkLight,
            Status,
            Steps,
            Test,
            Title,
            Wizard
        }

        /// <summary>The page title.</summary>
        public override string Text
        {
            get { return _title.Text; }
            set
            {
                _title.Text = value;
                base.Text = value;
            }
        }

        /// <summary>Holds the view's own header buttons, at the right of the title.</summary>
        public Panel ControlPanel { get; }

        public bool IsButtonPanelVisible
        {
            get { return ControlPanel.Visible; }
            set { ControlPanel.Visible = value; }
        }

        /// <summary>Accepted; every mode shows the title and the control panel.</summary>
        public ViewHeaderControlMode HeaderMode { get; set; }

        /// <summary>Accepted; the header looks the same in a form and in a page.</summary>
        public bool IsFormHeader { get; set; }

        /// <summary>Draws a separator line along the bottom edge when true.</summary>
        public bool? DrawLine
        {
            get { return _drawLine; }
            set { _drawLine = value; Invalidate(); }
        }

        /// <summary>The same settings, as one object.</summary>
        public ViewHeaderOptions HeaderOptions { get; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_drawLine == true)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
            }
        }

        public class ViewHeaderOptions
        {
            private readonly GarvanexViewHeaderControl _owner;

            internal ViewHeaderOptions(GarvanexViewHeaderControl owner)
            {
                _owner = owner;
            }

            public ViewHeaderControlMode HeaderMode
            {
                get { return _owner.HeaderMode; }
                set { _owner.HeaderMode = value; }
            }

            public bool IsFormHeader
            {
                get { return _owner.IsFormHeader; }
                set { _owner.IsFormHeader = value; }
            }

            public string Text
            {
                get { return _owner.Text; }
                set { _owner.Text = value; }
            }
        }
    }

    public class GarvanexViewFooterControl : GarvanexBaseUserControl
    {
        private bool _isLineVisible = true;

        public GarvanexViewFooterControl()
        {
            ResizeRedraw = true;
            Padding = new Padding(0, 1, 0, 0);
            Panel = new Panel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
        }

        /// <summary>Holds the command buttons.</summary>
        public Panel Panel { get; }

        /// <summary>Whether the separator line along the top edge is drawn.</summary>
        public bool IsLineVisible
        {
            get { return _isLineVisible; }
            set { _isLineVisible = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_isLineVisible)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
            }
        }
    }
}

// Stands in for the maker's UI library: its layout containers (Garvanex.Controls.Layouts): the
// table and flow layout panels and a scrolling container whose Panel grows with its content.
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Layouts
{
    public class GarvanexTableLayoutPanel : TableLayoutPanel
    {
        public GarvanexControlProperties GarvanexControlProperties { get; } = new GarvanexControlProperties();

        /// <summary>Accepted; no grid lines are drawn.</summary>
        public Color LineColor { get; set; }

        /// <summary>Accepted; no grid lines are drawn.</summary>
        public float LineWidth { get; set; }
    }

    public class GarvanexFlowLayoutPanel : FlowLayoutPanel
    {
        public GarvanexControlProperties GarvanexControlProperties { get; } = new GarvanexControlProperties();
    }

    /// <summary>Scrolls Panel, which is docked by ControlDockStyle and sized by its content.</summary>
    public class GarvanexScrollableControl : Panel
    {
        public GarvanexScrollableControl()
        {
            AutoScroll = true;
            Panel = new Panel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            Controls.Add(Panel);
        }

        public Panel Panel { get; }

        public DockStyle ControlDockStyle
        {
            get { return Panel.Dock; }
            set { Panel.Dock = value; }
        }
    }
}

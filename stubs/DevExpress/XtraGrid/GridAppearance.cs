// Stand-in for the grid library's appearance settings (DevExpress.XtraGrid.Views.Grid.ViewInfo
// here): the colours and fonts a grid view and its RowStyle handlers set.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>Which of the appearance values are in use.</summary>
    public class GridAppearanceOptions
    {
        public bool UseBackColor { get; set; }

        public bool UseFont { get; set; }

        public bool UseForeColor { get; set; }
    }

    /// <summary>Setting a value also marks it as in use.</summary>
    public class GridAppearance
    {
        private Color _backColor;
        private Font _font;
        private Color _foreColor;

        public GridAppearanceOptions Options { get; } = new GridAppearanceOptions();

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Options.UseBackColor = true; }
        }

        public Font Font
        {
            get { return _font; }
            set { _font = value; Options.UseFont = true; }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; Options.UseForeColor = true; }
        }
    }

    public class GridViewAppearances
    {
        public GridAppearance FocusedRow { get; } = new GridAppearance();

        public GridAppearance HeaderPanel { get; } = new GridAppearance();

        /// <summary>Selected row while the grid has no focus; used only with EnableAppearanceHideSelection.</summary>
        public GridAppearance HideSelectionRow { get; } = new GridAppearance();

        public GridAppearance Row { get; } = new GridAppearance();

        public GridAppearance SelectedRow { get; } = new GridAppearance();
    }
}

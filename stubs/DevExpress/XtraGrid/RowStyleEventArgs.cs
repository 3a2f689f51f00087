// Stand-in for the grid library's row-style event data (DevExpress.XtraGrid.Views.Grid): a
// handler sets the appearance of one row before it is drawn.
using System;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }

        public GridAppearance Appearance { get; } = new GridAppearance();

        /// <summary>When true, the appearance also wins over the selected and focused row colours.</summary>
        public bool HighPriority { get; set; }
    }
}

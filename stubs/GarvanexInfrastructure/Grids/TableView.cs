// Stand-in for the maker's table view (Garvanex.Views.Grids): a view with a header and a grid
// whose rows are the items of a GridViewModel; the focused row is the view model's Current.
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;

namespace Garvanex.Views.Grids
{
    public class TableView : GarvanexXtraView
    {
        protected readonly GridControl _grid;
        protected readonly GridView _gridView;
        protected readonly GarvanexViewHeaderControl _header;

        public TableView()
        {
            _grid = new GridControl { Dock = DockStyle.Fill };
            _gridView = new GridView(_grid);
            _header = new GarvanexViewHeaderControl { Dock = DockStyle.Top };
            GridViewBinder = new GridViewBinder(_gridView);

            // The grid comes first so that the header docks above it.
            Controls.Add(_grid);
            Controls.Add(_header);
        }

        protected GridViewBinder GridViewBinder { get; }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            var model = (IGridViewModel)ViewModel;
            _gridView.DataSource = model.Items;
            // The model's current item stays current if it is listed; otherwise the focused row
            // becomes current.
            _gridView.FocusRow(model.Current);
            model.Current = _gridView.GetFocusedRow();
            _gridView.FocusedRowChanged += GridView_FocusedRowChanged;
        }

        protected override void UnbindViewModel()
        {
            _gridView.FocusedRowChanged -= GridView_FocusedRowChanged;
            _gridView.DataSource = null;

            base.UnbindViewModel();
        }

        private void GridView_FocusedRowChanged(object sender, EventArgs e)
        {
            ((IGridViewModel)ViewModel).Current = _gridView.GetFocusedRow();
        }
    }
}

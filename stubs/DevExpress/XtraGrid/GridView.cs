// Stand-in for the grid library's grid view (DevExpress.XtraGrid.Views.Grid): shows the items of a
// list in a GridControl (a DataGridView), one row per item, one cell text per column; keeps a
// focused row, sorts by a clicked column header, and lets RowStyle handlers colour each row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Each row's cell texts are computed only when Rebuild runs. Rebuild runs when the data source
    /// is set, when an IBindingList raises any ListChanged, when a column is added and when a
    /// header is clicked. It reloads every row and then focuses the item that was focused before,
    /// or else the first row. FocusedRowChanged comes from CheckFocusedRow, which stays silent
    /// until the rebuild has finished. Unlike the library's view, this one never edits, filters or
    /// groups rows.
    /// </summary>
    public class GridView : Component, ISupportInitialize
    {
        private readonly GridControl _grid;
        private readonly List<object> _rows = new List<object>();
        private object _dataSource;
        private object _focusedRow;
        private bool _rebuilding;
        private bool _sortDescending;
        private GridColumn _sortColumn;

        public GridView(GridControl grid)
        {
            _grid = grid;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeRows = false;
            _grid.BackgroundColor = SystemColors.Window;
            _grid.EnableHeadersVisualStyles = false;
            _grid.ReadOnly = true;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.CellFormatting += Grid_CellFormatting;
            _grid.CurrentCellChanged += (sender, e) => CheckFocusedRow();
            _grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            Apply();
        }

        /// <summary>Raised for a row each time its cells are formatted for drawing.</summary>
        public event EventHandler<RowStyleEventArgs> RowStyle;

        /// <summary>Raised after the rows were reloaded from a new or reset data source.</summary>
        public event EventHandler DataManagerReset;

        public event EventHandler FocusedRowChanged;

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();

        public bool AutoSelectFocusedRow { get; set; }

        /// <summary>Color.Empty: rows are not highlighted under the mouse (the only mode here).</summary>
        public Color HotTrackBackColor { get; set; }

        /// <summary>Kept only: rows are as high as their font needs.</summary>
        public int MinRowHeight { get; set; }

        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();

        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();

        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();

        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();

        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();

        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();

        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();

        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public IEnumerable<GridColumn> Columns => _grid.Columns.OfType<GridColumn>();

        /// <summary>An IList; an IBindingList's changes reload the rows.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (ReferenceEquals(_dataSource, value))
                {
                    return;
                }

                if (_dataSource is IBindingList oldList)
                {
                    oldList.ListChanged -= DataSource_ListChanged;
                }

                _dataSource = value;
                if (_dataSource is IBindingList newList)
                {
                    newList.ListChanged += DataSource_ListChanged;
                }

                Rebuild();
                DataManagerReset?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The row shown at the handle (the row's index on screen), or null.</summary>
        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _rows.Count ? _rows[rowHandle] : null;
        }

        public int FocusedRowHandle
        {
            get { return _grid.CurrentCellAddress.Y; }
            set
            {
                var column = _grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Visible);
                if (value < 0 || value >= _grid.Rows.Count || column == null)
                {
                    return;
                }

                _grid.CurrentCell = _grid.Rows[value].Cells[column.Index];
                if (AutoSelectFocusedRow)
                {
                    _grid.ClearSelection();
                    _grid.Rows[value].Selected = true;
                }
            }
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        /// <summary>Focuses the row of the item; false when the item is not shown.</summary>
        public bool FocusRow(object row)
        {
            var index = row == null ? -1 : _rows.IndexOf(row);
            if (index < 0)
            {
                return false;
            }

            FocusedRowHandle = index;
            return true;
        }

        /// <summary>Sizes every column to its caption and cell texts.</summary>
        public void BestFitColumns()
        {
            _grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public void AddColumn(GridColumn column)
        {
            _grid.Columns.Add(column);
            Rebuild();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            Apply();
        }

        /// <summary>Puts the options and appearances that a DataGridView has onto the grid.</summary>
        public void Apply()
        {
            _grid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            _grid.StandardTab = !OptionsNavigation.UseTabKey;
            _grid.MultiSelect = OptionsSelection.MultiSelect;
            _grid.RowHeadersVisible = OptionsView.ShowIndicator;

            // The views turn off both kinds of lines or neither.
            var noLines = OptionsView.ShowHorizontalLines == DefaultBoolean.False && OptionsView.ShowVerticalLines == DefaultBoolean.False;
            _grid.CellBorderStyle = noLines ? DataGridViewCellBorderStyle.None : DataGridViewCellBorderStyle.Single;

            var header = Appearance.HeaderPanel;
            if (header.Options.UseFont)
            {
                _grid.ColumnHeadersDefaultCellStyle.Font = header.Font;
            }

            if (header.Options.UseForeColor)
            {
                _grid.ColumnHeadersDefaultCellStyle.ForeColor = header.ForeColor;
            }

            if (Appearance.Row.Options.UseFont)
            {
                _grid.DefaultCellStyle.Font = Appearance.Row.Font;
            }

            // A selected row keeps the row's text colour.
            var selected = Appearance.SelectedRow;
            if (selected.Options.UseBackColor)
            {
                _grid.DefaultCellStyle.SelectionBackColor = selected.BackColor;
                _grid.DefaultCellStyle.SelectionForeColor = _grid.DefaultCellStyle.ForeColor;
            }
        }

        private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            Rebuild();
            if (e.ListChangedType == ListChangedType.Reset)
            {
                DataManagerReset?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reloads the rows in the list's order (or sorted by the sort column) and keeps the focused
        /// item focused; otherwise the first row gets the focus.
        /// </summary>
        private void Rebuild()
        {
            var focused = _focusedRow;
            _rebuilding = true;
            try
            {
                _rows.Clear();
                if (_dataSource is IList list)
                {
                    _rows.AddRange(list.Cast<object>());
                }

                if (_sortColumn != null)
                {
                    var comparer = Comparer<object>.Create(_sortColumn.CompareRows);
                    var sorted = _sortDescending ? _rows.OrderByDescending(x => x, comparer).ToList() : _rows.OrderBy(x => x, comparer).ToList();
                    _rows.Clear();
                    _rows.AddRange(sorted);
                }

                var columns = Columns.ToList();
                _grid.Rows.Clear();
                foreach (var row in _rows)
                {
                    // The cells hold strings fixed at this point, so a changed property of an item
                    // shows only after the next rebuild. The library's view reads the values again
                    // whenever it draws.
                    _grid.Rows.Add(columns.Select(x => (object)x.GetDisplayText(row)).ToArray());
                }

                if (!FocusRow(focused))
                {
                    FocusedRowHandle = 0;
                }
            }
            finally
            {
                _rebuilding = false;
            }

            CheckFocusedRow();
        }

        private void CheckFocusedRow()
        {
            if (_rebuilding)
            {
                return;
            }

            var row = GetFocusedRow();
            if (!ReferenceEquals(row, _focusedRow))
            {
                _focusedRow = row;
                FocusedRowChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            var column = (GridColumn)_grid.Columns[e.ColumnIndex];
            // Clicking the header that already sorts flips the direction, and clicking another
            // header sorts by it ascending. Only one sort column is kept here.
            _sortDescending = column == _sortColumn && !_sortDescending;
            _sortColumn = column;
            foreach (DataGridViewColumn other in _grid.Columns)
            {
                other.HeaderCell.SortGlyphDirection = SortOrder.None;
            }

            column.HeaderCell.SortGlyphDirection = _sortDescending ? SortOrder.Descending : SortOrder.Ascending;
            Rebuild();
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            if (e.RowIndex == FocusedRowHandle && Appearance.FocusedRow.Options.UseBackColor)
            {
                e.CellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
            }

            // This event is raised once for every formatted cell, so a RowStyle handler runs once
            // per cell of a row. The library raises RowStyle once per row.
            var args = new RowStyleEventArgs(e.RowIndex);
            RowStyle?.Invoke(this, args);

            // The handlers set the text colour only.
            var appearance = args.Appearance;
            // Unlike the library, which also applies the BackColor and Font a handler sets, this
            // stub uses only the ForeColor. HighPriority only lets that colour replace the
            // selection's text colour.
            if (appearance.Options.UseForeColor)
            {
                e.CellStyle.ForeColor = appearance.ForeColor;
                if (args.HighPriority)
                {
                    e.CellStyle.SelectionForeColor = appearance.ForeColor;
                }
            }
        }
    }
}

// Stand-in for the maker's grid column binder (Garvanex.Views.Grids): builds the columns of a
// table view, each reading one property of the row item type.
using System;
using System.Linq.Expressions;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Views.Grids
{
    public class GridViewBinder
    {
        private readonly GridView _view;

        public GridViewBinder(GridView view)
        {
            _view = view;
        }

        /// <summary>Adds the column that create builds; returns the binder for the next one.</summary>
        public GridViewBinder AddColumn(Func<GridViewBinder, GridColumn> create)
        {
            _view.AddColumn(create(this));
            return this;
        }

        /// <summary>A column of the property's values, sorted by value.</summary>
        public GridColumn NewColumn<TItem, TValue>(string caption, int width, Expression<Func<TItem, TValue>> property)
        {
            var getter = property.Compile();
            return new GridColumn
            {
                Caption = caption,
                Width = width,
                ValueGetter = x => x is TItem ? (object)getter((TItem)x) : null
            };
        }

        /// <summary>A column of the property's values as text, sorted by that text.</summary>
        public GridColumn NewTextColumn<TItem, TValue>(string caption, int width, Expression<Func<TItem, TValue>> property)
        {
            var column = NewColumn(caption, width, property);
            column.DisplayTextComparer = StringComparer.CurrentCulture;
            return column;
        }
    }
}

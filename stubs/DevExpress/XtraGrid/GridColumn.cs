// Stand-in for the grid library's column (DevExpress.XtraGrid.Columns): a text column whose cells
// show one value of each row item.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : DataGridViewTextBoxColumn
    {
        public GridColumn()
        {
            SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        public string Caption
        {
            get { return HeaderText; }
            set { HeaderText = value; }
        }

        /// <summary>Reads the column's value from a row item.</summary>
        public Func<object, object> ValueGetter { get; set; }

        /// <summary>Turns a value into its cell text; null: the value's ToString.</summary>
        public Func<object, string> DisplayTextFormatter { get; set; }

        /// <summary>When set, sorting compares the cell texts with it; otherwise the values.</summary>
        public IComparer<string> DisplayTextComparer { get; set; }

        public object GetRowValue(object row)
        {
            return row == null || ValueGetter == null ? null : ValueGetter(row);
        }

        public string GetDisplayText(object row)
        {
            var value = GetRowValue(row);
            return DisplayTextFormatter != null ? DisplayTextFormatter(value) : value?.ToString() ?? string.Empty;
        }

        public int CompareRows(object x, object y)
        {
            return DisplayTextComparer != null
                ? DisplayTextComparer.Compare(GetDisplayText(x), GetDisplayText(y))
                : Comparer<object>.Default.Compare(GetRowValue(x), GetRowValue(y));
        }
    }
}

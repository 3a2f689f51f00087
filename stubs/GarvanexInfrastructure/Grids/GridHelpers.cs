// Stand-in for the maker's grid helpers (Garvanex.Controls.Grids.Helpers): the house settings of
// a grid view, the column settings a table view's binder chains, and the comparers they use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Infrastructure.Tools.Formatters;

namespace Garvanex.Controls.Grids.Helpers
{
    public static class Comparers
    {
        /// <summary>Compares texts by the current culture's rules.</summary>
        public static IComparer<string> DefaultStringComparer { get; } = StringComparer.CurrentCulture;
    }

    public static class GridViewExtensions
    {
        /// <summary>The house look: a plain list, no row indicator, fixed column order.</summary>
        public static GridView DefaultUi(this GridView view)
        {
            view.OptionsView.ShowIndicator = false;
            view.OptionsCustomization.AllowColumnMoving = false;
            view.Apply();
            return view;
        }

        /// <summary>One row at a time; the focused row is the selected one.</summary>
        public static GridView SingleSelect(this GridView view)
        {
            view.OptionsSelection.MultiSelect = false;
            view.AutoSelectFocusedRow = true;
            view.Apply();
            return view;
        }

        /// <summary>The stand-in grid never edits its rows: nothing to change.</summary>
        public static GridView Readonly(this GridView view)
        {
            return view;
        }

        /// <summary>Every column caption starts with a capital letter.</summary>
        public static GridView CapitalizeColumnCaptions(this GridView view)
        {
            foreach (var column in view.Columns)
            {
                var caption = column.Caption;
                if (!string.IsNullOrEmpty(caption))
                {
                    column.Caption = char.ToUpper(caption[0], CultureInfo.CurrentCulture) + caption.Substring(1);
                }
            }

            return view;
        }
    }

    public static class GridColumnExtensions
    {
        /// <summary>The cells show the column's values as the formatter writes them.</summary>
        public static GridColumn FormatWith(this GridColumn column, IFormatter formatter)
        {
            column.DisplayTextFormatter = formatter.Format;
            return column;
        }

        /// <summary>Sorting compares the cell texts with the comparer.</summary>
        public static GridColumn CompareWith(this GridColumn column, IComparer<string> comparer)
        {
            column.DisplayTextComparer = comparer;
            return column;
        }

        /// <summary>Center centres the cells and the caption; Near leaves them at the left.</summary>
        public static GridColumn AlignText(this GridColumn column, HorzAlignment alignment)
        {
            var aligned = alignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.NotSet;
            column.DefaultCellStyle.Alignment = aligned;
            column.HeaderCell.Style.Alignment = aligned;
            return column;
        }
    }
}

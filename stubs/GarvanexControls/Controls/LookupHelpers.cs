// Stands in for the maker's UI library: its lookup helpers (Garvanex.Controls.Helpers.LookupHelpers),
// which set up a lookup editor's Properties for a list of rows.
using System;
using System.Collections;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Helpers
{
    public static class LookupHelpers
    {
        /// <summary>Shows lookup entries: DisplayName in the editor and the list, Value as the value.</summary>
        public static void FormatForLookupEntry(this RepositoryItemLookUpEdit properties)
        {
            properties.Columns.Clear();
            properties.Columns.Add(new LookUpColumnInfo("DisplayName"));
            properties.DisplayMember = "DisplayName";
            properties.ValueMember = "Value";
        }

        /// <summary>The drop-down list shows the rows, but at most maxRows without scrolling.</summary>
        public static void UpdateRowCount(this RepositoryItemLookUpEdit properties, int maxRows)
        {
            int count = properties.GetRows().Cast<object>().Count();
            properties.DropDownRows = Math.Max(1, Math.Min(count, maxRows));
        }

        /// <summary>The plain look: no null text (the list has no header, footer or lines anyway).</summary>
        public static void DefaultUi(this RepositoryItemLookUpEdit properties)
        {
            properties.NullText = string.Empty;
        }

        /// <summary>
        /// Ties a lookup editor's Properties to a list of rows, and says what the editor shows when
        /// its value is empty or in no row. Unsubscribe lets go of the list.
        /// </summary>
        public class RepositoryItemLookUpEditManager
        {
            private readonly RepositoryItemLookUpEdit _properties;

            public RepositoryItemLookUpEditManager(RepositoryItemLookUpEdit properties)
            {
                _properties = properties;
            }

            /// <summary>Text shown while the value is in no row.</summary>
            public void HandleNotInList(string text)
            {
                _properties.NotInListText = text;
            }

            /// <summary>Text shown while the value is null (the callers' emptyValue is null too).</summary>
            public void HandleEmpty(object emptyValue, string text)
            {
                _properties.NullText = text;
            }

            public void BindLookupEditSource(IList list)
            {
                _properties.DataSource = list;
            }

            /// <summary>Drops the list, so that its changes no longer reach the editor.</summary>
            public void Unsubscribe()
            {
                _properties.DataSource = null;
            }
        }
    }
}

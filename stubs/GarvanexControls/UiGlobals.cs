// Stands in for the maker's UI library: its globals (Garvanex.Controls.UiGlobals): the [Tag] string
// table and its expansion, the dialog icon, the formatters and the disabled text colour.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using Garvanex.Infrastructure.Tools.Formatters;

namespace Garvanex.Controls
{
    public static class UiGlobals
    {
        private static readonly Regex TagPattern = new Regex(@"\[[^\[\]]+\]");

        /// <summary>"[Tag]" to text; keys are matched without regard to case.</summary>
        public static IDictionary<string, string> Strings { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static Icon DefaultDialogIcon { get; set; }

        public static IFormatterCollection FormaterCollection { get; set; }

        public static Color DisabledTextColor => Color.Gray;

        public static string Tag(string key)
        {
            return "[" + key + "]";
        }

        /// <summary>
        /// Expands the [Tag]s inside the table's texts from the table itself, again and again
        /// until nothing changes (at most once per entry, so that tags naming each other stop).
        /// </summary>
        public static void ExpandStrings(IDictionary<string, string> table)
        {
            for (var pass = 0; pass <= table.Count; pass++)
            {
                var changed = false;
                foreach (var key in new List<string>(table.Keys))
                {
                    var text = Expand(table[key], table);
                    if (text != table[key])
                    {
                        table[key] = text;
                        changed = true;
                    }
                }

                if (!changed)
                {
                    return;
                }
            }
        }

        /// <summary>The text with each [Tag] of Strings replaced by its text; unknown tags stay.</summary>
        public static string ToUi(this string text)
        {
            return Expand(text, Strings);
        }

        private static string Expand(string text, IDictionary<string, string> table)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return TagPattern.Replace(text, x => table.TryGetValue(x.Value, out var value) && value != null ? value : x.Value);
        }
    }
}

// Stands in for the maker's UI library: its string extensions (Garvanex.Controls.Extensions). The
// labels show their HTML-formatted texts as plain text.
using System.Text.RegularExpressions;

namespace Garvanex.Controls.Extensions
{
    public static class HtmlTextExtensions
    {
        private static readonly Regex LineBreak = new Regex(@"<br\s*/?>", RegexOptions.IgnoreCase);
        private static readonly Regex FormatTag = new Regex(@"</?(b|i|u|s|a|href|color|backcolor|size|font|image)\b[^>]*>", RegexOptions.IgnoreCase);

        /// <summary>"&lt;b&gt;Key&lt;/b&gt;&lt;br&gt;text" gives "Key", a new line, "text".</summary>
        public static string StripHtml(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return FormatTag.Replace(LineBreak.Replace(text, "\n"), string.Empty);
        }
    }
}

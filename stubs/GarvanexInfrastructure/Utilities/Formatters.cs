// Stands in for the maker's infrastructure and data libraries: the value formatters
// (Garvanex.Infrastructure.Tools.Formatters, Garvanex.Data.Formatters).
using System;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Infrastructure.Tools.Formatters
{
    /// <summary>Turns a value into the text shown for it.</summary>
    public interface IFormatter
    {
        string Format(object value);
    }

    /// <summary>The formatters the views use (UiGlobals.FormaterCollection).</summary>
    public interface IFormatterCollection
    {
        IFormatter ResultFormatter { get; }

        IFormatter YesNoFormatter { get; }

        IFormatter EnumDisplayNameFormatter { get; }

        IFormatter GeneralDateTimeFormatter { get; }
    }

    /// <summary>null gives an empty text, any other value its text in the current culture.</summary>
    public class DefaultFormatter : IFormatter
    {
        public string Format(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
        }
    }

    public class BoolFormatter : IFormatter
    {
        private readonly string _trueText;
        private readonly string _falseText;
        private readonly string _nullText;

        public BoolFormatter(string trueText, string falseText, string nullText)
        {
            _trueText = trueText;
            _falseText = falseText;
            _nullText = nullText;
        }

        public string Format(object value)
        {
            return value == null ? _nullText : (Convert.ToBoolean(value) ? _trueText : _falseText);
        }
    }

    /// <summary>A date and time through a format such as "{0:G}", in the current culture.</summary>
    public class UniversalDateTimeFormatter : IFormatter
    {
        private readonly string _format;

        public UniversalDateTimeFormatter(string format)
        {
            _format = format;
        }

        public string Format(object value)
        {
            return value == null ? string.Empty : string.Format(CultureInfo.CurrentCulture, _format, value);
        }
    }

    /// <summary>An enum value by its [Display(Name)], or else by its name.</summary>
    public class EnumDisplayNameFormatter : IFormatter
    {
        public string Format(object value)
        {
            var enumValue = value as Enum;
            if (enumValue == null)
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            }

            return enumValue.GetEnumAttributes<DisplayAttribute>()?.FirstOrDefault()?.GetName() ?? enumValue.ToString();
        }
    }

    /// <summary>An integer in hexadecimal, e.g. 0x80070002.</summary>
    public class HexFormatter : IFormatter
    {
        public string Format(object value)
        {
            return value == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "0x{0:X}", value);
        }
    }

    /// <summary>An HTML text without its tags and entities; a line break tag becomes a new line.</summary>
    public class HtmlToPlainTextFormatter : IFormatter
    {
        public string Format(object value)
        {
            var html = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            html = Regex.Replace(html, @"<br\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty));
        }
    }

    /// <summary>A colour as an HTML colour, e.g. #FF0000 or Red.</summary>
    public class ColorToHtmlStringFormatter : IFormatter
    {
        public string Format(object value)
        {
            return value is Color color ? ColorTranslator.ToHtml(color) : string.Empty;
        }
    }

    /// <summary>An image name as the image tag of an HTML text: &lt;image=name&gt;.</summary>
    public class ImageTypeToHtmlStringFormatter : IFormatter
    {
        public string Format(object value)
        {
            return value == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "<image={0}>", value);
        }
    }

    /// <summary>A size in bytes in the largest unit that keeps it at 1 or more, e.g. 1.5 KB.</summary>
    public class BytesFormatter : IFormatter
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB" };

        private readonly double _unitSize;

        private BytesFormatter(double unitSize)
        {
            _unitSize = unitSize;
        }

        /// <summary>Units of 1024.</summary>
        public static BytesFormatter CreateBinaryByteFormatter()
        {
            return new BytesFormatter(1024);
        }

        public string Format(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var size = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            var unit = 0;
            while (Math.Abs(size) >= _unitSize && unit < Units.Length - 1)
            {
                size /= _unitSize;
                unit++;
            }

            return string.Format(CultureInfo.CurrentCulture, "{0:0.#} {1}", size, Units[unit]);
        }
    }
}

namespace Garvanex.Data.Formatters
{
    using Garvanex.Infrastructure.Tools.Formatters;

    /// <summary>A result code of the central server as its message.</summary>
    public class ResultFormatter : IFormatter
    {
        public string Format(object value)
        {
            return value == null ? string.Empty : CentralServer.CSException.GetErrorMessage(Convert.ToInt32(value, CultureInfo.InvariantCulture));
        }
    }
}

using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Data.Formatters;

namespace Garvanex.Wizards.Infrastructure
{
	/// <summary>
	/// Коллекция форматировщиков для интерфейса мастеров.
	/// </summary>
	public class Formatters : IFormatterCollection
	{

		/// <summary>
		/// Конструктор.
		/// </summary>
		public Formatters()
		{
			// All formatters are created once here; the private setters keep them fixed for the
			// life of the collection.
			EnumDisplayNameFormatter = new EnumDisplayNameFormatter();
			ImageTypeToHtmlStringFormatter = new ImageTypeToHtmlStringFormatter();
			// The enabled/disabled and yes/no formatters differ only in their localized texts.
			EnabledDisabledFormatter = new BoolFormatter(Properties.Resources.FormatterCollection_enabled, Properties.Resources.FormatterCollection_disabled, string.Empty);
			YesNoFormatter = new BoolFormatter(Properties.Resources.FormatterCollection_yes, Properties.Resources.FormatterCollection_no, string.Empty);
			// "G" is the general pattern, short date plus long time, in the current culture.
			GeneralDateTimeFormatter = new UniversalDateTimeFormatter("{0:G}");
			HexFormatter = new HexFormatter();
			ResultFormatter = new ResultFormatter();
			HtmlToPlainTextFormatter = new HtmlToPlainTextFormatter();
			ColorToHtmlStringFormatter = new ColorToHtmlStringFormatter();
			BinaryBytesFormatter = BytesFormatter.CreateBinaryByteFormatter();
			Default = new DefaultFormatter();
		}

		/// <summary>
		/// Стандартный конвертер кодов результатов Data.
		/// </summary>
		public IFormatter ResultFormatter { get; private set; }

		/// <summary>
		/// Форматтер активен/блокирован.
		/// </summary>
		public IFormatter EnabledDisabledFormatter { get; private set; }

		/// <summary>
		/// Форматтер да/нет.
		/// </summary>
		public IFormatter YesNoFormatter { get; private set; }

		/// <summary>
		/// Форматтер для изображений.
		/// </summary>
		public IFormatter ImageTypeToHtmlStringFormatter { get; private set; }

		/// <summary>
		/// Форматтер цвета в HTML-строку.
		/// </summary>
		public IFormatter ColorToHtmlStringFormatter { get; private set; }

		/// <summary>
		/// Форматтер для отображаемого имени перечислений.
		/// </summary>
		public IFormatter EnumDisplayNameFormatter { get; private set; }

		/// <summary>
		/// Форматтер для общего формата даты и/или времени.
		/// </summary>
		public IFormatter GeneralDateTimeFormatter { get; private set; }

		/// <summary>
		/// Форматтер hex.
		/// </summary>
		public IFormatter HexFormatter { get; private set; }

		/// <summary>
		/// Форматтер HTML в простой текст.
		/// </summary>
		public IFormatter HtmlToPlainTextFormatter { get; private set; }

		/// <summary>
		/// Конвертер размера в файлах.
		/// </summary>
		public IFormatter BinaryBytesFormatter { get; private set; }

		/// <summary>
		/// Обертка на null и "".
		/// </summary>
		public IFormatter Default { get; private set; }
	}
}

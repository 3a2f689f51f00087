// Stands in for the maker's localization helpers (Garvanex.Infrastructure.Localization,
// Clt.Localization).
using System.Globalization;

namespace Garvanex.Infrastructure.Localization
{
    public static class CultureInfoConfiguration
    {
        /// <summary>The culture the UI is shown in: the current UI culture.</summary>
        public static CultureInfo GetPreferredCultureInfo()
        {
            return CultureInfo.CurrentUICulture;
        }
    }
}

namespace Clt.Localization
{
    public static class NativeLocaleHelper
    {
        /// <summary>
        /// On Windows this sets the native thread locale from the UI culture; native code has no
        /// thread locale to set here, so it does nothing.
        /// </summary>
        public static void UpdateLocale()
        {
        }
    }
}

// Stands in for the maker's data library: lookup lists of enum values and its one string
// resource (Garvanex.Data.Localization, Garvanex.Data.Properties).
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Data.Localization
{
    public static class Utils
    {
        /// <summary>
        /// One entry per value, shown by its [Display(Name)] or else by its name.
        /// </summary>
        public static IEnumerable<LookupEntry<T>> ToLookupEntries<T>(IEnumerable<T> values)
            where T : struct, Enum
        {
            return values.Select(x => new LookupEntry<T>(x, x.GetEnumAttributes<DisplayAttribute>()?.FirstOrDefault()?.GetName() ?? x.ToString()));
        }
    }
}

namespace Garvanex.Data.Properties
{
    public static class Resources
    {
        public static string ServerSetupWizardViewModel_Initialize_Database_upgrade => "Configuration database upgrade";
    }
}

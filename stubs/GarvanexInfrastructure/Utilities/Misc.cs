// Stands in for the maker's infrastructure library: the registry reader
// (Garvanex.Infrastructure.Diagnostics). Mono keeps its own registry.
using Microsoft.Win32;

namespace Garvanex.Infrastructure.Diagnostics
{
    public static class Misc
    {
        /// <summary>
        /// The value under the key, or defaultValue when the key or value is absent or has
        /// another type.
        /// </summary>
        public static T GetRegistryValue<T>(RegistryHive hive, string keyName, string valueName, RegistryView view, T defaultValue)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (var key = baseKey.OpenSubKey(keyName))
            {
                return key?.GetValue(valueName) is T value ? value : defaultValue;
            }
        }
    }
}

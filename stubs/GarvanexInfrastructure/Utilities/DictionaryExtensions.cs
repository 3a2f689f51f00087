// Stands in for the maker's infrastructure library: resource-set and dictionary extensions
// (Garvanex.Infrastructure.Tools).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace Garvanex.Infrastructure.Tools
{
    public static class DictionaryExtensions
    {
        /// <summary>Every resource of the set: name to value.</summary>
        public static Dictionary<string, object> ToDictionary(this ResourceSet resourceSet)
        {
            return resourceSet.Cast<DictionaryEntry>().ToDictionary(x => (string)x.Key, x => x.Value);
        }

        /// <summary>Copies every entry of source into target; an existing key takes the new value.</summary>
        public static void AddFrom<TKey, TValue>(this IDictionary<TKey, TValue> target, IEnumerable<KeyValuePair<TKey, TValue>> source)
        {
            foreach (var pair in source)
            {
                target[pair.Key] = pair.Value;
            }
        }
    }
}

// Stands in for the maker's infrastructure library: enum helpers (Garvanex.Infrastructure.Extensions).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Garvanex.Infrastructure.Extensions
{
    public static class EnumHelpers
    {
        public static IEnumerable<T> GetEnumValues<T>()
            where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// The attributes of the enum member; null for a value that is not a member.
        /// </summary>
        public static IEnumerable<TAttribute> GetEnumAttributes<TAttribute>(this Enum value)
            where TAttribute : Attribute
        {
            return value.GetType().GetField(value.ToString())?.GetCustomAttributes<TAttribute>(false);
        }
    }
}

// Stands in for the maker's infrastructure library: the command-line parser
// (Garvanex.Infrastructure.CommandLine).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Garvanex.Infrastructure.CommandLine
{
    /// <summary>
    /// Names the command-line argument of an enum member; HasValue: the next argument is its value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CommandArgumentAttribute : Attribute
    {
        public string Argument { get; set; }

        public bool HasValue { get; set; }

        public string ArgumentName => Argument;
    }

    /// <summary>
    /// One parsed argument; Value is null when the argument takes no value or none was given.
    /// </summary>
    public class Argument<T>
        where T : struct, Enum
    {
        public Argument(T type)
        {
            Type = type;
        }

        public T Type { get; }

        public string Value { get; set; }
    }

    public class ArgumentParser<T>
        where T : struct, Enum
    {
        /// <summary>
        /// Names are matched without regard to case. An argument that takes a value takes the
        /// next one unless that is itself a known argument. An unknown argument throws
        /// ArgumentException.
        /// </summary>
        public IList<Argument<T>> ParseArguments(string[] args)
        {
            var result = new List<Argument<T>>();
            for (var i = 0; i < args.Length; i++)
            {
                var type = Find(args[i]);
                if (type == null)
                {
                    throw new ArgumentException(string.Format("Unknown argument {0}", args[i]));
                }

                var argument = new Argument<T>(type.Value);
                if (GetCommandArgumentAttribute(type.Value).HasValue && i + 1 < args.Length && Find(args[i + 1]) == null)
                {
                    argument.Value = args[++i];
                }

                result.Add(argument);
            }

            return result;
        }

        public static CommandArgumentAttribute GetCommandArgumentAttribute(T value)
        {
            return typeof(T).GetField(value.ToString())?.GetCustomAttribute<CommandArgumentAttribute>();
        }

        private static T? Find(string text)
        {
            foreach (var value in Enum.GetValues(typeof(T)).Cast<T>())
            {
                var attribute = GetCommandArgumentAttribute(value);
                if (attribute != null && string.Equals(attribute.Argument, text, StringComparison.OrdinalIgnoreCase))
                {
                    return value;
                }
            }

            return null;
        }
    }
}

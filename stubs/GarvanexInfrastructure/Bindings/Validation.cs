// Stand-in for the maker's view-model library: the checks the validation rules use.
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Garvanex.Infrastructure.Validation
{
    public static class ValidationHelpers
    {
        private static readonly Regex Email = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

        public static bool IsGuid(string text)
        {
            Guid guid;
            return Guid.TryParse(text?.Trim(), out guid);
        }

        public static bool IsValidEmail(this string text)
        {
            return text != null && Email.IsMatch(text.Trim());
        }

        /// <summary>A TCP port number: 0 to 65535.</summary>
        public static bool IsValidPort(this int port)
        {
            return port >= IPEndPoint.MinPort && port <= IPEndPoint.MaxPort;
        }

        /// <summary>A DNS name or an IPv4/IPv6 address.</summary>
        public static bool IsValidHostName(this string text)
        {
            return !string.IsNullOrWhiteSpace(text) && Uri.CheckHostName(text.Trim()) != UriHostNameType.Unknown;
        }
    }
}

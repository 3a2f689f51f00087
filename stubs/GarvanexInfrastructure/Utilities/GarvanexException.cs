// Stands in for the maker's infrastructure library: its exception type
// (Garvanex.Infrastructure.Exceptions).
using System;

namespace Garvanex.Infrastructure.Exceptions
{
    public class GarvanexException : Exception
    {
        /// <summary>
        /// The program returns an exception's HResult as its exit code, and on Linux only its low
        /// byte is kept: the HResult of a plain Exception (0x80131500) would end as 0. E_FAIL
        /// (0x80004005) ends as 5.
        /// </summary>
        public GarvanexException(string message)
            : base(message)
        {
            HResult = unchecked((int)0x80004005);
        }
    }
}

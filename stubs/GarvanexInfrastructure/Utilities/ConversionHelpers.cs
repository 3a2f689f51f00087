// Stands in for the maker's shell library: time conversion (Garvanex.Shell.Helpers).
using System;

namespace Garvanex.Shell.Helpers
{
    public static class ConversionHelpers
    {
        /// <summary>The server keeps its times in UTC; the UI shows local time.</summary>
        public static DateTime FromServerToUiTime(DateTime serverTime)
        {
            return DateTime.SpecifyKind(serverTime, DateTimeKind.Utc).ToLocalTime();
        }
    }
}

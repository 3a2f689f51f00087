// Stands in for the maker's trace library (Ralsavel.Diagnostics): appends to a log file.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Ralsavel.Diagnostics
{
    /// <summary>
    /// Writes lines to wizards-trace.log in the temporary folder. Thread-safe; never throws.
    /// </summary>
    public static class Trace
    {
        private static readonly object Sync = new object();

        private static readonly string LogPath = Path.Combine(Path.GetTempPath(), "wizards-trace.log");

        /// <summary>
        /// The program traces every first-chance exception: an exception thrown while writing
        /// must not lead back in here.
        /// </summary>
        [ThreadStatic]
        private static bool _writing;

        public static void Write(string text)
        {
            if (_writing)
            {
                return;
            }

            _writing = true;
            try
            {
                var line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}",
                    DateTime.Now, Thread.CurrentThread.ManagedThreadId, text, Environment.NewLine);
                lock (Sync)
                {
                    File.AppendAllText(LogPath, line);
                }
            }
            catch
            {
            }
            finally
            {
                _writing = false;
            }
        }

        public static void Write(string format, params object[] args)
        {
            string text;
            try
            {
                text = string.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch
            {
                text = format;
            }

            Write(text);
        }

        public static void Write(Exception exception)
        {
            Write(Convert.ToString(exception));
        }
    }
}

/*
 * Gives each test its own temporary data folder and runs the built program against it. The
 * constructor makes a uniquely named folder, optionally writes Installation.txt, and points
 * CENTRAL_SERVER_DATA at the folder for this process. Run starts Wizards.exe under mono with the
 * same variable. Dispose clears the variable and deletes the folder. The variable is process-wide,
 * so the assembly runs its tests one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garvanex.Wizards.Tests
{
    /// <summary>
    /// A fresh data folder of the central-server stand-in, named by CENTRAL_SERVER_DATA for this
    /// process and for the program runs it starts.
    /// </summary>
    public sealed class DataFolder : IDisposable
    {
        public DataFolder(string productType = "csProductLocal", string vendor = "DashVisionDeviceVendor")
        {
            Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wizards-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            if (productType != null)
            {
                // A null productType skips Installation.txt. Otherwise the file holds two lines,
                // ProductType and Vendor.
                File.WriteAllText(Path("Installation.txt"), "ProductType=" + productType + "\nVendor=" + vendor + "\n");
            }

            Environment.SetEnvironmentVariable("CENTRAL_SERVER_DATA", Root);
        }

        public string Root { get; }

        public string Path(string name)
        {
            return System.IO.Path.Combine(Root, name);
        }

        /// <summary>Runs the built program with the arguments and gives its exit code.</summary>
        public int Run(params string[] arguments)
        {
            var exe = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wizards.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", arguments))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // The child gets the folder directly, not by inheriting this process's variable.
            info.EnvironmentVariables["CENTRAL_SERVER_DATA"] = Root;
            using (var process = Process.Start(info))
            {
                // Both redirected streams are read to the end before the wait, so the child cannot
                // stall on a full pipe.
                process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                // The child has 60000 ms (one minute) to end, or the assertion fails.
                Assert.True(process.WaitForExit(60000), "the program did not end");
                return process.ExitCode;
            }
        }

        /// <summary>Sets the server up as the quiet setup job does.</summary>
        public void SetUp()
        {
            Assert.Equal(0, Run("/configureserver", "/quiet"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CENTRAL_SERVER_DATA", null);
            try
            {
                // An IOException here is ignored, so the folder may be left behind.
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

/*
 * These tests run the program's command-line jobs against a DataFolder and judge them by the exit
 * code from Run and by the files left behind. Backup packages are zip archives, so ReadEntry and
 * ServerKeys read an entry's text and the Server Key values straight from a package, which lets a
 * backup and its clone be compared. Most tests call SetUp before a job that reads existing
 * configuration, while the first quiet-setup tests skip it and start from an empty folder.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Garvanex.Wizards.Infrastructure.Tools;
using Xunit;

namespace Garvanex.Wizards.Tests
{
    /// <summary>The command-line jobs, each run as the built program.</summary>
    public class CommandLineTests
    {
        /// <summary>
        /// Parses the whole XML text and takes the Key child of every Server element at any depth.
        /// A Server with no Key gives null in the array, because the string cast of a missing
        /// element is null.
        /// </summary>
        private static string[] ServerKeys(string databaseXml)
        {
            return XDocument.Parse(databaseXml).Descendants("Server").Select(x => (string)x.Element("Key")).ToArray();
        }

        /// <summary>
        /// Opens the package read-only as a zip and returns the named entry's text. GetEntry
        /// returns null for an absent name, so a missing entry ends in a NullReferenceException
        /// rather than an empty string.
        /// </summary>
        private static string ReadEntry(string package, string name)
        {
            using (var zip = ZipFile.OpenRead(package))
            using (var reader = new StreamReader(zip.GetEntry(name).Open()))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void Backup_WritesPackage_AndRefusesExistingOutput()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                File.WriteAllText(data.Path("Events.dat"), "events");
                var output = data.Path("out.lxb");

                // A fresh output path succeeds, and the package holds Events.dat with the exact
                // text written to the data folder.
                Assert.Equal(0, data.Run("/backup", "/output", output));
                Assert.Equal("events", ReadEntry(output, "Events.dat"));

                // The bytes are kept so the second run can be shown to leave the existing package
                // untouched, not merely to fail.
                var written = File.ReadAllBytes(output);
                Assert.NotEqual(0, data.Run("/backup", "/output", output, "/quiet"));
                Assert.Equal(written, File.ReadAllBytes(output));
            }
        }

        [Fact]
        public void Backup_WithoutOutput_WritesIntoBackupFolder()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                Assert.Equal(0, data.Run("/backup"));
                // Without /output the package lands in the Backups folder, and Assert.Single
                // proves exactly one .lxb file is there. Its name is not checked.
                Assert.Single(Directory.GetFiles(data.Path("Backups"), "*.lxb"));
            }
        }

        [Fact]
        public void Restore_PutsBackTheBackedUpFiles()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                File.WriteAllText(data.Path("Events.dat"), "before");
                var backup = data.Path("b.lxb");
                Assert.Equal(0, data.Run("/backup", "/output", backup));
                File.WriteAllText(data.Path("Events.dat"), "after");

                // The data file is changed after the backup, so reading "before" again proves the
                // restore wrote over it. The value "keep" is an accepted /services option.
                Assert.Equal(0, data.Run("/restore", "/input", backup, "/services", "keep"));

                Assert.Equal("before", File.ReadAllText(data.Path("Events.dat")));
            }
        }

        [Fact]
        public void Restore_RefusesMissingInputAndUnknownServiceOption()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                var backup = data.Path("b.lxb");
                // No backup exists yet at this path, so the restore must fail. The same path is
                // then filled and reused for the unknown-option check.
                Assert.NotEqual(0, data.Run("/restore", "/input", backup, "/quiet"));
                Assert.Equal(0, data.Run("/backup", "/output", backup));
                // The input now exists, so this failure comes only from the /services value
                // "later".
                Assert.NotEqual(0, data.Run("/restore", "/input", backup, "/services", "later", "/quiet"));
            }
        }

        [Fact]
        public void CloneBackup_GivesServersNewKeys_AndRefusesExistingOutput()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                var backup = data.Path("a.lxb");
                var clone = data.Path("b.lxb");
                Assert.Equal(0, data.Run("/backup", "/output", backup));

                Assert.Equal(0, data.Run("/clonebackup", "/input", backup, "/output", clone));

                // The clone keeps the same number of servers but shares no key with the source,
                // and its LocalConfig.xml text also differs.
                var before = ServerKeys(ReadEntry(backup, "ConfigurationDB.xml"));
                var after = ServerKeys(ReadEntry(clone, "ConfigurationDB.xml"));
                Assert.Equal(before.Length, after.Length);
                Assert.Empty(before.Intersect(after));
                Assert.NotEqual(ReadEntry(backup, "LocalConfig.xml"), ReadEntry(clone, "LocalConfig.xml"));
                // Like backup, clonebackup refuses an output file that already exists.
                Assert.NotEqual(0, data.Run("/clonebackup", "/input", backup, "/output", clone, "/quiet"));
            }
        }

        [Fact]
        public void QuietSetup_WritesPort_AndFailsValidation()
        {
            using (var data = new DataFolder())
            {
                // Port 70000 is above the largest TCP port, 65535, so the job fails before it
                // writes LocalConfig.xml. Port 61000 is then accepted and written.
                Assert.NotEqual(0, data.Run("/configureserver", "/quiet", "/port", "70000"));
                Assert.False(File.Exists(data.Path("LocalConfig.xml")));

                Assert.Equal(0, data.Run("/configureserver", "/quiet", "/port", "61000"));
                Assert.Contains("<Port>61000</Port>", File.ReadAllText(data.Path("LocalConfig.xml")));
            }
        }

        [Fact]
        public void QuietSetup_OfAGlobalServer_NeedsNoPublicAddress()
        {
            using (var data = new DataFolder("csProductGlobal"))
            {
                // With product type csProductGlobal, a port alone is enough for a quiet setup. The
                // same value lands as Port in LocalConfig.xml and as VmsPort in the database.
                Assert.Equal(0, data.Run("/configureserver", "/quiet", "/port", "60800"));

                Assert.Contains("<Port>60800</Port>", File.ReadAllText(data.Path("LocalConfig.xml")));
                Assert.Contains("<VmsPort>60800</VmsPort>", File.ReadAllText(data.Path("ConfigurationDB.xml")));
            }
        }

        [Fact]
        public void QuietSetup_UpgradesAnOldDatabaseFirst()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                var database = data.Path("ConfigurationDB.xml");
                // Rewrites the schema version from 2 to 1 by plain text replacement. The trailing
                // "<" keeps the match to the whole number, and the next assertion shows that setup
                // raised it back to 2.
                File.WriteAllText(database, File.ReadAllText(database).Replace("<SchemaVersion>2<", "<SchemaVersion>1<"));

                Assert.Equal(0, data.Run("/configureserver", "/quiet"));

                Assert.Contains("<SchemaVersion>2<", File.ReadAllText(database));
            }
        }

        [Fact]
        public void Upgrade_OfAnUnreadableDatabase_Fails()
        {
            using (var data = new DataFolder())
            {
                data.SetUp();
                File.WriteAllText(data.Path("ConfigurationDB.xml"), "not a database");

                // Calls ServerManager.Upgrade in the test process instead of through Run.
                // ThrowsAny passes for any exception type.
                Assert.ThrowsAny<System.Exception>(() => ServerManager.Upgrade(false));
            }
        }

        [Fact]
        public void StartChecks_EndWithNonZeroExitCode()
        {
            // A null product type makes even a backup fail.
            using (var data = new DataFolder(productType: null))
            {
                Assert.NotEqual(0, data.Run("/backup", "/quiet"));
            }

            using (var data = new DataFolder("csProductLocal"))
            {
                Assert.NotEqual(0, data.Run("/managelicense", "/quiet"));
                // An unknown argument also ends with a nonzero code.
                Assert.NotEqual(0, data.Run("/nosuchargument"));
            }

            using (var data = new DataFolder("PtVigilS"))
            {
                // The license job fails for PtVigilS too, so both product types shown refuse
                // /managelicense when it runs with /quiet.
                Assert.NotEqual(0, data.Run("/managelicense", "/quiet"));
            }
        }
    }
}

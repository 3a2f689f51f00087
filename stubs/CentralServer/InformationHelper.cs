// Stand-in for the central server's client API (InformationHelper): installation, local
// configuration, configuration database, this machine and the licence, all worked on the files
// of the data folder (see DataFolder.cs). Backups are in InformationHelper.Backup.cs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace CentralServer
{
    public static partial class InformationHelper
    {
        /// <summary>
        /// The schema version a configuration database has after an upgrade.
        /// </summary>
        private const int SchemaVersion = 2;

        public static ProductTypes GetServerProductType()
        {
            return (ProductTypes)Enum.Parse(typeof(ProductTypes), DataFolder.GetInstallationValue("ProductType"), true);
        }

        public static Vendors GetServerProductVendor()
        {
            return (Vendors)Enum.Parse(typeof(Vendors), DataFolder.GetInstallationValue("Vendor"), true);
        }

        /// <summary>
        /// The set-up server's port and name; null when there is no local configuration.
        /// </summary>
        public static LocalServerConfigData GetServerLocalConfig()
        {
            var config = GetServerLocalConfig(DataFolder.GetPath(DataFolder.LocalConfigFile));
            if (config == null)
            {
                return null;
            }

            var database = DataFolder.Load<ConfigurationDatabase>(DataFolder.GetPath(DataFolder.DatabaseFile));
            return new LocalServerConfigData { Port = config.Port, Name = database.Name };
        }

        public static LocalServerConfig GetServerLocalConfig(string path)
        {
            return File.Exists(path) ? DataFolder.Load<LocalServerConfig>(path) : null;
        }

        public static void CreateLocalConfigurationFile(string path, Guid id, int port, LocalConfigServerMode mode, int centralServerId)
        {
            DataFolder.Save(path, new LocalServerConfig { Id = id, Port = port, Mode = mode, CentralServerId = centralServerId });
        }

        /// <summary>
        /// Writes a new database holding only the central server, and the local configuration.
        /// </summary>
        public static void InitializeServerDatabase(Guid id, int port, string name)
        {
            var database = new ConfigurationDatabase { SchemaVersion = SchemaVersion, Name = name, Port = port };
            database.Servers.Add(new Server
            {
                Id = BuiltInResources.CenralServerId,
                Key = string.Format("{0:B}", id).ToUpper(),
                Password = Guid.NewGuid().ToString()
            });
            DataFolder.Save(DataFolder.GetPath(DataFolder.DatabaseFile), database);
            CreateLocalConfigurationFile(DataFolder.GetPath(DataFolder.LocalConfigFile), id, port, LocalConfigServerMode.ConfigurationServer, BuiltInResources.CenralServerId);
        }

        /// <summary>
        /// Gives the server a new identity, name and port. The callers drop the other servers and
        /// the connections (removeServers and removeConnections are true), which leaves a new
        /// database.
        /// </summary>
        public static void ReInitializeServerDatabase(Guid id, int port, string name, bool removeServers, bool removeConnections)
        {
            InitializeServerDatabase(id, port, name);
        }

        public static void SaveConnection(string name, string address, string remoteAddress, int vmsPort, int webPort, int remoteVmsPort, int remoteWebPort)
        {
            DataFolder.ChangeDatabase(x => x.Connections.Add(new Connection
            {
                Name = name,
                Address = address,
                RemoteAddress = remoteAddress,
                VmsPort = vmsPort,
                WebPort = webPort,
                RemoteVmsPort = remoteVmsPort,
                RemoteWebPort = remoteWebPort
            }));
        }

        public static void SetServerName(string name)
        {
            DataFolder.ChangeDatabase(x => x.Name = name);
        }

        public static void SetServerPort(int port)
        {
            DataFolder.ChangeDatabase(x => x.Port = port);
            var path = DataFolder.GetPath(DataFolder.LocalConfigFile);
            var config = DataFolder.Load<LocalServerConfig>(path);
            config.Port = port;
            DataFolder.Save(path, config);
        }

        public static void UpdateConnectionVmsPort(int port)
        {
            DataFolder.ChangeDatabase(x =>
            {
                foreach (var connection in x.Connections)
                {
                    connection.VmsPort = port;
                    connection.RemoteVmsPort = port;
                }
            });
        }

        public static bool IsUpgradeConfigurationDBRequired()
        {
            var path = DataFolder.GetPath(DataFolder.DatabaseFile);
            return File.Exists(path) && DataFolder.Load<ConfigurationDatabase>(path).SchemaVersion < SchemaVersion;
        }

        /// <summary>
        /// Upgrades the data folder's database; with force it is rewritten even when up to date.
        /// </summary>
        public static void UpgradeConfigurationDB(bool force)
        {
            UpgradeConfigurationDB(DataFolder.GetPath(DataFolder.DatabaseFile), force);
        }

        public static void UpgradeConfigurationDB(string path)
        {
            UpgradeConfigurationDB(path, false);
        }

        public static List<NetworkAdapterInformation> GetNetworkAdapters()
        {
            var result = new List<NetworkAdapterInformation>();
            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (var address in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        result.Add(new NetworkAdapterInformation
                        {
                            Title = adapter.Name,
                            IpAddress = address.Address.ToString(),
                            IpAddressMask = address.IPv4Mask.ToString()
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The system data of this machine for an activation request. It is also kept in the data
        /// folder as the pending request's data until ResetRequestData.
        /// </summary>
        public static byte[] GetAdditionalInformation()
        {
            var text = new StringBuilder();
            text.AppendLine("MachineName=" + Environment.MachineName);
            text.AppendLine("OSVersion=" + Environment.OSVersion);
            text.AppendLine("ProcessorCount=" + Environment.ProcessorCount);
            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                var mac = adapter.GetPhysicalAddress().GetAddressBytes();
                if (mac.Length != 0)
                {
                    text.AppendLine("MAC=" + string.Join("-", mac.Select(x => x.ToString("X2"))));
                }
            }

            var data = Encoding.UTF8.GetBytes(text.ToString());
            File.WriteAllBytes(DataFolder.GetPath(DataFolder.RequestDataFile), data);
            return data;
        }

        public static void ResetRequestData()
        {
            File.Delete(DataFolder.GetPath(DataFolder.RequestDataFile));
        }

        public static int GetServerProcessId()
        {
            var process = Process.GetProcessesByName(AdminSession.GetServerServiceName()).FirstOrDefault();
            return process?.Id ?? 0;
        }

        public static string GetLicenceFilePath()
        {
            return DataFolder.GetPath(DataFolder.LicenseFile);
        }

        /// <summary>
        /// The stand-in accepts no licence: every licence is refused.
        /// </summary>
        public static License GetLicenseInformation(byte[] data)
        {
            throw new CSException((int)ErrorCodes.ErrorCodes_InvalidLicense);
        }

        private static void UpgradeConfigurationDB(string path, bool force)
        {
            var database = DataFolder.Load<ConfigurationDatabase>(path);
            if (force || database.SchemaVersion < SchemaVersion)
            {
                database.SchemaVersion = SchemaVersion;
                DataFolder.Save(path, database);
            }
        }
    }
}

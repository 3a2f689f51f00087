// Stand-in for the central server's client API: its enums, errors and data types. The data
// lives in plain files of the data folder (see DataFolder.cs).
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CentralServer
{
    public enum ProductTypes
    {
        ProductType_Nonactivated,
        ProductType_Online,
        csProductLocal,
        csProductGlobal,
        csProductOem,
        PtVigilS,
        PtVigilHd,
        Cross,
        O3VideoManagementAsAService
    }

    /// <summary>
    /// Product types under the names the code compares the server's product type with.
    /// </summary>
    public static class ServerProductType
    {
        public const ProductTypes Cross = ProductTypes.Cross;
        public const ProductTypes O3VideoManagementAsAService = ProductTypes.O3VideoManagementAsAService;
    }

    public enum Vendors
    {
        DashVisionDeviceVendor,
        Cisco
    }

    public enum ErrorCodes
    {
        ErrorCodes_Success = 0,
        ErrorCodes_ObjectNotFound = unchecked((int)0x80070490),
        ErrorCodes_InvalidLicense = unchecked((int)0x8007000D),
        ErrorCodes_Aborted = unchecked((int)0x80004004),
        ErrorCodes_FileNotFound = unchecked((int)0x80070002)
    }

    public class CSException : Exception
    {
        public CSException(int errorCode)
            : base(GetErrorMessage(errorCode))
        {
            ErrorCode = errorCode;
            HResult = errorCode;
        }

        public int ErrorCode { get; }

        public static string GetErrorMessage(int errorCode)
        {
            switch ((ErrorCodes)errorCode)
            {
                case ErrorCodes.ErrorCodes_Success:
                    return "The operation completed successfully.";
                case ErrorCodes.ErrorCodes_FileNotFound:
                    return "The system cannot find the file specified.";
                case ErrorCodes.ErrorCodes_ObjectNotFound:
                    return "The object was not found in the configuration database.";
                case ErrorCodes.ErrorCodes_InvalidLicense:
                    return "The licence is not valid.";
                case ErrorCodes.ErrorCodes_Aborted:
                    return "The operation was cancelled.";
                default:
                    return string.Format("Error 0x{0:X8}.", errorCode);
            }
        }
    }

    public static class BuiltInResources
    {
        /// <summary>
        /// Id of the central server's own entry in the configuration database.
        /// </summary>
        public const int CenralServerId = 1;
    }

    public enum LocalConfigServerMode
    {
        ConfigurationServer
    }

    /// <summary>
    /// The local configuration file (LocalConfig.xml).
    /// </summary>
    public class LocalServerConfig
    {
        public Guid Id { get; set; }

        public int Port { get; set; }

        public LocalConfigServerMode Mode { get; set; }

        public int CentralServerId { get; set; }
    }

    /// <summary>
    /// The set-up server's port and name, from the local configuration and the database.
    /// </summary>
    public class LocalServerConfigData
    {
        public int Port { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The configuration database file (ConfigurationDB.xml).
    /// </summary>
    [XmlRoot("ConfigurationDatabase")]
    public class ConfigurationDatabase
    {
        public int SchemaVersion { get; set; }

        public string Name { get; set; }

        public int Port { get; set; }

        public List<Server> Servers { get; set; } = new List<Server>();

        public List<Connection> Connections { get; set; } = new List<Connection>();
    }

    public class Server
    {
        public int Id { get; set; }

        public string Key { get; set; }

        public string Password { get; set; }
    }

    public class Connection
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string RemoteAddress { get; set; }

        public int VmsPort { get; set; }

        public int WebPort { get; set; }

        public int RemoteVmsPort { get; set; }

        public int RemoteWebPort { get; set; }
    }

    public class NetworkAdapterInformation
    {
        public string Title { get; set; }

        public string IpAddress { get; set; }

        public string IpAddressMask { get; set; }
    }
}

// Stand-in for the central server's client API: the licence types. The licence file lives in the
// data folder (License.lic), but the stand-in server refuses every licence
// (InformationHelper.GetLicenseInformation throws), so no License is ever made; the types only let
// the licence wizard show its "no licence" details and name the models and engines.
using System;
using System.Collections.Generic;

namespace CentralServer
{
    public enum LicenseTypes
    {
        Trial,
        FullHd
    }

    [Flags]
    public enum LicenseFeatures
    {
        NedapAccessControlProduction = 1,
        SecuritySystemIntegrations = 2
    }

    public enum ModelLicenses
    {
        OnvifCameras,
        GenericRtspCameras
    }

    public enum VaEngines
    {
        MotionDetection,
        FaceRecognition,
        NumberPlateRecognition
    }

    public class License
    {
        private License()
        {
        }

        public Guid PurchaseId { get; }

        public LicenseTypes Type { get; }

        public DateTime? ExpirationDate { get; }

        public DateTime? EndOfSupportDate { get; }

        public int ChannelCount { get; }

        public Dictionary<ModelLicenses, int> ModelLicenses { get; }

        public Dictionary<VaEngines, int> VaChannels { get; }

        public LicenseFeatures FeatureFlags { get; }

        public static string GetModelLicenseName(ModelLicenses model)
        {
            switch (model)
            {
                case CentralServer.ModelLicenses.OnvifCameras:
                    return "ONVIF cameras";
                case CentralServer.ModelLicenses.GenericRtspCameras:
                    return "Generic RTSP cameras";
                default:
                    return string.Empty;
            }
        }

        public static string GetVaEngineName(VaEngines engine)
        {
            switch (engine)
            {
                case VaEngines.MotionDetection:
                    return "Motion detection";
                case VaEngines.FaceRecognition:
                    return "Face recognition";
                case VaEngines.NumberPlateRecognition:
                    return "Number plate recognition";
                default:
                    return string.Empty;
            }
        }
    }

    public static class LicenseHelpers
    {
        public static string GetLicenseEditionName(License license)
        {
            switch (license.Type)
            {
                case LicenseTypes.Trial:
                    return "Trial";
                case LicenseTypes.FullHd:
                    return "Free Full HD";
                default:
                    return "Full";
            }
        }
    }
}

/*
 * Runs license operations against the local server and the online activation service. Each public
 * operation stops all server services first and restarts them in a finally block, so services are
 * brought back even when a step throws. Online requests are built by GetActivationRequest,
 * serialized with protobuf, posted by GetWebRequest and read back by ExecuteRequestOnline.
 * CheckActivationError then turns any error text in the reply into a GarvanexException. Only after
 * that check passes are license bytes written or removed, and the resulting license is read back
 * through InformationHelper.
 */
using activation;
using CentralServer;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Web;
using Garvanex.Wizards.Properties;
using Garvanex.Wizards.Infrastructure.Tools;
using ProtoBuf;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using UiTools = Garvanex.Controls.UiGlobals;


namespace Garvanex.Wizards.ActivationWizard
{  
    public class LicenseActivationService
    {
        #region fields

        private readonly Uri _activateUri;
        private readonly string _assemblyVersion;
        private readonly char _productypeFirstChar;

        #endregion

        #region constructors

        public LicenseActivationService()
        {
            // The base address is joined from several string parts and then combined with a
            // relative path below.
            Uri address = new Uri(string.Join("", new[]
            {
                "http://", "activation", ".example", ":80"
            }));
            // Resolves the activation path against the base address to get the endpoint every
            // request is posted to.
            _activateUri = new Uri(address, "/Activation/Activate");
            // Only the first character of the product type's name is sent, in the request's
            // InstallType field.
            _productypeFirstChar = InformationHelper.GetServerProductType().ToString()[0];
            // Reads the product version from the file of the executing assembly; it is sent with
            // every request as SoftwareVersion.
            _assemblyVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        }

        #endregion
        #region methods

        /// <summary>
        /// Sends the request form with no license id, so PuId becomes Guid.Empty. The license is
        /// written only after the reply has passed CheckActivationError.
        /// </summary>
        public License ActivateFreeFullHdLicense(FreeFullHdRequestForm freeFullHdRequestForm)
        {
            try
            {
                ServerHelpers.StopAllServices();
                var reply = ExecuteRequestOnline(GetActivationRequest(RequestType.ActivateFreeFullHDLicense, form: freeFullHdRequestForm));
                CheckActivationError(reply);
                ServerHelpers.WriteLicense(reply.LicenseBytes);
                return InformationHelper.GetLicenseInformation(reply.LicenseBytes);
            }
            finally
            {
                ServerHelpers.TryStartAllServices();
            }
        }

        /// <summary>
        /// Same sequence as the free Full HD activation, with only the request type changed.
        /// </summary>
        public License ActivateTrialLicense(FreeFullHdRequestForm freeFullHdRequestForm)
        {
            try
            {
                ServerHelpers.StopAllServices();
                var reply = ExecuteRequestOnline(GetActivationRequest(RequestType.ActivateTrialLicense, form: freeFullHdRequestForm));
                CheckActivationError(reply);
                ServerHelpers.WriteLicense(reply.LicenseBytes);
                return InformationHelper.GetLicenseInformation(reply.LicenseBytes);
            }
            finally
            {
                ServerHelpers.TryStartAllServices();
            }
        }

        /// <summary>
        /// The key is sent as PuId. A reply with error text throws before anything is written, so
        /// the stored license stays as it was.
        /// </summary>
        public License ActivateLicenseKeyOnline(Guid licenseKey)
        {
            try
            {
                ServerHelpers.StopAllServices();
                var reply = ExecuteRequestOnline(GetActivationRequest(RequestType.Activate, licenseKey));
                CheckActivationError(reply);
                ServerHelpers.WriteLicense(reply.LicenseBytes);
                return InformationHelper.GetLicenseInformation(reply.LicenseBytes);
            }
            finally
            {
                ServerHelpers.TryStartAllServices();
            }
        }

        /// <summary>
        /// The purchase id of the license now installed identifies what to deactivate. The local
        /// license is removed only after the server reports no error, and the method returns
        /// whatever GetLicense reports once it is gone.
        /// </summary>
        public License DeactivateOnline()
        {
            try
            {
                ServerHelpers.StopAllServices();
                var currentLicense = ServerHelpers.GetLicense();
                var reply = ExecuteRequestOnline(GetActivationRequest(RequestType.Deactivate, currentLicense.PurchaseId));
                CheckActivationError(reply);
                ServerHelpers.RemoveLicense();

                return ServerHelpers.GetLicense();
            }
            finally
            {
                ServerHelpers.TryStartAllServices();
            }
        }

        /// <summary>
        /// Public form with a fixed 30-second limit for collecting system data.
        /// </summary>
        public byte[] GenerateSystemData()
        {
            return GenerateSystemData(TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// Bytes that cannot be parsed throw before anything is written, so an invalid file never
        /// replaces the stored license.
        /// </summary>
        public License ImportLicense(byte[] licenseBytes)
        {
            try
            {
                ServerHelpers.StopAllServices();
                License license;
                if (!TryReadLicense(licenseBytes, out license)) {
                    throw new GarvanexException(Resources.LicenseActivationService_ImportLicense_Error);
                }
                ServerHelpers.WriteLicense(licenseBytes);
                return license;
            }
            finally
            {
                ServerHelpers.TryStartAllServices();
            }
        }

        /// <summary>
        /// Removes the license locally, with no online call, and returns what GetLicense reports
        /// afterwards.
        /// </summary>
        public License RemoveLicense()
        {
            try
            {
                ServerHelpers.StopAllServices();
                ServerHelpers.RemoveLicense();
                return ServerHelpers.GetLicense();
            }
            finally
            {
                ServerHelpers.TryStartAllServices();
            }
        }

        /// <summary>
        /// Any exception raised while parsing becomes false, and license is left null in that case.
        /// </summary>
        public bool TryReadLicense(byte[] licenseBytes, out License license)
        {
            license = null;
            try
            {
                license = InformationHelper.GetLicenseInformation(licenseBytes);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Null, empty or whitespace-only error text counts as success; any other text is shown to
        /// the user through the thrown exception.
        /// </summary>
        private void CheckActivationError(ActivationReply activationReplay)
        {
            var errorText = activationReplay.GetErrorText();
            if (!string.IsNullOrWhiteSpace(errorText))
                throw new GarvanexException(UiTools.ToUi(errorText));
        }

        /// <summary>
        /// The request body is written inside the factory passed to WebHelper.GetResponse. The
        /// reply stream is deserialized as a protobuf ActivationReply, and both the response and
        /// its stream are disposed afterwards.
        /// </summary>
        private ActivationReply ExecuteRequestOnline(ActivationRequest activationRequest)
        {
            using (var response = WebHelper.GetResponse(() => GetWebRequest(activationRequest)))
            {
                using (var responseStream = response.GetResponseStream())
                {
                    var activationReply = Serializer.Deserialize<ActivationReply>(responseStream);
                    return activationReply;
                }
            }
        }

        /// <summary>
        /// Retries every 250 ms until the deadline and swallows each failure on the way. With a
        /// 30-second timeout that comes to about 120 attempts before a TimeoutException is thrown.
        /// The first successful read returns at once.
        /// </summary>
        private byte[] GenerateSystemData(TimeSpan timeout)
        {
            var currentTime = DateTime.Now;
            var timeoutDateTime = currentTime + timeout;

            while (DateTime.Now <= timeoutDateTime)
            {
                try
                {
                    return InformationHelper.GetAdditionalInformation();
                }
                catch (Exception)
                {
                }
                Thread.Sleep(250);
            }
            throw new TimeoutException("Unable to read system data.");
        }

        /// <summary>
        /// System data is collected again for every request, so building a request can block for up
        /// to 30 seconds. A missing id becomes Guid.Empty.
        /// </summary>
        private ActivationRequest GetActivationRequest(
            RequestType requestType,
            Guid? id = null,
            FreeFullHdRequestForm form = null)
        {
            var request = new ActivationRequest
            {
                Version = 1,
                InstallType = _productypeFirstChar,
                PuId = id ?? Guid.Empty,
                RequestType = requestType,
                FreeFullHdRequestForm = form,
                SoftwareVersion = _assemblyVersion,
                Data = GenerateSystemData(TimeSpan.FromSeconds(30))
            };

            return request;
        }

        /// <summary>
        /// The request is serialized to a byte array first, so ContentLength can be set before the
        /// body stream is opened. The method then writes the whole body and returns the request
        /// without reading a response.
        /// </summary>
        private WebRequest GetWebRequest(ActivationRequest activationRequest)
        {
            byte[] requestBytes;
            using (var requestStream = new MemoryStream())
            {
                Serializer.Serialize(requestStream, activationRequest);
                requestBytes = requestStream.ToArray();
            }

            var result = WebRequest.CreateHttp(_activateUri);
            result.Method = "POST";
            result.ContentType = "application/x-www-form-urlencoded";
            result.ContentLength = requestBytes.Length;

            using (var inputStream = result.GetRequestStream())
            {
                inputStream.Write(requestBytes, 0, requestBytes.Length);
            }

            return result;
        }

        #endregion
    }
}

// Stands in for the activation protocol contracts: the activation server's answer, a licence or an error.
using ProtoBuf;

namespace activation
{
    [ProtoContract]
    public class ActivationReply
    {
        /// <summary>
        /// Why the server refused the request; null or empty when it granted one.
        /// </summary>
        [ProtoMember(1)]
        public string Error { get; set; }

        [ProtoMember(2)]
        public byte[] LicenseBytes { get; set; }

        public string GetErrorText()
        {
            return Error;
        }
    }
}

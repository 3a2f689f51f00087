// Stands in for the activation protocol contracts: the request posted to the activation server.
using System;
using ProtoBuf;

namespace activation
{
    [ProtoContract]
    public class ActivationRequest
    {
        [ProtoMember(1)]
        public int Version { get; set; }

        [ProtoMember(2)]
        public RequestType RequestType { get; set; }

        [ProtoMember(3)]
        public char InstallType { get; set; }

        [ProtoMember(4)]
        public Guid PuId { get; set; }

        [ProtoMember(5)]
        public string SoftwareVersion { get; set; }

        [ProtoMember(6)]
        public byte[] Data { get; set; }

        [ProtoMember(7)]
        public FreeFullHdRequestForm FreeFullHdRequestForm { get; set; }
    }
}

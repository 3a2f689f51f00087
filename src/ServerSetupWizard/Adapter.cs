/*
 * Turns one network adapter's address data into display and edit strings for a selection list,
 * with a loopback fallback for when no adapter is chosen. The constructor is private, so instances
 * come only from the two static factories. FromNetworkAdapterInformation turns the dotted mask
 * into a prefix length, which gives EditName and IpAddressWithMask their address/prefix form.
 */
namespace Garvanex.Wizards.ServerSetupWizard
{
    using System;
    using System.Windows.Forms;
    using CentralServer;
    using Garvanex.Infrastructure;
    using Garvanex.Infrastructure.Annotations;

    public class Adapter
    {
        #region Construction
        private Adapter()
        {
        }
        #endregion

        #region Properties
        public string EditName { get; private set; }

        /// <summary>
        /// Returns the instance itself, so anything that reads EditValue gets the whole Adapter
        /// rather than one of its strings.
        /// </summary>
        [UsedImplicitly]
        public Adapter EditValue => this;

        public string IpAddress { get; private set; }

        public string IpAddressWithMask { get; private set; }

        public string ListName { get; private set; }

        private NetworkAdapterInformation NetworkAdapterInformation { get; set; }
        #endregion

        #region Methods
        public static Adapter FromNetworkAdapterInformation(NetworkAdapterInformation adapter)
        {
            return new Adapter
            {
                NetworkAdapterInformation = adapter,
                EditName = $"{adapter.IpAddress}/{CalculateBitCount(adapter.IpAddressMask)}",
                ListName = $"{adapter.Title} {adapter.IpAddress} [{adapter.IpAddressMask}]",
                IpAddress = adapter.IpAddress,
                IpAddressWithMask = $"{adapter.IpAddress}/{CalculateBitCount(adapter.IpAddressMask)}",
            };
        }

        public static Adapter NoNetwork()
        {
            return new Adapter
            {
                EditName = Properties.Resources.Adapter_Default,
                ListName = Properties.Resources.Adapter_Default,
                IpAddressWithMask = "127.0.0.1/8",
                IpAddress = "127.0.0.1",
            };
        }

        private static int CalculateBitCount(string mask)
        {
            int result = 0;

            foreach (var segment in mask.Split('.'))
            {
                for (var bits = byte.Parse(segment); bits != 0; bits >>= 1)
                {
                    result += (bits & 1);
                }
            }

            return result;
        }
        #endregion
    }
}

using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;
using System.Net;
using System.Net.Sockets;

namespace PrintSet6.AutoDiscovery.NMap.Helper
{
    public static class NetworkHelper
    {
        /// <summary>The printer's secure-communication status object ("Enabled" when secure).</summary>
        public const string SecureStatusOid = "1.3.6.1.4.1.62001.6.1.1.0";

        private const int SnmpPort = 161;
        private const int SnmpTimeoutMs = 3000;

        public static bool IsValidIPv6Address(string address)
        {
            return IPAddress.TryParse(address, out IPAddress ip) && ip.AddressFamily == AddressFamily.InterNetworkV6;
        }

        /// <summary>
        /// SNMP v2c GET of the secure status object; throws when the printer does not answer
        /// (the callers catch it and report the connection switch as failed).
        /// </summary>
        public static IList<Variable> SNMPQuery(string community, string ip)
        {
            return Messenger.Get(VersionCode.V2, new IPEndPoint(IPAddress.Parse(ip), SnmpPort), new OctetString(community),
                new List<Variable> { new Variable(new ObjectIdentifier(SecureStatusOid)) }, SnmpTimeoutMs);
        }

        /// <summary>The value text of the secure status object, or null when it is not in the list.</summary>
        public static string GetPrinterSecureStatus(IList<Variable> variables)
        {
            return variables?.FirstOrDefault(v => v.Id.ToString() == SecureStatusOid)?.Data.ToString();
        }
    }
}

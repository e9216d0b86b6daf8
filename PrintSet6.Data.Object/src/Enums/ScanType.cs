/*
 * Enumerates six scan modes, IPv4 then IPv6, each as broadcast or multicast, range or single
 * address. Their implicit values 0 to 5 match the Option comments.
 */
namespace PrintSet6.Data.Object.Enums
{
    using System.ComponentModel;

    public enum ScanType
    {
        // Option 0
        [Description("IPv4 Broadcast")]
        BROADCAST,
        // Option 1
        [Description("IPv4 Range Scan")]
        IPRANGE,
        // Option 2
        [Description("IPv4 Address")]
        IPADDRESS,
        // Option 3
        [Description("IPv6 Multicast")]
        BROADCASTIPV6,
        // Option 4
        [Description("IPv6 Range Scan")]
        IPRANGEIPV6,
        // Option 5
        [Description("IPv6 Address")]
        IPADDRESSIPV6
    }
}

/*
 * Lists printer settings as enum members, each tagged with a Description holding a comma-separated
 * path that runs from the top group down to the setting's own label. Most paths sit under Wireless
 * 802.11 with General, Security, Network and Status branches, and the rest fall under Ethernet or
 * Network Services. No segment contains a comma, so splitting a path on commas gives its pieces
 * exactly. Several members share one path, so a path alone cannot pick out a single member. Values
 * are implicit, counting up from 0 in declaration order.
 */
using System.ComponentModel;


namespace PrintSet6.Data.Object.Enums
{
    public enum ParamType
    {
        /// <summary>
        /// Band is value 0; its path splits into five segments, the last being the label "Band".
        /// </summary>
        [Description("Printer Settings,Communications,Wireless 802.11,General,Band")]
        Band,

        [Description("Printer Settings,Communications,Wireless 802.11,General,Network Name (SSID)")]
        NetworkNameSSID,

        [Description("Printer Settings,Communications,Wireless 802.11,General,Network Type")]
        NetworkType,

        [Description("Printer Settings,Communications,Wireless 802.11,General,Channel")]
        Channel,

        [Description("Printer Settings,Communications,Wireless 802.11,General,Roaming")]
        Roaming,

        [Description("Printer Settings,Communications,Wireless 802.11,General,Power Mode")]
        PowerMode,

        [Description("Printer Settings,Communications,Wireless 802.11,General,Hidden SSID")]
        HiddenSSID,

        /// <summary>
        /// Security members run from SecurityType (7) through MixedMode (40), all on five-segment
        /// paths ending in the field label.
        /// </summary>
        [Description("Printer Settings,Communications,Wireless 802.11,Security,Security Type")]
        SecurityType,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Association")]
        Association,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Pre-Shared Key")]
        PreSharedKey,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Network Key Index")]
        NetworkKeyIndex,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Network Key 1")]
        NetworkKey1,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Network Key 2")]
        NetworkKey2,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Network Key 3")]
        NetworkKey3,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Network Key 4")]
        NetworkKey4,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,User Name")]
        UserNameWireless,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Password")]
        UserPasswordWireless,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Anonymous Name")]
        AnonymousName,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Inner Authentication")]
        InnerAuthentication,

        /// <summary>
        /// Certificate, key and PAC settings each come as a set of the item itself plus Path,
        /// Password and Action members, with each member holding its own path.
        /// </summary>
        [Description("Printer Settings,Communications,Wireless 802.11,Security,CA Certificate")]
        CACertificate,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,CA Certificate Path")]
        CACertificatePath,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,CA Certificate Password")]
        CACertificatePassword,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,CA Certificate Action")]
        CACertificateAction,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Client Certificate")]
        ClientCertificate,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Client Certificate Path")]
        ClientCertificatePath,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Client Certificate Password")]
        ClientCertificatePassword,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Client Certificate Action")]
        ClientCertificateAction,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Client Key")]
        ClientKey,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Client Key Path")]
        ClientKeyPath,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Client Key Password")]
        ClientKeyPassword,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Client Key Action")]
        ClientKeyAction,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Server Common Name 1")]
        ServerCommonName1,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Server Common Name 2")]
        ServerCommonName2,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Validate Certificate")]
        ValidateCertificate,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,PAC")]
        PAC,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,PAC Path")]
        PACPath,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,PAC Password")]
        PACPassword,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,PAC Action")]
        PACAction,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Acquire PAC")]
        AcquirePAC,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Fast Roaming (CCKM)")]
        FastRoaming,

        [Description("Printer Settings,Communications,Wireless 802.11,Security,Mixed Mode (Group=TKIP)")]
        MixedMode,

        /// <summary>
        /// IPv4 and IPv6 paths under Wireless 802.11 have six segments, since Network and the
        /// protocol name both come before the label.
        /// </summary>
        [Description("Printer Settings,Communications,Wireless 802.11,Network,IPv4,IP Assignment Method")]
        IPAssignmentMethodWirelessIPv4,

        [Description("Printer Settings,Communications,Wireless 802.11,Network,IPv4,IP Address")]
        IPAddressWirelessIPv4,

        /// <summary>
        /// This Network Services path has four segments and sits among the wireless IPv4 members,
        /// so it takes value 43. Adding a member anywhere above it shifts it and every later value
        /// by one.
        /// </summary>
        [Description("Printer Settings,Network Services,Net1,Port Number")]
        PortNumber,

        [Description("Printer Settings,Network Services,Net1,Secure Communication")]
        SecureCommunication,

        [Description("Printer Settings,Communications,Wireless 802.11,Network,IPv4,Subnet Mask")]
        SubnetMaskWireless,

        [Description("Printer Settings,Communications,Wireless 802.11,Network,IPv4,Default Router")]
        DefaultRouterWireless,

        [Description("Printer Settings,Communications,Wireless 802.11,Network,IPv6,IP Assignment Method")]
        IPAssignmentMethodWirelessIPv6,

        [Description("Printer Settings,Communications,Wireless 802.11,Network,IPv6,IP Address")]
        IPAddressWirelessIPv6,

        /// <summary>
        /// Ethernet address paths have five segments with no Network level, unlike the wireless
        /// ones.
        /// </summary>
        [Description("Printer Settings,Communications,Ethernet,IPv4,IP Address")]
        IPAddressEthernetIPV4, 

        [Description("Printer Settings,Communications,Ethernet,IPv6,IP Address")]
        IPAddressEthernetIPV6,

        [Description("Printer Settings,Communications,Ethernet,IPv6,IP Assignment Method")]
        IPAssignmentMethodEthernetIPv6, 

        [Description("Printer Settings,Communications,Ethernet,IPv4,IP Assignment Method")]
        IPAssignmentMethodEthernetIPv4,

        /// <summary>
        /// PrinterIP repeats the path of IPAddressWirelessIPv4, so the two can only be told apart
        /// by member, not by path.
        /// </summary>
        [Description("Printer Settings,Communications,Wireless 802.11,Network,IPv4,IP Address")]
        PrinterIP,

        /// <summary>
        /// Status paths end in read-back fields such as IP Address and MAC Address, separate from
        /// the IPv4 and IPv6 configuration entries.
        /// </summary>
        [Description("Printer Settings,Communications,Ethernet,Status,IP Address")]
        InterfaceIP,

        /// <summary>
        /// InterfaceEthIP shares its path with IPAddressEthernetIPV4.
        /// </summary>
        [Description("Printer Settings,Communications,Ethernet,IPv4,IP Address")]
        InterfaceEthIP,

        [Description("Printer Settings,Communications,Ethernet,Status,MAC Address")]
        InterfaceMacAddress,

        /// <summary>
        /// Port shares the Net1 Port Number path with PortNumber.
        /// </summary>
        [Description("Printer Settings,Network Services,Net1,Port Number")]
        Port,

        [Description("Printer Settings,Communications,Wireless 802.11,Status,IP Address")]
        WifiPrinterIP,

        /// <summary>
        /// WifiPort points at Net2, whereas Port and PortNumber both use Net1.
        /// </summary>
        [Description("Printer Settings,Network Services,Net2,Port Number")]
        WifiPort,

        [Description("Printer Settings,Communications,Wireless 802.11,Status,MAC Address")]
        InterfaceWifiMacAddress,
    }
}

using System.ComponentModel;

namespace PrintSet6.Data.Object.Enums
{
    /// <summary>
    /// Callers spell the same channel in several ways, so the aliases share one value and one
    /// Description.
    /// </summary>
    public enum CommunicationType
    {
        [Description("Network")]
        Network = 0,
        [Description("Network")]
        NETWORK = Network,
        [Description("Network")]
        ETHERNET = Network,
        [Description("Network")]
        TCP_IP = Network,
        [Description("Usb")]
        Usb = 1,
        [Description("Usb")]
        USB = Usb,
        [Description("Serial")]
        Serial = 2,
        [Description("Serial")]
        SERIAL = Serial,
        [Description("Serial")]
        Serial_RTSCTS = Serial
    }
}

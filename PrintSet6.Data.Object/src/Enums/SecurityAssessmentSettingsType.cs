/*
 * Lists settings that can be assessed for security, tagged with a LocalizedDescription key, a
 * Description settings path, or both. Paths share the three-level prefix "Printer Settings,System
 * Settings" plus a group.
 */
using PrintSet6.Data.Object.Common;
using System.ComponentModel;

namespace PrintSet6.Data.Object.Enums
{
    public enum SecurityAssessmentSettingsType
    {
        /// <summary>
        /// FirmwareVersion has no Description path, only a LocalizedDescription key.
        /// </summary>
        [LocalizedDescription("Wizard_Label_FirmwareVer")]
        FirmwareVersion,
        [LocalizedDescription("ConfigPageName_ListLabel_Bluetooth")]
        [Description("Printer Settings,System Settings,Manage I/O,Bluetooth")]
        Bluetooth,
        [LocalizedDescription("Wired_Ethernet_Text")]
        [Description("Printer Settings,System Settings,Manage I/O,Ethernet")]
        WiredEthernet,
        [LocalizedDescription("Wireless_Network_Text")]
        [Description("Printer Settings,System Settings,Manage I/O,Wireless 802.11")]
        WirelessNetwork,
        [LocalizedDescription("Serial_Or_Virtual_COM_Text")]
        [Description("Printer Settings,System Settings,Manage I/O,Virtual COM")]
        SerialOrVirtualCOM,
        [LocalizedDescription("ConfigPageName_ListLabel_RFID")]
        [Description("Printer Settings,System Settings,Manage I/O,RFID")]
        RFID,
        [LocalizedDescription("Virtual_COM_DM_Text")]
        [Description("Printer Settings,System Settings,Manage I/O,Virtual COM DM")]
        VirtualCOMDM,
        [LocalizedDescription("Menu_Access_Text")]
        [Description("Printer Settings,System Settings,Display,Menu Access")]
        MenuAccess,
        /// <summary>
        /// Service carries only a LocalizedDescription key, and the four members after it carry
        /// only Manage Services paths.
        /// </summary>
        [LocalizedDescription("Services_Text")]
        Service,
        [Description("Printer Settings,System Settings,Manage Services,FTP")]
        FTP,
        [Description("Printer Settings,System Settings,Manage Services,SSH")]
        SSH,
        [Description("Printer Settings,System Settings,Manage Services,Telnet")]
        Telnet,
        [Description("Printer Settings,System Settings,Manage Services,Time Server")]
        TimeServer,
        /// <summary>
        /// SecureCommunication, like FirmwareVersion and Service, has no settings path.
        /// </summary>
        [LocalizedDescription("SecureCommunicationHeader")]
        SecureCommunication
    }
}

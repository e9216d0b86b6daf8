using System.IO.Ports;
using PrintSet6.Data.Object.Enums;

namespace PrintSet6.Data.Object.Common;

/// <summary>
/// How to reach one printer; only the part that matches Type is read.
/// </summary>
public class ConnectionInfo
{
    public Guid DeviceId { get; set; }
    public CommunicationType Type { get; set; }
    public NetworkConnectionInfo NetworkInfo { get; set; }
    public UsbConnectionInfo UsbInfo { get; set; }
    public SerialConnectionInfo SerialInfo { get; set; }

    /// <summary>
    /// One key per connection; the channel and operation factories cache by it.
    /// </summary>
    public override string ToString() => Type switch
    {
        CommunicationType.Network => $"{Type}:{NetworkInfo?.IPAddress}:{NetworkInfo?.Port}:{NetworkInfo?.Secure}",
        CommunicationType.Usb => $"{Type}:{UsbInfo?.WindowsPrinterName}",
        _ => $"{Type}:{SerialInfo?.PortName}"
    };
}

public class NetworkConnectionInfo
{
    public string IPAddress { get; set; }
    public int Port { get; set; }
    public bool Secure { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
}

public class UsbConnectionInfo
{
    public string WindowsPrinterName { get; set; }
    public string VidPid { get; set; }
    public string Cpu { get; set; }
}

public class SerialConnectionInfo
{
    public string PortName { get; set; }
    public int BaudRate { get; set; }
    public Parity Parity { get; set; }
    public int DataBits { get; set; }
    public StopBits StopBits { get; set; }
    public Handshake Handshake { get; set; }
}

/*
 * The stored form of a device's connection, one class per channel. Each class carries its own
 * CommunicationType. The serial class keeps Parity, StopBits and Handshake as strings instead of
 * the System.IO.Ports enums.
 */
using PrintSet6.Data.Object.Enums;

namespace PrintSet6.Data.Object.File;

/// <summary>
/// The connection details written to a device's data file.
/// </summary>
public class FileNetworkConnectionInfo
{
    public string IPAddress { get; set; }
    public int Port { get; set; }
    public bool Secure { get; set; }
    public CommunicationType Type { get; set; }
}

public class FileUsbConnectionInfo
{
    public string VidPid { get; set; }
    public string Cpu { get; set; }
    public string WindowsPrinterName { get; set; }
    public CommunicationType Type { get; set; }
}

public class FileSerialConnectionInfo
{
    public string PortName { get; set; }
    public int BaudRate { get; set; }
    /// <summary>
    /// Converting to or from SerialConnectionInfo needs enum parsing or ToString here.
    /// </summary>
    public string Parity { get; set; }
    public int DataBits { get; set; }
    public string StopBits { get; set; }
    public string Handshake { get; set; }
    public CommunicationType Type { get; set; }
}

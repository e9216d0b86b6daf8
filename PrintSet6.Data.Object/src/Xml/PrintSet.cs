/*
 * XML model of a PrintSet file. The PrintSet root carries printer type, ID and file format as
 * attributes and nests state, system, connection and content sections as child elements.
 * SystemInfo can also be filled without the serializer, through Read, which scans raw text for
 * tags named after its properties and converts each value by the property's type. ConnectionInfo
 * keeps network, USB and serial settings as attributes, and State and FetchPrinterData each hold
 * one flag.
 */
using System.Text.RegularExpressions;
using System.Xml.Serialization;


namespace PrintSet6.Data.Object.Xml;
/// <summary>
///     全局结构
/// </summary>
[XmlRoot(ElementName = "PrintSet")]
public class PrintSet
{
    /// <summary>
    ///     打印机型号
    /// </summary>
    [XmlAttribute(AttributeName = "Type")]
    public string Type { get; set; }

    /// <summary>
    ///     打印机名字
    /// </summary>
    [XmlAttribute(AttributeName = "ID")]
    public string ID { get; set; }

    /// <summary>
    ///     PrintSet 版本
    /// </summary>
    [XmlAttribute(AttributeName = "FileFormat")]
    public string FileFormat { get; set; }

    [XmlElement(ElementName = "State")] public State State { get; set; }

    [XmlElement(ElementName = "SystemInfo")]
    public SystemInfo SystemInfo { get; set; }

    [XmlElement(ElementName = "ConnectionInfo")]
    public ConnectionInfo ConnectionInfo { get; set; }

    /// <summary>
    /// Fonts and Images appear both here and inside Config, so the same types can be read from
    /// either place.
    /// </summary>
    [XmlElement(ElementName = "Fonts")] public Fonts Fonts { get; set; }

    [XmlElement(ElementName = "Images")] public Images Images { get; set; }

    [XmlElement(ElementName = "Certificates")]
    public Certificates Certificates { get; set; }

    /// <summary>
    /// These sections are plain child elements; an element missing from the XML leaves its property
    /// null after deserialization.
    /// </summary>
    [XmlElement(ElementName = "PrinterTestLabels")]
    public PrinterTestLabels PrinterTestLabels { get; set; }

    [XmlElement(ElementName = "PreParsers")]
    public PreParsers PreParsers { get; set; }

    [XmlElement(ElementName = "Applications")]
    public Applications Applications { get; set; }

    [XmlElement(ElementName = "LabelFormats")]
    public LabelFormats LabelFormats { get; set; }

    [XmlElement(ElementName = "Config")] public Config Config { get; set; }

    /// <summary>
    ///     是否将硬件信息写入 printset 文件中的芯片硬件版本信息
    /// </summary>
    [XmlElement(ElementName = "FetchPrinterData")]
    public FetchPrinterData FetchPrinterData { get; set; }
}

/// <summary>
///     打印机状态信息
/// </summary>
public class State
{
    /// <summary>
    ///     首选连接类型
    /// </summary>
    [XmlAttribute(AttributeName = "PreferConnectedMode")]
    public bool PreferConnectedMode { get; set; }
}

/// <summary>
///     硬件部分内容
/// </summary>
public class SystemInfo
{
    /// <summary>
    /// Each ElementName in SystemInfo equals its property name. Read matches tags by property name,
    /// so a property given a different element name would be found by one path and not the other.
    /// </summary>
    [XmlElement(ElementName = "PrinterName")]
    public string PrinterName { get; set; }

    [XmlElement(ElementName = "FirmwareVersion")]
    public string FirmwareVersion { get; set; }

    [XmlElement(ElementName = "HardwarePlatform")]
    public string HardwarePlatform { get; set; }

    [XmlElement(ElementName = "ModelName")]
    public string ModelName { get; set; }

    [XmlElement(ElementName = "SerialNumber")]
    public string SerialNumber { get; set; }

    [XmlElement(ElementName = "PartNumber")]
    public string PartNumber { get; set; }

    [XmlElement(ElementName = "CommandLanguage")]
    public string CommandLanguage { get; set; }

    /// <summary>
    /// An int, so both deserialization and Read fail on a non-numeric value such as "300dpi".
    /// </summary>
    [XmlElement(ElementName = "PrintHeadResolution")]
    public int PrintHeadResolution { get; set; }

    [XmlElement(ElementName = "SerialPort1")]
    public string SerialPort1 { get; set; }

    [XmlElement(ElementName = "PrinterStatus")]
    public string PrinterStatus { get; set; }

    /// <summary>
    ///     已使用阅读器(只读) - 获取包含 m_used 值的分配器状态 - Flash值
    /// </summary>
    [XmlElement(ElementName = "FlashUsedMemInfo")]
    public string FlashUsedMemInfo { get; set; }

    /// <summary>
    ///     可用阅读器(只读) - 获取包含 m_available 值的分配器状态 - Flash值
    /// </summary>
    [XmlElement(ElementName = "FlashAvailableMemInfo")]
    public string FlashAvailableMemInfo { get; set; }

    /// <summary>
    ///     总阅读器(只读) - 获取包含 m_total 值的分配器状态 - Flash值
    /// </summary>
    [XmlElement(ElementName = "FlashTotalMemInfo")]
    public string FlashTotalMemInfo { get; set; }

    /// <summary>
    ///     RAMUsedMemInfo(只读) - 获取包含 m_used 值的分配器状态 - RAM值
    /// </summary>
    [XmlElement(ElementName = "RAMUsedMemInfo")]
    public string RAMUsedMemInfo { get; set; }

    /// <summary>
    ///     RAMAvailableMemInfo(只读) - 获取包含 m_available 值的分配器状态 - RAM值
    /// </summary>
    [XmlElement(ElementName = "RAMAvailableMemInfo")]
    public string RAMAvailableMemInfo { get; set; }

    /// <summary>
    ///     RAMTotalMemInfo(只读) - 获取包含 m_total 值的分配器状态 - RAM值
    /// </summary>
    [XmlElement(ElementName = "RAMTotalMemInfo")]
    public string RAMTotalMemInfo { get; set; }

    [XmlElement(ElementName = "BluetoothMACAddress")]
    public string BluetoothMACAddress { get; set; }

    [XmlElement(ElementName = "EthernetMACAddress")]
    public string EthernetMACAddress { get; set; }

    [XmlElement(ElementName = "WifiMACAddress")]
    public string WifiMACAddress { get; set; }

    [XmlElement(ElementName = "DataPacketSize")]
    public int DataPacketSize { get; set; }

    /// <summary>
    /// The serializer reads these as XML booleans (true, false, 1, 0), while Read uses bool.Parse
    /// and accepts only True or False text in any case. A value of 1 therefore works in one path
    /// and fails in the other.
    /// </summary>
    [XmlElement(ElementName = "SupportsBootloaderUpgrade")]
    public bool SupportsBootloaderUpgrade { get; set; }

    [XmlElement(ElementName = "SupportsFirmwareUpgrade")]
    public bool SupportsFirmwareUpgrade { get; set; }

    [XmlElement(ElementName = "BatteryLifePercent")]
    public string BatteryLifePercent { get; set; }

    [XmlElement(ElementName = "HCDVersion")]
    public string HCDVersion { get; set; }

    [XmlElement(ElementName = "PrinterImagePath")]
    public string PrinterImagePath { get; set; }

    [XmlElement(ElementName = "PrinterIconPath")]
    public string PrinterIconPath { get; set; }

    /// <summary>
    /// Kept as text, so Read copies it as a string rather than passing it through bool.Parse.
    /// </summary>
    [XmlElement(ElementName = "SupportsVerifier")]
    public string SupportsVerifier { get; set; }

    /// <summary>
    /// Returns true only if no property threw while being set.
    /// </summary>
    public bool Read(string text)
    {
        var result = true;

        // GetProperties returns every public property, so each one added to SystemInfo is read
        // here too.
        foreach (var prop in typeof(SystemInfo).GetProperties())
            try
            {
                var propName = prop.Name;
                // For PrintHeadResolution the pattern is
                // <PrintHeadResolution>(?<value>.*)</PrintHeadResolution>. The . stops at line
                // breaks, so the value must sit on one line, and the greedy .* runs to the last
                // closing tag on that line.
                var pattern = "<" + propName + ">(?<value>.*)</" + propName + ">";

                // Only the first match in the text is used.
                var regexMatch = Regex.Match(text, pattern);
                if (regexMatch.Success)
                {
                    // Trim strips surrounding spaces, so "<ModelName> X </ModelName>" stores "X".
                    var value = regexMatch.Groups["value"].Value.Trim();
                    // int and long go through Parse with the current culture, and bool through
                    // bool.Parse. For example,
                    // <SupportsFirmwareUpgrade>yes</SupportsFirmwareUpgrade> throws, so Read
                    // returns false and that property keeps its earlier value.
                    if (prop.PropertyType == typeof(int))
                        prop.SetValue(this, int.Parse(value));
                    else if (prop.PropertyType == typeof(long))
                        prop.SetValue(this, long.Parse(value));
                    else if (prop.PropertyType == typeof(bool))
                        prop.SetValue(this, bool.Parse(value));
                    else
                        prop.SetValue(this, value);
                }
                else
                {
                    // A missing tag resets the property to 0, false or string.Empty, so a second
                    // Read does not keep values found by the first.
                    if (prop.PropertyType == typeof(int))
                        prop.SetValue(this, 0);
                    else if (prop.PropertyType == typeof(long))
                        prop.SetValue(this, 0L);
                    else if (prop.PropertyType == typeof(bool))
                        prop.SetValue(this, false);
                    else
                        prop.SetValue(this, string.Empty);
                }
            }
            catch
            {
                // The exception is swallowed so that one bad value does not stop the remaining
                // properties from being read.
                result = false;
            }

        return result;
    }
}

/// <summary>
///     连接方式
/// </summary>
public class ConnectionInfo
{
    /// <summary>
    ///     IPAddress
    /// </summary>
    [XmlAttribute(AttributeName = "IPAddress")]
    public string IPAddress { get; set; }

    /// <summary>
    /// Port, BaudRate and DataBits are ints, so their attributes must be numeric for
    /// deserialization to succeed; Handshake, Parity and StopBits stay as text.
    /// </summary>
    [XmlAttribute(AttributeName = "Port")] public int Port { get; set; }

    /// <summary>
    ///     通信类型
    ///     eth0/Serial1/CDROM1
    /// </summary>
    [XmlAttribute(AttributeName = "CommType")]
    public string CommType { get; set; }

    /// <summary>
    ///     驱动打印机名字
    ///     PrinterName
    /// </summary>
    [XmlAttribute(AttributeName = "WindowsPrinterName")]
    public string WindowsPrinterName { get; set; }

    /// <summary>
    ///     CPUName
    ///     IPL_Linux_4.19_x86_64
    /// </summary>
    [XmlAttribute(AttributeName = "CPU")]
    public string CPU { get; set; }

    /// <summary>
    ///     Vid_Pid
    ///     USB\\VID_0A5F&amp;PID_008A
    /// </summary>
    [XmlAttribute(AttributeName = "VidPid")]
    public string VidPid { get; set; }

    /// <summary>
    /// An absent Secure attribute leaves this false.
    /// </summary>
    [XmlAttribute(AttributeName = "Secure")]
    public bool Secure { get; set; }

    /// <summary>
    ///     SerialPort
    ///     COM1,COM2,COM3
    /// </summary>
    [XmlAttribute(AttributeName = "PortName")]
    public string PortName { get; set; }

    [XmlAttribute(AttributeName = "BaudRate")]
    public int BaudRate { get; set; }

    [XmlAttribute(AttributeName = "DataBits")]
    public int DataBits { get; set; }

    [XmlAttribute(AttributeName = "Handshake")]
    public string Handshake { get; set; }

    [XmlAttribute(AttributeName = "Parity")]
    public string Parity { get; set; }

    [XmlAttribute(AttributeName = "StopBits")]
    public string StopBits { get; set; }

    [XmlAttribute(AttributeName = "DeviceSchemaLanguage")]
    public string DeviceSchemaLanguage { get; set; }
}

/// <summary>
///     硬件交换
/// </summary>
public class FetchPrinterData
{
    /// <summary>
    ///     是否将硬件信息写入 printset 文件中的芯片硬件版本信息
    /// </summary>
    [XmlAttribute(AttributeName = "IsRequired")]
    public bool IsRequired { get; set; }
}

/*
 * Checks the file layer without any printer. Printer replies are written straight into the temp
 * files that operations would fill. DataFileOperation.Execute merges them into the per-device data
 * and schema files, and FillXmlData and ParameterOperation read the results back. The tests cover
 * the app-data files made on first use, and the merge for network, USB and serial connection info.
 * They also cover malformed schema replies, a fonts reply merged without system info, and the
 * lookup of a resource through a localized enum description.
 */
using System.IO.Ports;
using System.Xml;
using System.Xml.Linq;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.File;
using PrintSet6.File.Operation;
using PrintSet6.Resources;
using Xunit;

namespace PrintSet6.Tests;

public class FileOperationTests
{
    /// <summary>
    /// This is a canned SYSTEMINFO reply. Its serial number, resolution and firmware flag are
    /// checked after the merge as SN123, 300 and true.
    /// </summary>
    private const string SystemInfoReply =
        "<DevInfo Action=\"SYSTEMINFO\" Status=\"OK\">\n<PrinterName>LP1</PrinterName>\n<ModelName>LP-400</ModelName>\n" +
        "<SerialNumber>SN123</SerialNumber>\n<CommandLanguage>IPL</CommandLanguage>\n<PrintHeadResolution>300</PrintHeadResolution>\n" +
        "<DataPacketSize>512</DataPacketSize>\n<SupportsFirmwareUpgrade>true</SupportsFirmwareUpgrade>\n</DevInfo>";

    /// <summary>
    /// The config reply has three fields in two subtrees. Secure Communication holds the position
    /// 1, not a name.
    /// </summary>
    private const string ConfigReply =
        "<DevInfo Action=\"GetConfig\" Status=\"OK\"><Group Name=\"Printer Settings\"><Group Name=\"Network Services\">" +
        "<Group Name=\"Net1\"><Field Name=\"Port Number\">9100</Field><Field Name=\"Secure Communication\">1</Field></Group></Group>" +
        "<Group Name=\"Communications\"><Group Name=\"Wireless 802.11\"><Group Name=\"General\"><Field Name=\"Band\">0</Field></Group></Group></Group>" +
        "</Group></DevInfo>";

    /// <summary>
    /// In this schema, Port Number ranges from 1 to 65535, and Secure Communication lists Disable
    /// and Enable at positions 0 and 1. Band depends on Network Type being Infrastructure. The body
    /// inside DevInfo is a Subsystem element, which becomes the schema file's root.
    /// </summary>
    private const string SchemaReply =
        "<DevInfo Action=\"GetConfigSchema\" Status=\"OK\"><Subsystem Name=\"Printer\"><Group Name=\"Printer Settings\">" +
        "<Group Name=\"Network Services\"><Group Name=\"Net1\"><Field Name=\"Port Number\"><Range Min=\"1\" Max=\"65535\"/></Field>" +
        "<Field Name=\"Secure Communication\"><Enumeration Value=\"Disable\" DisplayValue=\"Disable\" Position=\"0\"/>" +
        "<Enumeration Value=\"Enable\" DisplayValue=\"Enable\" Position=\"1\"/></Field></Group></Group>" +
        "<Group Name=\"Communications\"><Group Name=\"Wireless 802.11\"><Group Name=\"General\"><Field Name=\"Band\">" +
        "<Depends><DependsField Name=\"Network Type\" Value=\"Infrastructure\"/></Depends></Field></Group></Group></Group>" +
        "</Group></Subsystem></DevInfo>";

    /// <summary>
    /// GetTempFile gives the path for one reply type. Writing there has the same effect as a
    /// printer operation saving that reply.
    /// </summary>
    private static void WriteTemp(FileInfoType type, string content) => System.IO.File.WriteAllText(FileHelper.GetTempFile(type), content);

    [Fact]
    public void FirstUseCreatesAppDataAndModelListGrowsOnce()
    {
        // Nothing writes these files first, so the path helpers must create them with their
        // defaults on first use.
        var devices = XDocument.Load(FileHelper.GetDevicesFilePath());
        var rootGroup = devices.Root.Element("Groups").Element("Group");
        Assert.Equal("Printers", rootGroup.Attribute("Name").Value);
        Assert.Equal(PrintSetResources.AP_AllPrinters, rootGroup.Attribute("Text").Value);
        // The default Printers group points at the RootGroup through a matching id.
        Assert.Equal(devices.Root.Element("RootGroup").Attribute("Id").Value, rootGroup.Attribute("GroupId").Value);
        Assert.Equal("English", XDocument.Load(FileHelper.GetFilePath("settings.xml")).Root.Element("Language").Value);
        Assert.Equal(2, XDocument.Load(FileHelper.GetFilePath("scanparams.xml")).Root.Elements("ScanParameters").Count());

        var modelFile = FileHelper.GetFilePath("printerModelInfo.xml");
        var before = FileHelper.LoadModelsFromXml(modelFile);
        Assert.Contains("LP-400", before);
        // Adding the same model twice must grow the list by exactly one. The second call finds
        // NEW42 already listed and adds nothing.
        FileHelper.UpdateSupportedPrintersXml("NEW42");
        FileHelper.UpdateSupportedPrintersXml("NEW42");
        var after = FileHelper.LoadModelsFromXml(modelFile);
        Assert.Equal(before.Count + 1, after.Count);
        Assert.Single(after, m => m == "NEW42");
    }

    /// <summary>
    /// Each string picks one of the connection-info builders in the switch below.
    /// </summary>
    public static TheoryData<string> Connections => new() { "network", "usb", "serial" };

    [Theory]
    [MemberData(nameof(Connections))]
    public void ExecuteMergesPrinterRepliesIntoDeviceFiles(string connection)
    {
        var deviceId = Guid.NewGuid();
        // Five replies are staged before one Execute reads them all.
        WriteTemp(FileInfoType.SystemInfoData, SystemInfoReply);
        WriteTemp(FileInfoType.ConfigInfo, ConfigReply);
        WriteTemp(FileInfoType.DeviceSchemaInfo, SchemaReply);
        // The label body "1 2\n3" comes back as "1 23", because the merge drops the newline
        // without putting a space in its place.
        WriteTemp(FileInfoType.TestLabel, "<DevInfo Action=\"ShellCommand\" Status=\"OK\">1 2\n3</DevInfo>");
        // This GetFiles reply lists one alias file, which later appears as an Alias entry with its
        // FilePath.
        WriteTemp(FileInfoType.EntireStatusInfoFile, "<DevInfo Action=\"GetFiles\" Status=\"OK\"><File Path=\"/c/IPLFNT.ALS\" Type=\"IPL\" Size=\"20\"/></DevInfo>");

        var operation = new DataFileOperation().WithDeviceId(deviceId);
        // Network and USB get their own builders, and any other string falls to serial. The serial
        // settings are given as enum names through nameof.
        operation = connection switch
        {
            "network" => operation.WithNetworkInfo(new FileNetworkConnectionInfo { IPAddress = "127.0.0.1", Port = 9100, Type = CommunicationType.Network }),
            "usb" => operation.WithUsbInfo(new FileUsbConnectionInfo { WindowsPrinterName = "LP1 (USB)", Type = CommunicationType.Usb }),
            _ => operation.WithSerialInfo(new FileSerialConnectionInfo { PortName = "/dev/ttyS0", BaudRate = 9600, Parity = nameof(Parity.None), DataBits = 8, StopBits = nameof(StopBits.One), Handshake = nameof(Handshake.None), Type = CommunicationType.Serial })
        };
        operation.Execute();

        var printSet = new FillXmlData().WithDeviceId(deviceId).Fill();
        Assert.Equal("SN123", printSet.SystemInfo.SerialNumber);
        Assert.Equal(300, printSet.SystemInfo.PrintHeadResolution);
        Assert.True(printSet.SystemInfo.SupportsFirmwareUpgrade);
        Assert.Equal("1 23", printSet.PrinterTestLabels.Labels);
        // Each parameter name is its group path joined with commas from the root down, in the
        // order the config reply lists them.
        Assert.Equal(new[] { "Printer Settings,Network Services,Net1,Port Number", "Printer Settings,Network Services,Net1,Secure Communication", "Printer Settings,Communications,Wireless 802.11,General,Band" },
            printSet.Config.Parameters.ParameterList.Select(p => p.Name));
        // CommType holds the name of the connection type that was chosen.
        Assert.Equal(connection switch { "network" => "Network", "usb" => "Usb", _ => "Serial" }, printSet.ConnectionInfo.CommType);
        Assert.Equal("English", printSet.ConnectionInfo.DeviceSchemaLanguage);
        Assert.Equal("/c/IPLFNT.ALS", XDocument.Load(FileHelper.GetDeviceDataFilePath(deviceId)).Root.Element("Alias").Element("Alias").Attribute("FilePath").Value);
        // The merge must not leave a Config temp file behind.
        Assert.False(System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Config)));
        // The schema file's root is Subsystem, so the DevInfo wrapper of the reply is removed.
        Assert.Equal("Subsystem", XDocument.Load(FileHelper.GetDeviceSchemaFilePath(deviceId)).Root.Name);

        var parameters = new ParameterOperation().WithDeviceId(deviceId);
        // ParameterOperation reads ranges, enumerations and dependencies from the merged schema.
        Assert.Equal(new[] { "Disable", "Enable" }, parameters.GetParameterItem(ParamType.SecureCommunication).Enumeration.Select(e => e.Value));
        Assert.Equal(65535, parameters.GetParameterItem(ParamType.PortNumber).Range.Max);
        Assert.Equal("Infrastructure", parameters.GetParameterItem(ParamType.Band).Depends.Single().Value);
        // Roaming is missing from this small schema, and the lookup gives null instead of
        // throwing.
        Assert.Null(parameters.GetParameterItem(ParamType.Roaming));
        // The value 9100 is read from the merged config reply.
        Assert.Equal("9100", parameters.GetPrinterConfigValue(ParamType.Port).Printer);

        // Setting the flag rewrites the data file, and the second Fill shows the merged system
        // info survived it.
        new DataFileOperation().WithDeviceId(deviceId).WriteFetchPrinterData(true);
        printSet = new FillXmlData().WithDeviceId(deviceId).Fill();
        Assert.True(printSet.FetchPrinterData.IsRequired);
        Assert.Equal("SN123", printSet.SystemInfo.SerialNumber);
    }

    [Fact]
    public void SchemaReplyThatIsNotXmlThrowsAndIsDropped()
    {
        // Subsystem is never closed, so the reply is not XML. The Schema temp file must not be
        // left behind after the failure.
        WriteTemp(FileInfoType.DeviceSchemaInfo, "<DevInfo Action=\"GetConfigSchema\" Status=\"OK\"><Subsystem></DevInfo>");
        Assert.Throws<XmlException>(() => new DataFileOperation().WithDeviceId(Guid.NewGuid()).Execute());
        Assert.False(System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Schema)));

        // An error status with no Subsystem body fails in the same way.
        WriteTemp(FileInfoType.DeviceSchemaInfo, "<DevInfo Action=\"GetConfigSchema\" Status=\"ERR001\"></DevInfo>");
        Assert.Throws<XmlException>(() => new DataFileOperation().WithDeviceId(Guid.NewGuid()).Execute());
        Assert.False(System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Schema)));

        // Here DevInfo is never closed. Assert.Throws checks the exact type, so Execute must throw
        // Exception itself and not a subtype such as XmlException.
        WriteTemp(FileInfoType.DeviceSchemaInfo, "<DevInfo Action=\"GetConfigSchema\" Status=\"OK\"><Subsystem Name=\"Printer\"></Subsystem>");
        Assert.Throws<Exception>(() => new DataFileOperation().WithDeviceId(Guid.NewGuid()).Execute());
        Assert.False(System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Schema)));
    }

    [Fact]
    public void FontsMergeWhenNoCommandLanguageIsKnown()
    {
        var deviceId = Guid.NewGuid();
        // Only a fonts reply is staged, with no system info giving a command language. The font
        // must still be merged into the data file.
        WriteTemp(FileInfoType.Fonts, "<DevInfo Action=\"GetFiles\" Status=\"OK\"><File Name=\"F1\" Path=\"/c/F1.TTF\" Type=\"TTF\" Size=\"10\"/></DevInfo>");
        new DataFileOperation().WithDeviceId(deviceId).Execute();
        Assert.Equal("F1", XDocument.Load(FileHelper.GetDeviceDataFilePath(deviceId)).Root.Element("Fonts").Element("Font").Attribute("Name").Value);
    }

    [Fact]
    public void ResourceKeysAndLocalizedDescriptionsResolve()
    {
        Assert.Equal("All Printers", PrintSetResources.AP_AllPrinters);
        // Reflection reads the localized-description attribute on UploadStatus.Failed. Its key
        // must then resolve to non-empty text in the resource manager.
        var attribute = typeof(UploadStatus).GetField(nameof(UploadStatus.Failed))
            .GetCustomAttributes(typeof(PrintSet6.Data.Object.Common.LocalizedDescriptionAttribute), false)
            .Cast<PrintSet6.Data.Object.Common.LocalizedDescriptionAttribute>().Single();
        Assert.False(string.IsNullOrEmpty(PrintSetResources.ResourceManager.GetString(attribute.Key)));
    }
}

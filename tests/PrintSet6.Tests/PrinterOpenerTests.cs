using System.Xml.Linq;
using PrinterStandIn;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.Data.Object.Xml;
using PrintSet6.File.Operation;
using PrintSet6.UI.Utilities;
using Xunit;

namespace PrintSet6.Tests;

/// <summary>
/// The program's start (PrinterOpener) and RefreshPrinterInformation against the printer stand-in.
/// </summary>
public class PrinterOpenerTests
{
    // The stand-in is not secure and has no SNMP agent: no credential prompt may come.
    private static readonly PrinterOpener Opener = new(_ => throw new InvalidOperationException("unexpected credential prompt"));

    /// <summary>
    /// xUnit builds a new instance for every test, so leftover temp files are cleared before each
    /// one.
    /// </summary>
    public PrinterOpenerTests()
    {
        TestSetup.DeleteTempFiles();
    }

    private static Task<PrinterModel> Open(PrinterServer printer) => Opener.OpenAsync(new[] { "127.0.0.1", printer.Port.ToString() });

    /// <summary>Makes the stored printer name differ from the printer's; optionally the stored language too.</summary>
    private static void MakeNameStale(Guid deviceId, string language = "English")
    {
        var dataFile = FileHelper.GetDeviceDataFilePath(deviceId);
        var data = XElement.Load(dataFile);
        data.Element("SystemInfo").Element("PrinterName").Value = "stale";
        // The default "English" matches the settings' language, so by itself this does not trigger
        // a refresh.
        data.Element("ConnectionInfo").SetAttributeValue("DeviceSchemaLanguage", language);
        data.Save(dataFile);
    }

    [Fact]
    public async Task NewPrinterIsFetchedAndRegistered()
    {
        using var printer = new PrinterServer(0).Start();
        var model = await Open(printer);
        var id = model.ConnectionInfo.DeviceId;

        Assert.Equal("LP-400 Stand-in", model.Model);
        Assert.Equal("Ready", model.Status.Name);
        Assert.False(string.IsNullOrEmpty(model.PrinterName));
        Assert.Equal(printer.Port, model.PrintSet.ConnectionInfo.Port);
        Assert.Contains("Configuration", model.PrintSet.PrinterTestLabels.Labels);
        Assert.True(System.IO.File.Exists(FileHelper.GetDeviceSchemaFilePath(id, false)));
        var devices = FileHelper.DeserializeXmlFile<DeviceSystem>(FileHelper.GetDevicesFilePath());
        Assert.Contains(devices.Devices, d => d.DeviceId == id && d.Name == model.PrinterName);
        Assert.Contains(devices.RootGroup.DeviceRefs, r => r.DeviceId == id);
        // A fresh config folder holds exactly one group, named "Printers".
        Assert.Equal("Printers", devices.Groups.Single().Name);

        // Known now: opened from its data file, not registered twice.
        Assert.Equal(id, (await Open(printer)).ConnectionInfo.DeviceId);
        // The devices list is read again after the second open, to show that open added no
        // duplicate entry.
        devices = FileHelper.DeserializeXmlFile<DeviceSystem>(FileHelper.GetDevicesFilePath());
        Assert.Single(devices.Devices, d => d.DeviceId == id);
    }

    [Fact]
    public async Task FetchPrinterDataFlagOrAnotherLanguageRefreshes()
    {
        using var printer = new PrinterServer(0).Start();
        var model = await Open(printer);
        var id = model.ConnectionInfo.DeviceId;
        MakeNameStale(id);
        // With no fetch flag and a matching language, the open uses the stored file, so the edited
        // name comes back.
        Assert.Equal("stale", (await Open(printer)).PrinterName);

        // Renamed on the printer: the refresh brings the new name, and devices.xml follows it.
        Assert.True(await (await OperationTests.Connect(printer.Port)).SetPreference(CancellationToken.None, "Renamed-B"));
        // This flag forces the next open to refresh, and the refresh clears it again, as checked
        // below.
        new DataFileOperation().WithDeviceId(id).WriteFetchPrinterData(true);
        var refreshed = await Open(printer);
        Assert.Equal("Renamed-B", refreshed.PrinterName);
        Assert.False(refreshed.PrintSet.FetchPrinterData.IsRequired);
        Assert.Equal("Renamed-B", FileHelper.DeserializeXmlFile<DeviceSystem>(FileHelper.GetDevicesFilePath()).Devices.Single(d => d.DeviceId == id).Name);

        // Read in another language than settings.xml names: refreshed, now in the settings' language.
        MakeNameStale(id, "French");
        // The stored language, French, differs from the settings' English, and that difference
        // alone causes a refresh.
        refreshed = await Open(printer);
        Assert.Equal("Renamed-B", refreshed.PrinterName);
        Assert.Equal("English", refreshed.PrintSet.ConnectionInfo.DeviceSchemaLanguage);
    }

    [Fact]
    public async Task RefreshReadsTheSchemaAgainOnlyWithTheLanguageCall()
    {
        using var printer = new PrinterServer(0).Start();
        var model = await Open(printer);
        var id = model.ConnectionInfo.DeviceId;
        var schemaFile = FileHelper.GetDeviceSchemaFilePath(id, false);
        var refresh = new RefreshPrinterInformation(model);

        // The schema file is deleted first, so its presence afterwards shows whether the refresh
        // wrote it.
        System.IO.File.Delete(schemaFile);
        MakeNameStale(id);
        // With false, the printer data is refreshed, but the schema is not read or written again.
        await refresh.GetNewDataFromThePrinter(false, "English");
        Assert.NotEqual("stale", model.PrintSet.SystemInfo.PrinterName);
        Assert.False(System.IO.File.Exists(schemaFile));

        MakeNameStale(id);
        // With true, the schema is fetched again and written, so the file exists once more.
        await refresh.GetNewDataFromThePrinter(true, "French");
        Assert.NotEqual("stale", model.PrintSet.SystemInfo.PrinterName);
        Assert.Contains("Printer Settings", System.IO.File.ReadAllText(schemaFile));
    }
}

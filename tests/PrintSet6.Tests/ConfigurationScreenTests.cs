using System.Text;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using PrinterStandIn;
using PrintSet6.Communication.Operation.Command;
using PrintSet6.Communication.Operation.Factory;
using PrintSet6.Communication.Operation.Interface;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.File.Operation;
using PrintSet6.UI.Utilities;
using Xunit;

namespace PrintSet6.Tests;

/// <summary>
/// The configuration screen's printer side against the stand-in: the settings tree built from the
/// files the fetch path writes, and the export/import round trip of the settings file.
/// </summary>
public class ConfigurationScreenTests
{
    private static readonly CancellationToken None = CancellationToken.None;

    public ConfigurationScreenTests()
    {
        // xUnit makes a new instance for every test, so this cleanup runs before each one.
        TestSetup.DeleteTempFiles();
    }

    /// <summary>The fetch path: schema and all data into the device's files, then the tree over them.</summary>
    private static async Task<CustomTreeViewOperations> Fetch(IOperation operation, Guid deviceId)
    {
        // GetAllDataAsync downloads the alias file into the device folder, which this creates
        FileHelper.GetDeviceDataFilePath(deviceId, false);
        // The schema must be fetched as well as the data, since the tree takes names, ranges and
        // enumerations from the schema and values from the data.
        Assert.True(await operation.GetDeviceSchema(None));
        Assert.True(await operation.GetAllDataAsync(None));
        // Execute turns the temp replies written by the two fetches into the device's schema and
        // data files, which LoadTree and GetFieldNodes read.
        new DataFileOperation().WithDeviceId(deviceId).Execute();
        // The model carries nothing but the device id, which is all the tree is given to find its
        // files.
        return new CustomTreeViewOperations(new PrinterModel { ConnectionInfo = new ConnectionInfo { DeviceId = deviceId } });
    }

    [Fact]
    public async Task LoadTreeBuildsGroupsAndFieldsFromTheFetchedSchemaAndData()
    {
        using var server = new PrinterServer().Start();
        var deviceId = Guid.NewGuid();
        var tree = await Fetch(await OperationTests.Connect(server.Port, deviceId), deviceId);
        var command = new Command();

        // Passing null gives LoadTree no collection to fill, and a new one comes back. The command
        // given reaches both the root and the group nodes, as the two Same checks show.
        var rootNodes = tree.LoadTree(null, command);
        var root = Assert.Single(rootNodes);
        Assert.Equal("Printer Settings", root.Name);
        Assert.Same(command, root.SelectedCommand);
        // The four top groups must come back in this order.
        Assert.Equal(new[] { "System Settings", "Printing", "Communications", "Network Services" }, root.Children.Select(c => c.Name));

        var general = root.Children[0].Children.Single(c => c.Name == "General");
        Assert.Same(command, general.SelectedCommand);
        var fields = tree.GetFieldNodes(general);
        Assert.Equal(new[] { "System Name", "Command Language", "Time Format" }, fields.Select(f => f.Name));
        // The tuple checks the value and the length limits (1 to 32) in one comparison.
        Assert.Equal(("PrinterStandIn", 1, 32), (fields[0].Value, fields[0].MinLen, fields[0].MaxLen));
        // enumerated values are stored as the Position: IPL
        Assert.Equal("2", fields[1].Value);
        // Position 2's display value is IPL, which ties the stored "2" back to its name.
        Assert.Equal("IPL", fields[1].Enumeration.Single(e => e.Position == 2).DisplayValue);

        // Printing has a single child group. Its Darkness field is a signed range from -15 to 15
        // with value 0.
        var darkness = tree.GetFieldNodes(root.Children[1].Children.Single()).Single(f => f.Name == "Darkness");
        Assert.Equal(("0", -15, 15), (darkness.Value, darkness.Min, darkness.Max));
        // The arguments are the field name, its group, then the group above that. Pre-Shared Key
        // depends on Security Type being WPA2-PSK.
        var preSharedKey = tree.GetFieldNodeByName("Pre-Shared Key", "Security", "Wireless 802.11");
        Assert.Equal("WPA2-PSK", preSharedKey.Depends["Security Type"]);

        var secure = tree.GetFieldNodeByName("Secure Communication", "Device Management", "Network Services");
        // The value is a Position, so it is mapped through Enumeration to reach the name Disable.
        Assert.Equal("Disable", secure.Enumeration.Single(e => e.Position.ToString() == secure.Value).Value);
        Assert.Contains("Enable", secure.Enumeration.Select(e => e.Value));
        // A correct field and group under the wrong parent gives null, so the lookup uses the
        // whole path and not the field name alone.
        Assert.Null(tree.GetFieldNodeByName("Secure Communication", "Device Management", "Printer Settings"));
        Assert.Null(tree.GetFieldNodeByName("No Such Field", "General", "System Settings"));

        // a reload refills the collection it is given
        Assert.Same(rootNodes, tree.LoadTree(rootNodes, command));
        // After the reload the collection still holds one root, so the reload replaced the old
        // root rather than adding a second.
        Assert.Single(rootNodes);
    }

    [Fact]
    public void LoadTreeThrowsWhenTheDeviceFilesCannotBeRead()
    {
        var deviceId = Guid.NewGuid();
        var tree = new CustomTreeViewOperations(new PrinterModel { ConnectionInfo = new ConnectionInfo { DeviceId = deviceId } });
        // Nothing has been fetched for this fresh id, so the device files do not exist yet.
        Assert.Throws<FileNotFoundException>(() => tree.LoadTree(null, null));

        // empty files, as FileHelper creates them by default
        FileHelper.GetDeviceSchemaFilePath(deviceId);
        FileHelper.GetDeviceDataFilePath(deviceId);
        // The files now exist but are empty, which is not XML, so the failure changes to
        // XmlException.
        Assert.Throws<XmlException>(() => tree.LoadTree(null, null));
    }

    [Fact]
    public async Task ExportedSettingsImportedAgainRestoreAChangedSetting()
    {
        using var server = new PrinterServer().Start();
        var deviceId = Guid.NewGuid();
        var operation = await OperationTests.Connect(server.Port, deviceId);
        var tree = await Fetch(operation, deviceId);
        // A null command is accepted here, because this test never checks SelectedCommand.
        var general = tree.LoadTree(null, null)[0].Children[0].Children.Single(c => c.Name == "General");
        // GetFieldNodes reads the values again, as the redraw after a save does
        string SystemName() => tree.GetFieldNodes(general).Single(f => f.Name == "System Name").Value;

        // export: the shell command writes the file on the printer, TransferFile downloads it
        var exported = Path.Combine(Path.GetTempPath(), $"settings-{deviceId:N}.xml");
        // The export runs before the change below, so the exported file holds the original name
        // PrinterStandIn.
        Assert.True(await operation.ShellCommand(HCDCommands.ExportSettingsXML));
        Assert.True(await operation.TransferFile(None, HCDCommands.PrinterFileOf(HCDCommands.ExportSettingsXML), exported, false));

        // SetConfig gets only the changed field, nested in its groups from the root down.
        var change = "<Group Name=\"Printer Settings\"><Group Name=\"System Settings\"><Group Name=\"General\"><Field Name=\"System Name\">Changed</Field></Group></Group></Group>";
        Assert.True(await operation.SetConfigAsync(new StringBuilder(change)));
        // The new value reaches the data file only after GetConfigInfo refreshes the config reply
        // and Execute merges it again.
        Assert.True(await operation.GetConfigInfo());
        new DataFileOperation().WithDeviceId(deviceId).Execute();
        Assert.Equal("Changed", SystemName());

        // import: upload to the path the import command reads, then run it
        Assert.True(await operation.UploadFileAsync(None, exported, HCDCommands.PrinterFileOf(HCDCommands.ImportSettingsXML), "Platform2", "1024", null));
        Assert.True(await operation.ShellCommand(HCDCommands.ImportSettingsXML));
        Assert.True(await operation.GetConfigInfo());
        new DataFileOperation().WithDeviceId(deviceId).Execute();
        // After the import the name is PrinterStandIn again. This shows the file carried the value
        // from before the change, and that the import replaced Changed.
        Assert.Equal("PrinterStandIn", SystemName());
    }

    /// <summary>
    /// This does-nothing ICommand exists so the tests can check that one instance reaches the
    /// nodes.
    /// </summary>
    private sealed class Command : ICommand
    {
        /// <summary>
        /// Handlers are dropped, since CanExecute never changes and nothing needs to be notified.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) { }
    }
}

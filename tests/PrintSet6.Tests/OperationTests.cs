using System.Diagnostics;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using PrinterStandIn;
using PrintSet6.Communication.Operation.Command;
using PrintSet6.Communication.Operation.Factory;
using PrintSet6.Communication.Operation.Interface;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Helper;
using PrintSet6.File.Operation;
using Xunit;
using Font = PrintSet6.Data.Object.Xml.Font;
using PrintSet = PrintSet6.Data.Object.Xml.PrintSet;

namespace PrintSet6.Tests;

/// <summary>
/// Every operation of the 005 layer, joined as the program joins them (OperationFactory, Operation,
/// DataFileOperation, FillXmlData, ParameterOperation), against its own printer stand-in per test.
/// </summary>
public class OperationTests
{
    private const string User = "admin", Password = "secret", HardwarePlatform = "Platform2", PacketSize = "1024";
    private static readonly CancellationToken None = CancellationToken.None;

    public OperationTests()
    {
        TestSetup.DeleteTempFiles();
    }

    internal static PrinterServer StartServer(bool tls = false)
    {
        // The network channel accepts a certificate whose issuer holds the program's default PrinterNamePrefix.
        var issuer = XDocument.Load(FileHelper.GetFilePath("settings.xml")).Root.Element("PrinterNamePrefix").Value;
        // Port 0 lets the system pick a free port, which tests read back from server.Port. Each
        // test thus gets its own server and can run beside the others.
        return new PrinterServer(0, tls, User, Password, issuer).Start();
    }

    /// <summary>
    /// Each call configures the shared factory Instance from Reset. The default device id is
    /// Guid.Empty. The password parameter exists so one test can send a wrong one.
    /// </summary>
    internal static Task<IOperation> Connect(int port, Guid deviceId = default, bool secure = false, string password = Password) =>
        OperationFactory.Instance.Reset().WithConnectionInfo(new ConnectionInfo
        {
            DeviceId = deviceId,
            Type = CommunicationType.Network,
            NetworkInfo = new NetworkConnectionInfo { IPAddress = "127.0.0.1", Port = port, Secure = secure, UserName = User, Password = password }
        }).GetOperation();

    /// <summary>
    /// GetSystemInfo leaves its reply in this temp file, which is parsed directly without merging.
    /// </summary>
    private static XElement ReadSystemInfo() => XElement.Parse(System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.TempSystemInfo)));

    /// <summary>Merges the temp files the operations wrote into the device's data file and reads it back.</summary>
    private static PrintSet Merge(Guid deviceId)
    {
        new DataFileOperation().WithDeviceId(deviceId).Execute();
        return new FillXmlData().WithDeviceId(deviceId).Fill();
    }

    /// <summary>The printer's current value of a setting: GetConfigInfo, then Execute and ParameterOperation.</summary>
    private static async Task<string> ReadSetting(IOperation operation, ParamType type)
    {
        Assert.True(await operation.GetConfigInfo());
        // A fresh device id for every read keeps values from an earlier merge out of the result.
        var deviceId = Guid.NewGuid();
        Merge(deviceId);
        return new ParameterOperation().WithDeviceId(deviceId).GetPrinterConfigValue(type).Printer;
    }

    /// <summary>A SetConfig body for one setting, nested groups as the configuration screen builds them.</summary>
    private static StringBuilder SetConfigQuery(ParamType type, string value)
    {
        // A description such as "A,B,C" splits into ["A","B","C"]. C becomes the Field holding the
        // value, and B then A wrap it, giving Group A > Group B > Field C.
        var names = type.GetDescription().Split(',');
        var element = new XElement("Field", new XAttribute("Name", names[^1]), value);
        // Groups are taken innermost first, so the outermost group wraps last and ends up as the
        // root.
        foreach (var name in names[..^1].Reverse())
            element = new XElement("Group", new XAttribute("Name", name), element);
        return new StringBuilder(element.ToString());
    }

    private static byte[] TextLines(int count) =>
        Encoding.ASCII.GetBytes(string.Concat(Enumerable.Range(0, count).Select(i => $"line {i:D4} of a text file\r\n")));

    /// <summary>
    /// The file gets a fixed name in the temp folder and is overwritten on every call.
    /// </summary>
    private static string LocalFile(string name, byte[] content)
    {
        var path = Path.Combine(Path.GetTempPath(), name);
        System.IO.File.WriteAllBytes(path, content);
        return path;
    }

    private async Task<List<Font>> ListFonts(IOperation operation)
    {
        Assert.True(await operation.GetFiles(None, FileInfoType.Fonts));
        // FontList may be null when the printer lists no fonts, so it becomes an empty list that
        // the test can assert on.
        return Merge(Guid.NewGuid()).Fonts.FontList ?? new List<Font>();
    }

    [Fact]
    public async Task ConnectsOverPlainTcp()
    {
        using var server = StartServer();
        var operation = await Connect(server.Port);
        Assert.NotNull(operation);
        // A plain TCP connection must not report itself as secure.
        Assert.False(operation.IsSecure());
    }

    [Fact]
    public async Task ConnectsOverTlsWithTheRightCredentials()
    {
        using var server = StartServer(tls: true);
        var operation = await Connect(server.Port, secure: true);
        Assert.NotNull(operation);
        Assert.True(operation.IsSecure());
        Assert.True(await operation.GetSystemInfo(None));
        Assert.Equal("SN0000000001", ReadSystemInfo().Element("SerialNumber").Value);
    }

    [Fact]
    public async Task TlsWithAWrongPasswordGivesNoOperation()
    {
        using var server = StartServer(tls: true);
        // With TLS and a wrong password, GetOperation gives null rather than throwing.
        Assert.Null(await Connect(server.Port, secure: true, password: "wrong"));
    }

    [Fact]
    public async Task ConnectsOverSerialThroughASocatPty()
    {
        using var server = StartServer();
        var link = Path.Combine(Path.GetTempPath(), $"ttyPrinter-{Guid.NewGuid():N}");
        using var socat = Process.Start("socat", $"pty,raw,echo=0,link={link} tcp:127.0.0.1:{server.Port}");
        try
        {
            // This waits up to five seconds (50 × 100 ms) for socat to create the link.
            for (var i = 0; i < 50 && !System.IO.File.Exists(link); i++)
                Thread.Sleep(100);
            var operation = await OperationFactory.Instance.Reset().WithConnectionInfo(new ConnectionInfo
            {
                DeviceId = Guid.NewGuid(),
                Type = CommunicationType.Serial,
                SerialInfo = new SerialConnectionInfo { PortName = link, BaudRate = 9600, Parity = Parity.None, DataBits = 8, StopBits = StopBits.One, Handshake = Handshake.None }
            }).GetOperation();
            Assert.NotNull(operation);
            Assert.True(await operation.GetSystemInfo(None));
            Assert.Equal("115200,8,N,1", ReadSystemInfo().Element("SerialPort1").Value);
        }
        finally
        {
            socat.Kill();
        }
    }

    [Fact]
    public async Task GetSystemInfoWritesTheSystemInfoTempFile()
    {
        using var server = StartServer();
        Assert.True(await (await Connect(server.Port)).GetSystemInfo(None));
        var info = ReadSystemInfo();
        Assert.Equal("IPL", info.Element("CommandLanguage").Value);
        Assert.Equal("PrinterStandIn", info.Element("PrinterName").Value);
        Assert.Equal("02:00:00:00:00:01", info.Element("EthernetMACAddress").Value);
        Assert.Equal("80", info.Element("BatteryLifePercent").Value);
    }

    [Fact]
    public async Task GetAllDataGivesSystemInfoSettingsTestLabelsAndTheAliasFile()
    {
        using var server = StartServer();
        var deviceId = Guid.NewGuid();
        // the alias file is downloaded into the device folder, which must exist
        var deviceDirectory = Path.GetDirectoryName(FileHelper.GetDeviceDataFilePath(deviceId, false));
        // The static flag is cleared first, so the check below shows that GetAllDataAsync set it.
        StaticDetails.IsExternalPowerOn = false;
        Assert.True(await (await Connect(server.Port, deviceId)).GetAllDataAsync(None));
        Assert.True(StaticDetails.IsExternalPowerOn);

        var printSet = Merge(deviceId);
        Assert.Equal("SN0000000001", printSet.SystemInfo.SerialNumber);
        Assert.Equal(1024, printSet.SystemInfo.DataPacketSize);
        Assert.Equal("Configuration,Network,Fonts,Print Quality,Test Pattern", printSet.PrinterTestLabels.Labels);
        Assert.Equal("9100", new ParameterOperation().WithDeviceId(deviceId).GetPrinterConfigValue(ParamType.Port).Printer);
        // Only IPLFNT.ALS is downloaded into the device folder, and ESIMFNT.ALS must not appear
        // there.
        Assert.Contains("21,Univers Bold", System.IO.File.ReadAllText(Path.Combine(deviceDirectory, "IPLFNT.ALS")));
        Assert.False(System.IO.File.Exists(Path.Combine(deviceDirectory, "ESIMFNT.ALS")));
        Assert.Contains("/c/IPLFNT.ALS", XDocument.Load(FileHelper.GetDeviceDataFilePath(deviceId)).Root.Element("Alias").Elements().Select(a => a.Attribute("FilePath").Value));
    }

    [Fact]
    public async Task GetDeviceSchemaGivesASchemaThatParameterOperationReads()
    {
        using var server = StartServer();
        var deviceId = Guid.NewGuid();
        // The connection has no device id. The schema reply waits in its temp file until Merge
        // files it under the new id.
        Assert.True(await (await Connect(server.Port)).GetDeviceSchema(None));
        Merge(deviceId);

        var parameters = new ParameterOperation().WithDeviceId(deviceId);
        Assert.All(Enum.GetValues<ParamType>(), type => Assert.NotNull(parameters.GetParameterItem(type)));
        Assert.Equal(new[] { "Disable", "Enable" }, parameters.GetParameterItem(ParamType.SecureCommunication).Enumeration.Select(e => e.Value));
        Assert.Equal(165, parameters.GetParameterItem(ParamType.Channel).Range.Max);
        Assert.Equal("WPA2-PSK", Assert.Single(parameters.GetParameterItem(ParamType.PreSharedKey).Depends).Value);
        var fields = XElement.Load(FileHelper.GetDeviceSchemaFilePath(deviceId)).Descendants("Field").Select(f => f.Attribute("Name").Value).ToList();
        Assert.Contains("Command Language", fields);
        Assert.Contains("System Name", fields);
    }

    [Fact]
    public async Task SetConfigChangesAValueThatGetConfigInfoReturns()
    {
        using var server = StartServer();
        var operation = await Connect(server.Port);
        Assert.True(await operation.SetConfigAsync(SetConfigQuery(ParamType.Channel, "11")));
        Assert.Equal("11", await ReadSetting(operation, ParamType.Channel));
        await Assert.ThrowsAsync<InvalidOperationException>(() => operation.SetConfigAsync(SetConfigQuery(ParamType.Channel, "999")));
        Assert.Equal("11", await ReadSetting(operation, ParamType.Channel));
    }

    [Fact]
    public async Task SetPreferenceRenamesThePrinter()
    {
        using var server = StartServer();
        var operation = await Connect(server.Port);
        Assert.True(await operation.SetPreference(None, "Line 7 printer"));
        Assert.True(await operation.GetSystemInfo(None));
        Assert.Equal("Line 7 printer", ReadSystemInfo().Element("PrinterName").Value);
    }

    [Fact]
    public async Task UnknownLocalizationLanguageFallsBackToEnglish()
    {
        using var server = StartServer();
        // Requests pass through the recorder, which keeps their text for the regex below.
        using var recorder = new Recorder(server.Port);
        var operation = await Connect(recorder.Port);
        Assert.True(await operation.SetLocalizationLanguage(None, "Klingon"));
        Assert.True(await operation.SetLocalizationLanguage(None, "French"));
        // the stand-in refused Klingon, so the client sent English after it; French it took at once
        Assert.Equal(new[] { "Klingon", "English", "French" }, Regex.Matches(recorder.Sent, "<Language>(.*?)</Language>").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public async Task ShellCommandIsTrueForAGoodCommandAndFalseForAnErrorReply()
    {
        using var server = StartServer();
        var operation = await Connect(server.Port);
        Assert.True(await operation.ShellCommand(HCDCommands.ExportSettingsXML));
        // An unknown command gets an error reply, which gives false rather than an exception.
        Assert.False(await operation.ShellCommand("nosuchcommand"));

        // the export wrote the settings file on the printer
        var local = Path.Combine(Path.GetTempPath(), "setting-export.xml");
        // PrinterFileOf gives the path the export wrote, so the download reads that same file.
        Assert.True(await operation.TransferFile(None, HCDCommands.PrinterFileOf(HCDCommands.ExportSettingsXML), local, isAlias: false));
        Assert.Equal("PrinterStandIn", XElement.Load(local).Descendants("Field").Single(f => f.Attribute("Name").Value == "System Name").Value);
    }

    [Fact]
    public async Task FactoryResetRestoresAChangedSetting()
    {
        using var server = StartServer();
        var operation = await Connect(server.Port);
        Assert.True(await operation.SetConfigAsync(SetConfigQuery(ParamType.Channel, "11")));
        // Resetting these two sections puts Channel back to its default, 6.
        Assert.True(await operation.FactoryResetAsync("OtherConfiguration,NetworkConfiguration"));
        Assert.Equal("6", await ReadSetting(operation, ParamType.Channel));
    }

    [Fact]
    public async Task TestLabelWizardReturnsTheStandInsLabelNumbers()
    {
        using var server = StartServer();
        var operation = await Connect(server.Port);
        // Each print returns the next label number, and the stop takes the last one.
        Assert.Equal(1, await operation.StartTestLabel());
        Assert.Equal(2, await operation.PrintTestLabel(1));
        Assert.Equal(3, await operation.PrintTestLabel(2));
        Assert.True(await operation.StopTestLabel(3));
    }

    [Fact]
    public async Task UploadedFilesComeBackUnchanged()
    {
        using var server = StartServer();
        var operation = await Connect(server.Port);
        var text = TextLines(200);
        // The random bytes are seeded with 6, so every run uploads the same binary content.
        var png = new byte[2500];
        new Random(6).NextBytes(png);
        foreach (var (name, content) in new[] { ("notes.txt", text), ("logo.png", png) })
        {
            var progress = new ProgressLog();
            Assert.True(await operation.UploadFileAsync(None, LocalFile(name, content), "/c/" + name, HardwarePlatform, PacketSize, progress));
            // The upload reports progress more than once and finishes at 100.
            Assert.True(progress.Count > 1);
            Assert.Equal(100, progress[^1]);

            var back = Path.Combine(Path.GetTempPath(), "back-" + name);
            // Downloading the file and comparing bytes shows the packets were reassembled without
            // change, for text and for binary.
            Assert.True(await operation.TransferFile(None, "/c/" + name, back, isAlias: false));
            Assert.Equal(content, System.IO.File.ReadAllBytes(back));
        }
    }

    [Fact]
    public async Task UpgradeResourceRunsOnAFileUploadedToThePreparedPath()
    {
        using var server = StartServer();
        var operation = await Connect(server.Port);
        // This prepare call returns the printer folder the firmware must be uploaded to.
        var directory = await operation.UpgradeFWResourceAsync(None);
        Assert.False(string.IsNullOrEmpty(directory));

        // the prepare call left the session open for the upload
        var progress = new ProgressLog();
        // The skip flags leave the prepared session open, and canCompleteProgress false stops the
        // reported progress at 90 instead of 100.
        Assert.True(await operation.UploadFileAsync(None, LocalFile("firmware.bin", new byte[3000]), directory + "/firmware.bin",
            HardwarePlatform, PacketSize, progress, canCompleteProgress: false, skipEnsure: true, skipFinally: true));
        Assert.Equal(90, progress[^1]);
        Assert.True(await operation.UpgradeResourceOnPrinterAsync(None, "Firmware", directory + "/firmware.bin"));
        // Assert.ThrowsAsync needs the exact type, so a missing file must make the call throw
        // Exception itself.
        await Assert.ThrowsAsync<Exception>(() => operation.UpgradeResourceOnPrinterAsync(None, "Firmware", directory + "/missing.bin"));
    }

    [Fact]
    public async Task InstalledFilesAreListedUntilDeleted()
    {
        using var server = StartServer();
        var operation = await Connect(server.Port);
        var local = LocalFile("upload.bin", new byte[100]);
        // The same 100-byte file goes to both paths, since install only needs the files to exist
        // on the printer.
        foreach (var path in new[] { "/c/fonts/Sans.ttf", "/c/certs/public.pem" })
            Assert.True(await operation.UploadFileAsync(None, local, path, HardwarePlatform, PacketSize, null));

        Assert.True(await operation.InstallFontFileOnPrinter(None, "/c/fonts/Sans.ttf", "77"));
        Assert.True(await operation.InstallFileOnPrinter(None, "/c/certs/public.pem", "CertPub,secret"));
        // A path that was never uploaded cannot be installed, which gives false.
        Assert.False(await operation.InstallFileOnPrinter(None, "/c/certs/missing.pem", "CertPub"));
        // Only the installed font is listed, with the ID it was installed with; the certificate is
        // not a font.
        var font = Assert.Single(await ListFonts(operation));
        Assert.Equal(("/c/fonts/Sans.ttf", "77"), (font.FilePath, font.FontID));

        Assert.True(await operation.DeleteFile(None, "/c/fonts/Sans.ttf", "Font"));
        Assert.Empty(await ListFonts(operation));
    }

    [Fact]
    public async Task ConcurrentGetOperationsCacheEachConnectionUnderItsOwnKey()
    {
        using var first = StartServer();
        using var second = StartServer();
        // two calls for one printer and one for another, all started before any has connected
        var operations = await Task.WhenAll(Connect(first.Port), Connect(first.Port), Connect(second.Port));
        Assert.All(operations, Assert.NotNull);
        // Either of the two first-port operations may have been cached, so a later connect must
        // return one of them.
        Assert.Contains(await Connect(first.Port), operations[..2]);
        Assert.Same(operations[2], await Connect(second.Port));
    }

    [Fact]
    public async Task UploadResendsARejectedPacketAndTakesAnAckForTheLastOne()
    {
        using var server = StartServer();
        var acks = 0;
        // packet 1 is acknowledged for another sequence once; the last packet (3) is answered with ACK_PACKET
        using var relay = new Recorder(server.Port, reply => reply.Contains("Sequence=\"1\"") && acks++ == 0
            ? reply.Replace("Sequence=\"1\"", "Sequence=\"0\"")
            : reply.Replace("Action=\"UploadFile\" Status=\"OK\"", "Action=\"ACK_PACKET\" Status=\"OK\" Sequence=\"3\""));
        var operation = await Connect(relay.Port);
        var content = TextLines(100);
        Assert.True(await operation.UploadFileAsync(None, LocalFile("resent.txt", content), "/c/resent.txt", HardwarePlatform, PacketSize, null));

        var back = Path.Combine(Path.GetTempPath(), "back-resent.txt");
        Assert.True(await operation.TransferFile(None, "/c/resent.txt", back, isAlias: false));
        // Identical bytes show the resent packet replaced the first copy and was not stored twice.
        Assert.Equal(content, System.IO.File.ReadAllBytes(back));
    }

    [Fact]
    public async Task DownloadEndsWhenThePrinterDoesNotAnswerTheLastAck()
    {
        using var server = StartServer();
        var content = TextLines(100);
        // The file is uploaded through a direct connection, so the relay below affects only the
        // download.
        Assert.True(await (await Connect(server.Port)).UploadFileAsync(None, LocalFile("quiet.txt", content), "/c/quiet.txt", HardwarePlatform, PacketSize, null));
        // the printer sends every packet but never answers the acknowledgement of the last one
        using var relay = new Recorder(server.Port, reply => reply.Contains("Action=\"TransferFile\"") ? "" : reply);
        var back = Path.Combine(Path.GetTempPath(), "back-quiet.txt");
        // The 30-second WaitAsync bounds the test, so TransferFile must finish on its own and
        // still report success with the full file.
        Assert.True(await (await Connect(relay.Port)).TransferFile(None, "/c/quiet.txt", back, isAlias: false).WaitAsync(TimeSpan.FromSeconds(30)));
        Assert.Equal(content, System.IO.File.ReadAllBytes(back));
    }

    [Fact]
    public async Task ARefusedHandshakeIsNotReportedAsSuccess()
    {
        using var server = StartServer();
        // The flag stays false while Connect runs, so the operation can be made before handshakes
        // start being refused.
        var refuse = false;
        // once the operation is made, the printer answers the handshake with ERR
        using var relay = new Recorder(server.Port, reply => refuse ? reply.Replace("Connected", "ERR") : reply);
        var operation = await Connect(relay.Port);
        refuse = true;
        foreach (var call in new Func<Task<bool>>[]
        {
            () => operation.SetConfigAsync(SetConfigQuery(ParamType.Channel, "11")),
            () => operation.SetPreference(None, "Line 7 printer"),
            () => operation.GetSystemInfo(None),
            () => operation.GetAllDataAsync(None),
            () => operation.FactoryResetAsync("OtherConfiguration"),
            () => operation.InstallFontFileOnPrinter(None, "/c/fonts/Sans.ttf", "77"),
            () => operation.DeleteFile(None, "/c/fonts/Sans.ttf", "Font"),
            () => operation.SetLocalizationLanguage(None, "French"),
        })
            Assert.False(await call());
    }

    /// <summary>Records every value reported, on the reporting thread.</summary>
    private sealed class ProgressLog : List<int>, IProgress<int>
    {
        /// <summary>
        /// Values are added as they are reported. This differs from Progress&lt;T&gt;, which posts
        /// callbacks and could leave the list short when the upload returns.
        /// </summary>
        public void Report(int value) => Add(value);
    }

    /// <summary>A TCP relay in front of the stand-in that records what the client sends and may rewrite the replies.</summary>
    private sealed class Recorder : IDisposable
    {
        private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
        private readonly StringBuilder _sent = new();

        public Recorder(int port, Func<string, string> reply = null)
        {
            _listener.Start();
            // The loop runs until Dispose stops the listener and the pending accept throws.
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    var client = await _listener.AcceptTcpClientAsync();
                    var server = new TcpClient();
                    await server.ConnectAsync(IPAddress.Loopback, port);
                    // Client-to-server traffic is recorded. Server-to-client traffic passes
                    // through the optional rewrite.
                    _ = Copy(client, server, _sent);
                    _ = Copy(server, client, null, reply);
                }
            });
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public string Sent
        {
            // This locks the same builder that Copy appends to, so a read never sees a
            // half-written append.
            get { lock (_sent) return _sent.ToString(); }
        }

        private static async Task Copy(TcpClient from, TcpClient to, StringBuilder record, Func<string, string> rewrite = null)
        {
            var buffer = new byte[8192];
            try
            {
                int read;
                while ((read = await from.GetStream().ReadAsync(buffer)) > 0)
                {
                    if (record != null)
                        lock (record) record.Append(Encoding.UTF8.GetString(buffer, 0, read));
                    // The rewrite is applied to each chunk as it was read and decoded as UTF-8.
                    // Its result is sent in place of the original bytes, and an empty result sends
                    // nothing.
                    await to.GetStream().WriteAsync(rewrite == null ? buffer.AsMemory(0, read) : Encoding.UTF8.GetBytes(rewrite(Encoding.UTF8.GetString(buffer, 0, read))));
                }
            }
            catch (Exception)
            {
                // either side closed
            }
            // Closing the target passes the disconnect along, so the copy running the other way
            // also ends.
            to.Close();
        }

        /// <summary>
        /// Stopping the listener ends the accept loop; relays already running continue until either
        /// side closes.
        /// </summary>
        public void Dispose() => _listener.Stop();
    }
}

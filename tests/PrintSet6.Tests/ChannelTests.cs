using System.Diagnostics;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using PrintSet6.AutoDiscovery.NMap.Helper;
using PrintSet6.Communication.Channel.Network;
using PrintSet6.Communication.Channel.Serial;
using PrintSet6.Communication.Operation.Factory;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using Xunit;

namespace PrintSet6.Tests;

public class ChannelTests
{
    [Fact]
    public void SnmpQueryReadsTheSecureStatusFromAnAgent()
    {
        var conf = Path.Combine(Path.GetTempPath(), "snmpd.conf");
        System.IO.File.WriteAllText(conf, $"rocommunity public 127.0.0.1\noverride {NetworkHelper.SecureStatusOid} octet_str \"Enabled\"\n");
        // -f keeps snmpd in the foreground so Kill can end it, and -c points it at the config
        // above. Its output streams are redirected so the agent's logging stays off the test
        // console. The agent binds UDP 161 on loopback.
        using var snmpd = Process.Start(new ProcessStartInfo("snmpd", $"-f -Lo -C -c {conf} udp:127.0.0.1:161")
        { RedirectStandardOutput = true, RedirectStandardError = true });
        try
        {
            string status = null;
            // The agent needs time to start, so the query is retried up to 20 times, 250 ms apart
            // (about five seconds). Any exception in between counts as not ready yet.
            for (var i = 0; i < 20 && status == null; i++)
            {
                try { status = NetworkHelper.GetPrinterSecureStatus(NetworkHelper.SNMPQuery("public", "127.0.0.1")); }
                catch (Exception) { Thread.Sleep(250); }
            }
            Assert.Equal("Enabled", status);
        }
        finally
        {
            // Killing in finally stops the agent even when the assertion fails, so port 161 is
            // free for later runs.
            snmpd.Kill();
        }
    }

    [Fact]
    public void SnmpQueryWithNoAnswerTimesOut()
    {
        using var silent = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 161));
        var watch = Stopwatch.StartNew();
        Assert.Throws<TimeoutException>(() => NetworkHelper.SNMPQuery("public", "127.0.0.2"));
        // The 2 to 6 second window brackets the query's timeout without tying the test to its
        // exact value.
        Assert.InRange(watch.Elapsed.TotalSeconds, 2, 6);
    }

    [Fact]
    public void OnlyIPv6LiteralsAreIPv6()
    {
        Assert.True(NetworkHelper.IsValidIPv6Address("fe80::1"));
        Assert.False(NetworkHelper.IsValidIPv6Address("127.0.0.1"));
    }

    [Fact]
    public async Task SecureChannelConnectFailsOnASelfSignedCertificateOrARefusedConnection()
    {
        // Each call builds a fresh channel, so the second attempt does not reuse state from the
        // first.
        static Task<bool> ConnectTo(int port) =>
            new SecureNetworkChannel(new NetworkConnectionInfo { IPAddress = "127.0.0.1", Port = port, Secure = true }).ConnectAsync();

        int port;
        // The port is kept after the using block disposes the server, so the second attempt hits a
        // port with no listener.
        using (var server = OperationTests.StartServer(tls: true))
        {
            // the stand-in's certificate carries the issuer text the check looks for, but no trusted chain
            port = server.Port;
            // ConnectAsync reports both failures as false rather than throwing.
            Assert.False(await ConnectTo(port));
        }
        // the stand-in is gone: the connection is refused
        Assert.False(await ConnectTo(port));
    }

    [Fact]
    public async Task SerialReadsASlowReplyAfterAPacketAckWithoutPattern()
    {
        // a printer on a pty that answers the second line it gets half a second late
        var link = Path.Combine(Path.GetTempPath(), $"ttyPrinter-{Guid.NewGuid():N}");
        // socat creates a pty linked at the temp path. The shell reads two lines, sleeps half a
        // second, then echoes the reply, so the first send gets no answer and the answer to the
        // second arrives late. The reply goes through the environment, which keeps its double
        // quotes out of the quoted shell command.
        var start = new ProcessStartInfo("socat", $"pty,raw,echo=0,link={link} \"SYSTEM:read a; read b; sleep 0.5; echo $ANSWER\"");
        start.Environment["ANSWER"] = "<DevInfo Action=\"END_CONN\" Status=\"OK\"></DevInfo>";
        using var socat = Process.Start(start);
        try
        {
            // This waits up to five seconds (50 × 100 ms) for socat to create the link.
            for (var i = 0; i < 50 && !System.IO.File.Exists(link); i++)
                Thread.Sleep(100);
            var channel = new SerialChannel(new SerialConnectionInfo { PortName = link, BaudRate = 9600, Parity = Parity.None, DataBits = 8, StopBits = StopBits.One });
            Assert.True(await channel.ConnectAsync());
            // The acknowledgement is sent with an empty pattern. The shell consumes it as its
            // first line and sends nothing back.
            await channel.WithPattern("").SendAsync("<DevInfo Action=\"ACK_PACKET\" Status=\"OK\" Sequence=\"3\"></DevInfo>\n");
            await channel.WithPattern("<Dev.+></DevInfo>").SendAsync("<DevInfo Action=\"END_CONN\"></DevInfo>\n");
            // The reply only arrives half a second after the second line, and ReadAsync must still
            // return it.
            Assert.Contains("Status=\"OK\"", (await channel.ReadAsync(CancellationToken.None, 20)).ToString());
            channel.Disconnect();
        }
        finally
        {
            socat.Kill();
        }
    }

    [Fact]
    public async Task UsbConnectionFailsCleanlyHere()
    {
        // No USB printer can be opened here. GetOperation reports that as null instead of
        // throwing.
        var operation = await OperationFactory.Instance.Reset().WithConnectionInfo(new ConnectionInfo
        {
            DeviceId = Guid.NewGuid(),
            Type = CommunicationType.Usb,
            UsbInfo = new UsbConnectionInfo { WindowsPrinterName = "LP1 (USB)" }
        }).GetOperation();
        Assert.Null(operation);
    }
}

// Stand-in for the label printer (a device this machine lacks): the TCP/TLS side on 127.0.0.1 and
// the framing of requests (HCD escape, DevInfo up to </DevInfo>, PACKET headers followed by Size raw bytes).
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace PrinterStandIn
{
    /// <summary>
    /// The printer as a server that tests start in process: new PrinterServer(0, tls, user, password).Start(),
    /// then connect to 127.0.0.1:Port. One device state is shared by all connections.
    /// </summary>
    public sealed class PrinterServer : IDisposable
    {
        private static readonly byte[] EndTag = "</DevInfo>"u8.ToArray();
        private static readonly byte[] PacketStart = "<DevInfo Action=\"PACKET\""u8.ToArray();

        private readonly int _port;
        private readonly bool _tls;
        private readonly PrinterDevice _device;
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private TcpListener _listener;
        private X509Certificate2 _certificate;

        private readonly string _issuer;

        /// <summary>issuer: the text the TLS certificate's name carries (the client checks its issuer for it).</summary>
        public PrinterServer(int port = 0, bool tls = false, string user = null, string password = null, string issuer = "Printer")
        {
            _port = port;
            _tls = tls;
            _issuer = issuer;
            var dataDirectory = Path.Combine(Path.GetDirectoryName(typeof(PrinterServer).Assembly.Location)!, "Data");
            _device = new PrinterDevice(dataDirectory, tls, user, password);
        }

        /// <summary>The bound port (valid after Start).</summary>
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public PrinterServer Start()
        {
            if (_tls)
                _certificate = CreateCertificate(_issuer + " Label Printer Stand-in");
            _listener = new TcpListener(IPAddress.Loopback, _port);
            _listener.Start();
            _ = AcceptAsync();
            return this;
        }

        public void Stop()
        {
            _stop.Cancel();
            _listener?.Stop();
        }

        public void Dispose()
        {
            Stop();
            _certificate?.Dispose();
        }

        private static X509Certificate2 CreateCertificate(string name)
        {
            using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var request = new CertificateRequest($"CN={name}", key, HashAlgorithmName.SHA256);
            using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
        }

        private async Task AcceptAsync()
        {
            while (!_stop.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync(_stop.Token);
                }
                catch (Exception)
                {
                    return;
                }
                _ = ServeAsync(client);
            }
        }

        private async Task ServeAsync(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    if (_tls)
                    {
                        var ssl = new SslStream(stream);
                        await ssl.AuthenticateAsServerAsync(new SslServerAuthenticationOptions { ServerCertificate = _certificate }, _stop.Token);
                        stream = ssl;
                    }

                    await using (stream)
                    {
                        var session = new PrinterDevice.Session();
                        var buffer = Array.Empty<byte>();
                        var chunk = new byte[8192];
                        int read;
                        while ((read = await stream.ReadAsync(chunk, _stop.Token)) > 0)
                        {
                            buffer = buffer.Concat(chunk.Take(read)).ToArray();
                            while (TryTake(ref buffer, out var text, out var data))
                            {
                                string reply;
                                lock (_device)
                                    reply = _device.Handle(text, data, session);
                                // One write per reply, every reply ends with a newline (serial readers are line based).
                                await stream.WriteAsync(Encoding.UTF8.GetBytes(reply.EndsWith('\n') ? reply : reply + "\n"), _stop.Token);
                                await stream.FlushAsync(_stop.Token);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // a client going away or the server stopping is normal; anything else is reported
                    if (e is not (IOException or OperationCanceledException or ObjectDisposedException
                            or System.Security.Authentication.AuthenticationException))
                        Console.Error.WriteLine(e);
                }
            }
        }

        /// <summary>
        /// Takes one complete request off the front of the buffer: the text of an escape or DevInfo request,
        /// and for a PACKET its header (closed with </DevInfo>) plus exactly Size raw bytes.
        /// </summary>
        private static bool TryTake(ref byte[] buffer, out string text, out byte[] data)
        {
            text = null;
            data = null;
            var start = Array.FindIndex(buffer, b => b == '<' || b == 0x1B);
            buffer = start < 0 ? Array.Empty<byte>() : buffer[start..];
            if (buffer.Length == 0 || buffer.Length < PacketStart.Length && PacketStart.AsSpan().StartsWith(buffer))
                return false;

            int end;
            if (buffer[0] == 0x1B)
            {
                end = Array.IndexOf(buffer, (byte)'\n') + 1;
                if (end == 0)
                    return false;
                text = Encoding.UTF8.GetString(buffer, 0, end);
            }
            else if (buffer.AsSpan().StartsWith(PacketStart))
            {
                var headerEnd = Array.IndexOf(buffer, (byte)'>') + 1;
                if (headerEnd == 0)
                    return false;
                var header = Encoding.ASCII.GetString(buffer, 0, headerEnd);
                var size = int.Parse(Regex.Match(header, "Size=\"(\\d+)\"").Groups[1].Value);
                end = headerEnd + size + EndTag.Length;
                if (buffer.Length < end)
                    return false;
                data = buffer[headerEnd..(headerEnd + size)];
                text = header + "</DevInfo>";
            }
            else
            {
                var endTag = buffer.AsSpan().IndexOf(EndTag);
                if (endTag < 0)
                    return false;
                end = endTag + EndTag.Length;
                text = Encoding.UTF8.GetString(buffer, 0, end);
            }

            buffer = buffer[end..];
            return true;
        }
    }
}

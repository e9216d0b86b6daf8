/*
 * Provides a TLS-protected TCP channel to a device over Ethernet. ConnectAsync opens the socket,
 * wraps its stream in an SslStream and must finish the client handshake within five seconds.
 * During the handshake ValidateServerCertificate decides whether the device certificate is
 * accepted. The send methods and ReadAsync all use that SslStream, so ConnectAsync must succeed
 * before any of them. ReadAsync collects a reply until a closing DevInfo tag arrives or the first
 * chunk has no opening tag, and Disconnect closes both the stream and the socket.
 */
using log4net;
using PrintSet6.AutoDiscovery.NMap.Helper;
using PrintSet6.Communication.Channel.Interface;
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Resources;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrintSet6.Communication.Channel.Network
{
    public class SecureNetworkChannel : IChannel
    {
        private SslStream _sslStream;
        private TcpClient _tcpClient;
        private NetworkConnectionInfo _connectionInfo;
        /// <summary>
        /// Explicit interface implementation, so it can only be reached through an IChannel
        /// reference.
        /// </summary>
        bool IChannel.ReadByteByByteEnabled { get; set; }
        public CommunicationType CommunicationType { get { return CommunicationType.ETHERNET; } }
        public DateTime? LastCommunicatedTime { get; private set; }
        private readonly ILog _log = LogManager.GetLogger(typeof(SecureNetworkChannel));
        /// <summary>
        /// Milliseconds ReadAsync waits after a zero-byte read before it reads again.
        /// </summary>
        private int _readRetryDelay = 50;

        public SecureNetworkChannel(NetworkConnectionInfo connectionInfo)
        {
            _connectionInfo = connectionInfo;
        }

        public async Task<bool> ConnectAsync()
        {
            bool returnValue = false;
            // An IPv6 literal needs a socket of the IPv6 address family, and any other address
            // uses the default constructor. A new client is created on every call and replaces any
            // earlier one.
            _tcpClient = NetworkHelper.IsValidIPv6Address(_connectionInfo.IPAddress) ? new TcpClient(AddressFamily.InterNetworkV6) : new TcpClient();
            try
            {
                await _tcpClient.ConnectAsync(_connectionInfo.IPAddress, _connectionInfo.Port);
                // Passing false means disposing the SslStream also closes the underlying network
                // stream.
                _sslStream = new SslStream(_tcpClient.GetStream(), false, ValidateServerCertificate);

                var timeoutTask = Task.Delay(5000);
                // The IP address is passed as the target host, so the handshake checks the
                // certificate name against it. A rejected certificate surfaces as an
                // AuthenticationException.
                var connectTask = _sslStream.AuthenticateAsClientAsync(_connectionInfo.IPAddress);

               
                // If the handshake has not finished after 5000 ms, the device is treated as not
                // responding. That exception is logged and rethrown by its own catch below, while
                // other failures end in a false result.
                if (await Task.WhenAny(connectTask, timeoutTask) == timeoutTask)
                {
                    throw new DeviceNotRespondingException(PrintSetResources.CommandExceptions_DeviceIsNotResponding);
                }
                // Reaching this point means the handshake completed, and IsAuthenticated confirms
                // it before the stream is used.
                returnValue = _sslStream.IsAuthenticated;
                if (returnValue == false) 
                { 
                    _sslStream.Dispose();
                    return returnValue;
                }
            }
            catch (AuthenticationException aex)
            {
                // A certificate rejection or a failed handshake ends up here. The socket is closed
                // so that a later ConnectAsync starts from a new client.
                _log.Error(aex);
                if (aex.InnerException != null)
                {
                    _log.ErrorFormat($"Inner exception: {aex.InnerException.Message}");
                }
                _log.Info("Authentication failed - closing the connection.");
                _tcpClient.Close();
            }
            catch(DeviceNotRespondingException ex) 
            { 
                _log.Error(ex);
                throw;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                _tcpClient.Close();
            }
            return returnValue;
        }

        public bool IsConnected
        {
            get
            {
                // TcpClient.Connected reports the state as of the last socket operation. A peer
                // that dropped silently can still read as connected until a send or read fails.
                return _tcpClient != null && _tcpClient.Connected;
            }
        }

        public async Task<bool> SendAsync(string data)
        {
            try
            {
                // Sending before a successful ConnectAsync returns false instead of throwing. Any
                // other failure is also logged and returned as false.
                if (_sslStream == null)
                {
                    _log.Error("SSL stream is not initialized. Unable to send data.");
                    return false;
                }
                // Text is sent as UTF-8 with no terminator or length prefix. Flushing pushes the
                // encrypted data out at once.
                byte[] buffer = Encoding.UTF8.GetBytes(data);
                await _sslStream.WriteAsync(buffer, 0, buffer.Length);
                await _sslStream.FlushAsync();
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return false;
            }
        }

        public async Task<bool> SendByteAsync(byte[] data)
        {
            try
            {
                if (_sslStream == null)
                {
                    _log.Error("SSL stream is not initialized. Unable to send data.");
                    return false;
                }
                await _sslStream.WriteAsync(data, 0, data.Length);
                await _sslStream.FlushAsync();
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return false;
            }
        }

        public async Task<StringBuilder> ReadAsync(CancellationToken cancellationToken, int timeOutInSeconds = 60)
        {
            // A missing connection yields null rather than an exception, so callers must check the
            // result.
            if (!IsConnected || _sslStream == null)
            {
                return null;
            }
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                // The markers drive the loop. A first chunk without the opening tag is taken as a
                // complete short reply; otherwise reading continues until the closing tag appears.
                var startMarker = "<DevInfo";
                var endMarker = "</DevInfo>";
                bool readFlag = true;
                bool firstTime = true;
                MemoryStream memoryStream = new MemoryStream();
                var buffer = new byte[1024]; // or a larger buffer as needed
                var receivedData = new StringBuilder();

                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                do
                {
                    // The token goes to the read itself. Each read is raced against a fresh delay
                    // of the full timeout, so a single stalled read raises
                    // DeviceNotRespondingException, while the stopwatch below bounds the whole
                    // loop.
                    var readTask = _sslStream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
                    var timeoutTask = Task.Delay(timeOutInSeconds * 1000);

                    // Wait for either the read or timeout task to complete
                    if (await Task.WhenAny(readTask, timeoutTask) == timeoutTask)
                    {
                        throw new DeviceNotRespondingException(PrintSetResources.CommandExceptions_DeviceIsNotResponding);
                    }

                    // Read task completed, proceed with handling the data
                    int bytesRead = await readTask;
                    cancellationToken.ThrowIfCancellationRequested();
                    if (bytesRead > 0)
                    {
                        memoryStream.Write(buffer, 0, bytesRead);
                        // This per-chunk string only serves the marker tests. The returned text is
                        // decoded from the memory stream in one pass, so a multi-byte character
                        // split across two chunks still decodes correctly.
                        var response = Encoding.UTF8.GetString(buffer, 0, bytesRead);
                        receivedData.Append(response);
                        if (firstTime && !response.Contains(startMarker))
                        {
                            readFlag = false;
                        }
                        else
                        {
                            firstTime = false;
                        }
                        // The whole accumulated text is searched, not just the latest chunk. This
                        // catches a closing tag split across reads, for example '</Dev' ending one
                        // 1024-byte chunk and 'Info>' starting the next.
                        if (receivedData.ToString().Contains(endMarker))
                        {
                            readFlag = false;
                        }

                    }
                    else
                    {
                        // A zero-byte read does not end the loop; it is retried after a short
                        // pause.
                        await Task.Delay(_readRetryDelay);
                    }
                    if (readFlag)
                    {
                        // With the default of 60, a reply that keeps trickling in without the
                        // closing tag is abandoned once more than 60 seconds have passed since the
                        // first read. This happens even if every single read returned in time.
                        if (stopwatch.Elapsed.TotalSeconds > timeOutInSeconds)
                        {
                            stopwatch.Stop();
                            throw new TimeoutException("Receive operation timed out.");
                        }
                    }
                } while (readFlag);

                return new StringBuilder(Encoding.UTF8.GetString(memoryStream.ToArray()));

            }
            catch (TimeoutException tex)
            {
                _log.Error(tex);
                throw;
            }
            catch (OperationCanceledException cex)
            {
                // Cancellation is logged and passed on to the caller, while the catch below turns
                // other errors into null.
                _log.Error(cex);
                throw;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return null;
            }
        }

        public Task<StringBuilder> ReadByteByByteAsync(CancellationToken cancellationToken)
        {
            return null;
        }

        /// <summary>
        /// Accepts a certificate only when there are no policy errors and the issuer text contains
        /// the fixed marker; the comparison is case-sensitive. Returning false makes the handshake
        /// in ConnectAsync fail with an AuthenticationException.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None && certificate.Issuer != null && certificate.Issuer.Contains("HONEYWELL"))
            {
                return true;
            }
            return false;
        }

        public bool Disconnect()
        {
            try
            {
                // Closing the SslStream also closes the network stream, because it was created
                // without leaving the inner stream open. The null checks let this run before any
                // connect and still return true.
                _sslStream?.Close();
                _sslStream?.Dispose();
                _tcpClient?.Close();
                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat($"Disconnection failed: {ex}");
                return false;
            }
        }

        public IChannel WithPattern(string pattern)
        {
            // Returns this same channel; the pattern is neither stored nor applied.
            return this;
        }
    }
}

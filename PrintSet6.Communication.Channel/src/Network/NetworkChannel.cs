/*
 * Talks to a device over TCP, optionally wrapped in TLS, and reads replies framed by a DevInfo
 * element. ConnectAsync opens the socket with IPv6 or default addressing. It then either stores
 * the plain network stream or builds an authenticated SslStream through CreateSSLStream, and every
 * send and read goes through that one stored stream. ReadAsync gathers bytes until the closing
 * DevInfo tag arrives, the first chunk shows no opening tag, or a timeout fires. Successful sends
 * and reads stamp LastCommunicatedTime, and Disconnect clears it.
 */
using PrintSet6.AutoDiscovery.NMap.Helper;
using PrintSet6.Communication.Channel.Interface;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Custom.Exception.Common;
using log4net;
using PrintSet6.Resources;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace PrintSet6.Communication.Channel.Network
{
    public class NetworkChannel : IChannel
    {
        private readonly ILog _log = LogManager.GetLogger(typeof(NetworkChannel));
        private TcpClient? _tcpClient;
        private Stream _stream = null;
        private int _readRetryDelay = 50;
        /// <summary>
        /// Static, so every NetworkChannel instance stamps LastCommunicatedTime under the same
        /// lock.
        /// </summary>
        private static readonly object _lastCommunicatedTimeLock = new object();
        public CommunicationType CommunicationType { get { return CommunicationType.ETHERNET; } }
        public bool IsSecure { get; private set; }
        public DateTime? LastCommunicatedTime { get; private set; }
        public bool ReadByteByByteEnabled { get; set; }
        public NetworkConnectionInfo ConnectionInfo { get; }
        public bool IsConnected
        {
            get
            {
                return _tcpClient != null && _tcpClient.Connected;
            }
        }
        public NetworkChannel(NetworkConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
            LastCommunicatedTime = null;
        }
        public async Task<bool> ConnectAsync()
        {
            try
            {
                // An already connected client is reused as is; otherwise any old stream and client
                // are released before a new client is made.
                if (_tcpClient == null || !_tcpClient.Connected)
                {
                    Disconnect();
                    // IPv6 literals need an InterNetworkV6 client; other addresses use the default
                    // constructor.
                    _tcpClient = NetworkHelper.IsValidIPv6Address(ConnectionInfo.IPAddress) ? new TcpClient(AddressFamily.InterNetworkV6) : new TcpClient();
                    await _tcpClient.ConnectAsync(ConnectionInfo.IPAddress, ConnectionInfo.Port);
                    if (ConnectionInfo.Secure)
                    {
                        if (!(await CreateSSLStream(_tcpClient)))
                        {
                            // Closes the socket when the TLS handshake does not authenticate, so
                            // IsConnected then reports false.
                            Disconnect();
                            return false;
                        }
                        IsSecure = true;
                    }
                    else
                    {
                        _stream = _tcpClient.GetStream();
                    }
                }
                return true;
            }
            catch (SocketException)
            {
                // Socket errors such as a refused connection reach the caller; other failures are
                // logged and reported as false.
                throw;
            }
            catch (Exception ee)
            {
                _log.Error(ee);
                return false;
            }
        }       
        public bool Disconnect()
        {
            try
            {
                // The stream is disposed before the client. An SslStream was built with
                // leaveInnerStreamOpen false, so disposing it also closes its inner network
                // stream.
                _stream?.Dispose();
                _tcpClient?.Close();
                LastCommunicatedTime = null;
                return true;
            }
            catch (Exception ee)
            {
                this._log.ErrorFormat($"Disconnection failed: {ee}");
                return false;
            }
        }
        public async Task<StringBuilder> ReadAsync(CancellationToken cancellationToken, int timeOutInSeconds = 60)
        {
            // No connection or no stream yields null rather than an exception.
            if (!IsOpen() || _stream == null)
            {
                return null;
            }
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                string startMarker = "<DevInfo";
                string endMarkerString = "</DevInfo>";
                byte[] endMarkerBytes = Encoding.UTF8.GetBytes(endMarkerString);
                bool readFlag = true;
                bool firstTime = true;
                var buffer = new byte[1024];
                byte[] data = new byte[0];
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                do
                {
                    Task<int> readTask = _stream.ReadAsync(buffer, 0, buffer.Length);
                    // Each read races its own delay of timeOutInSeconds. A cancelled token also
                    // completes this delay, so cancelling while a read is pending takes the same
                    // path: the channel disconnects and DeviceNotRespondingException is thrown.
                    var timeoutTask = Task.Delay(TimeSpan.FromSeconds(timeOutInSeconds),cancellationToken);
                    if (await Task.WhenAny(readTask, timeoutTask)== timeoutTask)
                    {
                        Disconnect();
                        throw new DeviceNotRespondingException(PrintSetResources.CommandExceptions_DeviceIsNotResponding);
                    }
                    int bytesRead = await readTask;
                    cancellationToken.ThrowIfCancellationRequested();
                    // Reading of Data
                    if (bytesRead > 0)
                    {
                        int currentDataLength = data.Length;
                        // data grows by exactly bytesRead each pass, so only received bytes end up
                        // in the result. For example, reads of 1024 and then 300 bytes give 1324
                        // bytes.
                        Array.Resize(ref data, currentDataLength + bytesRead);
                        Array.Copy(buffer, 0, data, currentDataLength, bytesRead);

                        string chunk = Encoding.UTF8.GetString(buffer);
                        // A first chunk without the opening tag is treated as a complete short
                        // reply, and the loop ends after it.
                        if (firstTime && !chunk.Contains(startMarker))
                            readFlag = false;
                        else
                            firstTime = false;

                        // The end tag is searched in all accumulated bytes, so a tag split across
                        // two reads is still found.
                        if (ContainsSequence(data, endMarkerBytes))
                        {                            
                            readFlag = false;
                        }
                        lock (_lastCommunicatedTimeLock)
                            LastCommunicatedTime = DateTime.Now;
                    }
                    else
                        await Task.Delay(_readRetryDelay);
                    // Checking of Timeout
                    if (readFlag)
                    {
                        // This is the overall limit on top of the per-read timeout, checked after
                        // every pass. With a limit of 60, a reply still incomplete after more than
                        // 60 s of slow trickling throws TimeoutException, which is logged and
                        // rethrown.
                        if (stopwatch.Elapsed.TotalSeconds > timeOutInSeconds)
                        {
                            stopwatch.Stop();
                            throw new TimeoutException("Receive operation timed out.");
                        }
                    }
                } while (readFlag);
                // The whole collected byte array is decoded once, so multi-byte UTF-8 characters
                // split between reads come out intact.
                return new StringBuilder(Encoding.UTF8.GetString(data));
            }
            catch (TimeoutException ex)
            {
                _log.Error(ex);
                throw;
            }
            catch (OperationCanceledException ex)
            {
                _log.Error(ex);
                return null;
            }
            catch (Exception ee)
            {
                _log.Error(ee);
                return null;
            }
        }
        public Task<StringBuilder> ReadByteByByteAsync(CancellationToken cancellationToken)
        {
            return null;
        }
        public bool IsOpen()
        {
            // True only while the TcpClient exists and reports Connected; ReadAsync checks this
            // before touching the stream.
            return _tcpClient?.Connected ?? false;
        }
        public async Task<bool> SendAsync(string data)
        {
            try
            {
                var byteData = Encoding.UTF8.GetBytes(data);
                // Flushes before stamping the time. A null stream or a write failure is caught,
                // logged and reported as false.
                await _stream.WriteAsync(byteData, 0, byteData.Length);
                await _stream.FlushAsync();
                lock (_lastCommunicatedTimeLock)
                    LastCommunicatedTime = DateTime.Now;
                return true;
            }
            catch (Exception ee)
            {
                _log.Error(ee);
                return false;
            }
        }
        
        public async Task<bool> SendByteAsync(byte[] data)
        {
            try
            {
                // Sends the bytes unchanged, with the same flush, time stamp and false-on-error
                // handling as SendAsync.
                await _stream.WriteAsync(data, 0, data.Length);
                await _stream.FlushAsync();
                lock (_lastCommunicatedTimeLock)
                    LastCommunicatedTime = DateTime.Now;
                return true;
            }
            catch (Exception ee)
            {
                _log.Error(ee);
                return false;
            }
        }
        public IChannel WithPattern(string pattern)
        {
            // Patterns have no effect on this channel; it returns itself so fluent callers still
            // work.
            return this;
        }        

        private async Task<bool> CreateSSLStream(TcpClient tcpClient)
        {
            try
            {
                // leaveInnerStreamOpen is false, so disposing this SslStream also closes the TCP
                // network stream. Certificate checks go to ValidateServerCertificate.
                SslStream? sslstream = new SslStream(
                                   _tcpClient.GetStream(), false,
                                   new RemoteCertificateValidationCallback(ValidateServerCertificate),
                                   null
                                   );
                // The handshake gets 20 seconds, and the device IP address is used as the target
                // host name. If the delay wins, DeviceNotRespondingException is logged and
                // rethrown to ConnectAsync.
                var timeoutTask = Task.Delay(20000);               
                if (await Task.WhenAny(sslstream.AuthenticateAsClientAsync(ConnectionInfo.IPAddress), timeoutTask)==timeoutTask)
                {
                    throw new DeviceNotRespondingException(PrintSetResources.CommandExceptions_DeviceIsNotResponding);
                }
                // Task.WhenAny does not rethrow the handshake's own error, so a failed handshake
                // appears here as IsAuthenticated being false. The stream is then disposed and
                // false returned.
                if (!sslstream.IsAuthenticated)
                {
                    sslstream.Dispose();
                    return false;
                }
                _stream = sslstream;         
                return true;
            }
            catch (AuthenticationException ee)
            {
                _log.Error(ee);
                if (ee.InnerException != null)
                {
                    _log.ErrorFormat("Inner exception: " + ee.InnerException.Message);
                }
                _log.Info("Authentication failed - closing the connection.");
                _tcpClient.Close();                
                return false;
            }  
            catch (DeviceNotRespondingException ee)
            {
                _log.Error(ee);
                throw;
            }
            catch (Exception ee)
            {
                _log.Error(ee);
                _tcpClient.Close();              
                return false;
            }
        }
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts the certificate only when its issuer text contains the fixed marker. The
            // chain and sslPolicyErrors are not consulted, so the result depends on the issuer
            // string alone.
            if (certificate.Issuer != null && certificate.Issuer.Contains("HONEYWELL"))
            {
                return true;
            }
            return false;
        }
        private static bool ContainsSequence(byte[] source, byte[] pattern)
        {
            // An empty pattern, or a source shorter than the pattern, returns false without
            // searching.
            if (pattern.Length == 0 || source.Length < pattern.Length)
                return false;

            return source.AsSpan().IndexOf(pattern) >= 0;
        }

    }
}

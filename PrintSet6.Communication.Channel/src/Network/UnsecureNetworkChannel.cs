/*
 * Provides a plain TCP channel to a device over Ethernet, with the same reply-reading logic as the
 * TLS channel but no encryption. ConnectAsync opens a socket only when none is connected and keeps
 * its NetworkStream. All send methods and ReadAsync share that stream, so a successful connect
 * must come first. ReadAsync collects a reply until a closing DevInfo tag appears or the first
 * chunk lacks an opening tag. Failures in connecting, sending and most reading are logged and
 * returned as false or null rather than thrown.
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
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrintSet6.Communication.Channel.Network
{
    public class UnsecureNetworkChannel : IChannel
    {
        private TcpClient _tcpClient;
        private NetworkStream _networkStream;
        private NetworkConnectionInfo _connectionInfo;
        bool IChannel.ReadByteByByteEnabled { get ; set; }
        public CommunicationType CommunicationType { get { return CommunicationType.ETHERNET; } }
        public DateTime? LastCommunicatedTime { get; private set; }
        private readonly ILog _log = LogManager.GetLogger(typeof(UnsecureNetworkChannel));
        /// <summary>
        /// Pause in milliseconds after a zero-byte read before ReadAsync reads again.
        /// </summary>
        private int _readRetryDelay = 50;

        public UnsecureNetworkChannel(NetworkConnectionInfo connectionInfo)
        {
            _connectionInfo = connectionInfo;
        }

        public async Task<bool> ConnectAsync()
        {
            try
            {
                // An already connected client is reused and the call still returns true, so
                // calling ConnectAsync twice does not open a second socket.
                if (_tcpClient == null || !_tcpClient.Connected)
                {
                    // IPv6 literals need an IPv6-family socket, and other addresses use the
                    // default constructor.
                    _tcpClient = NetworkHelper.IsValidIPv6Address(_connectionInfo.IPAddress) ? new TcpClient(AddressFamily.InterNetworkV6) : new TcpClient();
                    await _tcpClient.ConnectAsync(_connectionInfo.IPAddress, _connectionInfo.Port);
                    _networkStream = _tcpClient.GetStream();

                }
                _log.InfoFormat("Connected through unsecure network channel");
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                // The client is closed on failure, so the next call creates a new one.
                _tcpClient?.Close();
                return false;
            }
            
        }

        public bool IsConnected
        {
            get
            {
                // Connected reflects the last socket operation, not a live probe of the peer.
                return _tcpClient != null && _tcpClient.Connected;
            }
        }

        public async Task<bool> SendAsync(string data)
        {
            try
            {
                // If ConnectAsync never succeeded, the stream is null. The write then throws, and
                // the caught exception is returned as false.
                byte[] bytes = Encoding.UTF8.GetBytes(data);
                await _networkStream.WriteAsync(bytes, 0, bytes.Length);
                await _networkStream.FlushAsync();
                return true;
            }
            catch(Exception ex)
            {
                _log.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Follows the same write-and-flush path as SendByteAsync, for raw bytes that need no
        /// encoding.
        /// </summary>
        public async Task<bool> SendAsync(byte[] data)
        {
            try
            {
                await _networkStream.WriteAsync(data, 0, data.Length);
                await _networkStream.FlushAsync();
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
            // IsOpen tests the same condition as IsConnected, and a closed channel yields null.
            if (!IsOpen() || _networkStream == null)
            {
                return null;
            }
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                // A first chunk without the opening tag ends the loop at once. Otherwise reading
                // goes on until the accumulated text holds the closing tag.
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
                    // Here the token goes to the delay, not to the read. After cancellation the
                    // delay completes as cancelled, the race below picks it, and
                    // DeviceNotRespondingException is raised instead of an
                    // OperationCanceledException.
                    var readTask = _networkStream.ReadAsync(buffer, 0, buffer.Length);
                    var timeoutTask = Task.Delay(timeOutInSeconds*1000, cancellationToken);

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
                        // Raw bytes are kept so the final text is decoded in one pass. This keeps
                        // multi-byte UTF-8 characters that straddle two 1024-byte chunks intact.
                        memoryStream.Write(buffer, 0, bytesRead);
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
                        // The whole accumulated text is searched, so a closing tag split across
                        // two reads still ends the loop.
                        if (receivedData.ToString().Contains(endMarker))
                        {
                            readFlag = false;
                        }

                    }
                    else
                    {
                        // A zero-byte read is retried after the pause instead of ending the loop.
                        await Task.Delay(_readRetryDelay);
                    }
                    if (readFlag)
                    {
                        // This bounds the whole reply. With the default of 60, reading stops once
                        // more than 60 seconds have passed while the closing tag is still missing,
                        // even if each read returned in time.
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
                // Cancellation is logged and returned as null here, whereas the TLS channel
                // rethrows it.
                _log.Error(cex);
                return null;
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
        public bool IsOpen()
        {
            // A null client counts as not open.
            return _tcpClient?.Connected??false;
        }
        public bool Disconnect()
        {
            try
            {
                // Closes the stream, then the socket. The null checks let this run before any
                // connect and still return true.
                _networkStream?.Close();
                _networkStream?.Dispose();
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

        /// <summary>
        /// UTF-8 text goes through SendAsync(string), and this method writes the given bytes
        /// unchanged, returning false on any exception.
        /// </summary>
        public async Task<bool> SendByteAsync(byte[] data)
        {
            try
            {
                await _networkStream.WriteAsync(data, 0, data.Length);
                await _networkStream.FlushAsync();
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return false;
            }
        }
    }
}

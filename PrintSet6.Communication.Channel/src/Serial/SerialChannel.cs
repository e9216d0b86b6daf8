/*
 * Exchanges text with a device over a serial port, running SerialPort's blocking calls on worker
 * tasks. ConnectAsync builds and opens a port from the stored settings with 60-second read and
 * write timeouts. SendAsync may shorten those timeouts for packet commands before passing the
 * bytes to SendByteAsync. ReadAsync collects lines and ReadByteByByteAsync collects raw chunks;
 * both stop at the closing DevInfo tag once the opening tag has been seen, and both update
 * LastCommunicatedTime. WithPattern stores a pattern whose only effect is on SendAsync's timeouts.
 */
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Communication.Channel.Interface;
using PrintSet6.Data.Object.Common;
using log4net;
using PrintSet6.Resources;
using System.IO.Ports;
using System.Text;
using PrintSet6.Data.Object.Enums;

namespace PrintSet6.Communication.Channel.Serial
{
    public class SerialChannel : IChannel
    {

        private readonly static ILog _log = LogManager.GetLogger(typeof(SerialChannel));
        /// <summary>
        /// Empty until WithPattern sets it; SendAsync compares it with the empty string to choose
        /// packet timeouts.
        /// </summary>
        private string _pattern = string.Empty;
        private SerialPort _serialPort;
        private SerialConnectionInfo _connectionInfo;

        public CommunicationType CommunicationType { get { return CommunicationType.SERIAL; } }
        public DateTime? LastCommunicatedTime { get; private set; }
        public bool ReadByteByByteEnabled { get; set; }

        public SerialChannel(SerialConnectionInfo connectionInfo)
        {
            _connectionInfo = connectionInfo;
            LastCommunicatedTime = null;
        }
        public async Task<bool> ConnectAsync()
        {
            try
            {
                // A new SerialPort is created on every call, replacing any previous one. Failures
                // are logged and rethrown, so the method returns true or throws.
                _serialPort = new SerialPort(
                                      _connectionInfo.PortName,
                                      _connectionInfo.BaudRate,
                                      _connectionInfo.Parity,
                                      _connectionInfo.DataBits,
                                      _connectionInfo.StopBits);
                _serialPort.ReadTimeout = 60000;
                _serialPort.WriteTimeout = 60000;
                // Open blocks, so it runs on a worker task.
                await Task.Run(() => { _serialPort.Open(); });
            }
            catch (Exception ee)
            {
                _log.Error(ee);
                throw;
            }
            return true;
        }      
        public bool Disconnect()
        {
            try
            {
                if (_serialPort != null)
                {
                    // Close leaves the SerialPort object in place, so IsConnected afterwards reads
                    // its IsOpen as false, and a later ConnectAsync builds a fresh port.
                    _serialPort.Close();
                    LastCommunicatedTime = null;
                }
            }
            catch (Exception ee)
            {
                _log.Error(ee);
                return false;
            }
            return true;
        }
    
        public async Task<StringBuilder> ReadAsync(CancellationToken cancellationToken, int timeOutInSeconds = 60)
        {
            string startMarker = "<DevInfo";
            string endMarker = "</DevInfo>";
            bool startMarkerFound = false;
            bool continueFlag = true;

            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                while (continueFlag)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // ReadLine decodes with this encoding and strips the line terminator, so
                    // appended lines are joined with no separator.
                    _serialPort.Encoding = Encoding.UTF8;
                    Task<string> readLineTask = Task.Run(()=> _serialPort.ReadLine(), cancellationToken);                   
                    // This delay ignores the cancellation token, so only a real timeout finishes
                    // it. The resulting DeviceNotRespondingException is caught below, and the
                    // method returns null after disconnecting.
                    var timeoutTask =Task.Delay(TimeSpan.FromSeconds(timeOutInSeconds));
                    cancellationToken.ThrowIfCancellationRequested();
                    var completedTask = await Task.WhenAny(readLineTask,timeoutTask);                    
                    if (completedTask==timeoutTask)
                    {
                        Disconnect();
                        throw new DeviceNotRespondingException(PrintSetResources.CommandExceptions_DeviceIsNotResponding);
                    }                    
                    var readLine = await readLineTask;  
                    cancellationToken.ThrowIfCancellationRequested();       
                    LastCommunicatedTime = DateTime.Now;
                    stringBuilder.Append(readLine);
                    // A line with the opening tag starts a reply, and lines after it keep the loop
                    // going. A line read before any opening tag ends the loop, so a one-line reply
                    // such as a status line is returned on its own.
                    if (readLine.Contains(startMarker))
                    {
                        startMarkerFound = true;
                    }
                    else if (startMarkerFound == true)
                    {
                        continueFlag= true;
                    }
                    else
                    {
                        continueFlag = false;
                    }

                    // Stops at the first line holding the closing tag once a reply has started.
                    // For example, the lines "<DevInfo>", "<A/>" and "</DevInfo>" take three
                    // passes and give one joined string.
                    if (startMarkerFound && readLine.Contains(endMarker))
                    {
                        break;
                    }
                }
            }
            catch (OperationCanceledException ex)
            {
                _log.Error(ex);
                throw;
            }
            catch (DeviceNotRespondingException ex)
            {
                _log.Error(ex);
                return null;
            }
            catch (Exception ee)
            {
                // Other errors, including a TimeoutException from ReadLine when ReadTimeout
                // expires, are logged and rethrown.
                _log.Error(ee);
                throw;
            }
            return stringBuilder;
        }
    
        public bool IsConnected
        {
            get
            {
                if (_serialPort != null)
                    return _serialPort.IsOpen;
                return false;
            }
        }
        public async Task<StringBuilder> ReadByteByByteAsync(CancellationToken cancellationToken)
        {
            string startMarker = "<DevInfo";
            string endMarker = "</DevInfo>";
            bool startMarkerFound = false;
            bool continueFlag = true;

            StringBuilder stringBuilder = new StringBuilder();
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                while (continueFlag)
                {                   
                    byte[] buffer = new byte[1024];                    
                    // Read returns whatever bytes are available, up to 1024. Only bytesRead bytes
                    // are decoded, and they use the system default encoding, not UTF-8.
                    int bytesRead = await Task.Run(()=> _serialPort.Read(buffer, 0, buffer.Length),cancellationToken);
                    string chunk = Encoding.Default.GetString(buffer, 0, bytesRead);
                    stringBuilder.Append(chunk);
                    cancellationToken.ThrowIfCancellationRequested();
                    LastCommunicatedTime = DateTime.Now;
                    // Markers are checked in the whole accumulated text, so a tag split across
                    // chunks is found. Before the opening tag appears, the loop ends only if the
                    // text contains "Connected"; otherwise it keeps reading until a read exception
                    // ends it.
                    if (stringBuilder.ToString().Contains(startMarker))
                    {
                        startMarkerFound = true;                        
                    }
                    else if (startMarkerFound == true)
                    {                        
                        continueFlag = true;
                    }
                    else if(stringBuilder.ToString().Contains("Connected"))
                    {
                        continueFlag = false;
                    }

                    if (startMarkerFound && stringBuilder.ToString().Contains(endMarker))
                    {
                        break;
                    }
                }
            }
            catch (OperationCanceledException ex)
            {
                _log.Error(ex);
                throw;
            }
            catch (Exception ee)
            {
                _log.Error(ee);
                throw;
            }
            return stringBuilder;
        }
       
        public async Task<bool> SendAsync(string data)
        {
            // Timeouts are reset to 60 s on every send, so a short setting from an earlier packet
            // command does not carry over. A PACKET command without a pattern gets a 100 ms read
            // and a 2 s write timeout, so the following read gives up quickly.
            _serialPort.ReadTimeout = 60000;
            _serialPort.WriteTimeout = 60000;
            if (data.Contains("PACKET"))
            {
                if (_pattern == string.Empty)
                {
                    _serialPort.ReadTimeout = 100;
                    _serialPort.WriteTimeout = 2000;
                }
            }

            // Encoded with the system default encoding, while ReadAsync decodes lines as UTF-8.
            byte[] byteData = Encoding.Default.GetBytes(data);
            var isDataSent = await SendByteAsync(byteData);              
            LastCommunicatedTime = DateTime.Now;
            return isDataSent;
        }
    
        public async Task<bool> SendByteAsync(byte[] data)
        {
            try
            {
                // Write blocks until the data is sent or WriteTimeout expires. Errors are logged
                // and rethrown, so the method returns true or throws.
                await Task.Run(() => { _serialPort.Write(data, 0, data.Length); });
            }
            catch (Exception ee)
            {
                _log.Error(ee);
                throw;
            }
            return true;
        }
        public IChannel WithPattern(string pattern)
        {
            // Read only by SendAsync, where it picks the packet timeouts.
            _pattern = pattern;
            return this;
        }
        
    }
}

/*
 * Talks to a printer through a COM driver automation library, addressing it by its Windows printer
 * name. The first ConnectAsync registers the library with regsvr32, checks its registry entry and
 * licenses it, then creates and initializes a Printer object. Sends do not write directly.
 * SendAsync and SendByteAsync build a QueryCommand with timeouts chosen from the command text and
 * the stored pattern, start it on the printer port and keep the returned query id. ReadAsync then
 * polls that query until it responds or fails, decodes the reply according to the configured
 * language and trims it at the closing DevInfo tag.
 */
using PrintSet6.Communication.Channel.Interface;
using DriverAutomationLibrary;
using log4net;
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.File.Operation;
using PrintSet6.Resources;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace PrintSet6.Communication.Channel.Usb
{
    public class UsbChannel : IChannel
    {
        private readonly ILog _log = LogManager.GetLogger(typeof(UsbChannel));
        private string _pattern = "";
        private Printer _printer;
        private string _printerName;
        /// <summary>
        /// Id of the most recent query started by a send; ReadAsync polls this id.
        /// </summary>
        private int _queryId;
        /// <summary>
        /// Text of the last command sent; SendByteAsync matches keywords in it to choose timeouts.
        /// </summary>
        private string _lastQuery = "";
        /// <summary>
        /// Id of the regsvr32 process. A value of 1 or more means registration has already run, so
        /// later connects skip it.
        /// </summary>
        private int _processId;
        public CommunicationType CommunicationType { get { return CommunicationType.USB; } }
        public DateTime? LastCommunicatedTime { get; private set; }
        public bool ReadByteByByteEnabled { get; set; }

        public UsbChannel(string printerName)
        {
            _printerName = printerName;
            LastCommunicatedTime = null;
        }
        public async Task<bool> ConnectAsync()
        {
            try
            {
                if (_processId < 1)
                {
                    _processId = await CheckDriversProcessIsStarted();
                }

                if (!IsConnected)
                {
                    // A new Printer COM object is made only when there is none or its port reports
                    // disconnected; an existing connected one is reused.
                    _printer = Activator.CreateInstance(Marshal.GetTypeFromCLSID(
                          new Guid("9A95CD89-0B17-4598-BE2E-66F0DF4F307F"))) as Printer;
                    _printer.Initialize(_printerName);
                }
                return true;
            }
            catch (Exception ee)
            {
                // Registration and creation errors are logged and returned as false, not thrown.
                _log.Error("Connection failed: " + ee.Message);
                return false;
            }
        }
        public bool IsConnected
        {
            get
            {
                if (_printer == null)
                {
                    return false;
                }
                // Connected means a Printer object exists and its port does not report being
                // disconnected.
                return !_printer.Port.IsDisconnected;
            }
        }
        private async Task<int> CheckDriversProcessIsStarted()
        {
            using Process process = Process.Start("regsvr32", @"DriverAutomationLibrary.dll /s");
            // Registers the library silently and waits for regsvr32 to exit before checking the
            // registry.
            await process.WaitForExitAsync();
            using var subKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"DriverAutomationLibrary.Printer");
            // A missing class key means registration did not take effect; the exception surfaces
            // in ConnectAsync as false.
            if(subKey == null)
            {
                throw new Exception("DriverAutomationLibrary not found");
            }
            DAL dal = Activator.CreateInstance(Marshal.GetTypeFromCLSID(
                     new Guid("EAC071C3-2CC4-4201-9B5D-76E209673C10"))) as DAL;
            // Sets the library license on a DAL object. The regsvr32 process id is then returned
            // as the registration marker.
            dal.License = "{LICENSE-KEY-PLACEHOLDER}";
            return process.Id;
        }
        public bool Disconnect()
        {
            // Only drops the reference; the next ConnectAsync or SendByteAsync builds a new
            // Printer object.
            _printer = null;
            LastCommunicatedTime = null;
            return true;
        }
        public async Task<bool> SendAsync(string data)
        {
            _lastQuery = data;
            QueryCommand cmd = Activator.CreateInstance(Marshal.GetTypeFromCLSID(
                     new Guid("C6C1BA13-9B23-4763-9C3B-3ABBEDF63A17"))) as QueryCommand;
            // A null _printer, as after Disconnect, throws here. A disconnected port throws the
            // explicit exception below.
            if (_printer.Port.IsDisconnected == false)
            {
                // Only PACKET commands get explicit timeouts here, all other commands keep the
                // QueryCommand defaults. Without a pattern they use 2000/100/50 for send, receive
                // start and receive interval, giving a short reply window; with a pattern they use
                // 24000/20000/10000.
                if (data.Contains("PACKET"))
                {
                    if (_pattern == string.Empty)
                    {
                        cmd.SendTimeout = 2000;
                        cmd.ReceiveStartTimeout = 100;
                        cmd.ReceiveIntervalTimeout = 50;
                    }
                    else
                    {
                        cmd.SendTimeout = 24000;
                        cmd.ReceiveStartTimeout = 20000;
                        cmd.ReceiveIntervalTimeout = 10000;

                    }
                }
                if (!string.IsNullOrEmpty(_pattern))
                {
                    cmd.ResponsePattern = _pattern;
                }
                // Text is encoded with the system default encoding; StartQuery returns the id that
                // ReadAsync polls.
                cmd.Binary = Encoding.Default.GetBytes(data);
                _queryId = _printer.Port.StartQuery(cmd);
                LastCommunicatedTime = DateTime.Now;
            }
            else
            {
                throw new Exception("USB port is not connected");
            }
            return await Task.FromResult(true);
        }
        public async Task<StringBuilder> ReadAsync(CancellationToken cancellationToken,int timeOutInSeconds=60)
        {
            QueryResponse queryResponse = null;
            StringBuilder receivedData = new StringBuilder();
            try
            {
                // The Language setting from settings.xml decides below how the reply is decoded. A
                // file without a Language element makes FirstOrDefault return null, and reading
                // Value throws.
                XElement document = FileHelper.ReadXmlFile(FileHelper.GetFilePath("settings.xml"));
                string language = document.Descendants("Language").FirstOrDefault().Value;
                cancellationToken.ThrowIfCancellationRequested();
                // With a negative query id no polling happens, queryResponse stays null and an
                // empty result is returned.
                if (_queryId >= 0)
                {
                    // This delay ignores the token. If it finishes first, the channel disconnects
                    // and the DeviceNotRespondingException caught below becomes a null result.
                    var timeoutTask = Task.Delay(TimeSpan.FromSeconds(timeOutInSeconds));
                    var readTask = Task.Run(async () =>
                    {
                        do
                        {
                            // Polls every 50 ms until the query has either responded or failed.
                            await Task.Delay(50); 
                            queryResponse = _printer.Port.GetQueryResponse(_queryId);
                        }
                        while (!queryResponse.Failed && !queryResponse.Responded);
                        return queryResponse;
                    },cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();
                    var completedTask = await Task.WhenAny(readTask, timeoutTask);
                    cancellationToken.ThrowIfCancellationRequested();
                    if (completedTask == timeoutTask)
                    {
                        Disconnect();
                        throw new DeviceNotRespondingException(PrintSetResources.CommandExceptions_DeviceIsNotResponding);
                    }
                    queryResponse = await readTask;
                    cancellationToken.ThrowIfCancellationRequested();
                }
                if (queryResponse != null && (queryResponse.Responded || queryResponse.Failed))
                {
                    // A failed query is logged as a warning and gives null.
                    if (queryResponse.Failed)
                    {
                        _log.Warn("***** USB Query Command: Failed *****");
                        return null;
                    }
                    LastCommunicatedTime = DateTime.Now;
                    UTF8Encoding utf8 = new UTF8Encoding(false);
                    // Non-English settings decode the raw reply bytes as UTF-8, while English uses
                    // the library's Text property. Both drop trailing whitespace.
                    if (language != "English")
                    {
                        receivedData = new StringBuilder(utf8.GetString((byte[])queryResponse.Binary).TrimEnd());
                    }
                    else
                    {                        
                        await Task.Run(() =>
                        {
                            return receivedData.Append(queryResponse.Text.TrimEnd());

                        });
                    }
                }
                string responseText = receivedData.ToString();
                // Cuts everything after the first closing tag, so "<DevInfo>ok</DevInfo>xx"
                // becomes "<DevInfo>ok</DevInfo>". Text without the tag is returned whole.
                int endMarkerIndex = responseText.IndexOf("</DevInfo>");
                if (endMarkerIndex != -1)
                {
                    responseText = responseText.Substring(0, endMarkerIndex + "</DevInfo>".Length);
                }
                return new StringBuilder(responseText);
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
                _log.Error(ee);
                throw;
            }
        }
        public Task<StringBuilder> ReadByteByByteAsync(CancellationToken cancellationToken)
        {
            return null;
        }
        public IChannel WithPattern(string pattern)
        {
            // Read by both send methods, which use it for the query's ResponsePattern and to
            // choose PACKET timeouts.
            _pattern = pattern;
            return this;
        }
        public async Task<bool> SendByteAsync(byte[] data)
        {
            // The decoded text is used only for keyword matching; the bytes themselves are sent
            // unchanged.
            _lastQuery = Encoding.Default.GetString(data);
            // Unlike SendAsync, this method rebuilds a missing or disconnected Printer object
            // itself.
            if (!IsConnected)
            {
                _printer = Activator.CreateInstance(Marshal.GetTypeFromCLSID(
                          new Guid("9A95CD89-0B17-4598-BE2E-66F0DF4F307F"))) as Printer;
                _printer.Initialize(_printerName);
            }
            QueryCommand cmd = Activator.CreateInstance(Marshal.GetTypeFromCLSID(
                    new Guid("C6C1BA13-9B23-4763-9C3B-3ABBEDF63A17"))) as QueryCommand;
            if (_printer.Port.IsDisconnected == false)
            {
                // Baseline timeouts come first, then keyword overrides in order, so later matches
                // win. A command containing both GetConfig and CANCEL_DATA ends with
                // 2000/1000/500. PrintQualityWizard, GetConfig and SetConfig change only the send
                // and receive start timeouts, leaving receive interval at 15000.
                cmd.ReceiveIntervalTimeout = 15000;
                cmd.ReceiveStartTimeout = 35000;
                cmd.SendTimeout = 45000;

                if (_lastQuery.Contains("PrintQualityWizard"))
                {
                    cmd.SendTimeout = 70000;
                    cmd.ReceiveStartTimeout = 65000;
                }
                if (_lastQuery.Contains("GetConfig"))
                {
                    cmd.SendTimeout = 180000;
                    cmd.ReceiveStartTimeout = 120000;
                }
                if (_lastQuery.Contains("SetConfig"))
                {
                    cmd.SendTimeout = 75000;
                    cmd.ReceiveStartTimeout = 65000;
                }
                if (_lastQuery.Contains("PACKET"))
                {
                    if (string.IsNullOrEmpty(_pattern))
                    {
                        cmd.SendTimeout = 2000;
                        cmd.ReceiveStartTimeout = 100;
                        cmd.ReceiveIntervalTimeout = 50;
                    }
                    else
                    {
                        cmd.SendTimeout = 24000;
                        cmd.ReceiveStartTimeout = 20000;
                        cmd.ReceiveIntervalTimeout = 10000;

                    }
                }
                if (_lastQuery.Contains("InstallFiles"))
                {
                    cmd.SendTimeout = 470000;
                    cmd.ReceiveStartTimeout = 450000;
                    cmd.ReceiveIntervalTimeout = 100000;
                }
                if (_lastQuery.Contains("testlabel"))
                {
                    cmd.SendTimeout = 360000;
                    cmd.ReceiveStartTimeout = 300000;
                    cmd.ReceiveIntervalTimeout = 20000;
                }
                if (_lastQuery.Contains("CANCEL_DATA"))
                {
                    cmd.SendTimeout = 2000;
                    cmd.ReceiveStartTimeout = 1000;
                    cmd.ReceiveIntervalTimeout = 500;
                }
                // The pattern is always assigned here, even when empty, unlike in SendAsync.
                cmd.ResponsePattern = _pattern;
                cmd.Binary = data;
                _queryId = _printer.Port.StartQuery(cmd);
                LastCommunicatedTime = DateTime.Now;
            }
            else
            {
                // A disconnected port returns false, where SendAsync throws.
                return false;
            }
            return await Task.FromResult(true);
        }
    }
}

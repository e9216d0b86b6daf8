/*
 * Drives a printer over a channel (network, USB or serial) by sending DevInfo XML requests and
 * reading the replies. The channel comes from ChannelFactory. Nearly every public operation first
 * calls ConnectHCD. That call reuses a session that talked within the last 60 seconds; otherwise
 * it runs connect, HCD query, connect request and, on secure network channels, user
 * authentication. Requests then go through ExecuteHCDCommand or straight to Channel, and replies
 * are checked with HCDOperationHelper, often saved to temp files or shared static state. File
 * download (TransferFile) and upload (UploadFileAsync) trade numbered packets with CRCs and
 * acknowledgements. DisposeAsync ends the session and disconnects.
 */
using System.Diagnostics;
using System.Globalization;
using System.Security.Authentication;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using PrintSet6.Communication.Channel.Factory;
using PrintSet6.Communication.Channel.Interface;
using PrintSet6.Communication.Channel.Network;
using PrintSet6.Communication.Channel.Serial;
using PrintSet6.Communication.Channel.Usb;
using PrintSet6.Communication.HCDOperation.Helper;
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Helper;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.Resources;
using static System.String;

namespace PrintSet6.Communication.HCDOperation.HCDDevice;

/// <summary>
/// Implementing IAsyncDisposable lets callers use `await using`, so END_CONN is sent and the
/// channel closed when the device object goes out of scope.
/// </summary>
public class HCDDevice : IAsyncDisposable
{
    /// <summary>
    /// Packet sender taking payload bytes, header text, footer text and response pattern. It is
    /// null until SelectSendPacketStrategy runs, and that method fixes the send style for the
    /// channel type current at that moment.
    /// </summary>
    private Func<byte[], string, string, string, Task> sendPacket;
    private readonly ILog _log = LogManager.GetLogger(typeof(HCDDevice));

    /// <summary>
    /// Settable so SwitchChannel can replace the channel when the network security mode changes;
    /// every later request goes through the new instance.
    /// </summary>
    public IChannel Channel { get; set; }

    public ILog Log => _log;

    public HCDDevice(ConnectionInfo connectionInfo)
    {
        // Only builds the channel; no connection or handshake happens until the first ConnectHCD.
        Channel = ChannelFactory.Instance.WithConnectionInfo(connectionInfo).GetChannel();
    }

    /// <summary>
    /// Returns true at once when the channel communicated within the last 60 seconds. Otherwise it
    /// runs the full handshake and returns true only if every step succeeds. Example: last traffic
    /// 30 s ago gives true with no traffic, while 61 s ago or never gives connect, HCD query,
    /// RQ_CONN and authentication. SendHCDQuery and SendRequestConnect can throw after their third
    /// failed attempt, and that exception leaves this method.
    /// </summary>
    public async Task<bool> ConnectHCD()
    {
        // The null check comes first, so a channel that has never communicated always takes the
        // handshake path; exactly 60 seconds still counts as fresh because the test is strictly
        // greater.
        if (Channel.LastCommunicatedTime == null || (DateTime.Now - Channel.LastCommunicatedTime)?.TotalSeconds > 60)
        {
            if (await Channel.ConnectAsync())
            {
                if (await SendHCDQuery())
                {
                    if (await SendRequestConnect())
                    {
                        return await IsAuthenticated();
                    }
                }
            }
        }
        else
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sends one request and returns whatever ReadAsync yields; it does not connect, so callers run
    /// ConnectHCD first. The response pattern is handed to the channel only for USB; on other
    /// channel types the argument is not used here.
    /// </summary>
    public async Task<StringBuilder> ExecuteHCDCommand(string hcdCommand, string hcdResponsePattern = "", int hcdResponseTimeout = 60)
    {
        if (Channel is UsbChannel)
        {
            Channel.WithPattern(hcdResponsePattern);
        }

        await Channel.SendAsync(hcdCommand);
        return await Channel.ReadAsync(CancellationToken.None, hcdResponseTimeout);
    }

    /// <summary>
    /// Wraps the text in a ShellCommand request. It fails when the reply does not validate or
    /// contains "error" in any letter case anywhere, since the whole reply is lowercased. Two exact
    /// query strings trigger side effects on success: the battery statistics query updates battery
    /// info and "testlabel list" writes the list to the TestLabel temp file. Any spacing or quoting
    /// difference skips them.
    /// </summary>
    public async Task<bool> ShellCommand(string queryString, int timeOutInSeconds = 60)
    {
        if (await ConnectHCD())
        {
            var hcdResponse =
                await ExecuteHCDCommand(
                    $"<DevInfo Action=\"ShellCommand\"><Command>{queryString}</Command></DevInfo>\n", "", timeOutInSeconds);
            if (!HCDOperationHelper.ValidateDevInfoResponse(hcdResponse)
                || hcdResponse.ToString().ToLower().Contains("error"))
            {
                _log.Error(hcdResponse);
                return false;
            }
            if(queryString == "shmutil -o getstatvalue -k \"Supply,Battery\"")
            {
                HCDOperationHelper.UpdateBatteryInfo(hcdResponse);
            }
            if(queryString.Equals("testlabel list"))
            {
                HCDOperationHelper.WriteToTempFile(FileInfoType.TestLabel, hcdResponse);
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Handshake query with up to three attempts. Each attempt clears the response pattern, sends
    /// the query and reads with a 20 timeout. An invalid reply just moves on to the next attempt.
    /// Exceptions on attempts one and two are logged and retried, while an exception on the third
    /// is rethrown. Three invalid replies return false.
    /// </summary>
    private async Task<bool> SendHCDQuery()
    {
        for (var i = 0; i < 3; i++)
        {
            try
            {
                await Channel.WithPattern("").SendAsync("\u001b{_CLC:HCD}\r\n");
                var response = await Channel.ReadAsync(CancellationToken.None, 20);
                if (HCDOperationHelper.ValidateHcdConnectResponse(response))
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                if (i == 2)
                {
                    throw;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Requests the connection up to three times with the same retry and rethrow rules as
    /// SendHCDQuery. After an invalid reply on USB it resets the link first: end session,
    /// reconnect, repeat the HCD query, then wait two seconds before the next RQ_CONN. Other
    /// channel types retry immediately.
    /// </summary>
    private async Task<bool> SendRequestConnect()
    {
        for (var i = 0; i < 3; i++)
        {
            try
            {
                await Channel.SendAsync("<DevInfo Action=\"RQ_CONN\"></DevInfo>\n");
                var response = await Channel.ReadAsync(CancellationToken.None, 20);
                if (HCDOperationHelper.ValidateDevInfoResponse(response))
                {
                    return true;
                }
                else
                {
                    if(Channel.CommunicationType == CommunicationType.USB)
                    {
                        await SendEndSession();
                        await Channel.ConnectAsync();
                        await SendHCDQuery();
                        await Task.Delay(2000);
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                if (i == 2)
                {
                    throw;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Sends END_CONN up to three times, with a pattern that accepts any DevInfo reply carrying a
    /// Status. Unlike the other handshake steps it never throws: the third exception returns false.
    /// DisposeAsync and the USB recovery in SendRequestConnect rely on that.
    /// </summary>
    public async Task<bool> SendEndSession()
    {
        for (var i = 0; i < 3; i++)
        {
            try
            {
                // The pattern is set on every attempt so END_CONN never inherits the pattern of an
                // earlier request.
                await Channel.WithPattern("<Dev.+\\s+Status=\".+\"></DevInfo>").SendAsync("<DevInfo Action=\"END_CONN\"></DevInfo>\n");
                var response = await Channel.ReadAsync(CancellationToken.None, 20);
                if (HCDOperationHelper.ValidateDevInfoResponse(response))
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                if (i == 2)
                {
                    return false;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only a NetworkChannel whose IsSecure is set sends the user name and password from its
    /// connection info; every other channel counts as authenticated. Success needs the exact OK
    /// reply for UserAuthentication within a 10 timeout.
    /// </summary>
    private async Task<bool> IsAuthenticated()
    {
        if (Channel is NetworkChannel channel && channel.IsSecure)
        {
            var userAuthentication =
                $"<DevInfo Action=\"UserAuthentication\"><Username>{channel.ConnectionInfo.UserName}</Username><Password>{channel.ConnectionInfo.Password}</Password></DevInfo>\n";
            await Channel.SendAsync(userAuthentication);
            var response = await Channel.ReadAsync(CancellationToken.None, 10);
            const string pattern = "<DevInfo Action=\"UserAuthentication\" Status=\"OK\"></DevInfo>";
            return HCDOperationHelper.MatchResponse(response.ToString(), pattern, RegexOptions.Singleline).Success;
        }
        
        return true;
    }

    /// <summary>
    /// SendEndSession catches its own failures and returns false, so Disconnect still runs even
    /// when END_CONN gets no valid reply.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        await SendEndSession();
        Channel.Disconnect();
    }

    /// <summary>
    /// Sends the caller's calibration text inside a Calibration request. Exceptions from connecting
    /// or reading are logged and rethrown.
    /// </summary>
    public async Task<bool> ExecuteCalibration(string selectedOptionCalibrationQuery)
    {
        var query = $"<DevInfo Action=\"Calibration\">{selectedOptionCalibrationQuery}</DevInfo>\n";
        var hcdResponse = new StringBuilder();
        try
        {
            if (await ConnectHCD())
            {
                hcdResponse = await ExecuteHCDCommand(query, "<DevInfo Action=\"Calibration\" Status=\".+\"></DevInfo>", 60);
            }

            // If connecting fails, the empty builder is validated instead.
            return HCDOperationHelper.ValidateDevInfoResponse(hcdResponse);
        }
        catch (Exception ex)
        {
            Log.Error("Error while performing calibration",ex);
            throw;
        }
    }

    /// <summary>
    /// Acts only when the current channel is a NetworkChannel whose IsSecure differs from the new
    /// info's Secure flag. A USB or serial channel is never replaced, and
    /// connectionInfo.NetworkInfo must not be null when the current channel is network. The new
    /// channel is not connected here; the next ConnectHCD decides that from its
    /// LastCommunicatedTime.
    /// </summary>
    public async Task SwitchChannel(ConnectionInfo connectionInfo)
    {
        await Task.Run(() =>
        {
            if (Channel is NetworkChannel channel)
            {
                if (channel.IsSecure != connectionInfo.NetworkInfo!.Secure)
                {
                    Channel.Disconnect();
                    Channel = ChannelFactory.Instance.WithConnectionInfo(connectionInfo).GetChannel();
                }
            }
        });
    }
    
    /// <summary>
    /// Fetches the Printer Settings group and saves the reply to the ConfigInfo temp file. It
    /// returns true or throws, never false. A failed connect leaves the response empty, so
    /// validation fails and "Unable to get config info" is thrown. The logged time includes the
    /// connect step.
    /// </summary>
    public async Task<bool> GetConfigInfo()
    {
        var query = "<DevInfo Action=\"GetConfig\"><Group Name=\"Printer Settings\"></Group></DevInfo>\n";
        const string pattern = "<DevInfo Action=\"GetConfig\" Status=\"OK\">.+</DevInfo>";
        var hcdResponse = new StringBuilder();
        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            if (await ConnectHCD())
            {
                hcdResponse = await ExecuteHCDCommand(query, pattern, 60);
            }

            stopwatch.Stop();
            Log.Debug($"Processed time for get config : {stopwatch.ElapsedMilliseconds}");

            if (!HCDOperationHelper.ValidateDevInfoResponse(hcdResponse))
            {
                // Handle the case where the response is invalid
                throw new Exception("Unable to get config info");
            }
            
            HCDOperationHelper.WriteToTempFile(FileInfoType.ConfigInfo, hcdResponse);

            return true;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            throw;
        }
    }
    
    /// <summary>
    /// Trims the caller's settings text and wraps it in SetConfig, reading with a 10 timeout. A
    /// failed connect or an invalid reply ends in InvalidOperationException. Every exception is
    /// logged and rethrown, so the method returns true or throws.
    /// </summary>
    public async Task<bool> SetConfigAsync(StringBuilder query)
    {
        var hcdResponse = new StringBuilder();
        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            if (await ConnectHCD())
            {
                var queryString = string.Format("<DevInfo Action=\"SetConfig\">{0}</DevInfo>\n", query.ToString().Trim());
                hcdResponse = await ExecuteHCDCommand(queryString, "", 10);
            }

            stopwatch.Stop();
            Log.Debug($"Processed time for set config : {stopwatch.ElapsedMilliseconds}");

            if (!HCDOperationHelper.ValidateDevInfoResponse(hcdResponse))
            {
                throw new InvalidOperationException("HCD set config Query failed.");
            }

            // If everything is successful, return true
            return true;
        }
        catch (DeviceNotRespondingException ex)
        {
            Log.Error(ex);
            throw;
        }
        catch (AuthenticationException ex)
        {
            Log.Error(ex);
            throw;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            throw;
        }
    }

    /// <summary>
    /// Returns the raw HardwareInfo reply for the caller to parse and uses the default 60 timeout.
    /// A failed connect leaves the response empty and so throws like an invalid reply.
    /// </summary>
    public async Task<StringBuilder> GetSupportedTroubleShooting()
    {
        const string hwActionString = "<DevInfo Action=\"HardwareInfo\"></DevInfo>\n";
        const string pattern = "";
        var hcdResponse = new StringBuilder();
        try
        {
            if (await ConnectHCD())
            {
                hcdResponse = await ExecuteHCDCommand(hwActionString, pattern);
            }

            if (HCDOperationHelper.ValidateDevInfoResponse(hcdResponse) == false)
            {
                throw new Exception("Unable to fetch Printer Supported Trouble Shooting Options");
            }

            return hcdResponse;
        }
        catch (Exception ex)
        {
            // Log the exception
            Log.Error("Exception while fetching Printer Supported Trouble Shooting Options",ex);
            throw;
        }
    }

    /// <summary>
    /// The module command goes into the Command element unchanged, and the raw reply is returned.
    /// As with the other getters, a failed connect surfaces as the validation exception.
    /// </summary>
    public async Task<StringBuilder> RunDiagnostics(string selectedModuleCMD)
    {
        var query = $"<DevInfo Action=\"DIAGTEST\"><Command>{selectedModuleCMD}</Command></DevInfo>\n";
        var hcdResponse = new StringBuilder();
        try
        {
            if (await ConnectHCD())
            {
                hcdResponse = await ExecuteHCDCommand(query, "");
            }

            if (HCDOperationHelper.ValidateDevInfoResponse(hcdResponse) == false)
            {
                throw new Exception("Unable to Fetch Diagnostics Test Results");
            }

            return hcdResponse;
        }
        catch (Exception ex)
        {
            // Log the exception
            Log.Error("Exception While fetching Diagnostics Results", ex);
            throw;
        }
    }
    
    /// <summary>
    /// Every failure, including this method's own "Unable to get Export Options" exception, is
    /// wrapped in a new Exception with the original as InnerException, and nothing is logged here.
    /// </summary>
    public async Task<StringBuilder> GetExportOptionList()
    {
        const string query = "<DevInfo Action=\"ExportOptionList\"></DevInfo>\n";
        StringBuilder hcdResponse = new StringBuilder();
        try
        {
            if (await ConnectHCD())
            {
                hcdResponse = await ExecuteHCDCommand(query, "");
            }

            if (!HCDOperationHelper.ValidateDevInfoResponse(hcdResponse))
            {
                // Handle the case where the response is invalid
                throw new Exception("Unable to get Export Options from Printer.");
            }

            return hcdResponse;
        }
        catch (Exception ex)
        {
            throw new Exception("Error retrieving Export Option List", ex);
        }
    }

    /// <summary>
    /// A failed connect returns false, while an invalid reply throws. The token is checked only
    /// after the printer replies, so cancelling does not interrupt the send or the read; it only
    /// turns a finished export into OperationCanceledException.
    /// </summary>
    public async Task<bool> ExportToUSB(CancellationToken cancellationToken, string combinedQuery)
    {
        try
        {
            if (!await ConnectHCD())
            {
                Log.Error("Failed to connect to HCD");
                return false; // Connection failed
            }

            var query = $"<DevInfo Action=\"ExportOption\">{combinedQuery}</DevInfo>\n";
            const string pattern = "<DevInfo Action=\"ExportOption\" Status=\".+\"></DevInfo>";
            var hcdResponse = await ExecuteHCDCommand(query, pattern, 60);

            if (!HCDOperationHelper.ValidateDevInfoResponse(hcdResponse))
            {
                throw new Exception("Unable to export data to USB. Invalid response from printer.");
            }
            
            cancellationToken.ThrowIfCancellationRequested();

            return true; // Operation succeeded
        }
        catch (OperationCanceledException ex)
        {
            Log.Error("ExportToUSB operation canceled", ex);
            throw; // Re-throw the exception to propagate it to the caller
        }
        catch (Exception ex)
        {
            Log.Error("Error exporting to USB", ex);
            throw; // Re-throw the exception to propagate it to the caller
        }
    }
    
    /// <summary>
    /// The enum's description becomes the File Type attribute. CliznetFile replies are matched with
    /// a looser pattern that does not require a Status attribute. The reply is written to that
    /// type's temp file before the token is checked, so a cancelled call can still leave the file
    /// written. The method returns true or throws.
    /// </summary>
    public async Task<bool> GetFile(CancellationToken cancellationToken, FileInfoType fileInfoType)
    {
        const string queryFormat = "<DevInfo Action=\"GetFiles\">" + "<File Type=\"{0}\">" + "</File></DevInfo>\n";
        var hcdResponse = new StringBuilder();
        try
        {
            if (await ConnectHCD())
            {
                string query = string.Format(queryFormat, fileInfoType.GetDescription());
                const string cliznetFilePattern = "<DevInfo Action=\"GetFiles\".+</DevInfo>";
                const string pattern = "<DevInfo Action=\"GetFiles\" Status=\".+\">.*</DevInfo>";

                hcdResponse = await ExecuteHCDCommand(query, fileInfoType == FileInfoType.CliznetFile ? cliznetFilePattern : pattern);
            }

            if (!HCDOperationHelper.ValidateDevInfoResponse(hcdResponse))
            {
                throw new Exception("Unable to get files from printer of type " + fileInfoType.GetDescription());
            }

            HCDOperationHelper.WriteToTempFile(fileInfoType, hcdResponse);

            cancellationToken.ThrowIfCancellationRequested();

            return true;
        }
        catch (OperationCanceledException ex)
        {
            // Log the specific exception or scenario for debugging
            Log.Error(ex);
            throw; // Re-throw the exception
        }
        catch (Exception ex)
        {
            // Log the specific exception or scenario for debugging
            Log.Error(ex);
            throw; // Re-throw the exception
        }
    }

    /// <summary>
    /// The directory path is inserted into the Path attribute unchanged and the raw listing is
    /// returned. Cancellation is checked only after the reply arrives.
    /// </summary>
    public async Task<StringBuilder> GetDirectory(CancellationToken cancellationToken, string directoryPath)
    {
        const string queryFormat = "<DevInfo Action=\"GetFiles\">" + "<File Type=\"Directory\" Path=\"{0}\">" +
                             "</File></DevInfo>\n";
        var hcdResponse = new StringBuilder();
        try
        {
            if (await ConnectHCD())
            {
                var query = string.Format(queryFormat, directoryPath);
                hcdResponse = await ExecuteHCDCommand(query, "");
            }

            if (!HCDOperationHelper.ValidateDevInfoResponse(hcdResponse))
            {
                throw new Exception("Unable to get directory " + directoryPath);
            }
            
            cancellationToken.ThrowIfCancellationRequested();

            return hcdResponse;
        }
        catch (OperationCanceledException ex)
        {
            // Log the specific exception or scenario for debugging
            Log.Error(ex);
            throw; // Re-throw the exception
        }
        catch (Exception ex)
        {
            // Log the specific exception or scenario for debugging
            Log.Error(ex);
            throw; // Re-throw the exception
        }
    }

    /// <summary>
    /// Fetches the types one after another in list order. GetFile returns true or throws, so the
    /// first failure propagates and the remaining types are not fetched. An empty list returns true
    /// without contacting the printer.
    /// </summary>
    public async Task<bool> GetFiles(CancellationToken cancellationToken, List<FileInfoType> fileInfoTypes)
    {
        var overallResult = true;
        foreach (var fileInfoType in fileInfoTypes)
        {
            var result = await GetFile(cancellationToken, fileInfoType);
            if (result == false)
            {
                overallResult = false;
            }
        }

        return overallResult;
    }
    
    /// <summary>
    /// Downloads a printer file into localFile. It sends TransferFile, expects RQ_DATA OK, and then
    /// loops: it sends ACK_DATA first and ACK_PACKET afterwards, reads a PACKET, and lets
    /// ProcessPacket write and check it. Exceptions are logged and swallowed, so callers see only
    /// true or false. With isAlias false, a failed transfer deletes the partial local file.
    /// </summary>
    public async Task<bool> TransferFile(CancellationToken cancellationToken, string printerFilePath, string localFile,
        bool isAlias = true)
    {
        var isFileTransferOk = false;
        const string queryFormat = "<DevInfo Action=\"TransferFile\"><FilePath>" + "{0}" + "</FilePath></DevInfo>\n";
        const string ackDataQuery = "<DevInfo Action=\"ACK_DATA\"></DevInfo>\n";
      
        var pattern = "<DevInfo Action=\"PACKET\" Sequence=\".+</DevInfo>";
        const string requestDataPattern = "<DevInfo Action=\"RQ_DATA\" Status=\"OK\"></DevInfo>";
        
        var totalIterations = 0;
        // Up to ten packet errors are tolerated; the loop runs while the error count is at most
        // ten.
        var allowedIterations = 10;
        var timeout = 10;
        var validationStatus = Empty;

        const string packetPattern =
            "<DevInfo Action=\"PACKET\" Sequence=\"(?<sequence>\\d+)\" Total=\"(?<total>\\d+)\" Size=\"(?<size>\\d+)\" CRC=\"(?<crc>\\w+)\">(?<data>.+)</DevInfo>";
        const string ackPacketOkFormat =
            "<DevInfo Action=\"ACK_PACKET\" Status=\"{0}\" Sequence=\"{1}\"></DevInfo>\n";
        // Logged once, when the error counter reaches allowedIterations.
        const string errMaxRetryFileTransfer = "Unable to transfer the file, Tried 10 times, still printer's sending corrupted data";

        try
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (!await ConnectHCD())
            {
                _log.Error("Cannot connect to printer and unable to transfer file because of this");
                return false;
            }
            // Replace is used instead of string.Format, so a path containing braces is inserted
            // as-is rather than breaking the format call.
            var query = queryFormat.Replace("{0}", printerFilePath);
            // The first reply must be RQ_DATA OK; any other reply returns false before the local
            // file is created.
            var response = await ExecuteHCDCommand(query, requestDataPattern, 60);

            if (HCDOperationHelper.ValidateDevInfoResponse(response) == false)
            {
                _log.Warn($"Unable to transfer {printerFilePath} as printer responded {response}");
                return false;
            }

            query = ackDataQuery;
            // FileMode.Create truncates an existing local file. The using declaration disposes the
            // writer when the try block exits, which happens before the finally block may delete
            // the file.
            using var writer = new BinaryWriter(File.Open(localFile, FileMode.Create));
            
            // Starts at int.MaxValue so the completion test cannot fire until the first packet
            // supplies Total.
            int lastSequenceInSeries = int.MaxValue;
            // Next sequence number expected; ProcessPacket is the only code here that changes it,
            // through its ref parameter.
            int count = 1;
            // Passed by ref to ProcessPacket together with count, so its value persists from one
            // packet to the next.
            var packetSize = 0;

            Log.InfoFormat("File transferring started at {0}", DateTime.Now);
            while (totalIterations <= allowedIterations)
            {
                // Completion: once every packet is accepted, count is Total + 1. Example with
                // Total="3": after sequences 1, 2 and 3 count is 4, so the last ACK_PACKET is sent
                // with no pattern and a 1 timeout, success is recorded first, and the loop breaks
                // after that read.
                if (count == (lastSequenceInSeries + 1))
                {
                    pattern = Empty;
                    timeout = 1;
                    isFileTransferOk = true;
                }
                // On the first pass query is ACK_DATA; after a matched packet it is the ACK_PACKET
                // carrying the status and sequence just processed. With no match the previous
                // query is sent again.
                await Channel.WithPattern(pattern).SendAsync(query);
                
                // Serial replies are read byte by byte with the token only, so the timeout value
                // applies just to the other channel types.
                if (Channel is SerialChannel serialChannel)
                {
                     response = await serialChannel.ReadByteByByteAsync(cancellationToken);
                }
                else
                {
                    response = await Channel.ReadAsync(cancellationToken, timeout);
                    // A null read ends the session and connects again. The null response then
                    // fails the packet match below, so the same query is resent on the next pass.
                    if (response == null)
                    {
                        await DisposeAsync();
                        await ConnectHCD();
                    }
                }

                // An empty pattern means the completion acknowledgement was just sent, so its
                // reply is not parsed.
                if (IsNullOrEmpty(pattern))
                {
                    break;
                }

                // A null response becomes an empty string, so the match simply fails instead of
                // throwing.
                var match = Regex.Match(response?.ToString() ?? Empty, packetPattern, RegexOptions.Singleline);
                if (match.Success)
                {
                    var sequence = int.Parse(match.Groups["sequence"].Value);
                    var data = match.Groups["data"].Value;
                    var size = int.Parse(match.Groups["size"].Value);
                    lastSequenceInSeries = int.Parse(match.Groups["total"].Value);
                    // The CRC attribute is read as hex; for example CRC="1A2B" gives 6699. A value
                    // too long for an int throws, and the catch below turns that into a false
                    // result.
                    var crc = int.Parse(match.Groups["crc"].Value, NumberStyles.HexNumber);

                    validationStatus = HCDOperationHelper.ProcessPacket(printerFilePath, writer, match, ref count, ref packetSize, data, size, crc);
                    query = string.Format(ackPacketOkFormat, validationStatus, sequence);
                }

                // validationStatus keeps its last value across passes, so after an ERROR every
                // later pass without a fresh non-error packet also adds to the error count.
                if (validationStatus == "ERROR")
                {
                    totalIterations++;
                    if(totalIterations == allowedIterations)
                    {
                        Log.Info(errMaxRetryFileTransfer);
                    }
                }
            }
        }
        catch (OperationCanceledException ex)
        {
            Log.Error(ex);
        }
        catch (Exception ex)
        {
            Log.Error(ex);
        }
        finally
        {
            // With the default isAlias true the partial local file is kept even when the transfer
            // failed.
            if (isFileTransferOk == false && isAlias == false)
            {
                if (File.Exists(localFile))
                {
                    File.Delete(localFile);
                }
            }
        }

        return isFileTransferOk;
    }

    /// <summary>
    /// Uploads a PC file to printerFilePath. It announces the path and size, requires ACK_DATA OK,
    /// then sends fixed-size packets with CRCs and waits for each ACK_PACKET before moving on.
    /// Progress is reported after each send. Failures before packets start return hcdResponse with
    /// the printer's result text in Message, while exceptions are logged and rethrown.
    /// </summary>
    public async Task<HCDResponse> UploadFileAsync(CancellationToken cancellationToken,
        string pcFileName, string printerFilePath, string hardwarePlatform, string dataPacketSize,
        IProgress<int> progress, bool canCompleteProgress = true)
    {
        var hcdResponse = new HCDResponse();
        var packetsSent = 0;
        var fileSize = 0L;
        var fileInfo = new FileInfo(pcFileName);
        var uploadResult = Empty;
        const string queryFormatChecking = "<DevInfo Action=\"UploadFile\">"
                                           + "<FilePath>{0}</FilePath>" + "<Size>{1}</Size>"
                                           + "</DevInfo>\n";
        const string queryFormatSendPackage = "<DevInfo Action=\"PACKET\" Sequence=\"{0}\" Total=\"{1}\" " +
                                              "Size=\"{2}\" CRC=\"{3}\">";
        const string queryFormatPackageEnding = "</DevInfo>\n";
        const string pattern = "<DevInfo Action=.+></DevInfo>";
        const string seqPattern =
            "<DevInfo Action=\"ACK_PACKET\" Status=\".+\" Sequence=\"(?<sequence>.+)\"></DevInfo>";

        // The strategy is chosen on every upload, so the send style matches the channel type at
        // that moment.
        cancellationToken.ThrowIfCancellationRequested();
        SelectSendPacketStrategy();
        try
        {
            // Opening the file before connecting means a missing file throws before any printer
            // traffic.
            using var reader =
                new BinaryReader(File.OpenRead(pcFileName));
            if (!await ConnectHCD())
            {
                return hcdResponse;
            }

            fileSize = fileInfo.Length;

            var query = string.Format(queryFormatChecking, printerFilePath, fileSize);
            var response = await ExecuteHCDCommand(query, pattern);
            const string ackDataPattern = "<DevInfo Action=\"ACK_DATA\" Status=\"(?<result>.+)\"></DevInfo>";

            // When the reply does not match ackDataPattern the result group is empty, which fails
            // the OK check below and returns without an upload.
            uploadResult = HCDOperationHelper.MatchResponse(response.ToString(), ackDataPattern, RegexOptions.Singleline)
                .Groups["result"].Value;
            hcdResponse.Message = uploadResult;
            // A result containing ERR003 is turned into an out-of-memory exception instead of a
            // plain failed response.
            if (uploadResult.Contains("ERR003"))
                throw new Exception("Printer is out of memory");
            if (!uploadResult.Equals("OK"))
            {
                Log.ErrorFormat($"UploadFile error. PCFileName: {pcFileName}");
                return hcdResponse;
            }

            var packetSize = HCDOperationHelper.CalculatePacketSize(hardwarePlatform, dataPacketSize);
            var count = 1;
            // Example: a 10,000-byte file with 4,096-byte packets needs 3 packets. A zero-length
            // file needs 0, so the loop never runs and IsSuccess is never set.
            var totalPackets = (int)Math.Ceiling(fileInfo.Length / (double)packetSize);
            long packetOffset = 0;
            var readSize = packetSize;
            byte[]? writeBytes = null;
            _log.Debug($"Total TTL Packets to transfer: {totalPackets}");
            while (count <= totalPackets)
            {
                packetsSent++;

                // The reader starts at packet count's offset, so a packet not yet acknowledged is
                // sent again with its own bytes.
                packetOffset = (count - 1L) * packetSize;
                reader.BaseStream.Position = packetOffset;

                // Only the last packet is shorter; in the example its offset is 8,192 and readSize
                // becomes 10,000 − 8,192 = 1,808.
                if ((packetOffset + packetSize) > fileSize) readSize = (int)(fileSize - packetOffset);
                writeBytes = new byte[readSize];

                reader.ReadBytes(readSize).CopyTo(writeBytes, 0);

                // The CRC covers only this packet's bytes and is sent as uppercase hex without
                // leading zeros, e.g. 6699 becomes "1A2B".
                var crc = HCDOperationHelper.CalculateCRC(writeBytes);

                _log.Debug($"TTL Packets transferred: {count} out of {totalPackets}");
                var crcText = crc.ToString("X");

                var headerString = string.Format(queryFormatSendPackage, count, totalPackets, readSize, crcText);
                
                cancellationToken.ThrowIfCancellationRequested();
                // Network channels ignore the pattern argument and send the three parts
                // separately; USB and serial send one combined buffer with the pattern set.
                await sendPacket(writeBytes, headerString, queryFormatPackageEnding, pattern);

                var maxPercentage = canCompleteProgress ? 100 : 90;
                // packetsSent counts every send, resends included. Example: 2 sends of 4 packets
                // with canCompleteProgress false gives (int)(0.5 × 90) = 45.
                var percentage = (int)((double)packetsSent / totalPackets * maxPercentage);

                progress?.Report(percentage);
                cancellationToken.ThrowIfCancellationRequested();
                // ReadAsync is called without a timeout argument here, unlike the handshake reads.
                var ackResponse = await Channel.ReadAsync(cancellationToken);

                // A reply containing the OK prefix but not matching seqPattern makes int.Parse
                // throw, and that exception ends the upload through the catch below.
                if (ackResponse != null && ackResponse.ToString().Contains("<DevInfo Action=\"ACK_PACKET\" " +
                                                                       "Status=\"OK\""))
                {
                    var match = Regex.Match(ackResponse.ToString(), seqPattern, RegexOptions.Singleline);
                    // A packet counts as accepted only when the acknowledged sequence matches.
                    // Otherwise the loop sends the same packet again.
                    if (int.Parse(match.Groups["sequence"].Value) == count)
                    {
                        count++;
                    }
                }

                else if (ackResponse != null && ackResponse.ToString().Contains
                             ("<DevInfo Action=\"UploadFile\" Status=\"OK\"></DevInfo>") && count == totalPackets)
                {
                    hcdResponse.IsSuccess = true;
                    break;
                }

                else if (await RetryReadPacketsAsync(seqPattern, count, cancellationToken))
                {
                    // A late acknowledgement accepts the packet; after the last one the loop ends.
                    count++;
                }
            }
        }
        catch (OperationCanceledException ex)
        {
            Log.Error(ex);
            throw;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            throw;
        }
        return hcdResponse;
    }

    /// <summary>
    /// Installs a file already on the printer. type is either a plain file type or
    /// "CertPub"/"CertPriv" with an optional ",password" suffix. Failures, cancellation included,
    /// are logged and reported as IsSuccess false rather than thrown; Message carries the printer's
    /// Status text when a reply was parsed.
    /// </summary>
    public async Task<HCDResponse> InstallFileOnPrinter(CancellationToken cancellationToken,
        string printerFilePath, string type)
    {
        const string queryFormat = "<DevInfo Action=\"InstallFiles\">" + "<File Type=\"{0}\" Path=\"{1}\">" + "</File></DevInfo>\n";
        const string queryCertKeyFormat = "<DevInfo Action=\"InstallFiles\">" + "<File Type=\"{0}\" Path=\"{1}\" Password=\"{2}\">" + "</File></DevInfo>\n";
        var hcdResponse = new HCDResponse();

        try
        {
            if (await ConnectHCD())
            {
                const string pattern = "<DevInfo Action=\"InstallFiles\" Status=\".+\"></DevInfo>";

                // Example: "CertPub,abc" gives actionStr "CertPub" and password type[8..] = "abc";
                // "CertPriv,abc" gives password type[9..] = "abc". Without a comma the request has
                // no Password attribute.
                if (type.StartsWith("CertPub") || type.StartsWith("CertPriv"))
                {
                    var password = string.Empty;
                    var actionStr = string.Empty;

                    if (type.StartsWith("CertPub"))
                    {
                        actionStr = "CertPub";
                        if (type.Contains(","))
                        {
                            password = type[8..];
                        }
                    }
                    else if (type.StartsWith("CertPriv"))
                    {
                        actionStr = "CertPriv";
                        if (type.Contains(","))
                        {
                            password = type[9..];
                        }
                    }

                    // These sends call Channel.WithPattern directly instead of ExecuteHCDCommand,
                    // so the pattern is set on every channel type, not only USB.
                    if (IsNullOrEmpty(password))
                        await Channel.WithPattern(pattern)
                            .SendAsync(string.Format(queryFormat, actionStr, printerFilePath));
                    else
                        await Channel.WithPattern(pattern).SendAsync(string.Format(queryCertKeyFormat, actionStr,
                            printerFilePath, password));
                }
                else
                {
                    await Channel.WithPattern(pattern).SendAsync(string.Format(queryFormat, type, printerFilePath));
                }
                // The read uses the caller's token. A null reply would make ToString throw, which
                // the catch below reports as failure.
                var response = await Channel.ReadAsync(cancellationToken);
                const string resultPattern = "<DevInfo Action=\"InstallFiles\" Status=\"(?<result>.+)\"></DevInfo>";
                var result = Regex.Match(response.ToString(), resultPattern, RegexOptions.Singleline).Groups["result"].Value;
                hcdResponse.Message = result;
                Log.Info("InstallFileOnPrinter file response: " + response);
                cancellationToken.ThrowIfCancellationRequested();
                if (result.Equals("OK"))
                {
                    hcdResponse.IsSuccess = true;
                    return hcdResponse;
                }

                Log.Error($"InstallFile error unknown. PCFileName:{printerFilePath} ");
            }
        }
        catch (OperationCanceledException e)
        {
            Log.Error(e);
            hcdResponse.IsSuccess = false;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            hcdResponse.IsSuccess = false;
        }

        return hcdResponse;
    }

    /// <summary>
    /// Installs a font file under the given FontID. Every failure, including a failed connect, a
    /// non-OK Status, cancellation or an exception, returns false. The success log line is reached
    /// only on OK.
    /// </summary>
    public async Task<bool> InstallFontFileOnPrinter(CancellationToken cancellationToken, string fileName,
        string fontId)
    {
        const string queryStringFormat =
            "<DevInfo Action=\"InstallFiles\">" + "<File Type=\"Font\" Path=\"{0}\" FontID=\"{1}\">" +
            "</File></DevInfo>\n";

        try
        {
            if (await ConnectHCD())
            {
                var queryStr = string.Format(queryStringFormat, fileName, fontId);

                var pattern = "<DevInfo Action=\"InstallFiles\" Status=\".+\"></DevInfo>";

                
                var response = await ExecuteHCDCommand(queryStr, pattern);
                var result = Empty;
                
                const string resultPattern = "<DevInfo Action=\"InstallFiles\" Status=\"(?<result>.+)\"></DevInfo>";
                result = Regex.Match(response.ToString(), resultPattern, RegexOptions.Singleline).Groups["result"].Value;
                // Cancellation is checked after the reply is parsed, so a cancelled call still
                // returns false even if the printer accepted the font.
                cancellationToken.ThrowIfCancellationRequested();
                if (result.Equals("OK") == false)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        catch (OperationCanceledException ex)
        {
            Log.Error(ex);
            return false;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            return false;
        }

        Log.InfoFormat("Install file with id is successful for {0}", fileName);

        return true;
    }

    /// <summary>
    /// Deletes one file of the given type (All="False"). A failed connect or a non-OK Status
    /// returns false. Unlike InstallFontFileOnPrinter, exceptions and cancellation are logged and
    /// rethrown.
    /// </summary>
    public async Task<bool> DeleteFile(CancellationToken cancellationToken, string fileName, string type)
    {
        const string queryFormat = "<DevInfo Action=\"DeleteFiles\" All=\"False\">" + "<File Type=\"{0}\" Path=\"{1}\">" +
                                   "</File></DevInfo>\n";

        try
        {
            if (await ConnectHCD())
            {
                string query = string.Format(queryFormat, type, fileName);
                var pattern = "<DevInfo Action=\"DeleteFiles\" Status=\".+\"></DevInfo>";
                var response = await ExecuteHCDCommand(query, pattern);
                var result = Empty;
                
                const string resultPattern = "<DevInfo Action=\"DeleteFiles\" Status=\"(?<result>.+)\"></DevInfo>";
                result = Regex.Match(response.ToString(), resultPattern, RegexOptions.Singleline).Groups["result"].Value;
                Log.Info("Delete file response: " + response);
                cancellationToken.ThrowIfCancellationRequested();
                if (result.Equals("OK") == false)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        catch (OperationCanceledException ex)
        {
            Log.Error(ex);
            throw;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            throw;
        }

        return true;
    }
    /// <summary>
    /// Sets sendPacket from the current channel type. Network channels write header, payload and
    /// footer as three separate byte sends and leave the pattern alone. Every other channel builds
    /// one buffer and sets the pattern before a single send. It must run before sendPacket is used;
    /// UploadFileAsync calls it first.
    /// </summary>
    public void SelectSendPacketStrategy()
    {
        ASCIIEncoding encoding = new ASCIIEncoding();

        if (Channel is NetworkChannel)
        {
            // The lambda reads the Channel property when it runs, so it uses whatever channel is
            // current at send time.
            sendPacket = async (writeBytes, header, footer, pattern) =>
            {
                await Channel.SendByteAsync(encoding.GetBytes(header));
                await Channel.SendByteAsync(writeBytes);
                await Channel.SendByteAsync(encoding.GetBytes(footer));
            };
        }
        else
        {
            /* This will work with both USB and serial */
            sendPacket = async (writeBytes, header, footer, pattern) =>
            {
                // Create a single MemoryStream to hold all data
                using (var memoryStream = new MemoryStream())
                using (var writer = new BinaryWriter(memoryStream))
                {
                    // Writing the three parts into one MemoryStream keeps header, data and footer
                    // contiguous in a single send.
                    writer.Write(encoding.GetBytes(header));
                    writer.Write(writeBytes);
                    writer.Write(encoding.GetBytes(footer));
                    writer.Flush();

                    await Channel.WithPattern(pattern).SendByteAsync(memoryStream.ToArray());
                }
            };
        }
    }

    /// <summary>
    /// Makes up to three more reads looking for an OK ACK_PACKET whose sequence equals count, and
    /// returns true on the first one. Null, non-OK and other-sequence replies count as misses.
    /// After the third miss it throws DeviceNotRespondingException with the resource message
    /// instead of returning false.
    /// </summary>
    private async Task<bool> RetryReadPacketsAsync(string seqPattern, int count,
        CancellationToken cancellationToken)
    {
        for (var x = 0; x < 3; x++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var response = await Channel.ReadAsync(cancellationToken);
            if (response != null
                && response.ToString().Contains("<DevInfo Action=\"ACK_PACKET\" Status=\"OK\"") &&
                int.Parse(Regex.Match(response.ToString(), seqPattern, RegexOptions.Singleline).Groups["sequence"]
                    .Value) == count
               )
            {
                return true;
            }

            if (x == 2)
            {
                throw new DeviceNotRespondingException(PrintSetResources.CommandExceptions_DeviceIsNotResponding);
            }
        }

        return false;
    }

    /// <summary>
    /// Sends the Prepare request and returns the Path text of an OK reply. The result is empty when
    /// the connect fails or the reply does not match but still validates. It is null when
    /// validation fails, cancellation occurs or any other exception is caught, since all of these
    /// are logged and swallowed.
    /// </summary>
    public async Task<string> UpgradeFWResourceAsync(CancellationToken cancellationToken)
    {
        var result = Empty;
        const string upgradeResourceResponsePattern =
            "<DevInfo Action=\"UpgradeResource\" Status=\"OK\"><Path>(?<result>.+)</Path></DevInfo>";
        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (await ConnectHCD())
            {
               
                var response = await ExecuteHCDCommand("<DevInfo Action=\"UpgradeResource\"><ResourceName>Prepare</ResourceName></DevInfo>\n", "");

                var match = Regex.Match(response.ToString(), upgradeResourceResponsePattern, RegexOptions.Singleline);
                // The path is taken before validation, but the validation exception below sets the
                // result back to null in its catch.
                result = match.Groups["result"].Value;

                cancellationToken.ThrowIfCancellationRequested();

                if (!HCDOperationHelper.ValidateDevInfoResponse(response))
                {
                    throw new InvalidOperationException("HCD upgrade resource query failed.");
                }
            }
        }
        catch (OperationCanceledException ex)
        {
            result = null;
            Log.Error(ex);
        }
        catch (Exception ex)
        {
            result = null;
            Log.Error(ex);
        }
        return result;
    }

    /// <summary>
    /// Asks the printer to upgrade resourceName from printerFilePath. Success requires the Message
    /// text to equal "Upgrading the resource" exactly; any other text throws. A failed connect
    /// returns false, and every exception is logged and rethrown.
    /// </summary>
    public async Task<bool> UpgradeResourceOnPrinterAsync(CancellationToken cancellationToken,
        string resourceName, string printerFilePath)
    {
        var isUpgradeFwSuccess = false;

        try
        {
            const string queryFormat = "<DevInfo Action=\"UpgradeResource\"><ResourceName>{0}</ResourceName><Path>{1}</Path></DevInfo>\n";
            const string pattern = "<DevInfo Action=\"UpgradeResource\".+</DevInfo>";

            if (await ConnectHCD())
            {
                var query = string.Format(queryFormat, resourceName, printerFilePath);
                var response = await ExecuteHCDCommand(query, pattern);

                cancellationToken.ThrowIfCancellationRequested();
                const string messagePattern = "<DevInfo Action=\"UpgradeResource\"><Message>(?<msg>.+)</Message></DevInfo>";
                var result = Regex.Match(response.ToString(), messagePattern, RegexOptions.Singleline).Groups["msg"].Value;

                if (result == "Upgrading the resource")
                {
                    isUpgradeFwSuccess = true;

                }
                else
                {
                    throw new Exception("Upgrade FW failed");
                }
            }
            return isUpgradeFwSuccess;
        }
        catch (OperationCanceledException ex)
        {
            Log.Error(ex);
            throw;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            throw;
        }
    }

    /// <summary>
    /// Fetches the configuration schema and saves it to the DeviceSchemaDefinitions temp file. The
    /// timing is logged only after validation passes, so failed calls log no time. Cancellation is
    /// checked after the file is written.
    /// </summary>
    public async Task<bool> GetDeviceSchema(CancellationToken cancellationToken)
    {
        const string query = "<DevInfo Action=\"GetConfigSchema\"></DevInfo>\n";
        const string pattern = "<DevInfo Action=\"GetConfigSchema\" Status=\"OK\">.+</DevInfo>";
        var hcdResponse = new StringBuilder();
        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            
            if (await ConnectHCD())
            {
               
                hcdResponse = await ExecuteHCDCommand(query, pattern, 60);
            }

            if (!HCDOperationHelper.ValidateDevInfoResponse(hcdResponse))
            {
                // Handle the case where the response is invalid
                throw new Exception("Unable to get device schema info");
            }
            
            stopwatch.Stop();
            Log.Debug($"Processed time for get device schema : {stopwatch.ElapsedMilliseconds}");
            
            HCDOperationHelper.WriteToTempFile(FileInfoType.DeviceSchemaDefinitions, hcdResponse);

            cancellationToken.ThrowIfCancellationRequested();

            return true;
        }
        catch (OperationCanceledException ex)
        {
            Log.Error(ex);
            throw;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            throw;
        }
    }

    /// <summary>
    /// Fetches system info and, when CanCheckMemoryInfo allows it, a memory query whose valid reply
    /// is merged into the system info. An invalid memory reply is ignored and the unmerged info
    /// kept. The result goes both to shared static state and to the SystemInfo temp file. A failed
    /// connect returns false; exceptions are rethrown.
    /// </summary>
    public async Task<bool> GetSystemInfo(CancellationToken cancellationToken)
    {
        try
        {
            const string query = "<DevInfo Action=\"SYSTEMINFO\"></DevInfo>\n";

            const string pattern = "<DevInfo Action=\"SYSTEMINFO\" Status=\"OK\">.+</DevInfo>";

            const string memoryInfoQuery = "<DevInfo Action=\"GETMEMORYINFO\"></DevInfo>\n";

            const string memoryInfoPattern = "<DevInfo Action=\"GETMEMORYINFO\" Status=\"OK\">.+</DevInfo>";

            var systemInfoResponse = new StringBuilder();

            var memoryResponse = new StringBuilder();
            if (!await ConnectHCD())
            {
                return false;
            }

            
            systemInfoResponse = await ExecuteHCDCommand(query, pattern);

            if (!HCDOperationHelper.ValidateDevInfoResponse(systemInfoResponse))
            {
                // Handle the case where the response is invalid
                throw new Exception("Unable to get the system info data");
            }

            if (HCDOperationHelper.CanCheckMemoryInfo(systemInfoResponse))
            {
                memoryResponse = await ExecuteHCDCommand(memoryInfoQuery, memoryInfoPattern);

                if (HCDOperationHelper.ValidateDevInfoResponse(memoryResponse))
                {
                    systemInfoResponse = HCDOperationHelper.UpdateSystemInfoResponse(memoryResponse, systemInfoResponse);
                }
                    
            }
            
            // Shared static state: any code reading StaticDetails.SystemInfoResponse sees the
            // reply from the most recent successful call.
            StaticDetails.SystemInfoResponse = systemInfoResponse;


            HCDOperationHelper.WriteToTempFile(FileInfoType.SystemInfo, systemInfoResponse, true);

            cancellationToken.ThrowIfCancellationRequested();

            return true;
        }
        catch (OperationCanceledException ex)
        {
            Log.Error(ex);
            throw;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            throw;
        }
    }
    
    
    
    
    /// <summary>
    /// The option text is placed in the Option element and also in the error text, as in "Unable to
    /// " + option + " line analyzer". The raw reply is returned, and invalid replies or exceptions
    /// are logged and rethrown.
    /// </summary>
    public async Task<StringBuilder> StartOrStopLineAnalyzer(string option)
    {
        const string queryFormat = "<DevInfo Action=\"Lineanalyzer\"><Option>{0}</Option></DevInfo>\n";
        var hcdResponse = new StringBuilder();
        try
        {
            if (await ConnectHCD())
            {
                var query = string.Format(queryFormat, option);
                hcdResponse = await ExecuteHCDCommand(query, "");
            }

            if (!HCDOperationHelper.ValidateDevInfoResponse(hcdResponse))
            {
                throw new Exception("Unable to " + option + " line analyzer");
            }

            return hcdResponse;
        }
        catch (Exception ex)
        {
            // Log the specific exception or scenario for debugging
            Log.Error(ex);
            throw; // Re-throw the exception
        }
    }

    /// <summary>
    /// Starts the print quality wizard and returns the label number parsed from the reply's
    /// attributes. A failed connect, a reply that fails ValidateTestLabelResponse or any exception
    /// all yield 0, so callers cannot tell these apart by the result.
    /// </summary>
    public async Task<int> StartTestLabel()
    {
        var labelNumber = 0;
        try
        {
            if (await ConnectHCD())
            {

                // The quotes are part of the value because the format string places Option={0}
                // without its own quotes.
                var option = "\"Start\"";
                var query = string.Format("<DevInfo Action=\"PrintQualityWizard\" Option={0}></DevInfo>\n", option);
                var response = await ExecuteHCDCommand(query, "<DevInfo Action=\"PrintQualityWizard\".+></DevInfo>");

                if (!HCDOperationHelper.ValidateTestLabelResponse(response))
                {
                    return 0;
                }

                labelNumber =
                    HCDOperationHelper.GetPrinterLabelOption(response,
                        "<DevInfo Action=\"PrintQualityWizard\"(?<result>.+)></DevInfo>");
            }
        }
        catch (Exception ex)
        {
            // Log the specific exception or scenario for debugging
            Log.Error(ex);
        }

        return labelNumber;
    }

    /// <summary>
    /// Sends the continue step for the chosen label; for example 3 gives Option="Cont"
    /// Selected="3". There is no ConnectHCD here, so a prior call such as StartTestLabel must have
    /// connected the channel. Failures and exceptions return 0.
    /// </summary>
    public async Task<int> PrintTestLabel(int labelNumber)
    {
        var labelNum = 0;
        try
        {
            var option = $"\"Cont\" Selected=\"{labelNumber}\"";
            var query = string.Format("<DevInfo Action=\"PrintQualityWizard\" Option={0}></DevInfo>\n", option);
            var response = await ExecuteHCDCommand(query, "<DevInfo Action=\"PrintQualityWizard\".+></DevInfo>");

            if (!HCDOperationHelper.ValidateTestLabelResponse(response))
            {
                return 0;
            }

            labelNum = HCDOperationHelper.GetPrinterLabelOption(response,
                "<DevInfo Action=\"PrintQualityWizard\"(?<result>.+)></DevInfo>");
        }
        catch (Exception ex)
        {
            // Log the specific exception or scenario for debugging
            Log.Error(ex);
        }

        return labelNum;
    }

    /// <summary>
    /// Sends the stop step and ignores the reply's content. It returns true whenever the send and
    /// read do not throw, and it also skips ConnectHCD.
    /// </summary>
    public async Task<bool> StopTestLabel(int labelNumber)
    {
        var result = false;
        try
        {
            var option = $"\"Stop\" Selected=\"{labelNumber}\"";
            var query = string.Format("<DevInfo Action=\"PrintQualityWizard\" Option={0}></DevInfo>\n", option);
            await ExecuteHCDCommand(query, "<DevInfo Action=\"PrintQualityWizard\".+></DevInfo>");

            result = true;
        }
        catch (Exception ex)
        {
            // Log the specific exception or scenario for debugging
            Log.Error(ex);
        }

        return result;
    }

    /// <summary>
    /// Sets the printer language, falling back to English. The method returns true when the first
    /// request is accepted and false on a failed connect or any exception. Cancellation is checked
    /// only on the fallback path.
    /// </summary>
    public async Task<bool> SetLocalizationLanguage(CancellationToken cancellationToken, string language)
    {
        try
        {
            const string queryFormat = "<DevInfo Action=\"SetLocalization\"><Language>{0}</Language></DevInfo>\n";
            const string pattern = "<DevInfo Action=\"SetLocalization\" Status=\".+\"></DevInfo>";

            if (await ConnectHCD())
            {
                var localizationResponse = await ExecuteHCDCommand(string.Format(queryFormat, language), pattern);
                // If the requested language is rejected, English is set instead, and true is
                // returned when the printer accepts it.
                if (!localizationResponse.ToString().Contains
                        ("<DevInfo Action=\"SetLocalization\" Status=\"OK\"></DevInfo>"))
                {
                    language = "English";
                    localizationResponse = await ExecuteHCDCommand(string.Format(queryFormat, language), pattern);
                    cancellationToken.ThrowIfCancellationRequested();
                    return HCDOperationHelper.ValidateDevInfoResponse(localizationResponse);
                }
            }
            else
            {
                return false;
            }
        }
        catch (OperationCanceledException ex)
        {
            Log.Error(ex);
            return false;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Writes the System Name field through a nested SetConfig group. systemName is inserted into
    /// the XML as-is. Only the exact OK reply counts as success; a failed connect, other replies
    /// and exceptions return false.
    /// </summary>
    public async Task<bool> SetPreference(CancellationToken cancellationToken, string systemName)
    {
        try
        {
            const string goodResponsePattern = "<DevInfo Action=\"SetConfig\" Status=\"OK\"></DevInfo>";
            const string responsePattern =
                "<DevInfo Action=\"SetConfig\" Status=\".+\"></DevInfo>";
            const string queryFormat =
                "<DevInfo Action=\"SetConfig\">{0}</DevInfo>\n";

            string query;

            if (await ConnectHCD())
            {
                var systemNameSetting =
                    $"<Group Name=\"Printer Settings\"><Group Name=\"System Settings\"><Group Name=\"General\"><Field Name=\"System Name\">{systemName}</Field></Group></Group></Group>";
                query = string.Format(queryFormat, systemNameSetting);
                var response = await ExecuteHCDCommand(query, responsePattern);
                cancellationToken.ThrowIfCancellationRequested();
                if (!Regex.Match(response.ToString(), goodResponsePattern, RegexOptions.Singleline).Success)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        catch (OperationCanceledException ex)
        {
            Log.Error(ex);
            return false;
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds the FactoryDefault request through HCDOperationHelper.BuildQuery and judges success
    /// by the reply containing "Applying factory default settings". The default empty pattern and
    /// 60 timeout are used. A failed connect, a missing phrase and any exception all return false;
    /// the exception is only logged.
    /// </summary>
    public async Task<bool> FactoryResetAsync(string queryString)
    {
        var result = true;
        try
        {
            if (await ConnectHCD())
            {
                var query = HCDOperationHelper.BuildQuery("<DevInfo Action=\"FactoryDefault\">{0}</DevInfo>\n", queryString);
                var response = await ExecuteHCDCommand(query);
                if (!response.ToString().Contains("Applying factory default settings"))
                {
                    // Handle the case when the operation is not successful
                    throw new InvalidOperationException("Factory Default Issue Occured.");
                }
            }
            else
            {
                result = false;
            }
        }
        catch (Exception ex)
        {
            result = false;
            Log.Error(ex);
        }

        return result;
    }
}

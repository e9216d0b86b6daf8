/*
 * Runs a request/reply protocol with a printer over one IChannel, where each request is a DevInfo
 * XML line and each reply is read back as text. Most public methods first connect and perform the
 * handshake (HCD query, connection request, then credentials on secure network links). They then
 * send one or more requests, validate or pattern-match the replies, and end the session and
 * disconnect in a finally block. Replies that carry data go to temp files through OperationHelper;
 * others become bool, int or string results. Skip flags let a caller chain several requests on one
 * open session, and files move in numbered, CRC-checked packets that each side acknowledges.
 */
using log4net;
using PrintSet6.Communication.Channel.Interface;
using PrintSet6.Communication.Operation.Helper;
using PrintSet6.Communication.Operation.Interface;
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Helper;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.File.Operation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Authentication;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace PrintSet6.Communication.Operation
{
    /// <summary>
    /// The only state is the channel, the connection info and the logger. The session itself lives
    /// on the shared channel, so a method that disconnects in its finally block also ends the
    /// session for any chained call on the same instance. The test label methods rely on this:
    /// StartTestLabel leaves the session open on success, PrintTestLabel can follow on that
    /// session, and StopTestLabel always closes it.
    /// </summary>
    public class Operation : IOperation
    {
        /// <summary>
        /// All traffic goes through this channel; before most sends, WithPattern is given a regex
        /// shaped like the expected reply.
        /// </summary>
        private readonly IChannel _channel;
        /// <summary>
        /// A non-null NetworkInfo is how SendRequestConnect tells a network link apart, and it also
        /// supplies the Secure flag and the credentials. DeviceId names the local folder for alias
        /// files, and Type decides whether the battery read reconnects first.
        /// </summary>
        private readonly ConnectionInfo _connectionInfo;

        private readonly ILog _log = LogManager.GetLogger(typeof(Operation));

        public Operation(IChannel channel, ConnectionInfo connectionInfo)
        {
            _channel = channel;
            _connectionInfo = connectionInfo;
        }

        /// <summary>
        /// Sends the HCD command up to three times and returns true at the first reply that
        /// OperationHelper.ValidateHcdConnectResponse accepts, reading with a timeout of 20. An
        /// invalid reply just moves on to the next attempt, so three invalid replies give false. An
        /// exception on the first or second attempt is logged and retried; on the third it is
        /// rethrown. Example: attempt one throws, attempt two is invalid and attempt three
        /// validates, so the result is true.
        /// </summary>
        private async Task<bool> SendHCDQuery()
        {
            var success = false;
            //keep trying for 3 times
            for (var i = 0; i < 3; i++)
            {
                try
                {
                    // Unlike the DevInfo requests, this command starts with an ESC control
                    // character and ends with CR LF, and it is sent with an empty pattern.
                    await _channel.WithPattern("").SendAsync("\u001B{_CLC:HCD}\r\n");
                    var response = await _channel.ReadAsync(CancellationToken.None, 20);
                    success = OperationHelper.ValidateHcdConnectResponse(response);
                    if (success)
                        break;
                }
                catch (Exception e)
                {
                    _log.Error(e);

                    //rethrow on the last attempt
                    if (i == 2)
                        throw;
                }
            }

            return success;
        }

        /// <summary>
        /// Asks the device to open a DevInfo session with RQ_CONN, up to three times, and returns
        /// true at the first valid reply. After an invalid reply on a network link, it ends the
        /// session, reconnects, repeats the HCD query and waits two seconds before the next
        /// attempt; on other links it simply sends again. Only the RQ_CONN reply decides the
        /// result. Exceptions follow SendHCDQuery: they are logged and retried twice, then rethrown
        /// on the third attempt.
        /// </summary>
        private async Task<bool> SendRequestConnect()
        {
            var success = false;
            //keep trying for 3 times
            for (var i = 0; i < 3; i++)
            {
                try
                {
                    await _channel.SendAsync("<DevInfo Action=\"RQ_CONN\"></DevInfo>\n");
                    var response = await _channel.ReadAsync(CancellationToken.None, 20);
                    success = OperationHelper.ValidateDevInfoResponse(response);
                    if (success)
                        break;
                    // A non-null NetworkInfo is taken to mean a network link; only then is the
                    // session torn down and rebuilt between attempts.
                    if (_connectionInfo.NetworkInfo != null)
                    {
                        //send endconnect
                        await SendEndSession();

                        await _channel.ConnectAsync();
                        await SendHCDQuery();

                        //delay 2s
                        await Task.Delay(2000);
                    }
                }
                catch (Exception e)
                {
                    _log.Error(e);
                    //rethrow on the last attempt
                    if (i == 2)
                        throw;
                }
            }

            return success;
        }

        /// <summary>
        /// Sends END_CONN up to three times and returns true at the first reply that validates. It
        /// does not rethrow: each exception is logged, and a third exception or three invalid
        /// replies give false. CleanupChannel calls it from finally blocks, so errors in this step
        /// stay out of those blocks.
        /// </summary>
        private async Task<bool> SendEndSession()
        {
            for (var i = 0; i < 3; i++)
            {
                try
                {
                    await _channel.WithPattern("<Dev.+\\s+Status=\".+\"></DevInfo>")
                        .SendAsync("<DevInfo Action=\"END_CONN\"></DevInfo>\n");
                    // The reply must pass ValidateDevInfoResponse; an invalid reply moves on to
                    // the next attempt without being logged.
                    if (OperationHelper.ValidateDevInfoResponse(await _channel.ReadAsync(CancellationToken.None, 20)))
                        return true;
                }
                catch (Exception e)
                {
                    _log.Error(e);
                    if (i == 2)
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true without any traffic when the link is not secure. Otherwise it sends the
        /// user name and password as escaped element text, reads with a timeout of 10, and returns
        /// true only when the reply matches the UserAuthentication Status="OK" element. Any other
        /// reply gives false rather than an exception. A null user name or password escapes to null
        /// and is written as an empty element.
        /// </summary>
        private async Task<bool> IsAuthenticated()
        {
            if (!IsSecure())
                return true;
            // generate userauthentication query
            var userAuthenticationQuery =
                $"<DevInfo Action=\"UserAuthentication\"><Username>{EscapeText(_connectionInfo.NetworkInfo.UserName)}</Username><Password>{EscapeText(_connectionInfo.NetworkInfo.Password)}</Password></DevInfo>\n";

            //  authenticate
            await _channel.SendAsync(userAuthenticationQuery);
            var authResponse = await _channel.ReadAsync(CancellationToken.None, 10);

            // The expected element is passed as a pattern to OperationHelper.MatchResponse; it
            // holds no regex metacharacters, so only that exact text can match.
            return OperationHelper.MatchResponse(authResponse.ToString(),
                    "<DevInfo Action=\"UserAuthentication\" Status=\"OK\"></DevInfo>",
                    RegexOptions.Singleline).Success;
        }

        /// <summary>
        /// Tolerates nulls: the result is false when the connection info or its NetworkInfo is
        /// missing, so such links never send credentials.
        /// </summary>
        public bool IsSecure()
        {
            return _connectionInfo != null && _connectionInfo.NetworkInfo != null && _connectionInfo.NetworkInfo.Secure;
        }

        #region Private helper methods

        /// <summary>
        /// Escapes text for use inside an element. The ampersand is replaced first; if it came
        /// later, the ampersands of the entities just added would be escaped again. Example:
        /// "a&lt;b&amp;c" becomes "a&amp;lt;b&amp;amp;c". Quotes are left as they are, so the
        /// result does not belong in an attribute value. Null comes back as null because of the
        /// null-conditional call.
        /// </summary>
        private static string EscapeText(string value)
        {
            return value?.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Escapes attribute values with SecurityElement.Escape, which also replaces double quotes
        /// and apostrophes. For example, my"file becomes my&amp;quot;file, so it cannot end the
        /// surrounding Path="..." early.
        /// </summary>
        private static string EscapeAttribute(string value)
        {
            return System.Security.SecurityElement.Escape(value);
        }

        /// <summary>
        /// Runs the handshake in a fixed order: connect, HCD query, connection request,
        /// authentication. Each step runs only when the one before returned true, so the first
        /// false skips the rest; for example, a failed HCD query returns false without ever sending
        /// RQ_CONN. Steps can also throw, since SendHCDQuery and SendRequestConnect rethrow on
        /// their last attempt, and each caller decides whether to pass that on.
        /// </summary>
        private async Task<bool> EnsureChannelConnectedAndAuthenticated()
        {
            var connected = await _channel.ConnectAsync();
            if (connected) connected = await SendHCDQuery();
            if (connected) connected = await SendRequestConnect();
            if (connected) connected = await IsAuthenticated();
            return connected;
        }

        /// <summary>
        /// Ends the session with END_CONN and then disconnects, but only when a channel exists and
        /// reports being connected. SendEndSession does not rethrow, so a failed END_CONN still
        /// reaches Disconnect.
        /// </summary>
        private async Task CleanupChannel()
        {
            if (_channel != null && _channel.IsConnected)
            {
                await SendEndSession();
                _channel.Disconnect();
            }
        }

        #endregion

        /// <summary>
        /// Runs only the handshake and tears the session down again in finally, so the return value
        /// just reports whether the device answers and accepts the credentials. Cancellation is
        /// checked once, after the handshake finishes. Every exception is logged and rethrown, and
        /// an AuthenticationException also logs its inner exception's message.
        /// </summary>
        public async Task<bool> EstablishAsync(CancellationToken cancellationToken)
        {
            var result = false;
            try
            {
                result = await EnsureChannelConnectedAndAuthenticated();

                cancellationToken.ThrowIfCancellationRequested();
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                throw;
            }
            catch (AuthenticationException e)
            {
                _log.Error(e);

                if (e.InnerException != null)
                {
                    _log.ErrorFormat(@"Inner exception: " + e.InnerException.Message);
                }

                _log.Error("Authentication failed - closing the connection.");

                throw;
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
            finally
            {
                //close the connection
                await CleanupChannel();
            }

            return result;
        }

        /// <summary>
        /// Fetches the configuration schema with a read timeout of 60 and stores the reply in the
        /// device schema temp file. With skipEnsure it uses the caller's open session, yet the
        /// finally block still closes that session. Returns false only when the handshake returns
        /// false; an invalid reply throws, and every exception is logged and rethrown.
        /// </summary>
        public async Task<bool> GetDeviceSchema(CancellationToken cancellationToken, bool skipEnsure = false)
        {
            var connected = false;
            try
            {
                //first thing is to call and check if the handshake response is valid
                connected = skipEnsure || await EnsureChannelConnectedAndAuthenticated();
                if (connected)
                {
                    //send a get_device_schema query
                    await _channel.WithPattern("<DevInfo Action=\"GetConfigSchema\" Status=\"OK\">.+</DevInfo>")
                        .SendAsync("<DevInfo Action=\"GetConfigSchema\"></DevInfo>\n");
                    var response = await _channel.ReadAsync(cancellationToken, 60);

                    //store to temp folder
                    if (!OperationHelper.ValidateDevInfoResponse(response))
                        throw new Exception("Unable to get device schema info");
                    OperationHelper.WriteToTempFile(FileInfoType.DeviceSchemaInfo, response);
                    cancellationToken.ThrowIfCancellationRequested();
                    return true;
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                throw;
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
            finally
            {
                //close the connection
                await CleanupChannel();
            }

            return false;
        }

        /// <summary>
        /// Same flow as GetDeviceSchema for the SYSTEMINFO request, except that the handshake
        /// always runs and the temp file is written with the extra true argument to
        /// WriteToTempFile.
        /// </summary>
        public async Task<bool> GetSystemInfo(CancellationToken cancellationToken)
        {
            // False when the handshake fails without throwing; other failures throw.
            var connected = false;
            try
            {
                //first thing is to call and check if the handshake response is valid
                connected = await EnsureChannelConnectedAndAuthenticated();
                if (connected)
                {
                    //send a get_system_info query
                    await _channel.WithPattern(@"<DevInfo Action=""SYSTEMINFO"" Status=""OK"">.+</DevInfo>")
                        .SendAsync("<DevInfo Action=\"SYSTEMINFO\"></DevInfo>\n");
                    var response = await _channel.ReadAsync(cancellationToken, 60);
                    //store to temp folder
                    if (!OperationHelper.ValidateDevInfoResponse(response))
                        throw new Exception("Unable to get the system info data");
                    OperationHelper.WriteToTempFile(FileInfoType.SystemInfoData, response, true);
                    cancellationToken.ThrowIfCancellationRequested();
                    return connected;
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                throw;
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
            finally
            {
                //close the connection
                await CleanupChannel();
            }

            return connected;
        }


        /// <summary>
        /// Reads the Printer Settings group with the channel's default read timeout and stores it
        /// as config info; it takes no cancellation token. With skipCloseConnection the session
        /// stays open after both success and failure, so the caller has to close it.
        /// </summary>
        public async Task<bool> GetConfigInfo(bool skipCloseConnection = false)
        {
            var connected = false;
            try
            {
                //first thing is to call and check if the handshake response is valid
                connected = await EnsureChannelConnectedAndAuthenticated();
                if (connected)
                {
                    //send a get_config informtion about the device
                    await _channel.WithPattern(@"<DevInfo Action=""GetConfig"" Status=""OK"">.+</DevInfo>")
                        .SendAsync("<DevInfo Action=\"GetConfig\"><Group Name=\"Printer Settings\"></Group></DevInfo>\n");
                    var response = await _channel.ReadAsync();
                    //store to temp folder
                    if (!OperationHelper.ValidateDevInfoResponse(response))
                        throw new Exception("Unable to get config info");
                    OperationHelper.WriteToTempFile(FileInfoType.ConfigInfo, response);
                    return true;
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
            finally
            {
                if (!skipCloseConnection)
                {
                    await CleanupChannel();
                }
            }

            return false;
        }

        /// <summary>
        /// Requests the files of one type, named by the enum's description, and stores the reply
        /// under that type. With skipEnsure both the handshake and the cleanup are skipped, which
        /// lets GetAllDataAsync fetch several types on one session. Returns false only when the
        /// handshake returns false; an invalid reply throws.
        /// </summary>
        public async Task<bool> GetFiles(CancellationToken cancellationToken, FileInfoType fileInfoType,
            bool skipEnsure = false)
        {
            var connected = false;

            try
            {
                //first thing is to call and check if the handshake response is valid
                connected = skipEnsure || await EnsureChannelConnectedAndAuthenticated();

                if (connected)
                {
                    //create format get files information about the device
                    var pattern = fileInfoType == FileInfoType.TestLabelFile
                        ? @"<DevInfo Action=""GetFiles"".+</DevInfo>"
                        : @"<DevInfo Action=""GetFiles"" Status="".+"">.*</DevInfo>";
                    // The test label file reply is matched without requiring a Status attribute.
                    // The other types need Status and may have an empty body, since .* allows zero
                    // characters.
                    await _channel.WithPattern(pattern).SendAsync(
                        $"<DevInfo Action=\"GetFiles\"><File Type=\"{fileInfoType.GetDescription()}\"></File></DevInfo>\n");

                    var response = await _channel.ReadAsync(cancellationToken);

                    //store to temp folder
                    if (!OperationHelper.ValidateDevInfoResponse(response))
                        throw new Exception("Unable to get files from printer of type " +
                                            fileInfoType.GetDescription());

                    OperationHelper.WriteToTempFile(fileInfoType, response);
                    cancellationToken.ThrowIfCancellationRequested();
                    return true;
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                throw;
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
            finally
            {
                if (!skipEnsure)
                {
                    await CleanupChannel();
                }
            }

            return false;
        }

        /// <summary>
        /// Lists the test labels with the testlabel list shell command and stores the reply.
        /// Returns whether the handshake succeeded; an invalid reply throws after logging, and the
        /// session is always closed.
        /// </summary>
        public async Task<bool> GetTestLabels()
        {
            var connected = false;
            try
            {
                //first thing is to call and check if the handshake response is valid
                connected = await EnsureChannelConnectedAndAuthenticated();
                if (connected)
                {
                    //send a test label list query
                    await _channel.WithPattern(@"<DevInfo Action=""ShellCommand"" Status=""OK"">.+</DevInfo>")
                        .SendAsync("<DevInfo Action=\"ShellCommand\"><Command>testlabel list</Command></DevInfo>\n");
                    var response = await _channel.ReadAsync();
                    //store to temp folder
                    if (!OperationHelper.ValidateDevInfoResponse(response))
                        throw new Exception("Unable to get test labels info");
                    OperationHelper.WriteToTempFile(FileInfoType.TestLabel, response);
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
            finally
            {
                //close the connection
                await CleanupChannel();
            }

            return connected;
        }

        /// <summary>
        /// Collects everything on one session: system info, battery status, the Printer Settings
        /// config, the test label list, five file types, and the alias file for the active command
        /// language. The first three replies are written to temp files as received. If any step
        /// throws, the exception is logged and rethrown and the session is closed; the result is
        /// false only when the handshake returns false.
        /// </summary>
        public async Task<bool> GetAllDataAsync(CancellationToken cancellationToken)
        {
            var connected = false;
            try
            {
                connected = await EnsureChannelConnectedAndAuthenticated();
                if (connected)
                {
                    await _channel.WithPattern(@"<DevInfo Action=""SYSTEMINFO"" Status=""OK"">.+</DevInfo>")
                        .SendAsync("<DevInfo Action=\"SYSTEMINFO\"></DevInfo>\n");
                    var systemInfoResponse = await _channel.ReadAsync(cancellationToken);
                    OperationHelper.WriteToTempFile(FileInfoType.SystemInfoData, systemInfoResponse);
                    // On a network link this can close and reopen the session, so the requests
                    // after it run on a new session.
                    await GetPrinterBatteryStatus(systemInfoResponse);

                    await _channel.WithPattern(@"<DevInfo Action=""GetConfig"" Status=""OK"">.+</DevInfo>")
                            .SendAsync("<DevInfo Action=\"GetConfig\"><Group Name=\"Printer Settings\"></Group></DevInfo>\n");

                    var responseConfig = await _channel.ReadAsync(cancellationToken);
                    OperationHelper.WriteToTempFile(FileInfoType.ConfigInfo, responseConfig);

                    await _channel.WithPattern(@"<DevInfo Action=""ShellCommand"" Status=""OK"">.+</DevInfo>")
                            .SendAsync("<DevInfo Action=\"ShellCommand\"><Command>testlabel list</Command></DevInfo>\n");
                    var response = await _channel.ReadAsync(cancellationToken);
                    OperationHelper.WriteToTempFile(FileInfoType.TestLabel, response);

                    // Each GetFiles call passes skipEnsure true, so it reuses this session and
                    // skips its own cleanup; an exception from any of them ends the whole
                    // collection.
                    await GetFiles(cancellationToken, FileInfoType.EntireStatusInfoFile, true);

                    await GetFiles(cancellationToken, FileInfoType.EntireSettingsInfoFile, true);

                    await GetFiles(cancellationToken, FileInfoType.TestLabelFile, true);

                    await GetFiles(cancellationToken, FileInfoType.ButtonConfigurationFile, true);

                    await GetFiles(cancellationToken, FileInfoType.QuickSetFile, true);

                    // Each alias entry whose Type equals the current printer language, compared
                    // case-insensitively through ToLower, is downloaded into the device folder
                    // under a name chosen by that language. TransferFile runs with isAlias,
                    // skipEnsure and skipClean all true, so it reuses this session and keeps an
                    // incomplete file. If several entries match, each download recreates the same
                    // local file.
                    var aliasList = OperationHelper.GetAliasFilePath();
                    var currentPrinterCommandLanguage =
                        OperationHelper.GetCurrentPrinterLanguage(systemInfoResponse);
                    foreach (var alias in aliasList)
                    {
                        if (alias.Type.ToLower() == currentPrinterCommandLanguage.ToLower())
                        {
                            await TransferFile(cancellationToken,
                                alias.FilePath.Trim(),
                                System.IO.Path.Combine(FileHelper.GetDeviceDirectoryPath(_connectionInfo.DeviceId),
                                    OperationHelper.GetAliasFileNameBasedOnCommandLanguage(currentPrinterCommandLanguage)),
                                true, true, true);
                        }
                    }

                    // With no alias entries at all, the device's local alias files are deleted.
                    if (aliasList.Count == 0)
                    {
                        FileHelper.DeleteAllAliasFiles(_connectionInfo.DeviceId);
                    }

                    cancellationToken.ThrowIfCancellationRequested();
                    return connected;
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                throw;
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
            finally
            {
                //close the connection
                await CleanupChannel();
            }

            return connected;
        }

        /// <summary>
        /// Runs only when the system info reply shows battery data. On a network link the session
        /// is closed and rebuilt first. Then a shell command reads the battery supply value, and
        /// the reply goes to OperationHelper.UpdateBatteryInfo. The read uses no cancellation
        /// token.
        /// </summary>
        private async Task GetPrinterBatteryStatus(StringBuilder systemInfoResponse)
        {
            if (!OperationHelper.HasBatteryInfo(systemInfoResponse)) return;

            //lets recycle the connection
            if (_connectionInfo.Type == CommunicationType.Network)
            {
                await CleanupChannel();
                await EnsureChannelConnectedAndAuthenticated();
            }

            await _channel.SendAsync("<DevInfo Action=\"ShellCommand\"><Command>shmutil -o getstatvalue -k \"Supply,Battery\"</Command></DevInfo>\n");

            OperationHelper.UpdateBatteryInfo(await _channel.ReadAsync(CancellationToken.None));
        }

        /// <summary>
        /// Runs one shell command, escaped as element text, and waits up to timeOutInSeconds for
        /// the reply. The result is false when the handshake fails, when the reply fails
        /// validation, or when it contains "error" in any letter case, as in "Error: not found";
        /// such a reply is logged. Exceptions are logged and rethrown, and the session is always
        /// closed, including after the early return.
        /// </summary>
        public async Task<bool> ShellCommand(string queryString, int timeOutInSeconds = 60)
        {
            var status = false;
            try
            {
                if (await EnsureChannelConnectedAndAuthenticated())
                {
                    var query =
                        $"<DevInfo Action=\"ShellCommand\"><Command>{EscapeText(queryString)}</Command></DevInfo>\n";
                    await _channel.SendAsync(query);
                    //have to wait until the device responds within the given constant, otherwise time out it self.
                    var response = await _channel.ReadAsync(CancellationToken.None, timeOutInSeconds);

                    if (!OperationHelper.ValidateDevInfoResponse(response) ||
                        response.ToString().ToLower().Contains("error"))
                    {
                        _log.Error(response);
                        return false;
                    }

                    status = true;
                }
            }
            catch (Exception e)
            {
                _log.Error(e);

                throw;
            }
            finally
            {
                await CleanupChannel();
            }

            return status;
        }

        /// <summary>
        /// Never throws. Any failure, including a missing confirmation text or a handshake that
        /// fails without throwing, comes back as false.
        /// </summary>
        public async Task<bool> FactoryResetAsync(string queryString)
        {
            var connected = false;

            try
            {
                connected = await EnsureChannelConnectedAndAuthenticated();
                if (connected)
                {
                    // queryString becomes the body of the FactoryDefault element through
                    // OperationHelper.BuildQuery, not through EscapeText.
                    var query = OperationHelper.BuildQuery("<DevInfo Action=\"FactoryDefault\">{0}</DevInfo>\n", queryString);
                    await _channel.SendAsync(query);

                    //have to wait until the device responds within the given time, otherwise time out it self.
                    var response = await _channel.ReadAsync();

                    // Success is judged only by this confirmation text appearing in the reply. Any
                    // other reply throws here, and the catch below turns that into false.
                    if (!response.ToString().Contains("Applying factory default settings"))
                    {
                        throw new InvalidOperationException("Factory Default Issue Occured.");
                    }
                }
            }
            catch (Exception e)
            {
                connected = false;
                _log.Error(e);
            }
            finally
            {
                //close the connection
                await CleanupChannel();
            }

            return connected;
        }

        /// <summary>
        /// Sends caller-built config XML, trimmed but not escaped, inside a SetConfig element and
        /// reads with a timeout of 10. An invalid reply throws. Every exception is logged and
        /// rethrown, and the session is always closed; the result is false only when the handshake
        /// returns false.
        /// </summary>
        public async Task<bool> SetConfigAsync(StringBuilder query)
        {
            var connected = false;
            try
            {
                connected = await EnsureChannelConnectedAndAuthenticated();
                if (connected)
                {
                    var request = $"<DevInfo Action=\"SetConfig\">{query.ToString().Trim()}</DevInfo>\n";
                    await _channel.SendAsync(request);
                    var response = await _channel.ReadAsync(CancellationToken.None, 10);
                    if (!OperationHelper.ValidateDevInfoResponse(response))
                    {
                        throw new InvalidOperationException("HCD set config Query failed.");
                    }
                }
            }
            catch (DeviceNotRespondingException e)
            {
                _log.Error(e);
                throw;
            }
            catch (AuthenticationException e)
            {
                connected = false;

                _log.Error(e);
                throw;

            }
            catch (Exception e)
            {
                connected = false;
                _log.Error(e);
                throw;
            }
            finally
            {
                //close the connection
                await CleanupChannel();
            }

            return connected;
        }

        /// <summary>
        /// Starts the print quality wizard and returns the label option that
        /// OperationHelper.GetPrinterLabelOption parses from the reply. It returns 0 when the
        /// handshake fails, and also when an exception is caught, in which case the session is
        /// closed. On success it leaves the session open for PrintTestLabel and StopTestLabel,
        /// which skip the handshake. A reply that fails ValidateTestLabelResponse closes the
        /// session, but its label is still parsed and returned.
        /// </summary>
        public async Task<int> StartTestLabel()
        {
            var label = 0;

            try
            {
                if (await EnsureChannelConnectedAndAuthenticated())
                {
                    // Character 34 is the double quote, so the query carries Option="Start".
                    var parameter = ((char)34).ToString() + "Start" + (char)34;
                    var query =
                        $"<DevInfo Action=\"PrintQualityWizard\" Option={parameter}></DevInfo>\n";
                    await _channel.WithPattern(@"<DevInfo Action=""PrintQualityWizard"".+></DevInfo>")
                        .SendAsync(query);

                    //have to wait until the device responds within the given time, otherwise time out it self.
                    var testLabelResponse = await _channel.ReadAsync();

                    if (!OperationHelper.ValidateTestLabelResponse(testLabelResponse))
                    {
                        await CleanupChannel();
                    }

                    label = OperationHelper.GetPrinterLabelOption(testLabelResponse,
                        "<DevInfo Action=\"PrintQualityWizard\"(?<result>.+)></DevInfo>");
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception);
                await CleanupChannel();
            }

            return label;
        }

        /// <summary>
        /// Sends the Cont step for one label on the session that StartTestLabel left open, with no
        /// handshake of its own. It returns the parsed label option, or 0 after an exception, which
        /// also closes the session. An invalid reply closes the session too, while the parsed
        /// option is still returned.
        /// </summary>
        public async Task<int> PrintTestLabel(int labelNumber)
        {
            var label = 0;

            try
            {
                // For labelNumber 3 this builds "Cont" Selected="3", giving Option="Cont"
                // Selected="3" in the query.
                var parameter = ((char)34).ToString() + "Cont\"" + " Selected=" + "\"" + labelNumber + "\"";
                var query =
                    $"<DevInfo Action=\"PrintQualityWizard\" Option={parameter}></DevInfo>\n";
                await _channel.WithPattern(@"<DevInfo Action=""PrintQualityWizard"".+></DevInfo>")
                    .SendAsync(query);

                //have to wait until the device responds within the given time, otherwise time out it self.
                var testLabelResponse = await _channel.ReadAsync();
                if (!OperationHelper.ValidateTestLabelResponse(testLabelResponse))
                {
                    await CleanupChannel();
                }

                label = OperationHelper.GetPrinterLabelOption(testLabelResponse,
                    "<DevInfo Action=\"PrintQualityWizard\"(?<result>.+)></DevInfo>");
            }
            catch (Exception exception)
            {
                _log.Error(exception);
                await CleanupChannel();
            }

            return label;
        }

        /// <summary>
        /// Sends the Stop step for one label on the open session and always closes the session
        /// afterward. The reply is read but not parsed, so the result is true whenever the send and
        /// the read do not throw.
        /// </summary>
        public async Task<bool> StopTestLabel(int labelNumber)
        {
            var done = false;
            try
            {
                // For labelNumber 3 this gives Option="Stop" Selected="3" in the query, the same
                // shape as the Cont step.
                var parameter = ((char)34).ToString() + "Stop" + (char)34 + " Selected=" + ((char)34).ToString() +
                                labelNumber + ((char)34).ToString();
                var query =
                    $"<DevInfo Action=\"PrintQualityWizard\" Option={parameter}></DevInfo>\n";
                await _channel.WithPattern(@"<DevInfo Action=""PrintQualityWizard"".+></DevInfo>")
                    .SendAsync(query);

                //have to wait until the device responds within the given time, otherwise time out it self.

                //response from device after stop operation is not well formed xml
                await _channel.ReadAsync();
                done = true;
            }
            catch (Exception exception)
            {
                _log.Error(exception);
            }
            finally
            {
                await CleanupChannel();
            }

            return done;
        }

        /// <summary>
        /// Asks the device to prepare a resource upgrade and returns the text inside the Path
        /// element of the OK reply. If the handshake returns false the result is string.Empty, and
        /// any exception, cancellation included, gives null. The session is not closed here.
        /// </summary>
        public async Task<string> UpgradeFWResourceAsync(CancellationToken cancellationToken)
        {
            string path = string.Empty;
            var pathPattern = @"<DevInfo Action=""UpgradeResource"" Status=""OK""><Path>(?<result>.+)</Path></DevInfo>";
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (await EnsureChannelConnectedAndAuthenticated())
                {
                    // send the prepare query and get the path in return
                    await _channel.SendAsync("<DevInfo Action=\"UpgradeResource\"><ResourceName>Prepare</ResourceName></DevInfo>\n");
                    var response = await _channel.ReadAsync(cancellationToken);

                    // When the reply does not match, the result group is empty, so path becomes
                    // string.Empty. The validation below then decides whether it stays empty or
                    // becomes null through the catch.
                    var matches = Regex.Match(response.ToString(), pathPattern, RegexOptions.Singleline);
                    path = matches.Groups["result"].Value;

                    cancellationToken.ThrowIfCancellationRequested();

                    if (!OperationHelper.ValidateDevInfoResponse(response))
                    {
                        throw new InvalidOperationException("HCD upgrade resource query failed.");
                    }
                }
            }
            catch (OperationCanceledException e)
            {
                path = null;
                _log.Error(e);

            }
            catch (Exception e)
            {
                path = null;
                _log.Error(e);
            }

            return path;
        }

        /// <summary>
        /// Uploads a local file to printerFilePath. It announces the file size, waits for ACK_DATA
        /// OK, then sends numbered packets, each carrying its size and a CRC, until the final one
        /// is acknowledged. Returns true only when the last packet is confirmed by ACK_PACKET or by
        /// UploadFile OK, and false when the handshake fails or ACK_DATA is not OK. Exceptions are
        /// logged and rethrown. skipEnsure reuses an open session, and skipFinally leaves the
        /// session open afterward.
        /// </summary>
        public async Task<bool> UploadFileAsync(CancellationToken cancellationToken, string pcFileName,
            string printerFilePath, string hardwarePlatform, string dataPacketSize, IProgress<int> progress,
            bool canCompleteProgress = true, bool skipEnsure = false, bool skipFinally = false)
        {
            var packetsSent = 0;
            var status = false;
            long fileSize = 0;
            var fileInfo = new FileInfo(pcFileName);
            var ackDataStatus = string.Empty;

            cancellationToken.ThrowIfCancellationRequested();

            // The file is opened before the try, so a missing or locked file throws before any
            // handshake and without any cleanup.
            using (var reader = new BinaryReader(System.IO.File.OpenRead(pcFileName)))
            {
                try
                {
                    if (skipEnsure || await EnsureChannelConnectedAndAuthenticated())
                    {
                        //get file size
                        fileSize = fileInfo.Length;

                        //send upload file query
                        var query =
                            $"<DevInfo Action=\"UploadFile\"><FilePath>{EscapeText(printerFilePath)}</FilePath><Size>{fileSize}</Size></DevInfo>\n";
                        var responsePattern = @"<DevInfo Action=.+></DevInfo>";
                        var seqPattern =
                            @"<DevInfo Action=""ACK_PACKET"" Status="".+"" Sequence=""(?<sequence>.+)""></DevInfo>";

                        await _channel.WithPattern(responsePattern).SendAsync(query);
                        var response = await _channel.ReadAsync(cancellationToken);

                        // The out-of-memory code is checked as raw text before the ACK_DATA status
                        // is parsed.
                        if (response.ToString().Contains("ERR003"))
                            throw new Exception("Printer is out of memory");

                        var matches = OperationHelper.MatchResponse(response.ToString(),
                            "<DevInfo Action=\"ACK_DATA\" Status=\"(?<result>.+)\"></DevInfo>", RegexOptions.Singleline);

                        // A reply that does not match leaves the group empty, which is not "OK",
                        // so the method returns false; the finally block still runs.
                        ackDataStatus = matches.Groups["result"].Value;

                        if (!ackDataStatus.Equals("OK"))
                        {
                            _log.ErrorFormat(@"UploadFile error. PCFileName: " + pcFileName);
                            return false;
                        }

                        //keep sending the data packets
                        var packetSize =
                            OperationHelper.CalculatePacketSize(hardwarePlatform, dataPacketSize);

                        var enc = new ASCIIEncoding();

                        var count = 1;

                        // Example: a 2500-byte file with a packet size of 1024 gives Ceiling(2.44)
                        // = 3 packets. An empty file gives 0, so the loop never runs and the
                        // result stays false.
                        var totalPackets = (int)Math.Ceiling((double)fileInfo.Length / packetSize);

                        long packetOffset = 0;

                        var readSize = packetSize;

                        byte[] buffer = null;

                        _log.Info($"Total TTL Packets : {totalPackets}");
                        // ackDataStatus is not changed inside the loop, so the loop ends only when
                        // count passes totalPackets or at the break after UploadFile OK. A packet
                        // whose acknowledgement is missing or carries another sequence leaves
                        // count unchanged and is sent again.
                        while (ackDataStatus.Equals("OK") && count <= totalPackets)
                        {
                            packetsSent++;

                            // A packet that is sent again carries the same bytes as before.
                            reader.BaseStream.Position = packetOffset = (long)(count - 1) * packetSize;

                            // With a packet size of 1024, count 3 starts at offset 2048. Only the
                            // last packet can be short: for the 2500-byte file, 2500 - 2048 gives
                            // 452 bytes.
                            if (packetOffset + packetSize > fileSize) readSize = (int)(fileSize - packetOffset);

                            buffer = new byte[readSize];

                            reader.ReadBytes(readSize).CopyTo(buffer, 0);

                            //cancel the request if required
                            cancellationToken.ThrowIfCancellationRequested();
                            _log.Info($"TTL Packets transferred : {count}");

                            // The CRC covers only the data bytes and is written in uppercase hex
                            // without a prefix.
                            var crc = OperationHelper.CalculateCRC(buffer);

                            using (var memoryStream = new MemoryStream())
                            using (var binaryWriter = new BinaryWriter(memoryStream))
                            {
                                // A packet frame is an ASCII header, the raw data bytes, and the
                                // closing tag with LF. For the last packet of the example, the
                                // header reads Sequence="3" Total="3" Size="452".
                                binaryWriter.Write(
                                    enc.GetBytes(
                                        $"<DevInfo Action=\"PACKET\" Sequence=\"{count}\" Total=\"{totalPackets}\" Size=\"{readSize}\" CRC=\"{crc.ToString("X")}\">"));

                                binaryWriter.Write(buffer);
                                binaryWriter.Write(enc.GetBytes("</DevInfo>\n"));
                                binaryWriter.Flush();

                                //wait for the response
                                responsePattern = count == totalPackets
                                    ? @"<DevInfo Action=""UploadFile"" Status="".+""></DevInfo>"
                                    : @"<DevInfo Action=""ACK_PACKET"" Status="".+"" Sequence="".+""></DevInfo>";

                                // The last packet expects the UploadFile result element; every
                                // earlier packet expects an ACK_PACKET for some sequence.
                                await _channel.WithPattern(responsePattern).SendByteAsync(memoryStream.ToArray());

                                // With canCompleteProgress false the scale tops out at 90, so a
                                // full upload without resends reports 90 rather than 100. With 3
                                // packets on a scale of 100, the second pass reports (int)(2 / 3 *
                                // 100) = 66.
                                var maxProgress = canCompleteProgress ? 100 : 90;
                                // packetsSent counts loop passes, so a packet
                                // that is sent again moves progress forward once more, and the
                                // value can go past maxProgress.
                                var progressValue = (int)((double)packetsSent / totalPackets * maxProgress);

                                progress?.Report(progressValue);
                            }

                            //wait for packet ack response
                            var ackResponse = await _channel.ReadAsync(cancellationToken);

                            // An OK acknowledgement counts only when its Sequence equals the
                            // packet just sent; any other sequence is ignored and the same packet
                            // goes out again. A sequence that is not a number makes int.Parse
                            // throw, which ends the upload through the catch below.
                            if (ackResponse.ToString()
                                .Contains(@"<DevInfo Action=""ACK_PACKET"" Status=""OK"""))
                            {
                                //another case where the last response comes later
                                if (int.Parse(Regex.Match(ackResponse.ToString(), seqPattern, RegexOptions.Singleline)
                                        .Groups["sequence"]
                                        .Value) == count)
                                {
                                    // An ACK_PACKET for the final packet counts as success.
                                    status = count == totalPackets;
                                    count++;
                                }
                            }
                            else if (ackResponse.ToString()
                                         .Contains(@"<DevInfo Action=""UploadFile"" Status=""OK""></DevInfo>") &&
                                     count == totalPackets)
                            {
                                // The device can answer the last packet with the UploadFile OK
                                // element directly, and that also counts as success.
                                status = true;
                                break;
                            }
                            else
                            {
                                //because it has come too early we should read the response for 3 times else we should fail
                                for (var x = 0; x < 3; x++)
                                {
                                    // Up to three more reads look for the matching
                                    // acknowledgement. Example: count is 2 and the reply is
                                    // something else; if the first extra read brings ACK_PACKET OK
                                    // Sequence="2", count becomes 3 and the next pass sends packet
                                    // 3. Three reads without it leave count alone, so packet 2 is
                                    // sent again.
                                    var retryResponse = await _channel.ReadAsync(cancellationToken);

                                    //should work when the device is slow behind
                                    if (retryResponse.ToString()
                                        .Contains(@"<DevInfo Action=""ACK_PACKET"" Status=""OK"""))
                                    {
                                        if (int.Parse(Regex
                                                .Match(retryResponse.ToString(), seqPattern, RegexOptions.Singleline)
                                                .Groups["sequence"]
                                                .Value) == count)
                                        {
                                            // On the final packet an ACK_PACKET counts as success
                                            // too. count then goes past totalPackets, and that ends
                                            // the while loop.
                                            if (count == totalPackets)
                                            {
                                                status = true;
                                            }

                                            count++;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (OperationCanceledException e)
                {
                    _log.Error(e);
                    throw;
                }
                catch (Exception e)
                {
                    _log.Error(e);
                    throw e;
                }
                finally
                {
                    // With skipFinally the session stays open for a caller that chains more
                    // requests.
                    if (!skipFinally)
                    {
                        await CleanupChannel();
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Tells the device to install the resource from printerFilePath. Returns true only when
        /// the reply's Message element reads exactly "Upgrading the resource"; any other message
        /// throws. Returns false when the handshake returns false. Exceptions are logged and
        /// rethrown. There is no finally block, so the session is left open.
        /// </summary>
        public async Task<bool> UpgradeResourceOnPrinterAsync(CancellationToken cancellationToken,
            string resourceName, string printerFilePath)
        {
            var status = false;
            try
            {
                var query =
                    $"<DevInfo Action=\"UpgradeResource\"><ResourceName>{EscapeText(resourceName)}</ResourceName><Path>{EscapeText(printerFilePath)}</Path></DevInfo>" +
                    "\n";
                var responsePattern = @"<DevInfo Action=""UpgradeResource"".+</DevInfo>";

                var authStatus = await EnsureChannelConnectedAndAuthenticated();

                if (authStatus)
                {
                    await _channel.WithPattern(responsePattern).SendAsync(query);
                    var response = await _channel.ReadAsync(cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();

                    var message = string.Empty;
                    responsePattern =
                        @"<DevInfo Action=""UpgradeResource""><Message>(?<msg>.+)</Message></DevInfo>";


                    var matches = Regex.Match(response.ToString(), responsePattern, RegexOptions.Singleline);
                    message = matches.Groups["msg"].Value;

                    if (message == "Upgrading the resource")
                    {
                        status = true;
                    }
                    else
                    {
                        throw new Exception("Upgrade FW failed");
                    }
                }

                return status;
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                throw;
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Returns false on any failure, including cancellation and a handshake that fails without
        /// throwing.
        /// </summary>
        public async Task<bool> InstallFontFileOnPrinter(CancellationToken cancellationToken, string fileName,
            string fontId)
        {
            try
            {
                if (await EnsureChannelConnectedAndAuthenticated())
                {
                    // The font file name and ID go through EscapeAttribute because both sit in
                    // attribute values.
                    var query = $"<DevInfo Action=\"InstallFiles\">" +
                                $"<File Type=\"Font\" Path=\"{EscapeAttribute(fileName)}\" FontID=\"{EscapeAttribute(fontId)}\"></File>" +
                                "</DevInfo>\n";
                    var responsePattern = @"<DevInfo Action=""InstallFiles"" Status="".+""></DevInfo>";

                    await _channel.WithPattern(responsePattern).SendAsync(query);
                    var response = await _channel.ReadAsync(cancellationToken);

                    var status = string.Empty;

                    responsePattern =
                        @"<DevInfo Action=""InstallFiles"" Status=""(?<result>.+)""></DevInfo>";

                    var matches = Regex.Match(response.ToString(), responsePattern, RegexOptions.Singleline);
                    // A reply that does not match yields an empty status, which is not "OK", so
                    // the method returns false.
                    status = matches.Groups["result"].Value;

                    cancellationToken.ThrowIfCancellationRequested();

                    if (!status.Equals("OK"))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                return false;
            }
            catch (Exception e)
            {
                _log.Error(e);
                return false;
            }
            finally
            {
                await CleanupChannel();
            }

            // Reached only after an OK status; the finally block has already closed the session.
            _log.InfoFormat(@"Install file with id is successful for {0}", fileName);
            return true;
        }

        /// <summary>
        /// Downloads printerFilePath from the printer into localFile. After RQ_DATA OK it sends
        /// ACK_DATA, then acknowledges each PACKET reply with ACK_PACKET, writing the data through
        /// OperationHelper.ProcessPacket, until every packet has arrived and one last
        /// acknowledgement is sent. Returns true on completion; exceptions in the transfer are
        /// logged and become false. A failed non-alias download deletes the incomplete local file.
        /// skipEnsure and skipClean let GetAllDataAsync run it on its own session.
        /// </summary>
        public async Task<bool> TransferFile(CancellationToken cancellationToken, string printerFilePath,
            string localFile, bool isAlias = true,
            bool skipEnsure = false, bool skipClean = false)
        {
            var status = false;
            // Read timeout for each packet; the closing exchange lowers it to 1.
            var timeout = 15;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (!skipEnsure && !await EnsureChannelConnectedAndAuthenticated())
                    return false;

                //send the query
                var query = @"<DevInfo Action=""TransferFile""><FilePath>" + EscapeText(printerFilePath) + "</FilePath></DevInfo>\n";
                var responsePattern = "<DevInfo Action=\"RQ_DATA\" Status=\"OK\"></DevInfo>";

                await _channel.WithPattern(responsePattern).SendAsync(query);
                var response = await _channel.ReadAsync(cancellationToken);

                if (!OperationHelper.ValidateDevInfoResponse(response))
                    return false;

                // FileMode.Create creates the file or truncates an existing one, so an earlier
                // copy is replaced.
                using (var binWriter = new BinaryWriter(System.IO.File.Open(localFile, FileMode.Create)))
                {
                    query = "<DevInfo Action=\"ACK_DATA\"></DevInfo>\n";
                    //the response is not complete and is read in chunks
                    responsePattern =
                        @"<DevInfo Action=""PACKET"" Sequence="".+</DevInfo>";
                    // Stays at int.MaxValue until the first packet reports its Total, so the end
                    // check in the loop cannot trigger before any packet has been parsed.
                    var lastSequenceInSeries = int.MaxValue;
                    // ProcessPacket receives nextSequence and packetSize by ref and keeps them
                    // between packets; the end check compares nextSequence with Total + 1.
                    var nextSequence = 1;
                    var packetSize = 0;

                    _log.InfoFormat($" *********** Time: {DateTime.Now} ***********");

                    while (!status)
                    {
                        //all packets received, only the end message is left
                        if (nextSequence == lastSequenceInSeries + 1)
                        {
                            // Example: with Total="3", once nextSequence reaches 4 the
                            // acknowledgement for packet 3 is sent with an empty pattern and a
                            // timeout of 1, and whatever comes back ends the loop.
                            responsePattern = string.Empty;
                            timeout = 1;
                        }

                        await _channel.WithPattern(responsePattern).SendAsync(query);
                        // For non-alias files on a channel that supports it, the reply is read
                        // byte by byte after a two-second pause, and the null-reply reconnect
                        // below does not apply.
                        if (!isAlias && _channel.ReadByteByByteEnabled)
                        {
                            await Task.Delay(2000);
                            response = await _channel.ReadByteByByteAsync(cancellationToken);
                        }
                        else
                        {
                            response = await _channel.ReadAsync(cancellationToken, timeout);
                            // A null read recycles the connection and repeats the same query, so
                            // an unanswered ACK is sent again on the new session. The result of
                            // the reconnect is not checked. The final read ends the loop instead.
                            if (response == null && !string.IsNullOrEmpty(responsePattern))
                            {
                                _channel.Disconnect(); //let us recycle the connection
                                await EnsureChannelConnectedAndAuthenticated();
                                continue;
                            }
                        }

                        //check response to see if it is a end response status message
                        if (string.IsNullOrEmpty(responsePattern))
                        {
                            // On the final pass the loop ends with success, whatever the reply
                            // holds.
                            status = true;
                        }
                        //parse the response to see if it a Packet Response
                        else
                        {
                            var matches = Regex.Match(response.ToString(),
                            "<DevInfo Action=\"PACKET\" Sequence=\"(?<sequence>\\d+)\" Total=\"(?<total>\\d+)\" Size=\"(?<size>\\d+)\" CRC=\"(?<crc>\\w+)\">(?<data>.+)</DevInfo>",
                                RegexOptions.Singleline);

                            // A reply that does not fit the packet layout makes the next pass send
                            // the same query again, repeating the previous acknowledgement.
                            if (!matches.Success) continue;
                            var sequence = int.Parse(matches.Groups["sequence"].Value);

                            var dataPortion = matches.Groups["data"].Value;
                            //now write to the file, to take care of large files instead of having a large string 
                            var size = int.Parse(matches.Groups["size"].Value);

                            //now write to the local file 
                            lastSequenceInSeries = int.Parse(matches.Groups["total"].Value);
                            // The CRC arrives in hex and is parsed that way, while Sequence, Size
                            // and Total are decimal. A value too big for int makes int.Parse
                            // throw, which ends the download with false.
                            var packetCrc = int.Parse(matches.Groups["crc"].Value, NumberStyles.HexNumber);

                            // ProcessPacket's result becomes the Status of the ACK_PACKET sent for
                            // this sequence.
                            var result = OperationHelper.ProcessPacket(printerFilePath, binWriter, matches,
                                ref nextSequence,
                                ref packetSize, dataPortion, size, packetCrc);

                            query = $"<DevInfo Action=\"ACK_PACKET\" Status=\"{result}\" Sequence=\"{sequence}\"></DevInfo>\n";
                        }
                    }
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                return false;
            }
            catch (Exception e)
            {
                _log.Error(e);
                return false;
            }
            finally
            {
                // Only non-alias downloads that did not finish are deleted; alias files are kept
                // even when incomplete.
                if (!status && !isAlias && System.IO.File.Exists(localFile))
                {
                    System.IO.File.Delete(localFile);
                }

                // With skipClean the session stays open for the caller.
                if (!skipClean)
                {
                    await CleanupChannel();
                }
            }

            return status;
        }


        /// <summary>
        /// Logs the device reply but does not check its status. It returns true whenever the
        /// handshake succeeds and no exception happens.
        /// </summary>
        public async Task<bool> DeleteFile(CancellationToken cancellationToken, string fileName, string type)
        {
            try
            {
                if (await EnsureChannelConnectedAndAuthenticated())
                {
                    // Both the type and the path sit in attributes, so both go through
                    // EscapeAttribute.
                    var query =
                        $"<DevInfo Action=\"DeleteFiles\" All=\"False\"><File Type=\"{EscapeAttribute(type)}\" Path=\"{EscapeAttribute(fileName)}\"></File></DevInfo>\n";

                    var responsePattern =
                        @"<DevInfo Action=""DeleteFiles"" Status="".+""></DevInfo>";

                    await _channel.WithPattern(responsePattern).SendAsync(query);
                    var response = await _channel.ReadAsync(cancellationToken);

                    var status = string.Empty;

                    responsePattern =
                        @"<DevInfo Action=""DeleteFiles"" Status=""(?<result>.+)""></DevInfo>";

                    _log.Info($"File remove response: {response}");

                    var matches = Regex.Match(response.ToString(), responsePattern, RegexOptions.Singleline);
                    status = matches.Groups["result"].Value;

                    cancellationToken.ThrowIfCancellationRequested();
                }
                else
                {
                    return false;
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                throw;
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
            finally
            {
                await CleanupChannel();
            }

            return true;
        }


        /// <summary>
        /// Installs a file already on the printer and picks the request by type. Types starting
        /// with CertPub or CertPriv are certificates that can carry a password after a comma; any
        /// other type is sent as given, escaped. Returns true only when the reply Status is OK.
        /// Exceptions in the request are logged and become false. The session is closed in every
        /// case, even with skipEnsure.
        /// </summary>
        public async Task<bool> InstallFileOnPrinter(CancellationToken cancellationToken, string fileName,
            string type, bool skipEnsure = false)
        {
            try
            {
                if (skipEnsure || await EnsureChannelConnectedAndAuthenticated())
                {
                    if (type.StartsWith("CertPub") || type.StartsWith("CertPriv"))
                    {
                        var password = "";
                        var certificateType = "";

                        if (type.StartsWith("CertPub"))
                        {
                            certificateType = "CertPub";

                            if (type.Contains(","))
                            {
                                // Offset 8 skips "CertPub,", so "CertPub,abc" yields the password
                                // "abc". "CertPub," alone yields an empty password, and the
                                // request is then sent without a Password attribute.
                                password = type.Substring(8);
                            }
                        }
                        else if (type.StartsWith("CertPriv"))
                        {
                            certificateType = "CertPriv";

                            if (type.Contains(","))
                            {
                                // Offset 9 skips "CertPriv,", so "CertPriv,abc" yields "abc".
                                password = type.Substring(9);
                            }
                        }

                        if (string.IsNullOrEmpty(password))
                        {
                            await _channel.WithPattern(@"<DevInfo Action=""InstallFiles"" Status="".+""></DevInfo>")
                                .SendAsync(
                                    $"<DevInfo Action=\"InstallFiles\"><File Type=\"{certificateType}\" Path=\"{EscapeAttribute(fileName)}\"></File></DevInfo>\n");
                        }
                        else
                        {
                            await _channel.WithPattern(@"<DevInfo Action=""InstallFiles"" Status="".+""></DevInfo>")
                                .SendAsync(
                                    $"<DevInfo Action=\"InstallFiles\"><File Type=\"{certificateType}\" Path=\"{EscapeAttribute(fileName)}\" Password=\"{EscapeAttribute(password)}\"></File></DevInfo>\n");
                        }
                    }
                    else
                    {
                        var query =
                            $"<DevInfo Action=\"InstallFiles\"><File Type=\"{EscapeAttribute(type)}\" Path=\"{EscapeAttribute(fileName)}\"></File></DevInfo>" +
                            "\n";

                        await _channel.WithPattern(@"<DevInfo Action=""InstallFiles"" Status="".+""></DevInfo>")
                              .SendAsync(query);
                    }

                    var response = await _channel.ReadAsync(cancellationToken);

                    _log.Info($"File installation response: {response}");

                    var status = string.Empty;

                    var responsePattern =
                        @"<DevInfo Action=""InstallFiles"" Status=""(?<result>.+)""></DevInfo>";

                    // A reply that does not match leaves the status empty, so the result is false.
                    var matches = Regex.Match(response.ToString(), responsePattern, RegexOptions.Singleline);
                    status = matches.Groups["result"].Value;

                    cancellationToken.ThrowIfCancellationRequested();

                    if (!status.Equals("OK"))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                return false;
            }
            catch (Exception e)
            {
                _log.Error(e);
                return false;
            }
            finally
            {
                await CleanupChannel();
            }

            _log.InfoFormat(@"Install file is successful for {0}", fileName);
            return true;
        }

        /// <summary>
        /// Sets the System Name field under Printer Settings, System Settings, General with one
        /// SetConfig request. Returns true only when the reply holds the exact SetConfig OK
        /// element. A failed handshake, any other reply, or any exception, cancellation included,
        /// gives false. The session is always closed.
        /// </summary>
        public async Task<bool> SetPreference(CancellationToken cancellationToken, string systemName)
        {
            try
            {
                if (await EnsureChannelConnectedAndAuthenticated())
                {
                    var settingsGroup = @"<Group Name=""Printer Settings"">" +
                               @"<Group Name=""System Settings"">" +
                               @"<Group Name=""General"">" +
                               $@"<Field Name=""System Name"">{EscapeText(systemName)}</Field>" +
                               "</Group>" +
                               "</Group>" +
                               "</Group>";
                    var query =
                        $"<DevInfo Action=\"SetConfig\">{settingsGroup}</DevInfo>\n";

                    await _channel.WithPattern(@"<DevInfo Action=""SetConfig"" Status="".+""></DevInfo>")
                        .SendAsync(query);
                    var response = await _channel.ReadAsync(cancellationToken);

                    var responsePattern =
                        @"<DevInfo Action=""SetConfig"" Status=""OK""></DevInfo>";

                    var matches = Regex.Match(response.ToString(), responsePattern, RegexOptions.Singleline);

                    cancellationToken.ThrowIfCancellationRequested();

                    if (!matches.Success)
                        return false;
                }
                else
                {
                    return false;
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                return false;
            }
            catch (Exception e)
            {
                _log.Error(e);
                return false;
            }
            finally
            {
                await CleanupChannel();
            }

            return true;
        }

        /// <summary>
        /// Sets the display language, escaped as element text. If the reply is not the
        /// SetLocalization OK element, it sends English instead and then returns true without
        /// checking that second reply. A failed handshake or any exception gives false, and the
        /// session is always closed.
        /// </summary>
        public async Task<bool> SetLocalizationLanguage(CancellationToken cancellationToken, string language)
        {
            try
            {
                if (await EnsureChannelConnectedAndAuthenticated())
                {
                    var query = "<DevInfo Action=\"SetLocalization\"><Language>" + EscapeText(language) +
                            "</Language></DevInfo>\n";

                    await _channel.WithPattern(@"<DevInfo Action=""SetLocalization"" Status="".+""></DevInfo>")
                        .SendAsync(query);
                    var response = await _channel.ReadAsync(cancellationToken);

                    if (!response.ToString().Contains(@"<DevInfo Action=""SetLocalization"" Status=""OK""></DevInfo>"))
                    {
                        language = "English";
                        query = "<DevInfo Action=\"SetLocalization\"><Language>" + language +
                            "</Language></DevInfo>\n";

                        await _channel.WithPattern(@"<DevInfo Action=""SetLocalization"" Status="".+""></DevInfo>")
                            .SendAsync(query);
                        response = await _channel.ReadAsync(cancellationToken);

                        cancellationToken.ThrowIfCancellationRequested();
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (OperationCanceledException e)
            {
                _log.Error(e);
                return false;
            }
            catch (Exception e)
            {
                _log.Error(e);
                return false;
            }
            finally
            {
                await CleanupChannel();
            }

            return true;
        }
    }
}

/*
 * Holds the text sent to the printer and the regular expressions used to check its replies. Most
 * requests are DevInfo XML elements; the connect query starts with the ESC control character.
 * Requests with {0}, {1} or {2} are string.Format templates, and each such request ends in a
 * newline. The Response constants are patterns with .+ wildcards that accept a reply whatever its
 * content, while the GoodResponse constants are the exact success text. PrinterFileOf reads the
 * file path out of a cfg shell command.
 */
namespace PrintSet6.Communication.Operation.Command
{
    public class HCDCommands
    {
        #region HCD Command

        /// <summary>
        /// The braces here are literal text, so this query must be sent as is; string.Format would
        /// reject it. HCDQueryEcho holds the same text.
        /// </summary>
        public const string HCDQuery = "\u001B{_CLC:HCD}\r\n";
        /// <summary>
        /// Regex.Match finds "Connected" anywhere in the reply, because the leading .* also matches
        /// nothing.
        /// </summary>
        public const string HCDResponse = ".*Connected";
        public const string HCDGoodResponse = "Connected";
        public const string HCDQueryEcho = "\u001B{_CLC:HCD}\r\n";

        public const string RequestConnectQuery = "<DevInfo Action=\"RQ_CONN\"></DevInfo>\n";
        /// <summary>
        /// Accepts any status, while the next constant is the success case only: Status="BUSY"
        /// matches here but not there.
        /// </summary>
        public const string RequestConnectResponse = "<DevInfo Action=\"ACK_CONN\" Status=\".+\"></DevInfo>";
        public const string RequestConnectGoodResponse = "<DevInfo Action=\"ACK_CONN\" Status=\"OK\"></DevInfo>";

        public const string SystemInfoQuery = "<DevInfo Action=\"SYSTEMINFO\"></DevInfo>\n";
        public const string SystemInfoResponse = "<DevInfo Action=\"SYSTEMINFO\" Status=\"OK\">.+</DevInfo>";

        public const string EndSessionQuery = "<DevInfo Action=\"END_CONN\"></DevInfo>\n";
        /// <summary>
        /// The action is not fixed here, so a Status reply to any DevInfo action matches.
        /// </summary>
        public const string EndSessionResponse = "<Dev.+\\s+Status=\".+\"></DevInfo>";

        public const string GetFilesQuery = "<DevInfo Action=\"GetFiles\">\u003CFile Type=\"{0}\">\u003C/File></DevInfo>\n";
        public const string GetFilesResponse = "<DevInfo Action=\"GetFiles\" Status=\".+\">.*</DevInfo>";
        /// <summary>
        /// Unlike GetFilesResponse, this needs no Status attribute.
        /// </summary>
        public const string GetAliasFilesResponse = "<DevInfo Action=\"GetFiles\".+</DevInfo>";

        public const string GetConfigQuery = "<DevInfo Action=\"GetConfig\"><Group Name=\"Printer Settings\"></Group></DevInfo>\n";
        public const string GetConfigResponse = "<DevInfo Action=\"GetConfig\" Status=\"OK\">.+</DevInfo>";

        public const string GetConfigSchemaQuery = "<DevInfo Action=\"GetConfigSchema\"></DevInfo>\n";
        public const string GetConfigSchemaResponse = "<DevInfo Action=\"GetConfigSchema\" Status=\"OK\">.+</DevInfo>";
        /// <summary>
        /// Holds only the opening of the schema reply, and EndofGetConfigSchemaResponse only its
        /// closing tag, so each can be searched for on its own.
        /// </summary>
        public const string GetConfigSchemaShortResponse = "<DevInfo Action=\"GetConfigSchema\" Status=\"OK\">";
        public const string EndofGetConfigSchemaResponse = "</DevInfo>";

        public const string TemplateFileQuery = "<DevInfo Action=\"TemplateFile\"></DevInfo>\n";
        public const string TemplateFileResponse = "<DevInfo Action=\"TemplateFile\" Status=\"OK\">.+</DevInfo>";

        /// <summary>
        /// {0} is the inner XML of the change; SetPreferenceCmd has the shape of such a body.
        /// </summary>
        public const string SetConfigQuery = "<DevInfo Action=\"SetConfig\">{0}</DevInfo>\n";
        public const string SetConfigResponse = "<DevInfo Action=\"SetConfig\" Status=\".+\"></DevInfo>";
        public const string SetConfigGoodResponse = "<DevInfo Action=\"SetConfig\" Status=\"OK\"></DevInfo>";

        /// <summary>
        /// The command is inserted as given, with no XML escaping.
        /// </summary>
        public const string ShellCommandQuery = "<DevInfo Action=\"ShellCommand\"><Command>{0}</Command></DevInfo>\n";
        public const string ShellCommandResponse = "<DevInfo Action=\"ShellCommand\" Status=\"OK\">.+</DevInfo>";

        public const string UploadFileRequestQuery = "<DevInfo Action=\"UploadFile\"><FilePath>{0}</FilePath><Size>{1}</Size></DevInfo>\n";
        /// <summary>
        /// OperationHelper.BuildQuery fills {0} from a comma list: "a,,b" gives
        /// &lt;Option&gt;a&lt;/Option&gt;&lt;Option&gt;b&lt;/Option&gt;, with empty items dropped.
        /// </summary>
        public const string FactoryDefaultQuery = "<DevInfo Action=\"FactoryDefault\">{0}</DevInfo>\n";
        /// <summary>
        /// The reply is checked for a Message element, not a Status attribute.
        /// </summary>
        public const string FactoryDefaultPattern = "<DevInfo Action=\"FactoryDefault\"><Message>.+</Message></DevInfo>";

        /// <summary>
        /// Option={0} has no quotes, so the value must be a bare token; GetPrinterLabelOption reads
        /// Select="n" from the "result" group of PQWizardResponsePatternWithResult.
        /// </summary>
        public const string PQWizardRequestQuery = "<DevInfo Action=\"PrintQualityWizard\" Option={0}></DevInfo>\n";
        public const string PQWizardResponsePattern = "<DevInfo Action=\"PrintQualityWizard\".+></DevInfo>";
        /// <summary>
        /// The result group takes all text between the action attribute and "&gt;&lt;/DevInfo&gt;":
        /// for ` Select="2"`, GetPrinterLabelOption trims it, strips Select= and the quotes, and
        /// returns 2.
        /// </summary>
        public const string PQWizardResponsePatternWithResult = @"<DevInfo Action=""PrintQualityWizard""(?<result>.+)></DevInfo>";

        public const string PQWizardGetSettingsQuery = "<DevInfo Action=\"GetConfig\"><Group Name=\"Printer Settings\"><Group Name=\"Printing\"><Group Name=\"Print Quality\"><Field Name=\"Media Sensitivity\"></Field><Field Name=\"Darkness\"></Field><Field Name=\"Contrast\"></Field></Group></Group></Group></DevInfo>\n";
        public const string PQWizardGetSettingsResponse = "<DevInfo Action=\"GetConfig\" Status=\"OK\">.+</DevInfo>";
        public const string PQWizardGetSettingsResponsePattern = @"<DevInfo Action=""GetConfig"" Status="".+""><Group Name=""Printer Settings""><Group Name=""Printing""><Group Name=""Print Quality""><Field Name=""Media Sensitivity"">.+</Field><Field Name=""Darkness"">.+</Field><Field Name=""Contrast"">.+</Field></Group></Group></Group></DevInfo>";
        /// <summary>
        /// Each named group takes one field's value from the reply to PQWizardGetSettingsQuery, in
        /// the order the query asks for them.
        /// </summary>
        public const string PQWizardGetSettingsResponsePatternWithResult = @"<DevInfo Action=""GetConfig"" Status=""(?<status>.+)""><Group Name=""Printer Settings""><Group Name=""Printing""><Group Name=""Print Quality""><Field Name=""Media Sensitivity"">(?<mediaSensitivity>.+)</Field><Field Name=""Darkness"">(?<darkness>.+)</Field><Field Name=""Contrast"">(?<contrast>.+)</Field></Group></Group></Group></DevInfo>";

        public const string SetLocalizationQuery = "<DevInfo Action=\"SetLocalization\"><Language>{0}</Language></DevInfo>\n";
        public const string SetLocalizationGoodResponse = "<DevInfo Action=\"SetLocalization\" Status=\"OK\"></DevInfo>";
        public const string SetLocalizationResponse = "<DevInfo Action=\"SetLocalization\" Status=\".+\"></DevInfo>";

        /// <summary>
        /// Username and password are inserted as given, with no XML escaping.
        /// </summary>
        public const string UserAuthenticationQuery = "<DevInfo Action=\"UserAuthentication\"><Username>{0}</Username><Password>{1}</Password></DevInfo>\n";
        public const string UserAuthenticationGoodResponse = "<DevInfo Action=\"UserAuthentication\" Status=\"OK\"></DevInfo>";

        public const string UserAuthenticationPatternResponse = "<DevInfo Action=\"UserAuthentication\" Status=\".+\"></DevInfo>";

        public const string UpgradeResourceQuery = "<DevInfo Action=\"UpgradeResource\"><ResourceName>Prepare</ResourceName></DevInfo>\n";
        /// <summary>
        /// The result group captures the path the printer returns for the prepared resource.
        /// </summary>
        public const string UpgradeResourceResponse = "<DevInfo Action=\"UpgradeResource\" Status=\"OK\"><Path>(?<result>.+)</Path></DevInfo>";

        public const string InstallFileRequestQuery = "<DevInfo Action=\"InstallFiles\">\u003CFile Type=\"{0}\" Path=\"{1}\">\u003C/File></DevInfo>\n";
        public const string InstallFileResponsePattern = "<DevInfo Action=\"InstallFiles\" Status=\".+\"></DevInfo>";
        /// <summary>
        /// Same as InstallFileRequestQuery, with the password as a third placeholder.
        /// </summary>
        public const string InstallFilePasswordRequestQuery = "<DevInfo Action=\"InstallFiles\">\u003CFile Type=\"{0}\" Path=\"{1}\" Password=\"{2}\">\u003C/File></DevInfo>\n";

        public const string SetPreferenceCmd = "<Group Name=\"Printer Settings\"><Group Name=\"System Settings\"><Group Name=\"General\"><Field Name=\"System Name\">{0}</Field></Group></Group></Group>";

        /// <summary>
        /// PrinterFileOf returns "/system/tmp/setting-export.xml" for this command.
        /// </summary>
        public const string ExportSettingsXML = "/system/usr/bin/cfg -o xmlexportset -i 0x101 -a 0x3000 -c -k /system/tmp/setting-export.xml"; //Export from Shell command
        public const string ImportSettingsXML = "/system/usr/bin/cfg -o xmlimportset -k /tmp/setting-export.xml -a 0x3000"; //Import from Shell command

        /// <summary>
        /// UpdateBatteryInfo splits the reply on spaces and sets IsExternalPowerOn from the first
        /// extPower= token: "extPower=0" gives false.
        /// </summary>
        public const string GetBatteryInfo = @"shmutil -o getstatvalue -k ""Supply,Battery"""; // on external power - extPower=1

        #endregion HCD Command

        /// <summary>The printer file a cfg command reads or writes (its -k argument).</summary>
        public static string PrinterFileOf(string command) => System.Text.RegularExpressions.Regex.Match(command, @"-k (\S+)").Groups[1].Value;
    }
}

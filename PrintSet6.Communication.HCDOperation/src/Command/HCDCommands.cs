namespace PrintSet6.Communication.HCDOperation.Command
{
	/// <summary>
	/// This class holds all SocketCommands commands to Interact with HCD
	/// </summary>
	public class HCDCommands
	{
		/// <summary>
		/// Query HCD
		/// </summary>
		public const string HCDQuery = "\x1B{_CLC:HCD}\r\n";
		/// <summary>
		/// Repsonse HCD
		/// </summary>
		public const string HCDResponse = ".*Connected";
		/// <summary>
		/// Command response when HCD is connected
		/// </summary>
		public const string HCDGoodResponse = "Connected";
		/// <summary>
		/// Query Echo enabled HCD
		/// </summary>
		public const string HCDQueryEcho = "\x1B{_CLC:HCD}\r\n";
		/// <summary>
		/// Query Request Connect with the printer
		/// </summary>
		public const string RequestConnectQuery = "<DevInfo Action=\"RQ_CONN\"></DevInfo>\n";
		/// <summary>
		/// Response Request Connect with the printer
		/// </summary>
		public const string RequestConnectResponse = "<DevInfo Action=\"ACK_CONN\" Status=\".+\"></DevInfo>";
		/// <summary>
		/// Good Response Request Connect with the printer. Printer responsed with Ack connect with this command
		/// </summary>
		public const string RequestConnectGoodResponse = "<DevInfo Action=\"ACK_CONN\" Status=\"OK\"></DevInfo>";
		/// <summary>
		/// Query System Infor. Pair With Response
		/// </summary>
		public const string SystemInfoQuery = "<DevInfo Action=\"SYSTEMINFO\"></DevInfo>\n";
		/// <summary>
		/// System Info Response From Printer
		/// </summary>
		public const string SystemInfoResponse = "<DevInfo Action=\"SYSTEMINFO\" Status=\"OK\">.+</DevInfo>";
		/// <summary>
		/// Query memory information.
		/// </summary>
		public const string MemoryInfoQuery = "<DevInfo Action=\"GETMEMORYINFO\"></DevInfo>\n";
		/// <summary>
		/// Memory Info Response From Printer
		/// </summary>
		public const string MemoryInfoResponse = "<DevInfo Action=\"GETMEMORYINFO\" Status=\"OK\">.+</DevInfo>";
		/// <summary>
		/// Query End Session Out with the Printer
		/// </summary>
		public const string EndSessionQuery = "<DevInfo Action=\"END_CONN\"></DevInfo>\n";
		/// <summary>
		/// Response End Session Out with the Printer
		/// </summary>
		public const string EndSessionResponse = @"<Dev.+\s+Status="".+""></DevInfo>";

		/// <summary>
		/// Query Files, Pair With the Response. This is the command to query for files in a given directory
		/// </summary>
		public const string GetFilesQuery = "<DevInfo Action=\"GetFiles\"><File Type=\"{0}\"></File></DevInfo>\n";
		/// <summary>
		/// Request files in a specific directory
		/// </summary>
		public const string GetDirectoryQuery = "<DevInfo Action=\"GetFiles\"><File Type=\"Directory\" Path=\"{0}\"></File></DevInfo>\n";
		/// <summary>
		/// Response Get Files. This is the response for files in a directory
		/// </summary>
		public const string GetFilesResponse = "<DevInfo Action=\"GetFiles\" Status=\".+\">.*</DevInfo>";
		/// <summary>
		/// Response Get Files for Alias Files either HTTP or HTTPS
		/// </summary>
		public const string GetAliasFilesResponse = "<DevInfo Action=\"GetFiles\".+</DevInfo>";

		/// <summary>
		/// Command request the printer config
		/// </summary>
		public const string GetConfigQuery = "<DevInfo Action=\"GetConfig\"><Group Name=\"Printer Settings\"></Group></DevInfo>\n";
		/// <summary>
		/// Command response printer configuration
		/// </summary>
		public const string GetConfigResponse = "<DevInfo Action=\"GetConfig\" Status=\"OK\">.+</DevInfo>";    //For service
		/// <summary>
		/// Query Get Printer Configuration Schema, Pair With the Response and returns the configuration alias names.
		/// </summary>
		public const string GetConfigSchemaQuery = "<DevInfo Action=\"GetConfigSchema\"></DevInfo>\n";    //For client
		/// <summary>
		/// Response Get Printer Configuration Schema
		/// </summary>
		public const string GetConfigSchemaResponse = "<DevInfo Action=\"GetConfigSchema\" Status=\"OK\">.+</DevInfo>"; 
		/// <summary>
		/// Shortened Response to check for a Get ConfigSchema
		/// </summary>
		public const string GetConfigSchemaShortResponse = "<DevInfo Action=\"GetConfigSchema\" Status=\"OK\">";
		/// <summary>
		/// End of the Get Config Schema response
		/// </summary>
		public const string EndofGetConfigSchemaResponse = "</DevInfo>";
		/// <summary>
		/// Query Template File
		/// </summary>
		public const string TemplateFileQuery = "<DevInfo Action=\"TemplateFile\"></DevInfo>\n";
		/// <summary>
		/// Response Template File
		/// </summary>
		public const string TemplateFileResponse = "<DevInfo Action=\"TemplateFile\" Status=\"OK\">.+</DevInfo>";

		/// <summary>
		/// Command sent to set a configuration. The string that needs to be replaced is a valid configuration.
		/// </summary>
		public const string SetConfigQuery = "<DevInfo Action=\"SetConfig\">{0}</DevInfo>\n";    //For ConfigEditor
		/// <summary>
		/// Command response from setting the configuration.
		/// </summary>
		public const string SetConfigResponse = "<DevInfo Action=\"SetConfig\" Status=\".+\"></DevInfo>";    //For ConfigEditor
		/// <summary>
		/// Command good response when a config is properly set.
		/// </summary>
		public const string SetConfigGoodResponse = "<DevInfo Action=\"SetConfig\" Status=\"OK\"></DevInfo>";    //For ConfigEditor

		/// <summary>
		/// Shell Command sent to the printer. Command must be valid HCD shell command.
		/// Replace {0} with the shell command from the printer
		/// </summary>
		public const string ShellCommandQuery = "<DevInfo Action=\"ShellCommand\"><Command>{0}</Command></DevInfo>\n";
		/// <summary>
		/// Shell Command response with OK from the printer
		/// </summary>
		public const string ShellCommandResponse = "<DevInfo Action=\"ShellCommand\" Status=\"OK\">.+</DevInfo>";

		/// <summary>
		/// Query to request to upload file to the printer before sending the data. This will request a path for the file
		/// </summary>
		public const string UploadFileRequestQuery = "<DevInfo Action=\"UploadFile\"><FilePath>{0}</FilePath><Size>{1}</Size></DevInfo>\n";

		/// <summary>
		/// Query to Restore Factory Default from the Printer. Only Support in PN
		/// Replace {0} with List of Restore pages
		/// Return <DevInfo Action="FactoryDefault"><Message>.*</Message></DevInfo> and status OK if command was successful.
		/// Return an error code if it did not restore print
		/// </summary>
		public const string FactoryDefaultQuery = "<DevInfo Action=\"FactoryDefault\">{0}</DevInfo>\n";
		/// <summary>
		/// Response for Factory Default
		/// </summary>
		public const string FactoryDefaultPattern = "<DevInfo Action=\"FactoryDefault\"><Message>.+</Message></DevInfo>";

		/// <summary>
		/// Query to Start Print Quality Wizard. Only Support in PN
		/// Replace {0} to start PQ
		/// Replace {0} to end PQ
		/// Return <DevInfo Action="PrintQualityWizard"></DevInfo> and status OK if command was successful.
		/// Return an error code if it did not start print quality wizard
		/// </summary>
		public const string PQWizardRequestQuery = "<DevInfo Action=\"PrintQualityWizard\" Option={0}></DevInfo>\n";
		/// <summary>
		/// Response for PQ Wizard
		/// </summary>
		public const string PQWizardResponsePattern = "<DevInfo Action=\"PrintQualityWizard\".+></DevInfo>";
		/// <summary>
		/// With Result from Print Quality Wizard
		/// </summary>
		public const string PQWizardResponsePatternWithResult = "<DevInfo Action=\"PrintQualityWizard\"(?<result>.+)></DevInfo>";

		/// <summary>
		/// Query Print Quality Settings. Only support in PN
		/// </summary>
		public const string PQWizardGetSettingsQuery = "<DevInfo Action=\"GetConfig\"><Group Name=\"Printer Settings\"><Group Name=\"Printing\"><Group Name=\"Print Quality\"><Field Name=\"Media Sensitivity\"></Field><Field Name=\"Darkness\"></Field><Field Name=\"Contrast\"></Field></Group></Group></Group></DevInfo>\n";
		/// <summary>
		/// Response Print Quality Settings that responsed from print quality query. 
		/// </summary>
		public const string PQWizardGetSettingsResponse = "<DevInfo Action=\"GetConfig\" Status=\"OK\">.+</DevInfo>";
		/// <summary>
		/// Pattern response from Print Quality Query. 
		/// </summary>
		public const string PQWizardGetSettingsResponsePattern = "<DevInfo Action=\"GetConfig\" Status=\".+\"><Group Name=\"Printer Settings\"><Group Name=\"Printing\"><Group Name=\"Print Quality\"><Field Name=\"Media Sensitivity\">.+</Field><Field Name=\"Darkness\">.+</Field><Field Name=\"Contrast\">.+</Field></Group></Group></Group></DevInfo>";
		/// <summary>
		/// Pattern Response from Print Quality Query and with result as group 
		/// </summary>
		public const string PQWizardGetSettingsResponsePatternWithResult = "<DevInfo Action=\"GetConfig\" Status=\"(?<status>.+)\"><Group Name=\"Printer Settings\"><Group Name=\"Printing\"><Group Name=\"Print Quality\"><Field Name=\"Media Sensitivity\">(?<mediaSensitivity>.+)</Field><Field Name=\"Darkness\">(?<darkness>.+)</Field><Field Name=\"Contrast\">(?<contrast>.+)</Field></Group></Group></Group></DevInfo>";

		/// <summary>
		/// Command request to set the printer localization
		/// Replace {0} with the localization. Example "English" or "Spanish". This is the interface language
		/// </summary>
		public const string SetLocalizationQuery = "<DevInfo Action=\"SetLocalization\"><Language>{0}</Language></DevInfo>\n";
		/// <summary>
		/// Command response when localization is set properly
		/// </summary>
		public const string SetLocalizationGoodResponse = "<DevInfo Action=\"SetLocalization\" Status=\"OK\"></DevInfo>";
		/// <summary>
		/// Command response to set localization
		/// </summary>
		public const string SetLocalizationResponse = "<DevInfo Action=\"SetLocalization\" Status=\".+\"></DevInfo>";

		/// <summary>
		/// Query to authenticate. Replace {0} with username and {1} for password
		/// </summary>
		public const string UserAuthenticationQuery = "<DevInfo Action=\"UserAuthentication\"><Username>{0}</Username><Password>{1}</Password></DevInfo>\n";
		/// <summary>
		/// Good response when username or password was correct
		/// </summary>
		public const string UserAuthenticationGoodResponse = "<DevInfo Action=\"UserAuthentication\" Status=\"OK\"></DevInfo>";
		/// <summary>
		/// Response Pattern when username or password was incorrect
		/// </summary>
		public const string UserAuthenticationPatternResponse = "<DevInfo Action=\"UserAuthentication\" Status=\".+\"></DevInfo>";

		/// <summary>
		/// Query for Upgrade Resource, this will return a Response containing a path that needs to saved.
		/// </summary>
		public const string UpgradeResourceQuery = "<DevInfo Action=\"UpgradeResource\"><ResourceName>Prepare</ResourceName></DevInfo>\n";
		/// <summary>
		/// Response Upgrade Resorce. This response contains a path that must be saved.
		/// </summary>
		public const string UpgradeResourceResponse = "<DevInfo Action=\"UpgradeResource\" Status=\"OK\"><Path>(?<result>.+)</Path></DevInfo>";

		/// <summary>
		/// Install Request for sending Resourece, Service, Library file
		/// Replace {0} with the alias type, i.e. Resource. Replace {1} with the path returned by the UpgradResource.
		/// </summary>
		public const string InstallFileRequestQuery = "<DevInfo Action=\"InstallFiles\"><File Type=\"{0}\" Path=\"{1}\"></File></DevInfo>\n";
		/// <summary>
		/// Default Response Install Resource, Service, or Library File
		/// </summary>
		public const string InstallFileResponsePattern = "<DevInfo Action=\"InstallFiles\" Status=\".+\"></DevInfo>";
		/// <summary>
		/// Install Request for sending Service or Library file with password
		/// Replace {0} with the alias type, i.e. Resource. Replace {1} with the path returned by the UpgradResource.
		/// </summary>
		public const string InstallFilePasswordRequestQuery = "<DevInfo Action=\"InstallFiles\"><File Type=\"{0}\" Path=\"{1}\" Password=\"{2}\"></File></DevInfo>\n";

		/// <summary>
		/// Query for ExportOptionList
		/// </summary>
		public const string ExportOptionListQuery = "<DevInfo Action=\"ExportOptionList\"></DevInfo>\n";
		/// <summary>
		/// ExportOptionsList Response Pattern
		/// </summary>
		public const string ExportOptionListQueryResponse = "<DevInfo Action=\"ExportOptionList\" Status=\".+\"></DevInfo>";
		/// <summary>
		/// Query for Export Option
		/// </summary>
		public const string ExportOptionQuery = "<DevInfo Action=\"ExportOption\">{0}</DevInfo>\n";
		/// <summary>
		/// Response pattern for Export Option
		/// </summary>
		public const string ExportOptionResponse = "<DevInfo Action=\"ExportOption\" Status=\".+\"></DevInfo>";

		/// <summary>
		/// Command requesting hardware information from the printer. 
		/// </summary>
		public const string GetHardwareInfoCommand = "<DevInfo Action=\"HardwareInfo\"></DevInfo>\n";

		/// <summary>
		/// Diagnostics test based on replaced string
		/// </summary>
		public const string RunDiagnosticsTestCommand = "<DevInfo Action=\"DIAGTEST\"><Command>{0}</Command></DevInfo>\n";

		/// <summary>
		/// Command requesting line analyzer action from the printer. 
		/// Takes a command as input
		/// Start = Line analyzer start
		/// Stop = Line analyzer stop
		/// </summary>
		public const string LineAnalyzerStartOrStopCommand = "<DevInfo Action=\"Lineanalyzer\"><Option>{0}</Option></DevInfo>\n";

		/// <summary>
		/// Line analyzer start and stop command response.
		/// </summary>
		public const string LineAnalyzerStartOrStopCommandResponse = "<DevInfo Action=\"Lineanalyzer\" Status=\".+\"></DevInfo>";

		/// <summary>
		/// Calibration test based on replaced string 
		/// </summary>
		public const string CalibrationQuery = "<DevInfo Action=\"Calibration\">{0}</DevInfo>\n";

		/// <summary>
		/// Command response from printer if calibration was successful
		/// </summary>
		public const string CalibrationResponse = "<DevInfo Action=\"Calibration\" Status=\".+\"></DevInfo>";

		/// <summary>
		/// Command request to set the System Name in the printer.
		/// Format with replaced {0} with the name to set as the printer's system name (e.g., "MyPrinter", "LabPrinter01")
		/// </summary>
		public const string SetSystemNameQuery = "<Group Name=\"Printer Settings\"><Group Name=\"System Settings\"><Group Name=\"General\"><Field Name=\"System Name\">{0}</Field></Group></Group></Group>";

		/// <summary>
		/// Shell Command to export settings
		/// /system/usr/bin/cfg -o xmlexportset -i 0x101 -a 0x3000 -c -k /system/tmp/setting-export.xml
		/// </summary>
		public const string ExportSettingsXML = "/system/usr/bin/cfg -o xmlexportset -i 0x101 -a 0x3000 -c -k /system/tmp/setting-export.xml";

		/// <summary>
		/// Shell Command to import settings
		/// /system/usr/bin/cfg -o xmlimportset -k /tmp/setting-export.xml -a 0x3000 
		/// </summary>
		public const string ImportSettingsXML = "/system/usr/bin/cfg -o xmlimportset -k /tmp/setting-export.xml -a 0x3000";

		/// <summary>
		/// Returns 4,1,1,0,Not Charging,100,0,
		/// 1st: # of Batterys
		/// 2nd: Battery # ,
		/// 3rd: Battery Present (1 or 0)
		/// 4th:Battery Error (0 = No Error, 1 = Error)
		/// 5th: Not Charging (Not Charging, Charging, Fully Charged)
		/// 6th Battery % (0 - 100)
		/// 7th is a shorter state code(unclear what this means)
		///
		/// Example responses:
		/// 4,1,1,0,Not Charging,100,0,2,1,1,0,Not Charging,100,0,3,1,0,0,Not Charging,0,0,4,1,0,0,Not Charging,0,0,
		/// 4,1,1,0,Not Charging,100,0,2,1,0,0,Not Charging,0,0,3,1,0,0,Not Charging,0,0,4,1,0,0,Not Charging,0,0,
		/// </summary>
		public const string GetBatteryInfo = "shmutil -o getstatvalue -k \"Supply,Battery\"";

		/// <summary>
		/// Command to request Communication Status. This will return a string with a list of test labels contained on the HCD. 
		/// </summary>
		/// <remarks>This command executes against the Helper branch of the HCD, not the Service branch. The Helper should be enabled if there are any commands that should work in Upload Only mode (e.g. the HCD isn't in Service mode with Service turned on but that a communication status check should still report on test labels.</remarks>
		public const string TestLabelListCommand = "testlabel list"; //No password needed. This should work even in upload-only mode.
	}
}

namespace PrintSet6.Resources {
    public partial class PrintSetResources {

        public static string DlgChar_ButtonComBox_ASCII {
            get {
                return ResourceManager.GetString("DlgChar_ButtonComBox_ASCII", resourceCulture);
            }
        }

        public static string DlgChar_ButtonComBox_LowerCase {
            get {
                return ResourceManager.GetString("DlgChar_ButtonComBox_LowerCase", resourceCulture);
            }
        }

        public static string DlgChar_ButtonComBox_Numeric {
            get {
                return ResourceManager.GetString("DlgChar_ButtonComBox_Numeric", resourceCulture);
            }
        }

        public static string DlgChar_ButtonComBox_UpperCase {
            get {
                return ResourceManager.GetString("DlgChar_ButtonComBox_UpperCase", resourceCulture);
            }
        }

        public static string DlgChar_ComBox_Custom {
            get {
                return ResourceManager.GetString("DlgChar_ComBox_Custom", resourceCulture);
            }
        }

        public static string DlgChar_Group_CharSet {
            get {
                return ResourceManager.GetString("DlgChar_Group_CharSet", resourceCulture);
            }
        }

        public static string DlgChar_Label_Character {
            get {
                return ResourceManager.GetString("DlgChar_Label_Character", resourceCulture);
            }
        }

        public static string DlgChar_Title_Char {
            get {
                return ResourceManager.GetString("DlgChar_Title_Char", resourceCulture);
            }
        }

        public static string DlgFont_ComBox_FontFile {
            get {
                return ResourceManager.GetString("DlgFont_ComBox_FontFile", resourceCulture);
            }
        }

        public static string DlgImage_ComBox_ImageFile {
            get {
                return ResourceManager.GetString("DlgImage_ComBox_ImageFile", resourceCulture);
            }
        }

        public static string DlgImage_Title_SelectImage {
            get {
                return ResourceManager.GetString("DlgImage_Title_SelectImage", resourceCulture);
            }
        }

        public static string DlgOpen_ButtonTitle_Open {
            get {
                return ResourceManager.GetString("DlgOpen_ButtonTitle_Open", resourceCulture);
            }
        }

        public static string DlgOpen_ComBox_AllFile {
            get {
                return ResourceManager.GetString("DlgOpen_ComBox_AllFile", resourceCulture);
            }
        }

        public static string DlgOpen_Label_FileType {
            get {
                return ResourceManager.GetString("DlgOpen_Label_FileType", resourceCulture);
            }
        }

        public static string DlgOpen_Label_Look {
            get {
                return ResourceManager.GetString("DlgOpen_Label_Look", resourceCulture);
            }
        }

        public static string DlgOpenSave_Label_FileName {
            get {
                return ResourceManager.GetString("DlgOpenSave_Label_FileName", resourceCulture);
            }
        }

        public static string DlgSave_Button_Save {
            get {
                return ResourceManager.GetString("DlgSave_Button_Save", resourceCulture);
            }
        }

        public static string DlgSave_Label_Save {
            get {
                return ResourceManager.GetString("DlgSave_Label_Save", resourceCulture);
            }
        }

        public static string DlgSave_Label_SaveType {
            get {
                return ResourceManager.GetString("DlgSave_Label_SaveType", resourceCulture);
            }
        }

        public static string DlgSave_Title_Save {
            get {
                return ResourceManager.GetString("DlgSave_Title_Save", resourceCulture);
            }
        }

        public static string Done_Button_Text {
            get {
                return ResourceManager.GetString("Done_Button_Text", resourceCulture);
            }
        }

        public static string Download_File_Failed_Header {
            get {
                return ResourceManager.GetString("Download_File_Failed_Header", resourceCulture);
            }
        }

        public static string Download_report_Button_Content {
            get {
                return ResourceManager.GetString("Download_report_Button_Content", resourceCulture);
            }
        }

        public static string Download_the_report_text {
            get {
                return ResourceManager.GetString("Download_the_report_text", resourceCulture);
            }
        }

        public static string DownloadFileSuccessHeader {
            get {
                return ResourceManager.GetString("DownloadFileSuccessHeader", resourceCulture);
            }
        }

        public static string Edit_Screen_View_Header {
            get {
                return ResourceManager.GetString("Edit_Screen_View_Header", resourceCulture);
            }
        }

        public static string Encoding_Option {
            get {
                return ResourceManager.GetString("Encoding_Option", resourceCulture);
            }
        }

        public static string Enter_Prefix_Placeholder_Text {
            get {
                return ResourceManager.GetString("Enter_Prefix_Placeholder_Text", resourceCulture);
            }
        }

        public static string EnumerationParameterBase_DescriptionString {
            get {
                return ResourceManager.GetString("EnumerationParameterBase_DescriptionString", resourceCulture);
            }
        }

        public static string EnumerationParameterBase_Exception_End {
            get {
                return ResourceManager.GetString("EnumerationParameterBase_Exception_End", resourceCulture);
            }
        }

        public static string EnumerationParameterBase_Exception_start {
            get {
                return ResourceManager.GetString("EnumerationParameterBase_Exception_start", resourceCulture);
            }
        }

        public static string ESW_Download_DownloadFinished {
            get {
                return ResourceManager.GetString("ESW_Download_DownloadFinished", resourceCulture);
            }
        }

        public static string ESW_IPv4Settings_OnWizardNext_EnterCorrectIPAddress {
            get {
                return ResourceManager.GetString("ESW_IPv4Settings_OnWizardNext_EnterCorrectIPAddress", resourceCulture);
            }
        }

        public static string ESW_IPv4Settings_OnWizardNext_EnterCorrectNetworkMask {
            get {
                return ResourceManager.GetString("ESW_IPv4Settings_OnWizardNext_EnterCorrectNetworkMask", resourceCulture);
            }
        }

        public static string ESW_IPv4Settings_OnWizardNext_EnterCorrectRouterAddress {
            get {
                return ResourceManager.GetString("ESW_IPv4Settings_OnWizardNext_EnterCorrectRouterAddress", resourceCulture);
            }
        }

        public static string ESW_IPv6Settings_OnWizardNext_InvalisIPv6Address {
            get {
                return ResourceManager.GetString("ESW_IPv6Settings_OnWizardNext_InvalisIPv6Address", resourceCulture);
            }
        }

        public static string ESW_WelcomePage_Load_Exception {
            get {
                return ResourceManager.GetString("ESW_WelcomePage_Load_Exception", resourceCulture);
            }
        }

        public static string ESWizard_Label_ApplyEthernet {
            get {
                return ResourceManager.GetString("ESWizard_Label_ApplyEthernet", resourceCulture);
            }
        }

        public static string ESWizard_Label_Complete {
            get {
                return ResourceManager.GetString("ESWizard_Label_Complete", resourceCulture);
            }
        }

        public static string ESWizard_Label_CompleteEthernet {
            get {
                return ResourceManager.GetString("ESWizard_Label_CompleteEthernet", resourceCulture);
            }
        }

        public static string ESWizard_Label_Instruction {
            get {
                return ResourceManager.GetString("ESWizard_Label_Instruction", resourceCulture);
            }
        }

        public static string ESWizard_Label_Welcome {
            get {
                return ResourceManager.GetString("ESWizard_Label_Welcome", resourceCulture);
            }
        }

        public static string Export_To_USB_Label_ExportComplete {
            get {
                return ResourceManager.GetString("Export_To_USB_Label_ExportComplete", resourceCulture);
            }
        }

        public static string Export_To_USB_Label_Exporting {
            get {
                return ResourceManager.GetString("Export_To_USB_Label_Exporting", resourceCulture);
            }
        }

        public static string ExternalEventsManager_OnAddDevice {
            get {
                return ResourceManager.GetString("ExternalEventsManager_OnAddDevice", resourceCulture);
            }
        }

        public static string ExternalEventsManager_OnAddDevice_ApplicationException {
            get {
                return ResourceManager.GetString("ExternalEventsManager_OnAddDevice_ApplicationException", resourceCulture);
            }
        }

        public static string ExternalEventsManager_OnAddDevice_PreviousSettingsWillBeLost {
            get {
                return ResourceManager.GetString("ExternalEventsManager_OnAddDevice_PreviousSettingsWillBeLost", resourceCulture);
            }
        }

        public static string Factory_Reset_BreadCrumb {
            get {
                return ResourceManager.GetString("Factory_Reset_BreadCrumb", resourceCulture);
            }
        }

        public static string FactoryReset_CanNotBeReversed {
            get {
                return ResourceManager.GetString("FactoryReset_CanNotBeReversed", resourceCulture);
            }
        }

        public static string FactoryReset_DoYouWantToContinue {
            get {
                return ResourceManager.GetString("FactoryReset_DoYouWantToContinue", resourceCulture);
            }
        }

        public static string FactoryReset_NetworkSettings {
            get {
                return ResourceManager.GetString("FactoryReset_NetworkSettings", resourceCulture);
            }
        }

        public static string FactoryReset_RebootingPrinter {
            get {
                return ResourceManager.GetString("FactoryReset_RebootingPrinter", resourceCulture);
            }
        }

        public static string FactoryReset_RestorationOfFactoryDefaults {
            get {
                return ResourceManager.GetString("FactoryReset_RestorationOfFactoryDefaults", resourceCulture);
            }
        }

        public static string FactoryReset_RestoringPrinterDefaults {
            get {
                return ResourceManager.GetString("FactoryReset_RestoringPrinterDefaults", resourceCulture);
            }
        }

        public static string FactoryReset_Select {
            get {
                return ResourceManager.GetString("FactoryReset_Select", resourceCulture);
            }
        }

        public static string FactoryReset_SystemSettings {
            get {
                return ResourceManager.GetString("FactoryReset_SystemSettings", resourceCulture);
            }
        }

        public static string FactoryReset_UserInstalledFiles {
            get {
                return ResourceManager.GetString("FactoryReset_UserInstalledFiles", resourceCulture);
            }
        }

        public static string FactoryReset_Warning {
            get {
                return ResourceManager.GetString("FactoryReset_Warning", resourceCulture);
            }
        }

        public static string FactoryResetHeaderText {
            get {
                return ResourceManager.GetString("FactoryResetHeaderText", resourceCulture);
            }
        }

        public static string Failed_Message_Text {
            get {
                return ResourceManager.GetString("Failed_Message_Text", resourceCulture);
            }
        }

        public static string FDWizard_Label_ApplyFD {
            get {
                return ResourceManager.GetString("FDWizard_Label_ApplyFD", resourceCulture);
            }
        }

        public static string FDWizard_Label_Complete {
            get {
                return ResourceManager.GetString("FDWizard_Label_Complete", resourceCulture);
            }
        }

        public static string FDWizard_Label_DefaultSetting {
            get {
                return ResourceManager.GetString("FDWizard_Label_DefaultSetting", resourceCulture);
            }
        }

        public static string FDWizard_Label_FDValue {
            get {
                return ResourceManager.GetString("FDWizard_Label_FDValue", resourceCulture);
            }
        }

        public static string FDWizard_Label_FinishFD {
            get {
                return ResourceManager.GetString("FDWizard_Label_FinishFD", resourceCulture);
            }
        }

        public static string FDWizard_Label_Instruction {
            get {
                return ResourceManager.GetString("FDWizard_Label_Instruction", resourceCulture);
            }
        }

        public static string FDWizard_Label_SelectSetting {
            get {
                return ResourceManager.GetString("FDWizard_Label_SelectSetting", resourceCulture);
            }
        }

        public static string FDWizard_Label_SetFactoryDefault {
            get {
                return ResourceManager.GetString("FDWizard_Label_SetFactoryDefault", resourceCulture);
            }
        }

        public static string FDWizard_Label_SettingFD {
            get {
                return ResourceManager.GetString("FDWizard_Label_SettingFD", resourceCulture);
            }
        }

        public static string FDWizard_Label_Welcome {
            get {
                return ResourceManager.GetString("FDWizard_Label_Welcome", resourceCulture);
            }
        }

        public static string FDWizard_MsgBody_SelectDefaultSetting {
            get {
                return ResourceManager.GetString("FDWizard_MsgBody_SelectDefaultSetting", resourceCulture);
            }
        }

        public static string FDWizard_MsgLabel_Continue {
            get {
                return ResourceManager.GetString("FDWizard_MsgLabel_Continue", resourceCulture);
            }
        }

        public static string FDWizard_RdButton_Command {
            get {
                return ResourceManager.GetString("FDWizard_RdButton_Command", resourceCulture);
            }
        }

        public static string FDWizard_RdButton_Display {
            get {
                return ResourceManager.GetString("FDWizard_RdButton_Display", resourceCulture);
            }
        }

        public static string FDWizard_RdButton_Network {
            get {
                return ResourceManager.GetString("FDWizard_RdButton_Network", resourceCulture);
            }
        }

        public static string FDWizard_RdButton_System {
            get {
                return ResourceManager.GetString("FDWizard_RdButton_System", resourceCulture);
            }
        }

        public static string FDWizard_RdButton_UserInstalledFiles {
            get {
                return ResourceManager.GetString("FDWizard_RdButton_UserInstalledFiles", resourceCulture);
            }
        }

        public static string FDWizard_RdButton_VerificationFile {
            get {
                return ResourceManager.GetString("FDWizard_RdButton_VerificationFile", resourceCulture);
            }
        }

        public static string File_Downloaded_Failed_Message {
            get {
                return ResourceManager.GetString("File_Downloaded_Failed_Message", resourceCulture);
            }
        }

        public static string File_Downloaded_Success_Message {
            get {
                return ResourceManager.GetString("File_Downloaded_Success_Message", resourceCulture);
            }
        }

        public static string File_Removed_Success_Message {
            get {
                return ResourceManager.GetString("File_Removed_Success_Message", resourceCulture);
            }
        }

        public static string File_Saved_Status {
            get {
                return ResourceManager.GetString("File_Saved_Status", resourceCulture);
            }
        }

        public static string File_Select_Title_For_Import_Configuration {
            get {
                return ResourceManager.GetString("File_Select_Title_For_Import_Configuration", resourceCulture);
            }
        }

        public static string File_SOurceFileData_FileNotFound {
            get {
                return ResourceManager.GetString("File_SOurceFileData_FileNotFound", resourceCulture);
            }
        }

        public static string Files_Header_Text {
            get {
                return ResourceManager.GetString("Files_Header_Text", resourceCulture);
            }
        }

        public static string FileSubsystem_SelectedFileSize_Zero {
            get {
                return ResourceManager.GetString("FileSubsystem_SelectedFileSize_Zero", resourceCulture);
            }
        }

        public static string Filter_Button_ToolTip {
            get {
                return ResourceManager.GetString("Filter_Button_ToolTip", resourceCulture);
            }
        }

        public static string Filter_Clear_Filters {
            get {
                return ResourceManager.GetString("Filter_Clear_Filters", resourceCulture);
            }
        }

        public static string Filter_Connection_Type {
            get {
                return ResourceManager.GetString("Filter_Connection_Type", resourceCulture);
            }
        }

        public static string Filter_Model {
            get {
                return ResourceManager.GetString("Filter_Model", resourceCulture);
            }
        }

        public static string Filters_Text {
            get {
                return ResourceManager.GetString("Filters_Text", resourceCulture);
            }
        }

        public static string FindPrinter_FindNowButtonClick_couldnotstart {
            get {
                return ResourceManager.GetString("FindPrinter_FindNowButtonClick_couldnotstart", resourceCulture);
            }
        }

        public static string FindPrinters_Exception_CouldNotStartPrinter {
            get {
                return ResourceManager.GetString("FindPrinters_Exception_CouldNotStartPrinter", resourceCulture);
            }
        }

        public static string FindPrinters_HelpButton_Exception {
            get {
                return ResourceManager.GetString("FindPrinters_HelpButton_Exception", resourceCulture);
            }
        }

        public static string FindPrinters_Load_Exception_cannotLoad {
            get {
                return ResourceManager.GetString("FindPrinters_Load_Exception_cannotLoad", resourceCulture);
            }
        }

        public static string FindPrinters_Load_FindPrinters {
            get {
                return ResourceManager.GetString("FindPrinters_Load_FindPrinters", resourceCulture);
            }
        }

        public static string FindPrinters_OKButton_PrinterNotResponding {
            get {
                return ResourceManager.GetString("FindPrinters_OKButton_PrinterNotResponding", resourceCulture);
            }
        }

        public static string Firmware_Fail_Message {
            get {
                return ResourceManager.GetString("Firmware_Fail_Message", resourceCulture);
            }
        }

        public static string Firmware_Recommendation_Message {
            get {
                return ResourceManager.GetString("Firmware_Recommendation_Message", resourceCulture);
            }
        }

        public static string FirmwareFile_BrowseFile_InvalidFile {
            get {
                return ResourceManager.GetString("FirmwareFile_BrowseFile_InvalidFile", resourceCulture);
            }
        }

        public static string FirmwareInstaller_Flash_FileNotFoundException {
            get {
                return ResourceManager.GetString("FirmwareInstaller_Flash_FileNotFoundException", resourceCulture);
            }
        }

        public static string FirmwareInstaller_Flash_RestartingPrinter {
            get {
                return ResourceManager.GetString("FirmwareInstaller_Flash_RestartingPrinter", resourceCulture);
            }
        }

        public static string FloatParameter_Validation_Message {
            get {
                return ResourceManager.GetString("FloatParameter_Validation_Message", resourceCulture);
            }
        }

        public static string FloatParameterBase_DescriptionString {
            get {
                return ResourceManager.GetString("FloatParameterBase_DescriptionString", resourceCulture);
            }
        }

        public static string FloatParameterBase_Exception {
            get {
                return ResourceManager.GetString("FloatParameterBase_Exception", resourceCulture);
            }
        }

        public static string FONT {
            get {
                return ResourceManager.GetString("FONT", resourceCulture);
            }
        }

        public static string FONT_INSTAL_ON_PRINTER {
            get {
                return ResourceManager.GetString("FONT_INSTAL_ON_PRINTER", resourceCulture);
            }
        }

        public static string FONT_INSTALLED_ON_COMP {
            get {
                return ResourceManager.GetString("FONT_INSTALLED_ON_COMP", resourceCulture);
            }
        }

        public static string Font_List_FontName {
            get {
                return ResourceManager.GetString("Font_List_FontName", resourceCulture);
            }
        }

        public static string Font_List_Point {
            get {
                return ResourceManager.GetString("Font_List_Point", resourceCulture);
            }
        }

        public static string Font_List_Size {
            get {
                return ResourceManager.GetString("Font_List_Size", resourceCulture);
            }
        }

        public static string Font_ListLabel_Height {
            get {
                return ResourceManager.GetString("Font_ListLabel_Height", resourceCulture);
            }
        }

        public static string Font_ListLabel_Height_Inch {
            get {
                return ResourceManager.GetString("Font_ListLabel_Height_Inch", resourceCulture);
            }
        }

        public static string Font_ListLabel_Width {
            get {
                return ResourceManager.GetString("Font_ListLabel_Width", resourceCulture);
            }
        }

        public static string Font_ListLabel_Width_Inch {
            get {
                return ResourceManager.GetString("Font_ListLabel_Width_Inch", resourceCulture);
            }
        }

        public static string FontFromThePrinter {
            get {
                return ResourceManager.GetString("FontFromThePrinter", resourceCulture);
            }
        }

        public static string FontID_Range_ErrorMessage {
            get {
                return ResourceManager.GetString("FontID_Range_ErrorMessage", resourceCulture);
            }
        }

        public static string FontID_Range_Info {
            get {
                return ResourceManager.GetString("FontID_Range_Info", resourceCulture);
            }
        }

        public static string FontID_Range_Title {
            get {
                return ResourceManager.GetString("FontID_Range_Title", resourceCulture);
            }
        }

        public static string FontImage_List_FontID {
            get {
                return ResourceManager.GetString("FontImage_List_FontID", resourceCulture);
            }
        }

        public static string FontImage_List_Language {
            get {
                return ResourceManager.GetString("FontImage_List_Language", resourceCulture);
            }
        }

        public static string FontImage_List_ShortName {
            get {
                return ResourceManager.GetString("FontImage_List_ShortName", resourceCulture);
            }
        }

        public static string FontImage_List_Type {
            get {
                return ResourceManager.GetString("FontImage_List_Type", resourceCulture);
            }
        }

        public static string FontImage_ListLabel_Size {
            get {
                return ResourceManager.GetString("FontImage_ListLabel_Size", resourceCulture);
            }
        }

        public static string FontImageAPW_ListGrid_Name {
            get {
                return ResourceManager.GetString("FontImageAPW_ListGrid_Name", resourceCulture);
            }
        }

        public static string FontImageAPW_ListGrid_Status {
            get {
                return ResourceManager.GetString("FontImageAPW_ListGrid_Status", resourceCulture);
            }
        }

        public static string FontImageStatus_List_Downloaded {
            get {
                return ResourceManager.GetString("FontImageStatus_List_Downloaded", resourceCulture);
            }
        }

        public static string FontImageStatus_List_Internal {
            get {
                return ResourceManager.GetString("FontImageStatus_List_Internal", resourceCulture);
            }
        }

        public static string FontImageStatus_List_Pending {
            get {
                return ResourceManager.GetString("FontImageStatus_List_Pending", resourceCulture);
            }
        }

        public static string FUWizard_Label_Bootloader {
            get {
                return ResourceManager.GetString("FUWizard_Label_Bootloader", resourceCulture);
            }
        }

        public static string FUWizard_Label_Complete {
            get {
                return ResourceManager.GetString("FUWizard_Label_Complete", resourceCulture);
            }
        }

        public static string FUWizard_Label_CompleteFUWizard {
            get {
                return ResourceManager.GetString("FUWizard_Label_CompleteFUWizard", resourceCulture);
            }
        }

        public static string FUWizard_Label_Firmware {
            get {
                return ResourceManager.GetString("FUWizard_Label_Firmware", resourceCulture);
            }
        }

        public static string FUWizard_Label_From {
            get {
                return ResourceManager.GetString("FUWizard_Label_From", resourceCulture);
            }
        }

        public static string FUWizard_Label_Instruction {
            get {
                return ResourceManager.GetString("FUWizard_Label_Instruction", resourceCulture);
            }
        }

        public static string FUWizard_Label_Minute {
            get {
                return ResourceManager.GetString("FUWizard_Label_Minute", resourceCulture);
            }
        }

        public static string FUWizard_Label_Progress {
            get {
                return ResourceManager.GetString("FUWizard_Label_Progress", resourceCulture);
            }
        }

        public static string FUWizard_Label_ProgressBootloader {
            get {
                return ResourceManager.GetString("FUWizard_Label_ProgressBootloader", resourceCulture);
            }
        }

        public static string FUWizard_Label_Run {
            get {
                return ResourceManager.GetString("FUWizard_Label_Run", resourceCulture);
            }
        }

        public static string FUWizard_Label_RunBootloader {
            get {
                return ResourceManager.GetString("FUWizard_Label_RunBootloader", resourceCulture);
            }
        }

        public static string FUWizard_Label_SelectBootloader {
            get {
                return ResourceManager.GetString("FUWizard_Label_SelectBootloader", resourceCulture);
            }
        }

        public static string FUWizard_Label_SelectFirmware {
            get {
                return ResourceManager.GetString("FUWizard_Label_SelectFirmware", resourceCulture);
            }
        }

        public static string FUWizard_Label_Time {
            get {
                return ResourceManager.GetString("FUWizard_Label_Time", resourceCulture);
            }
        }

        public static string FUWizard_Label_To {
            get {
                return ResourceManager.GetString("FUWizard_Label_To", resourceCulture);
            }
        }

        public static string FUWizard_Label_ToBootloader {
            get {
                return ResourceManager.GetString("FUWizard_Label_ToBootloader", resourceCulture);
            }
        }

        public static string FUWizard_Label_Transfer {
            get {
                return ResourceManager.GetString("FUWizard_Label_Transfer", resourceCulture);
            }
        }

        public static string FUWizard_Label_TransferBootloader {
            get {
                return ResourceManager.GetString("FUWizard_Label_TransferBootloader", resourceCulture);
            }
        }

        public static string FUWizard_Label_Updating {
            get {
                return ResourceManager.GetString("FUWizard_Label_Updating", resourceCulture);
            }
        }

        public static string FUWizard_Label_UpdatingBootloader {
            get {
                return ResourceManager.GetString("FUWizard_Label_UpdatingBootloader", resourceCulture);
            }
        }

        public static string FUWizard_Label_Welcome {
            get {
                return ResourceManager.GetString("FUWizard_Label_Welcome", resourceCulture);
            }
        }

        public static string FUWizard_MsgLabel_NotRecognize {
            get {
                return ResourceManager.GetString("FUWizard_MsgLabel_NotRecognize", resourceCulture);
            }
        }

        public static string FUWizard_RadioButton_BootloaderUpdate {
            get {
                return ResourceManager.GetString("FUWizard_RadioButton_BootloaderUpdate", resourceCulture);
            }
        }

        public static string FUWizard_RadioButton_FirmwareUpdate {
            get {
                return ResourceManager.GetString("FUWizard_RadioButton_FirmwareUpdate", resourceCulture);
            }
        }

        public static string FW_Access_Hon_Tech_Support {
            get {
                return ResourceManager.GetString("FW_Access_Hon_Tech_Support", resourceCulture);
            }
        }

        public static string FW_BROWSE {
            get {
                return ResourceManager.GetString("FW_BROWSE", resourceCulture);
            }
        }

        public static string FW_Date {
            get {
                return ResourceManager.GetString("FW_Date", resourceCulture);
            }
        }

        public static string FW_Download_Current_file {
            get {
                return ResourceManager.GetString("FW_Download_Current_file", resourceCulture);
            }
        }

        public static string FW_File_Name {
            get {
                return ResourceManager.GetString("FW_File_Name", resourceCulture);
            }
        }

        public static string FW_Firmware_Version {
            get {
                return ResourceManager.GetString("FW_Firmware_Version", resourceCulture);
            }
        }

        public static string FW_Install_Manager_Tool {
            get {
                return ResourceManager.GetString("FW_Install_Manager_Tool", resourceCulture);
            }
        }

        public static string FW_Manual_Reboot {
            get {
                return ResourceManager.GetString("FW_Manual_Reboot", resourceCulture);
            }
        }

        public static string FW_Printer_Reboot {
            get {
                return ResourceManager.GetString("FW_Printer_Reboot", resourceCulture);
            }
        }

        public static string FW_Select_Software {
            get {
                return ResourceManager.GetString("FW_Select_Software", resourceCulture);
            }
        }

        public static string FW_Support_Download_Portal {
            get {
                return ResourceManager.GetString("FW_Support_Download_Portal", resourceCulture);
            }
        }

        public static string FW_Trasnferring_NewFW {
            get {
                return ResourceManager.GetString("FW_Trasnferring_NewFW", resourceCulture);
            }
        }

        public static string FW_Update {
            get {
                return ResourceManager.GetString("FW_Update", resourceCulture);
            }
        }

        public static string FW_Update_Cancel {
            get {
                return ResourceManager.GetString("FW_Update_Cancel", resourceCulture);
            }
        }

        public static string FW_Warning {
            get {
                return ResourceManager.GetString("FW_Warning", resourceCulture);
            }
        }

        public static string FW_Warning_Msg {
            get {
                return ResourceManager.GetString("FW_Warning_Msg", resourceCulture);
            }
        }

        public static string FWizard_Drag_And_Drop {
            get {
                return ResourceManager.GetString("FWizard_Drag_And_Drop", resourceCulture);
            }
        }

        public static string FWUpgrade_Download_FileTransferAbortError {
            get {
                return ResourceManager.GetString("FWUpgrade_Download_FileTransferAbortError", resourceCulture);
            }
        }

        public static string FWWizard_Download_BLUpdateComplete {
            get {
                return ResourceManager.GetString("FWWizard_Download_BLUpdateComplete", resourceCulture);
            }
        }

        public static string FWWizard_Download_DeviceRebootComplete {
            get {
                return ResourceManager.GetString("FWWizard_Download_DeviceRebootComplete", resourceCulture);
            }
        }

        public static string FWWizard_Download_Enter_ErrorWhenEnteringDialog {
            get {
                return ResourceManager.GetString("FWWizard_Download_Enter_ErrorWhenEnteringDialog", resourceCulture);
            }
        }

        public static string FWWizard_Download_FWUpdateAborted {
            get {
                return ResourceManager.GetString("FWWizard_Download_FWUpdateAborted", resourceCulture);
            }
        }

        public static string FWWizard_DOwnload_FWUpdateComplete {
            get {
                return ResourceManager.GetString("FWWizard_DOwnload_FWUpdateComplete", resourceCulture);
            }
        }

        public static string FWWizard_Download_StopBootloader {
            get {
                return ResourceManager.GetString("FWWizard_Download_StopBootloader", resourceCulture);
            }
        }

        public static string FWWizard_Download_StopButtonClick {
            get {
                return ResourceManager.GetString("FWWizard_Download_StopButtonClick", resourceCulture);
            }
        }

        public static string General_Button_Continue {
            get {
                return ResourceManager.GetString("General_Button_Continue", resourceCulture);
            }
        }

        public static string General_Button_Stop {
            get {
                return ResourceManager.GetString("General_Button_Stop", resourceCulture);
            }
        }

        public static string General_GridLabel_IPAddress {
            get {
                return ResourceManager.GetString("General_GridLabel_IPAddress", resourceCulture);
            }
        }

        public static string General_MsgBody_NotEnoughMemory {
            get {
                return ResourceManager.GetString("General_MsgBody_NotEnoughMemory", resourceCulture);
            }
        }

        public static string General_RadioButton_Ethernet {
            get {
                return ResourceManager.GetString("General_RadioButton_Ethernet", resourceCulture);
            }
        }

        public static string General_RadioButton_Network {
            get {
                return ResourceManager.GetString("General_RadioButton_Network", resourceCulture);
            }
        }

        public static string General_RadioButton_USB {
            get {
                return ResourceManager.GetString("General_RadioButton_USB", resourceCulture);
            }
        }

        public static string General_RadioButton_Wireless {
            get {
                return ResourceManager.GetString("General_RadioButton_Wireless", resourceCulture);
            }
        }

        public static string General_RadioButtonLabel_Serial {
            get {
                return ResourceManager.GetString("General_RadioButtonLabel_Serial", resourceCulture);
            }
        }

        public static string General_String_Busy {
            get {
                return ResourceManager.GetString("General_String_Busy", resourceCulture);
            }
        }

        public static string General_String_Confirm {
            get {
                return ResourceManager.GetString("General_String_Confirm", resourceCulture);
            }
        }

        public static string General_String_Disconnected {
            get {
                return ResourceManager.GetString("General_String_Disconnected", resourceCulture);
            }
        }

        public static string General_String_Down {
            get {
                return ResourceManager.GetString("General_String_Down", resourceCulture);
            }
        }

        public static string General_String_Error {
            get {
                return ResourceManager.GetString("General_String_Error", resourceCulture);
            }
        }

        public static string General_String_ID {
            get {
                return ResourceManager.GetString("General_String_ID", resourceCulture);
            }
        }

        public static string General_String_Idle {
            get {
                return ResourceManager.GetString("General_String_Idle", resourceCulture);
            }
        }

        public static string General_String_Name {
            get {
                return ResourceManager.GetString("General_String_Name", resourceCulture);
            }
        }

        public static string General_String_Other {
            get {
                return ResourceManager.GetString("General_String_Other", resourceCulture);
            }
        }

        public static string General_String_Ready {
            get {
                return ResourceManager.GetString("General_String_Ready", resourceCulture);
            }
        }

        public static string General_String_Running {
            get {
                return ResourceManager.GetString("General_String_Running", resourceCulture);
            }
        }

        public static string General_String_Setup {
            get {
                return ResourceManager.GetString("General_String_Setup", resourceCulture);
            }
        }

        public static string General_String_Testing {
            get {
                return ResourceManager.GetString("General_String_Testing", resourceCulture);
            }
        }
    }
}

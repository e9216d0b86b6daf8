namespace PrintSet6.Resources {
    public partial class PrintSetResources {
        
        public static string RadioButtonContentAutomatic {
            get {
                return ResourceManager.GetString("RadioButtonContentAutomatic", resourceCulture);
            }
        }
        
        public static string RadioButtonContentManual {
            get {
                return ResourceManager.GetString("RadioButtonContentManual", resourceCulture);
            }
        }

        public static string Range_Text {
            get {
                return ResourceManager.GetString("Range_Text", resourceCulture);
            }
        }
        
        public static string Reboot_Printer_Confirmation_Message {
            get {
                return ResourceManager.GetString("Reboot_Printer_Confirmation_Message", resourceCulture);
            }
        }
        
        public static string Reboot_Printer_PlaceHolder_Text {
            get {
                return ResourceManager.GetString("Reboot_Printer_PlaceHolder_Text", resourceCulture);
            }
        }
        
        public static string Refresh_Label_MsgBody {
            get {
                return ResourceManager.GetString("Refresh_Label_MsgBody", resourceCulture);
            }
        }
        
        public static string RefreshApply_Label_MsgTitle {
            get {
                return ResourceManager.GetString("RefreshApply_Label_MsgTitle", resourceCulture);
            }
        }
        
        public static string Remove_Printer_TextBlock {
            get {
                return ResourceManager.GetString("Remove_Printer_TextBlock", resourceCulture);
            }
        }
        
        public static string RemoveFile {
            get {
                return ResourceManager.GetString("RemoveFile", resourceCulture);
            }
        }
        
        public static string RemoveFileConfirmationMessage {
            get {
                return ResourceManager.GetString("RemoveFileConfirmationMessage", resourceCulture);
            }
        }
        
        public static string RemoveFileSuccessHeader {
            get {
                return ResourceManager.GetString("RemoveFileSuccessHeader", resourceCulture);
            }
        }
        
        public static string RemoveFont_Title {
            get {
                return ResourceManager.GetString("RemoveFont_Title", resourceCulture);
            }
        }
        
        public static string RemoveFontMessage {
            get {
                return ResourceManager.GetString("RemoveFontMessage", resourceCulture);
            }
        }
        
        public static string RemoveImage_Title {
            get {
                return ResourceManager.GetString("RemoveImage_Title", resourceCulture);
            }
        }
        
        public static string RemoveImageMessage {
            get {
                return ResourceManager.GetString("RemoveImageMessage", resourceCulture);
            }
        }
        
        public static string RemovePrinterGroupTextBlock {
            get {
                return ResourceManager.GetString("RemovePrinterGroupTextBlock", resourceCulture);
            }
        }
        
        public static string RenamePrinter {
            get {
                return ResourceManager.GetString("RenamePrinter", resourceCulture);
            }
        }
        
        public static string RenamePrinterGroup {
            get {
                return ResourceManager.GetString("RenamePrinterGroup", resourceCulture);
            }
        }
        
        public static string Repeat_job_every_text_block_text {
            get {
                return ResourceManager.GetString("Repeat_job_every_text_block_text", resourceCulture);
            }
        }
        
        public static string Report_Generate_Failure_Message {
            get {
                return ResourceManager.GetString("Report_Generate_Failure_Message", resourceCulture);
            }
        }
        
        public static string Report_Generate_Success_Message {
            get {
                return ResourceManager.GetString("Report_Generate_Success_Message", resourceCulture);
            }
        }
        
        public static string ResourceCol_Add_Exception {
            get {
                return ResourceManager.GetString("ResourceCol_Add_Exception", resourceCulture);
            }
        }
        
        public static string ResourceCol_CopyData_ApplicationException {
            get {
                return ResourceManager.GetString("ResourceCol_CopyData_ApplicationException", resourceCulture);
            }
        }
        
        public static string Result_Text {
            get {
                return ResourceManager.GetString("Result_Text", resourceCulture);
            }
        }
        
        public static string RFID_Calibration_text {
            get {
                return ResourceManager.GetString("RFID_Calibration_text", resourceCulture);
            }
        }
        
        public static string Run_Diagnostics_Text {
            get {
                return ResourceManager.GetString("Run_Diagnostics_Text", resourceCulture);
            }
        }
        
        public static string SaveDlg_MsgBody_FileExist {
            get {
                return ResourceManager.GetString("SaveDlg_MsgBody_FileExist", resourceCulture);
            }
        }
        
        public static string SaveDlg_MsgBody_InputFileName {
            get {
                return ResourceManager.GetString("SaveDlg_MsgBody_InputFileName", resourceCulture);
            }
        }
        
        public static string SaveDlg_MsgBody_PathNotExist {
            get {
                return ResourceManager.GetString("SaveDlg_MsgBody_PathNotExist", resourceCulture);
            }
        }
        
        public static string SaxSerialPort_DataBits_Exception {
            get {
                return ResourceManager.GetString("SaxSerialPort_DataBits_Exception", resourceCulture);
            }
        }
        
        public static string SaxSerialPort_InvalidOption {
            get {
                return ResourceManager.GetString("SaxSerialPort_InvalidOption", resourceCulture);
            }
        }
        
        public static string SaxSerialPort_Open_PortAlreadyOpen {
            get {
                return ResourceManager.GetString("SaxSerialPort_Open_PortAlreadyOpen", resourceCulture);
            }
        }
        
        public static string SaxSerialPort_OptionNotSupported_Exception {
            get {
                return ResourceManager.GetString("SaxSerialPort_OptionNotSupported_Exception", resourceCulture);
            }
        }
        
        public static string SaxSerialPort_StopBitOption_Exception {
            get {
                return ResourceManager.GetString("SaxSerialPort_StopBitOption_Exception", resourceCulture);
            }
        }
        
        public static string SaxSerialPort_UnsupportedParity_Exception {
            get {
                return ResourceManager.GetString("SaxSerialPort_UnsupportedParity_Exception", resourceCulture);
            }
        }
        
        public static string Screen_Calibration_text {
            get {
                return ResourceManager.GetString("Screen_Calibration_text", resourceCulture);
            }
        }
        
        public static string Script_Text {
            get {
                return ResourceManager.GetString("Script_Text", resourceCulture);
            }
        }
        
        public static string Search_Certificate_PlaceHolder {
            get {
                return ResourceManager.GetString("Search_Certificate_PlaceHolder", resourceCulture);
            }
        }
        
        public static string Search_Fonts {
            get {
                return ResourceManager.GetString("Search_Fonts", resourceCulture);
            }
        }
        
        public static string Search_Images {
            get {
                return ResourceManager.GetString("Search_Images", resourceCulture);
            }
        }
        
        public static string Search_Printers {
            get {
                return ResourceManager.GetString("Search_Printers", resourceCulture);
            }
        }
        
        public static string Search_Result_Header_Text {
            get {
                return ResourceManager.GetString("Search_Result_Header_Text", resourceCulture);
            }
        }
        
        public static string Searching_Status_Text {
            get {
                return ResourceManager.GetString("Searching_Status_Text", resourceCulture);
            }
        }
        
        public static string SearchTypeTextBlock {
            get {
                return ResourceManager.GetString("SearchTypeTextBlock", resourceCulture);
            }
        }
        
        public static string seconds_for_text_block_text {
            get {
                return ResourceManager.GetString("seconds_for_text_block_text", resourceCulture);
            }
        }
        
        public static string Secure_Channel {
            get {
                return ResourceManager.GetString("Secure_Channel", resourceCulture);
            }
        }
        
        public static string Secure_Communication_Suggestion {
            get {
                return ResourceManager.GetString("Secure_Communication_Suggestion", resourceCulture);
            }
        }
        
        public static string SecureChannel_Change_ConnectionLost {
            get {
                return ResourceManager.GetString("SecureChannel_Change_ConnectionLost", resourceCulture);
            }
        }
        
        public static string SecureChannel_Change_Setup_AutoConnection_Failed {
            get {
                return ResourceManager.GetString("SecureChannel_Change_Setup_AutoConnection_Failed", resourceCulture);
            }
        }
        
        public static string SecureChannel_Change_Setup_AutoConnection_Successful {
            get {
                return ResourceManager.GetString("SecureChannel_Change_Setup_AutoConnection_Successful", resourceCulture);
            }
        }
        
        public static string SecureCommunicationHeader {
            get {
                return ResourceManager.GetString("SecureCommunicationHeader", resourceCulture);
            }
        }
        
        public static string SecureCommunicationPasswordLabel {
            get {
                return ResourceManager.GetString("SecureCommunicationPasswordLabel", resourceCulture);
            }
        }
        
        public static string SecureCommunicationPasswordValidationError {
            get {
                return ResourceManager.GetString("SecureCommunicationPasswordValidationError", resourceCulture);
            }
        }
        
        public static string SecureCommunicationUsernameLabel {
            get {
                return ResourceManager.GetString("SecureCommunicationUsernameLabel", resourceCulture);
            }
        }
        
        public static string SecureCommunicationUsernameValidationError {
            get {
                return ResourceManager.GetString("SecureCommunicationUsernameValidationError", resourceCulture);
            }
        }
        
        public static string Security_Assessment_Header {
            get {
                return ResourceManager.GetString("Security_Assessment_Header", resourceCulture);
            }
        }
        
        public static string Security_Assessment_Report_Text {
            get {
                return ResourceManager.GetString("Security_Assessment_Report_Text", resourceCulture);
            }
        }
        
        public static string Security_Risks_Text {
            get {
                return ResourceManager.GetString("Security_Risks_Text", resourceCulture);
            }
        }
        
        public static string Select_A_File_DialogBox {
            get {
                return ResourceManager.GetString("Select_A_File_DialogBox", resourceCulture);
            }
        }
        
        public static string Select_Calibration_text {
            get {
                return ResourceManager.GetString("Select_Calibration_text", resourceCulture);
            }
        }
        
        public static string Select_Encoding_Header {
            get {
                return ResourceManager.GetString("Select_Encoding_Header", resourceCulture);
            }
        }
        
        public static string Select_File_Header {
            get {
                return ResourceManager.GetString("Select_File_Header", resourceCulture);
            }
        }
        
        public static string Select_File_Type_Header_Text {
            get {
                return ResourceManager.GetString("Select_File_Type_Header_Text", resourceCulture);
            }
        }
        
        public static string Select_Image_File {
            get {
                return ResourceManager.GetString("Select_Image_File", resourceCulture);
            }
        }
        
        public static string SelectFirmwareFile_Header_Text {
            get {
                return ResourceManager.GetString("SelectFirmwareFile_Header_Text", resourceCulture);
            }
        }
        
        public static string SelectTheBestLabel_OnWizardFinish_UnableToCancelWizard {
            get {
                return ResourceManager.GetString("SelectTheBestLabel_OnWizardFinish_UnableToCancelWizard", resourceCulture);
            }
        }
        
        public static string Serial_Or_Virtual_COM_Text {
            get {
                return ResourceManager.GetString("Serial_Or_Virtual_COM_Text", resourceCulture);
            }
        }
        
        public static string SerialCommAdv_CtlValidating_ValueNotAccepted {
            get {
                return ResourceManager.GetString("SerialCommAdv_CtlValidating_ValueNotAccepted", resourceCulture);
            }
        }
        
        public static string SerialParamaters_ListComPorts {
            get {
                return ResourceManager.GetString("SerialParamaters_ListComPorts", resourceCulture);
            }
        }
        
        public static string SerialParameters_Databits_IndexChanged {
            get {
                return ResourceManager.GetString("SerialParameters_Databits_IndexChanged", resourceCulture);
            }
        }
        
        public static string Services_Text {
            get {
                return ResourceManager.GetString("Services_Text", resourceCulture);
            }
        }
        
        public static string Set_Up_New_Printer_InfoLabel {
            get {
                return ResourceManager.GetString("Set_Up_New_Printer_InfoLabel", resourceCulture);
            }
        }
        
        public static string Set_Up_New_Printer_PrinterDetailText {
            get {
                return ResourceManager.GetString("Set_Up_New_Printer_PrinterDetailText", resourceCulture);
            }
        }
        
        public static string Set_Up_New_Printer_PrintSetSuccessfulText {
            get {
                return ResourceManager.GetString("Set_Up_New_Printer_PrintSetSuccessfulText", resourceCulture);
            }
        }
        
        public static string Set_Up_New_Printer_Text_Device_Found {
            get {
                return ResourceManager.GetString("Set_Up_New_Printer_Text_Device_Found", resourceCulture);
            }
        }
        
        public static string Set_Up_New_Printer_Text_Import_Congiguration_File {
            get {
                return ResourceManager.GetString("Set_Up_New_Printer_Text_Import_Congiguration_File", resourceCulture);
            }
        }
        
        public static string Set_XSim_Attributes_Text {
            get {
                return ResourceManager.GetString("Set_XSim_Attributes_Text", resourceCulture);
            }
        }
        
        public static string Settings_ApplicationDataDirectory_DirectoryNotFound_End {
            get {
                return ResourceManager.GetString("Settings_ApplicationDataDirectory_DirectoryNotFound_End", resourceCulture);
            }
        }
        
        public static string Settings_ApplicationDataDirectory_DirectoryNotFound_Start {
            get {
                return ResourceManager.GetString("Settings_ApplicationDataDirectory_DirectoryNotFound_Start", resourceCulture);
            }
        }
        
        public static string ShowAdvancedOptionsCheckbox {
            get {
                return ResourceManager.GetString("ShowAdvancedOptionsCheckbox", resourceCulture);
            }
        }
        
        public static string Splash_Loading_Assembly {
            get {
                return ResourceManager.GetString("Splash_Loading_Assembly", resourceCulture);
            }
        }
        
        public static string SPlash_PrintSet5_Welcome_Msg {
            get {
                return ResourceManager.GetString("SPlash_PrintSet5_Welcome_Msg", resourceCulture);
            }
        }
        
        public static string Start_Text {
            get {
                return ResourceManager.GetString("Start_Text", resourceCulture);
            }
        }
        
        public static string Status_Printer_Group_Added_Success {
            get {
                return ResourceManager.GetString("Status_Printer_Group_Added_Success", resourceCulture);
            }
        }
        
        public static string StringParameterBase_DescriptionString {
            get {
                return ResourceManager.GetString("StringParameterBase_DescriptionString", resourceCulture);
            }
        }
        
        public static string SubsystemDialogBase_ControlValidated_InvalidValue {
            get {
                return ResourceManager.GetString("SubsystemDialogBase_ControlValidated_InvalidValue", resourceCulture);
            }
        }
        
        public static string SubsystemDialogBase_ControlValidated_MinimumFourCharacterPIN {
            get {
                return ResourceManager.GetString("SubsystemDialogBase_ControlValidated_MinimumFourCharacterPIN", resourceCulture);
            }
        }
        
        public static string Success_Header {
            get {
                return ResourceManager.GetString("Success_Header", resourceCulture);
            }
        }
        
        public static string Successful_Message_Text {
            get {
                return ResourceManager.GetString("Successful_Message_Text", resourceCulture);
            }
        }
        
        public static string Suffix_Preference {
            get {
                return ResourceManager.GetString("Suffix_Preference", resourceCulture);
            }
        }
        
        public static string System_Memory_RAM_Flash_Free {
            get {
                return ResourceManager.GetString("System_Memory_RAM_Flash_Free", resourceCulture);
            }
        }
        
        public static string SystemInfo_FailedToCopyParameterError {
            get {
                return ResourceManager.GetString("SystemInfo_FailedToCopyParameterError", resourceCulture);
            }
        }
        
        public static string TabClock_CheckBox_SetDateTime {
            get {
                return ResourceManager.GetString("TabClock_CheckBox_SetDateTime", resourceCulture);
            }
        }
        
        public static string TabMedia_Group_PrintArea {
            get {
                return ResourceManager.GetString("TabMedia_Group_PrintArea", resourceCulture);
            }
        }
        
        public static string TabMedia_Label_Length {
            get {
                return ResourceManager.GetString("TabMedia_Label_Length", resourceCulture);
            }
        }
        
        public static string TabMedia_Label_Margin {
            get {
                return ResourceManager.GetString("TabMedia_Label_Margin", resourceCulture);
            }
        }
        
        public static string TabMedia_Label_PrintArea {
            get {
                return ResourceManager.GetString("TabMedia_Label_PrintArea", resourceCulture);
            }
        }
        
        public static string TabMedia_Label_Width {
            get {
                return ResourceManager.GetString("TabMedia_Label_Width", resourceCulture);
            }
        }
        
        public static string Task_String_Description {
            get {
                return ResourceManager.GetString("Task_String_Description", resourceCulture);
            }
        }
        
        public static string TextBlockTextOptional {
            get {
                return ResourceManager.GetString("TextBlockTextOptional", resourceCulture);
            }
        }
        
        public static string TimeOut_Exception {
            get {
                return ResourceManager.GetString("TimeOut_Exception", resourceCulture);
            }
        }
        
        public static string Times_Server_Text {
            get {
                return ResourceManager.GetString("Times_Server_Text", resourceCulture);
            }
        }
        
        public static string times_text {
            get {
                return ResourceManager.GetString("times_text", resourceCulture);
            }
        }
        
        public static string Tools_SubMenu_Header {
            get {
                return ResourceManager.GetString("Tools_SubMenu_Header", resourceCulture);
            }
        }
        
        public static string transfering_firmware {
            get {
                return ResourceManager.GetString("transfering_firmware", resourceCulture);
            }
        }
        
        public static string Unable_To_Add_Printer_Text {
            get {
                return ResourceManager.GetString("Unable_To_Add_Printer_Text", resourceCulture);
            }
        }
        
        public static string Unable_To_Refresh_Printers {
            get {
                return ResourceManager.GetString("Unable_To_Refresh_Printers", resourceCulture);
            }
        }
        
        public static string UnsavedModalContent {
            get {
                return ResourceManager.GetString("UnsavedModalContent", resourceCulture);
            }
        }
        
        public static string UnsavedModalHeader {
            get {
                return ResourceManager.GetString("UnsavedModalHeader", resourceCulture);
            }
        }
        
        public static string Upload_Certificate_Fail_Status {
            get {
                return ResourceManager.GetString("Upload_Certificate_Fail_Status", resourceCulture);
            }
        }
        
        public static string Upload_Header_Text {
            get {
                return ResourceManager.GetString("Upload_Header_Text", resourceCulture);
            }
        }
        
        public static string UploadFileSuccessHeader {
            get {
                return ResourceManager.GetString("UploadFileSuccessHeader", resourceCulture);
            }
        }
        
        public static string UploadFileSuccessMessage {
            get {
                return ResourceManager.GetString("UploadFileSuccessMessage", resourceCulture);
            }
        }
        
        public static string Uploading_File_Text {
            get {
                return ResourceManager.GetString("Uploading_File_Text", resourceCulture);
            }
        }
        
        public static string Uploading_Image_File {
            get {
                return ResourceManager.GetString("Uploading_Image_File", resourceCulture);
            }
        }
        
        public static string Uploading_Text {
            get {
                return ResourceManager.GetString("Uploading_Text", resourceCulture);
            }
        }
        
        public static string USB_Connection_ensure_message {
            get {
                return ResourceManager.GetString("USB_Connection_ensure_message", resourceCulture);
            }
        }
        
        public static string USB_Port_Open_Failed {
            get {
                return ResourceManager.GetString("USB_Port_Open_Failed", resourceCulture);
            }
        }
        
        public static string USBConnection_ChangeSettings_OnlyUSBInfoSupported {
            get {
                return ResourceManager.GetString("USBConnection_ChangeSettings_OnlyUSBInfoSupported", resourceCulture);
            }
        }
        
        public static string USBPort_Open_PrinterNotConnected {
            get {
                return ResourceManager.GetString("USBPort_Open_PrinterNotConnected", resourceCulture);
            }
        }
        
        public static string USBPort_Open_RemovePrintJObs {
            get {
                return ResourceManager.GetString("USBPort_Open_RemovePrintJObs", resourceCulture);
            }
        }
        
        public static string USBPrinterModel_OnWizardNext_Exception {
            get {
                return ResourceManager.GetString("USBPrinterModel_OnWizardNext_Exception", resourceCulture);
            }
        }
        
        public static string User_Account_Empty {
            get {
                return ResourceManager.GetString("User_Account_Empty", resourceCulture);
            }
        }
        
        public static string User_Authen_Failed {
            get {
                return ResourceManager.GetString("User_Authen_Failed", resourceCulture);
            }
        }
        
        public static string Validate_Certificate_Failed {
            get {
                return ResourceManager.GetString("Validate_Certificate_Failed", resourceCulture);
            }
        }
        
        public static string Value_Range_Text {
            get {
                return ResourceManager.GetString("Value_Range_Text", resourceCulture);
            }
        }
        
        public static string Virtual_COM_DM_Text {
            get {
                return ResourceManager.GetString("Virtual_COM_DM_Text", resourceCulture);
            }
        }
        
        public static string Visit_Honeywell_Site_Text {
            get {
                return ResourceManager.GetString("Visit_Honeywell_Site_Text", resourceCulture);
            }
        }
        
        public static string Warning_PopUp_Connection_Message {
            get {
                return ResourceManager.GetString("Warning_PopUp_Connection_Message", resourceCulture);
            }
        }
        
        public static string Warning_Unable_to_connect {
            get {
                return ResourceManager.GetString("Warning_Unable_to_connect", resourceCulture);
            }
        }
        
        public static string Wired_Ethernet_Text {
            get {
                return ResourceManager.GetString("Wired_Ethernet_Text", resourceCulture);
            }
        }
        
        public static string Wireless_Button_Browse {
            get {
                return ResourceManager.GetString("Wireless_Button_Browse", resourceCulture);
            }
        }
        
        public static string Wireless_Button_ViewInfo {
            get {
                return ResourceManager.GetString("Wireless_Button_ViewInfo", resourceCulture);
            }
        }
        
        public static string Wireless_CheckBox_AcqPAC {
            get {
                return ResourceManager.GetString("Wireless_CheckBox_AcqPAC", resourceCulture);
            }
        }
        
        public static string Wireless_Group_CA {
            get {
                return ResourceManager.GetString("Wireless_Group_CA", resourceCulture);
            }
        }
        
        public static string Wireless_Group_PAC {
            get {
                return ResourceManager.GetString("Wireless_Group_PAC", resourceCulture);
            }
        }
        
        public static string Wireless_Label_Passphrase {
            get {
                return ResourceManager.GetString("Wireless_Label_Passphrase", resourceCulture);
            }
        }
        
        public static string Wireless_Label_Path {
            get {
                return ResourceManager.GetString("Wireless_Label_Path", resourceCulture);
            }
        }
        
        public static string Wireless_MsgBody_NotSupport {
            get {
                return ResourceManager.GetString("Wireless_MsgBody_NotSupport", resourceCulture);
            }
        }
        
        public static string Wireless_MsgBody_SelectCACertificate {
            get {
                return ResourceManager.GetString("Wireless_MsgBody_SelectCACertificate", resourceCulture);
            }
        }
        
        public static string Wireless_MsgBody_SelectClientCertificate {
            get {
                return ResourceManager.GetString("Wireless_MsgBody_SelectClientCertificate", resourceCulture);
            }
        }
        
        public static string Wireless_MsgBody_SelectClientKey {
            get {
                return ResourceManager.GetString("Wireless_MsgBody_SelectClientKey", resourceCulture);
            }
        }
        
        public static string Wireless_MsgBody_SelectPAC {
            get {
                return ResourceManager.GetString("Wireless_MsgBody_SelectPAC", resourceCulture);
            }
        }
        
        public static string Wireless_Network_Text {
            get {
                return ResourceManager.GetString("Wireless_Network_Text", resourceCulture);
            }
        }
        
        public static string Wireless_RdButton_CurrentCA {
            get {
                return ResourceManager.GetString("Wireless_RdButton_CurrentCA", resourceCulture);
            }
        }
        
        public static string Wireless_RdButton_CurrentKey {
            get {
                return ResourceManager.GetString("Wireless_RdButton_CurrentKey", resourceCulture);
            }
        }
        
        public static string Wireless_RdButton_CurrentPAC {
            get {
                return ResourceManager.GetString("Wireless_RdButton_CurrentPAC", resourceCulture);
            }
        }
        
        public static string Wireless_RdButton_DefaultCA {
            get {
                return ResourceManager.GetString("Wireless_RdButton_DefaultCA", resourceCulture);
            }
        }
        
        public static string Wireless_RdButton_DownloadCA {
            get {
                return ResourceManager.GetString("Wireless_RdButton_DownloadCA", resourceCulture);
            }
        }
        
        public static string Wireless_RdButton_DownloadKey {
            get {
                return ResourceManager.GetString("Wireless_RdButton_DownloadKey", resourceCulture);
            }
        }
        
        public static string Wireless_RdButton_DownloadPAC {
            get {
                return ResourceManager.GetString("Wireless_RdButton_DownloadPAC", resourceCulture);
            }
        }
        
        public static string Wireless_Tab_ClientCetificate {
            get {
                return ResourceManager.GetString("Wireless_Tab_ClientCetificate", resourceCulture);
            }
        }
        
        public static string Wireless_Tab_ClientKey {
            get {
                return ResourceManager.GetString("Wireless_Tab_ClientKey", resourceCulture);
            }
        }
        
        public static string WirelessWizard_ToolTip {
            get {
                return ResourceManager.GetString("WirelessWizard_ToolTip", resourceCulture);
            }
        }
        
        public static string Wizard_Button_Finish {
            get {
                return ResourceManager.GetString("Wizard_Button_Finish", resourceCulture);
            }
        }
        
        public static string Wizard_Complete {
            get {
                return ResourceManager.GetString("Wizard_Complete", resourceCulture);
            }
        }
        
        public static string Wizard_Group_PrinterInfo {
            get {
                return ResourceManager.GetString("Wizard_Group_PrinterInfo", resourceCulture);
            }
        }
        
        public static string Wizard_Group_Progress {
            get {
                return ResourceManager.GetString("Wizard_Group_Progress", resourceCulture);
            }
        }
        
        public static string Wizard_Label_ApplyChange {
            get {
                return ResourceManager.GetString("Wizard_Label_ApplyChange", resourceCulture);
            }
        }
        
        public static string Wizard_Label_ApplySetting {
            get {
                return ResourceManager.GetString("Wizard_Label_ApplySetting", resourceCulture);
            }
        }
        
        public static string Wizard_Label_BootloaderVer {
            get {
                return ResourceManager.GetString("Wizard_Label_BootloaderVer", resourceCulture);
            }
        }
        
        public static string Wizard_Label_CommLanguage {
            get {
                return ResourceManager.GetString("Wizard_Label_CommLanguage", resourceCulture);
            }
        }
        
        public static string Wizard_Label_ConnInfo {
            get {
                return ResourceManager.GetString("Wizard_Label_ConnInfo", resourceCulture);
            }
        }
        
        public static string Wizard_Label_Continue {
            get {
                return ResourceManager.GetString("Wizard_Label_Continue", resourceCulture);
            }
        }
        
        public static string Wizard_Label_Darkness {
            get {
                return ResourceManager.GetString("Wizard_Label_Darkness", resourceCulture);
            }
        }
        
        public static string Wizard_Label_Finish {
            get {
                return ResourceManager.GetString("Wizard_Label_Finish", resourceCulture);
            }
        }
        
        public static string Wizard_Label_FirmwareVer {
            get {
                return ResourceManager.GetString("Wizard_Label_FirmwareVer", resourceCulture);
            }
        }
        
        public static string Wizard_Label_Printing {
            get {
                return ResourceManager.GetString("Wizard_Label_Printing", resourceCulture);
            }
        }
        
        public static string Wizard_Refreshing {
            get {
                return ResourceManager.GetString("Wizard_Refreshing", resourceCulture);
            }
        }
        
        public static string WSWizard_AnonymousName {
            get {
                return ResourceManager.GetString("WSWizard_AnonymousName", resourceCulture);
            }
        }
        
        public static string WSWizard_Association {
            get {
                return ResourceManager.GetString("WSWizard_Association", resourceCulture);
            }
        }
        
        public static string WSWizard_AutoProvisioning {
            get {
                return ResourceManager.GetString("WSWizard_AutoProvisioning", resourceCulture);
            }
        }
        
        public static string WSWizard_Band {
            get {
                return ResourceManager.GetString("WSWizard_Band", resourceCulture);
            }
        }
        
        public static string WSWizard_BreadCrumb {
            get {
                return ResourceManager.GetString("WSWizard_BreadCrumb", resourceCulture);
            }
        }
        
        public static string WSWizard_CACertificate {
            get {
                return ResourceManager.GetString("WSWizard_CACertificate", resourceCulture);
            }
        }
        
        public static string WSWizard_Channel {
            get {
                return ResourceManager.GetString("WSWizard_Channel", resourceCulture);
            }
        }
        
        public static string WSWizard_ClientCertificate {
            get {
                return ResourceManager.GetString("WSWizard_ClientCertificate", resourceCulture);
            }
        }
        
        public static string WSWizard_ConfirmMessage {
            get {
                return ResourceManager.GetString("WSWizard_ConfirmMessage", resourceCulture);
            }
        }
        
        public static string WSWizard_ConnectToNetwork {
            get {
                return ResourceManager.GetString("WSWizard_ConnectToNetwork", resourceCulture);
            }
        }
        
        public static string WSWizard_DefaultRouter {
            get {
                return ResourceManager.GetString("WSWizard_DefaultRouter", resourceCulture);
            }
        }
        
        public static string WSWizard_DefaultRouterSample {
            get {
                return ResourceManager.GetString("WSWizard_DefaultRouterSample", resourceCulture);
            }
        }
        
        public static string WSWizard_DualBand {
            get {
                return ResourceManager.GetString("WSWizard_DualBand", resourceCulture);
            }
        }
        
        public static string WSWizard_EAP_FAST {
            get {
                return ResourceManager.GetString("WSWizard_EAP_FAST", resourceCulture);
            }
        }
        
        public static string WSWizard_EnterSSID {
            get {
                return ResourceManager.GetString("WSWizard_EnterSSID", resourceCulture);
            }
        }
        
        public static string WSWizard_InnerAuthentication {
            get {
                return ResourceManager.GetString("WSWizard_InnerAuthentication", resourceCulture);
            }
        }
        
        public static string WSWizard_IPAddressSample {
            get {
                return ResourceManager.GetString("WSWizard_IPAddressSample", resourceCulture);
            }
        }
        
        public static string WSWizard_IPv4Parameters {
            get {
                return ResourceManager.GetString("WSWizard_IPv4Parameters", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_ApplyWireless {
            get {
                return ResourceManager.GetString("WSWizard_Label_ApplyWireless", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_CA {
            get {
                return ResourceManager.GetString("WSWizard_Label_CA", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_Client {
            get {
                return ResourceManager.GetString("WSWizard_Label_Client", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_Complete {
            get {
                return ResourceManager.GetString("WSWizard_Label_Complete", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_CompleteWireless {
            get {
                return ResourceManager.GetString("WSWizard_Label_CompleteWireless", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_EnterSSID {
            get {
                return ResourceManager.GetString("WSWizard_Label_EnterSSID", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_Instruction {
            get {
                return ResourceManager.GetString("WSWizard_Label_Instruction", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_Key {
            get {
                return ResourceManager.GetString("WSWizard_Label_Key", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_PAC {
            get {
                return ResourceManager.GetString("WSWizard_Label_PAC", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_Security {
            get {
                return ResourceManager.GetString("WSWizard_Label_Security", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_SelectCA {
            get {
                return ResourceManager.GetString("WSWizard_Label_SelectCA", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_SelectClient {
            get {
                return ResourceManager.GetString("WSWizard_Label_SelectClient", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_SelectKey {
            get {
                return ResourceManager.GetString("WSWizard_Label_SelectKey", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_SelectPAC {
            get {
                return ResourceManager.GetString("WSWizard_Label_SelectPAC", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_SetIPv4Config {
            get {
                return ResourceManager.GetString("WSWizard_Label_SetIPv4Config", resourceCulture);
            }
        }
    }
}

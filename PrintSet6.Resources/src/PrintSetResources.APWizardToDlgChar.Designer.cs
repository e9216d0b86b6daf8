namespace PrintSet6.Resources {
    using System.CodeDom.Compiler;
    
    public partial class PrintSetResources {

        public static string APWizard_Tab_Advanced {
            get {
                return ResourceManager.GetString("APWizard_Tab_Advanced", resourceCulture);
            }
        }

        public static string APWizard_Title_PrinterDetectionMethod {
            get {
                return ResourceManager.GetString("APWizard_Title_PrinterDetectionMethod", resourceCulture);
            }
        }

        public static string APWizard_Title_SelectDetectionMethod {
            get {
                return ResourceManager.GetString("APWizard_Title_SelectDetectionMethod", resourceCulture);
            }
        }

        public static string AreYouSureToRemoveGroup {
            get {
                return ResourceManager.GetString("AreYouSureToRemoveGroup", resourceCulture);
            }
        }

        public static string AreYouSureToRemoveImage {
            get {
                return ResourceManager.GetString("AreYouSureToRemoveImage", resourceCulture);
            }
        }

        public static string AsterixScanEngine_OpenException {
            get {
                return ResourceManager.GetString("AsterixScanEngine_OpenException", resourceCulture);
            }
        }

        public static string AutoConenct_Autoconnect_Load_Connecting {
            get {
                return ResourceManager.GetString("AutoConenct_Autoconnect_Load_Connecting", resourceCulture);
            }
        }

        public static string AutoConnect_AutoConnectStart_statusLabelInProgress {
            get {
                return ResourceManager.GetString("AutoConnect_AutoConnectStart_statusLabelInProgress", resourceCulture);
            }
        }

        public static string AutoConnect_ConnectedEvent_AutoCOnnectStoppedByUser {
            get {
                return ResourceManager.GetString("AutoConnect_ConnectedEvent_AutoCOnnectStoppedByUser", resourceCulture);
            }
        }

        public static string AutoConnect_ConnectedEvent_Databit_7_Msg {
            get {
                return ResourceManager.GetString("AutoConnect_ConnectedEvent_Databit_7_Msg", resourceCulture);
            }
        }

        public static string AutoConnect_ConnectedEvent_Handshake_Both {
            get {
                return ResourceManager.GetString("AutoConnect_ConnectedEvent_Handshake_Both", resourceCulture);
            }
        }

        public static string AutoConnect_ConnectedEvent_Handshake_Hardware {
            get {
                return ResourceManager.GetString("AutoConnect_ConnectedEvent_Handshake_Hardware", resourceCulture);
            }
        }

        public static string AutoConnect_ConnectedEvent_Handshake_Software {
            get {
                return ResourceManager.GetString("AutoConnect_ConnectedEvent_Handshake_Software", resourceCulture);
            }
        }

        public static string AutoConnect_ConnectedEvent_Parity_Even {
            get {
                return ResourceManager.GetString("AutoConnect_ConnectedEvent_Parity_Even", resourceCulture);
            }
        }

        public static string AutoConnect_ConnectedEvent_Parity_None {
            get {
                return ResourceManager.GetString("AutoConnect_ConnectedEvent_Parity_None", resourceCulture);
            }
        }

        public static string AutoConnect_ConnectedEvent_Parity_Odd {
            get {
                return ResourceManager.GetString("AutoConnect_ConnectedEvent_Parity_Odd", resourceCulture);
            }
        }

        public static string AutoConnect_ConnectedEvent_statusLabelNoPrinterFound {
            get {
                return ResourceManager.GetString("AutoConnect_ConnectedEvent_statusLabelNoPrinterFound", resourceCulture);
            }
        }

        public static string AutoConnect_Exception_CouldNotAddPrinter {
            get {
                return ResourceManager.GetString("AutoConnect_Exception_CouldNotAddPrinter", resourceCulture);
            }
        }

        public static string AutoCOnnect_OnWizardNext_Msg_Already_Managed {
            get {
                return ResourceManager.GetString("AutoCOnnect_OnWizardNext_Msg_Already_Managed", resourceCulture);
            }
        }

        public static string AutoConnect_OnWizardNext_Msg_PrinterAlreadyManaged {
            get {
                return ResourceManager.GetString("AutoConnect_OnWizardNext_Msg_PrinterAlreadyManaged", resourceCulture);
            }
        }

        public static string AutoCOnnect_OnWizardNext_Msg_WouldYouLikeToCOnnect {
            get {
                return ResourceManager.GetString("AutoCOnnect_OnWizardNext_Msg_WouldYouLikeToCOnnect", resourceCulture);
            }
        }

        public static string AWizard_Label_AppList {
            get {
                return ResourceManager.GetString("AWizard_Label_AppList", resourceCulture);
            }
        }

        public static string AWizard_Label_Complete {
            get {
                return ResourceManager.GetString("AWizard_Label_Complete", resourceCulture);
            }
        }

        public static string AWizard_Label_CompleteApp {
            get {
                return ResourceManager.GetString("AWizard_Label_CompleteApp", resourceCulture);
            }
        }

        public static string AWizard_Label_Date {
            get {
                return ResourceManager.GetString("AWizard_Label_Date", resourceCulture);
            }
        }

        public static string AWizard_Label_InstallApp {
            get {
                return ResourceManager.GetString("AWizard_Label_InstallApp", resourceCulture);
            }
        }

        public static string AWizard_Label_InstallInstruction {
            get {
                return ResourceManager.GetString("AWizard_Label_InstallInstruction", resourceCulture);
            }
        }

        public static string AWizard_Label_InstallPackage {
            get {
                return ResourceManager.GetString("AWizard_Label_InstallPackage", resourceCulture);
            }
        }

        public static string AWizard_Label_InstallProgress {
            get {
                return ResourceManager.GetString("AWizard_Label_InstallProgress", resourceCulture);
            }
        }

        public static string AWizard_Label_Instruction {
            get {
                return ResourceManager.GetString("AWizard_Label_Instruction", resourceCulture);
            }
        }

        public static string AWizard_Label_Run {
            get {
                return ResourceManager.GetString("AWizard_Label_Run", resourceCulture);
            }
        }

        public static string AWizard_Label_SelectInstallPackage {
            get {
                return ResourceManager.GetString("AWizard_Label_SelectInstallPackage", resourceCulture);
            }
        }

        public static string AWizard_Label_SelectSmartApp {
            get {
                return ResourceManager.GetString("AWizard_Label_SelectSmartApp", resourceCulture);
            }
        }

        public static string AWizard_Label_SelectTask {
            get {
                return ResourceManager.GetString("AWizard_Label_SelectTask", resourceCulture);
            }
        }

        public static string AWizard_Label_SmartApp {
            get {
                return ResourceManager.GetString("AWizard_Label_SmartApp", resourceCulture);
            }
        }

        public static string AWizard_Label_Task {
            get {
                return ResourceManager.GetString("AWizard_Label_Task", resourceCulture);
            }
        }

        public static string AWizard_Label_Transfer {
            get {
                return ResourceManager.GetString("AWizard_Label_Transfer", resourceCulture);
            }
        }

        public static string AWizard_Label_Version {
            get {
                return ResourceManager.GetString("AWizard_Label_Version", resourceCulture);
            }
        }

        public static string AWizard_Label_Welcome {
            get {
                return ResourceManager.GetString("AWizard_Label_Welcome", resourceCulture);
            }
        }

        public static string AWizard_MsgLabel_NotRecognize {
            get {
                return ResourceManager.GetString("AWizard_MsgLabel_NotRecognize", resourceCulture);
            }
        }

        public static string AWizard_MsgLabel_NotUse {
            get {
                return ResourceManager.GetString("AWizard_MsgLabel_NotUse", resourceCulture);
            }
        }

        public static string AWizard_MsgLabel_Reboot {
            get {
                return ResourceManager.GetString("AWizard_MsgLabel_Reboot", resourceCulture);
            }
        }

        public static string AWizard_MsgLabel_Remove {
            get {
                return ResourceManager.GetString("AWizard_MsgLabel_Remove", resourceCulture);
            }
        }

        public static string AWizard_MsgLabel_StartApp {
            get {
                return ResourceManager.GetString("AWizard_MsgLabel_StartApp", resourceCulture);
            }
        }

        public static string AWizard_MsgTitle_NotSupport {
            get {
                return ResourceManager.GetString("AWizard_MsgTitle_NotSupport", resourceCulture);
            }
        }

        public static string AWizard_RdButton_InstallApp {
            get {
                return ResourceManager.GetString("AWizard_RdButton_InstallApp", resourceCulture);
            }
        }

        public static string AWizard_RdButton_InstallCommand {
            get {
                return ResourceManager.GetString("AWizard_RdButton_InstallCommand", resourceCulture);
            }
        }

        public static string AWizard_RdButton_StartApp {
            get {
                return ResourceManager.GetString("AWizard_RdButton_StartApp", resourceCulture);
            }
        }

        public static string Battery_Status_Charging {
            get {
                return ResourceManager.GetString("Battery_Status_Charging", resourceCulture);
            }
        }

        public static string Browse_Button {
            get {
                return ResourceManager.GetString("Browse_Button", resourceCulture);
            }
        }

        public static string Btn_Add_Image {
            get {
                return ResourceManager.GetString("Btn_Add_Image", resourceCulture);
            }
        }

        public static string Bulk_Upload_Menu_Item {
            get {
                return ResourceManager.GetString("Bulk_Upload_Menu_Item", resourceCulture);
            }
        }

        public static string Button_Check_Printer_Connection {
            get {
                return ResourceManager.GetString("Button_Check_Printer_Connection", resourceCulture);
            }
        }

        public static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }

        public static string Button_Content_Export {
            get {
                return ResourceManager.GetString("Button_Content_Export", resourceCulture);
            }
        }

        public static string Button_Content_Import {
            get {
                return ResourceManager.GetString("Button_Content_Import", resourceCulture);
            }
        }

        public static string Button_Run_New_Diagnostics {
            get {
                return ResourceManager.GetString("Button_Run_New_Diagnostics", resourceCulture);
            }
        }

        public static string ButtonContentConnect {
            get {
                return ResourceManager.GetString("ButtonContentConnect", resourceCulture);
            }
        }

        public static string ButtonContentDiscardChanges {
            get {
                return ResourceManager.GetString("ButtonContentDiscardChanges", resourceCulture);
            }
        }

        public static string ButtonContentRetry {
            get {
                return ResourceManager.GetString("ButtonContentRetry", resourceCulture);
            }
        }

        public static string ButtonContentSearch {
            get {
                return ResourceManager.GetString("ButtonContentSearch", resourceCulture);
            }
        }

        public static string Calibration_Failure_text {
            get {
                return ResourceManager.GetString("Calibration_Failure_text", resourceCulture);
            }
        }

        public static string Calibration_Initiate_Info_text {
            get {
                return ResourceManager.GetString("Calibration_Initiate_Info_text", resourceCulture);
            }
        }

        public static string Calibration_Initiated_text {
            get {
                return ResourceManager.GetString("Calibration_Initiated_text", resourceCulture);
            }
        }

        public static string CancelButton_MsgBody_Cancelling {
            get {
                return ResourceManager.GetString("CancelButton_MsgBody_Cancelling", resourceCulture);
            }
        }

        public static string Category_Header {
            get {
                return ResourceManager.GetString("Category_Header", resourceCulture);
            }
        }

        public static string Certificate_Added_Status {
            get {
                return ResourceManager.GetString("Certificate_Added_Status", resourceCulture);
            }
        }

        public static string Certificate_Category_Selection_Note {
            get {
                return ResourceManager.GetString("Certificate_Category_Selection_Note", resourceCulture);
            }
        }

        public static string Certificate_Details_Fail_Status {
            get {
                return ResourceManager.GetString("Certificate_Details_Fail_Status", resourceCulture);
            }
        }

        public static string Certificate_Header {
            get {
                return ResourceManager.GetString("Certificate_Header", resourceCulture);
            }
        }

        public static string CertificateUtil_LoadCertificate_CertPasswordException {
            get {
                return ResourceManager.GetString("CertificateUtil_LoadCertificate_CertPasswordException", resourceCulture);
            }
        }

        public static string CertificateUtil_LoadCertificate_CertReadException {
            get {
                return ResourceManager.GetString("CertificateUtil_LoadCertificate_CertReadException", resourceCulture);
            }
        }

        public static string CertificateUtil_LoadCertificate_FileNotFoundExceptionString {
            get {
                return ResourceManager.GetString("CertificateUtil_LoadCertificate_FileNotFoundExceptionString", resourceCulture);
            }
        }

        public static string CertificateUtil_LoadCertificate_String_First {
            get {
                return ResourceManager.GetString("CertificateUtil_LoadCertificate_String_First", resourceCulture);
            }
        }

        public static string certifications {
            get {
                return ResourceManager.GetString("certifications", resourceCulture);
            }
        }

        public static string Change_printer_name {
            get {
                return ResourceManager.GetString("Change_printer_name", resourceCulture);
            }
        }

        public static string ChangeCommandLanguage_MsgBody_AutoConfig {
            get {
                return ResourceManager.GetString("ChangeCommandLanguage_MsgBody_AutoConfig", resourceCulture);
            }
        }

        public static string ChangeCommandLanguage_MsgTitle_AutoConfig {
            get {
                return ResourceManager.GetString("ChangeCommandLanguage_MsgTitle_AutoConfig", resourceCulture);
            }
        }

        public static string Changes_Applied {
            get {
                return ResourceManager.GetString("Changes_Applied", resourceCulture);
            }
        }

        public static string Check_Other_Network_Exception_Text {
            get {
                return ResourceManager.GetString("Check_Other_Network_Exception_Text", resourceCulture);
            }
        }

        public static string Check_your_connection_and_try_again {
            get {
                return ResourceManager.GetString("Check_your_connection_and_try_again", resourceCulture);
            }
        }

        public static string Combo_Box_None_Item {
            get {
                return ResourceManager.GetString("Combo_Box_None_Item", resourceCulture);
            }
        }

        public static string ComboBox_Default_Select_An_Option {
            get {
                return ResourceManager.GetString("ComboBox_Default_Select_An_Option", resourceCulture);
            }
        }

        public static string Command_CommandAborted {
            get {
                return ResourceManager.GetString("Command_CommandAborted", resourceCulture);
            }
        }

        public static string Command_PortClose_PortCloseAborted {
            get {
                return ResourceManager.GetString("Command_PortClose_PortCloseAborted", resourceCulture);
            }
        }

        public static string Command_PortOpen_PortOpenAborted {
            get {
                return ResourceManager.GetString("Command_PortOpen_PortOpenAborted", resourceCulture);
            }
        }

        public static string Command_Send_SendAborted {
            get {
                return ResourceManager.GetString("Command_Send_SendAborted", resourceCulture);
            }
        }

        public static string CommandException_ConnectionException {
            get {
                return ResourceManager.GetString("CommandException_ConnectionException", resourceCulture);
            }
        }

        public static string CommandExceptions_ApplicationException {
            get {
                return ResourceManager.GetString("CommandExceptions_ApplicationException", resourceCulture);
            }
        }

        public static string CommandExceptions_DeviceIsNotResponding {
            get {
                return ResourceManager.GetString("CommandExceptions_DeviceIsNotResponding", resourceCulture);
            }
        }

        public static string CommandExceptions_ErrorInProtocol {
            get {
                return ResourceManager.GetString("CommandExceptions_ErrorInProtocol", resourceCulture);
            }
        }

        public static string CommandExceptions_UserAbortException {
            get {
                return ResourceManager.GetString("CommandExceptions_UserAbortException", resourceCulture);
            }
        }

        public static string Compare_HCDPortNumber_Failed {
            get {
                return ResourceManager.GetString("Compare_HCDPortNumber_Failed", resourceCulture);
            }
        }

        public static string Config_Status_Export {
            get {
                return ResourceManager.GetString("Config_Status_Export", resourceCulture);
            }
        }

        public static string Config_Status_Export_Failed {
            get {
                return ResourceManager.GetString("Config_Status_Export_Failed", resourceCulture);
            }
        }

        public static string Config_Status_Import {
            get {
                return ResourceManager.GetString("Config_Status_Import", resourceCulture);
            }
        }

        public static string Config_Status_Import_Failed {
            get {
                return ResourceManager.GetString("Config_Status_Import_Failed", resourceCulture);
            }
        }

        public static string Config_Status_Import_Success {
            get {
                return ResourceManager.GetString("Config_Status_Import_Success", resourceCulture);
            }
        }

        public static string Config_Status_Secure_Changed {
            get {
                return ResourceManager.GetString("Config_Status_Secure_Changed", resourceCulture);
            }
        }

        public static string Config_Status_TransferFile {
            get {
                return ResourceManager.GetString("Config_Status_TransferFile", resourceCulture);
            }
        }

        public static string ConfigPageDesc_List_Alerts {
            get {
                return ResourceManager.GetString("ConfigPageDesc_List_Alerts", resourceCulture);
            }
        }

        public static string ConfigPageDesc_List_Bluetooth {
            get {
                return ResourceManager.GetString("ConfigPageDesc_List_Bluetooth", resourceCulture);
            }
        }

        public static string ConfigPageDesc_List_Ethernet {
            get {
                return ResourceManager.GetString("ConfigPageDesc_List_Ethernet", resourceCulture);
            }
        }

        public static string ConfigPageDesc_List_Media {
            get {
                return ResourceManager.GetString("ConfigPageDesc_List_Media", resourceCulture);
            }
        }

        public static string ConfigPageDesc_List_RFID {
            get {
                return ResourceManager.GetString("ConfigPageDesc_List_RFID", resourceCulture);
            }
        }

        public static string ConfigPageDesc_List_Serial {
            get {
                return ResourceManager.GetString("ConfigPageDesc_List_Serial", resourceCulture);
            }
        }

        public static string ConfigPageDesc_List_Services {
            get {
                return ResourceManager.GetString("ConfigPageDesc_List_Services", resourceCulture);
            }
        }

        public static string ConfigPageDesc_List_System {
            get {
                return ResourceManager.GetString("ConfigPageDesc_List_System", resourceCulture);
            }
        }

        public static string ConfigPageDesc_List_Wireless {
            get {
                return ResourceManager.GetString("ConfigPageDesc_List_Wireless", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_Alerts {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_Alerts", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_Bluetooth {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_Bluetooth", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_Ethernet {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_Ethernet", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_Media {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_Media", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_Printing {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_Printing", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_RFID {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_RFID", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_Serial {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_Serial", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_Services {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_Services", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_System {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_System", resourceCulture);
            }
        }

        public static string ConfigPageName_ListLabel_Wireless {
            get {
                return ResourceManager.GetString("ConfigPageName_ListLabel_Wireless", resourceCulture);
            }
        }

        public static string Configuration_File_text {
            get {
                return ResourceManager.GetString("Configuration_File_text", resourceCulture);
            }
        }

        public static string ConfigurationHeaderPrinterSettings {
            get {
                return ResourceManager.GetString("ConfigurationHeaderPrinterSettings", resourceCulture);
            }
        }

        public static string Configure_Media_Header {
            get {
                return ResourceManager.GetString("Configure_Media_Header", resourceCulture);
            }
        }

        public static string Connect_To_USB_Text {
            get {
                return ResourceManager.GetString("Connect_To_USB_Text", resourceCulture);
            }
        }

        public static string Connect_USB_No_InterDriver_Failed {
            get {
                return ResourceManager.GetString("Connect_USB_No_InterDriver_Failed", resourceCulture);
            }
        }

        public static string Connecting_Status {
            get {
                return ResourceManager.GetString("Connecting_Status", resourceCulture);
            }
        }

        public static string Connecting_Status_Text {
            get {
                return ResourceManager.GetString("Connecting_Status_Text", resourceCulture);
            }
        }

        public static string Connection_Switch_String_Ethernet_Fail {
            get {
                return ResourceManager.GetString("Connection_Switch_String_Ethernet_Fail", resourceCulture);
            }
        }

        public static string Connection_Switch_String_Ethernet_Success {
            get {
                return ResourceManager.GetString("Connection_Switch_String_Ethernet_Success", resourceCulture);
            }
        }

        public static string Connection_Switch_String_Serial_Fail {
            get {
                return ResourceManager.GetString("Connection_Switch_String_Serial_Fail", resourceCulture);
            }
        }

        public static string Connection_Switch_String_Serial_Success {
            get {
                return ResourceManager.GetString("Connection_Switch_String_Serial_Success", resourceCulture);
            }
        }

        public static string Connection_Switch_String_USB_Fail {
            get {
                return ResourceManager.GetString("Connection_Switch_String_USB_Fail", resourceCulture);
            }
        }

        public static string Connection_Switch_String_USB_Success {
            get {
                return ResourceManager.GetString("Connection_Switch_String_USB_Success", resourceCulture);
            }
        }

        public static string Connection_Switch_String_Wireless_Fail {
            get {
                return ResourceManager.GetString("Connection_Switch_String_Wireless_Fail", resourceCulture);
            }
        }

        public static string Connection_Switch_String_Wireless_Success {
            get {
                return ResourceManager.GetString("Connection_Switch_String_Wireless_Success", resourceCulture);
            }
        }

        public static string ConnectionLostException_ConnectionLost {
            get {
                return ResourceManager.GetString("ConnectionLostException_ConnectionLost", resourceCulture);
            }
        }

        public static string ConnectionMsgSerial {
            get {
                return ResourceManager.GetString("ConnectionMsgSerial", resourceCulture);
            }
        }

        public static string ConnectionMsgUSB {
            get {
                return ResourceManager.GetString("ConnectionMsgUSB", resourceCulture);
            }
        }

        public static string CreateFontDlg_btnAddFont_DownloadFontExists {
            get {
                return ResourceManager.GetString("CreateFontDlg_btnAddFont_DownloadFontExists", resourceCulture);
            }
        }

        public static string CreateFontDlgNew_btnAddFont_InternalFontExists {
            get {
                return ResourceManager.GetString("CreateFontDlgNew_btnAddFont_InternalFontExists", resourceCulture);
            }
        }

        public static string CreateFontDlgNew_cmdBrowse_Click_InvalidFontFileException {
            get {
                return ResourceManager.GetString("CreateFontDlgNew_cmdBrowse_Click_InvalidFontFileException", resourceCulture);
            }
        }

        public static string CreateFontDlgNew_Picturebox1_Paint_CannotPreviewSelectedFont {
            get {
                return ResourceManager.GetString("CreateFontDlgNew_Picturebox1_Paint_CannotPreviewSelectedFont", resourceCulture);
            }
        }

        public static string CreateImageDlg_BrowseMsg_InvalidImageFile {
            get {
                return ResourceManager.GetString("CreateImageDlg_BrowseMsg_InvalidImageFile", resourceCulture);
            }
        }

        public static string CreateImageDlg_btnAddImage_DownloadImageExists {
            get {
                return ResourceManager.GetString("CreateImageDlg_btnAddImage_DownloadImageExists", resourceCulture);
            }
        }

        public static string CreateImageDlg_btnAddImage_InternalImageExists {
            get {
                return ResourceManager.GetString("CreateImageDlg_btnAddImage_InternalImageExists", resourceCulture);
            }
        }

        public static string CreateImageDlg_Label_SelectImageFile {
            get {
                return ResourceManager.GetString("CreateImageDlg_Label_SelectImageFile", resourceCulture);
            }
        }

        public static string CreateImageDlg_MsgBody_ImageFileInaccessible {
            get {
                return ResourceManager.GetString("CreateImageDlg_MsgBody_ImageFileInaccessible", resourceCulture);
            }
        }

        public static string CreateImageDlg_MsgBody_SelectImageFile {
            get {
                return ResourceManager.GetString("CreateImageDlg_MsgBody_SelectImageFile", resourceCulture);
            }
        }

        public static string CW_Button_AbortSend {
            get {
                return ResourceManager.GetString("CW_Button_AbortSend", resourceCulture);
            }
        }

        public static string CW_Button_Clear {
            get {
                return ResourceManager.GetString("CW_Button_Clear", resourceCulture);
            }
        }

        public static string CW_Button_Options {
            get {
                return ResourceManager.GetString("CW_Button_Options", resourceCulture);
            }
        }

        public static string CW_Button_Save {
            get {
                return ResourceManager.GetString("CW_Button_Save", resourceCulture);
            }
        }

        public static string CW_Button_SendFile {
            get {
                return ResourceManager.GetString("CW_Button_SendFile", resourceCulture);
            }
        }

        public static string CW_MsgTitle_Receive {
            get {
                return ResourceManager.GetString("CW_MsgTitle_Receive", resourceCulture);
            }
        }

        public static string CW_RdButton_Carriage {
            get {
                return ResourceManager.GetString("CW_RdButton_Carriage", resourceCulture);
            }
        }

        public static string CW_RdButton_LineFeed {
            get {
                return ResourceManager.GetString("CW_RdButton_LineFeed", resourceCulture);
            }
        }

        public static string CW_RdButton_NoConvert {
            get {
                return ResourceManager.GetString("CW_RdButton_NoConvert", resourceCulture);
            }
        }

        public static string Default_Recommendation_Message {
            get {
                return ResourceManager.GetString("Default_Recommendation_Message", resourceCulture);
            }
        }

        public static string Default_Suggestion_Message {
            get {
                return ResourceManager.GetString("Default_Suggestion_Message", resourceCulture);
            }
        }

        public static string Delay_between_text {
            get {
                return ResourceManager.GetString("Delay_between_text", resourceCulture);
            }
        }

        public static string Device_ID_Not_Found {
            get {
                return ResourceManager.GetString("Device_ID_Not_Found", resourceCulture);
            }
        }

        public static string DeviceDiscoverer_GetRequest_NoSupportedDevicesDefined {
            get {
                return ResourceManager.GetString("DeviceDiscoverer_GetRequest_NoSupportedDevicesDefined", resourceCulture);
            }
        }

        public static string DeviceDiscoverer_SetSupportedDevices_Exception {
            get {
                return ResourceManager.GetString("DeviceDiscoverer_SetSupportedDevices_Exception", resourceCulture);
            }
        }

        public static string Dialog_Button_Back {
            get {
                return ResourceManager.GetString("Dialog_Button_Back", resourceCulture);
            }
        }

        public static string Dialog_Button_Cancel {
            get {
                return ResourceManager.GetString("Dialog_Button_Cancel", resourceCulture);
            }
        }

        public static string Dialog_Button_Create {
            get {
                return ResourceManager.GetString("Dialog_Button_Create", resourceCulture);
            }
        }

        public static string Dialog_Button_Next {
            get {
                return ResourceManager.GetString("Dialog_Button_Next", resourceCulture);
            }
        }

        public static string Dialog_Button_OK {
            get {
                return ResourceManager.GetString("Dialog_Button_OK", resourceCulture);
            }
        }

        public static string Dialog_Button_Remove {
            get {
                return ResourceManager.GetString("Dialog_Button_Remove", resourceCulture);
            }
        }

        public static string Dialog_Button_Skip {
            get {
                return ResourceManager.GetString("Dialog_Button_Skip", resourceCulture);
            }
        }

        public static string Dialog_Message_ConnectPrinterError {
            get {
                return ResourceManager.GetString("Dialog_Message_ConnectPrinterError", resourceCulture);
            }
        }

        public static string Dialog_Message_DuplicatedSerialNumber {
            get {
                return ResourceManager.GetString("Dialog_Message_DuplicatedSerialNumber", resourceCulture);
            }
        }

        public static string Dialog_Message_EmptySerialNumber {
            get {
                return ResourceManager.GetString("Dialog_Message_EmptySerialNumber", resourceCulture);
            }
        }

        public static string Dialog_Message_ExportedAllFiles {
            get {
                return ResourceManager.GetString("Dialog_Message_ExportedAllFiles", resourceCulture);
            }
        }

        public static string Dialog_Message_FirmwareFileNotExist {
            get {
                return ResourceManager.GetString("Dialog_Message_FirmwareFileNotExist", resourceCulture);
            }
        }

        public static string Dialog_Message_InvalidChannel {
            get {
                return ResourceManager.GetString("Dialog_Message_InvalidChannel", resourceCulture);
            }
        }

        public static string Dialog_Message_InvalidDate {
            get {
                return ResourceManager.GetString("Dialog_Message_InvalidDate", resourceCulture);
            }
        }

        public static string Dialog_Message_InvalidSetting {
            get {
                return ResourceManager.GetString("Dialog_Message_InvalidSetting", resourceCulture);
            }
        }

        public static string Dialog_Message_InvalidTime {
            get {
                return ResourceManager.GetString("Dialog_Message_InvalidTime", resourceCulture);
            }
        }

        public static string Dialog_Message_NoChangeChannel {
            get {
                return ResourceManager.GetString("Dialog_Message_NoChangeChannel", resourceCulture);
            }
        }

        public static string Dialog_Message_NoGeneralSettingFile {
            get {
                return ResourceManager.GetString("Dialog_Message_NoGeneralSettingFile", resourceCulture);
            }
        }

        public static string Dialog_Message_NoSetupFile {
            get {
                return ResourceManager.GetString("Dialog_Message_NoSetupFile", resourceCulture);
            }
        }

        public static string Dialog_Message_NoSpecificSettingFile {
            get {
                return ResourceManager.GetString("Dialog_Message_NoSpecificSettingFile", resourceCulture);
            }
        }

        public static string Dialog_Message_SaveChangedSetting {
            get {
                return ResourceManager.GetString("Dialog_Message_SaveChangedSetting", resourceCulture);
            }
        }

        public static string Dialog_Message_SavedGeneralSettingsFile {
            get {
                return ResourceManager.GetString("Dialog_Message_SavedGeneralSettingsFile", resourceCulture);
            }
        }

        public static string Dialog_Message_SavedSpecificSettingsFile {
            get {
                return ResourceManager.GetString("Dialog_Message_SavedSpecificSettingsFile", resourceCulture);
            }
        }

        public static string Dialog_Message_SelectSpecificSetting {
            get {
                return ResourceManager.GetString("Dialog_Message_SelectSpecificSetting", resourceCulture);
            }
        }

        public static string Dialog_Message_SelectSpecificSettingFile {
            get {
                return ResourceManager.GetString("Dialog_Message_SelectSpecificSettingFile", resourceCulture);
            }
        }

        public static string Dialog_Title_InvalidChannel {
            get {
                return ResourceManager.GetString("Dialog_Title_InvalidChannel", resourceCulture);
            }
        }

        public static string Dialog_Title_NetworkParameters {
            get {
                return ResourceManager.GetString("Dialog_Title_NetworkParameters", resourceCulture);
            }
        }

        public static string DlgChar_Button_ClearAll {
            get {
                return ResourceManager.GetString("DlgChar_Button_ClearAll", resourceCulture);
            }
        }
    }
}

namespace PrintSet6.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class PrintSetResources {
        
        public static string WSWizard_Label_SetIPv6Config {
            get {
                return ResourceManager.GetString("WSWizard_Label_SetIPv6Config", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_SetSecurity {
            get {
                return ResourceManager.GetString("WSWizard_Label_SetSecurity", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_SSID {
            get {
                return ResourceManager.GetString("WSWizard_Label_SSID", resourceCulture);
            }
        }
        
        public static string WSWizard_Label_Welcome {
            get {
                return ResourceManager.GetString("WSWizard_Label_Welcome", resourceCulture);
            }
        }
        
        public static string WSWizard_LEAP {
            get {
                return ResourceManager.GetString("WSWizard_LEAP", resourceCulture);
            }
        }
        
        public static string WSWizard_NetworkKey {
            get {
                return ResourceManager.GetString("WSWizard_NetworkKey", resourceCulture);
            }
        }
        
        public static string WSWizard_NetworkKeyIndex {
            get {
                return ResourceManager.GetString("WSWizard_NetworkKeyIndex", resourceCulture);
            }
        }
        
        public static string WSWizard_NetworkName {
            get {
                return ResourceManager.GetString("WSWizard_NetworkName", resourceCulture);
            }
        }
        
        public static string WSWizard_NetworkType {
            get {
                return ResourceManager.GetString("WSWizard_NetworkType", resourceCulture);
            }
        }
        
        public static string WSWizard_None {
            get {
                return ResourceManager.GetString("WSWizard_None", resourceCulture);
            }
        }
        
        public static string WSWizard_NoProvisioning {
            get {
                return ResourceManager.GetString("WSWizard_NoProvisioning", resourceCulture);
            }
        }
        
        public static string WSWizard_ObtainIPv4Par {
            get {
                return ResourceManager.GetString("WSWizard_ObtainIPv4Par", resourceCulture);
            }
        }
        
        public static string WSWizard_PEAP {
            get {
                return ResourceManager.GetString("WSWizard_PEAP", resourceCulture);
            }
        }
        
        public static string WSWizard_PreSharedKeys {
            get {
                return ResourceManager.GetString("WSWizard_PreSharedKeys", resourceCulture);
            }
        }
        
        public static string WSWizard_Provisioning {
            get {
                return ResourceManager.GetString("WSWizard_Provisioning", resourceCulture);
            }
        }
        
        public static string WSWizard_PSK {
            get {
                return ResourceManager.GetString("WSWizard_PSK", resourceCulture);
            }
        }
        
        public static string WSWizard_Security {
            get {
                return ResourceManager.GetString("WSWizard_Security", resourceCulture);
            }
        }
        
        public static string WSWizard_SecurityType {
            get {
                return ResourceManager.GetString("WSWizard_SecurityType", resourceCulture);
            }
        }
        
        public static string WSWizard_SendingRequestToPrinter {
            get {
                return ResourceManager.GetString("WSWizard_SendingRequestToPrinter", resourceCulture);
            }
        }
        
        public static string WSWizard_ServerCommonName1 {
            get {
                return ResourceManager.GetString("WSWizard_ServerCommonName1", resourceCulture);
            }
        }
        
        public static string WSWizard_ServerCommonName2 {
            get {
                return ResourceManager.GetString("WSWizard_ServerCommonName2", resourceCulture);
            }
        }
        
        public static string WSWizard_Servername {
            get {
                return ResourceManager.GetString("WSWizard_Servername", resourceCulture);
            }
        }
        
        public static string WSWizard_SubnetMask {
            get {
                return ResourceManager.GetString("WSWizard_SubnetMask", resourceCulture);
            }
        }
        
        public static string WSWizard_SubnetMaskSample {
            get {
                return ResourceManager.GetString("WSWizard_SubnetMaskSample", resourceCulture);
            }
        }
        
        public static string WSWizard_TLS {
            get {
                return ResourceManager.GetString("WSWizard_TLS", resourceCulture);
            }
        }
        
        public static string WSWizard_TTLS {
            get {
                return ResourceManager.GetString("WSWizard_TTLS", resourceCulture);
            }
        }
        
        public static string WSWizard_UseIPv4Par {
            get {
                return ResourceManager.GetString("WSWizard_UseIPv4Par", resourceCulture);
            }
        }
        
        public static string WSWizard_ValidCertificate {
            get {
                return ResourceManager.GetString("WSWizard_ValidCertificate", resourceCulture);
            }
        }
        
        public static string WSWizard_WEP {
            get {
                return ResourceManager.GetString("WSWizard_WEP", resourceCulture);
            }
        }
        
        public static string WSWizard_WirelessConnectionRequestSent {
            get {
                return ResourceManager.GetString("WSWizard_WirelessConnectionRequestSent", resourceCulture);
            }
        }
        
        public static string WSWizard_WPA_WPA2 {
            get {
                return ResourceManager.GetString("WSWizard_WPA_WPA2", resourceCulture);
            }
        }
        
        public static string WWizard_MsgBody_ViewInfoFailed {
            get {
                return ResourceManager.GetString("WWizard_MsgBody_ViewInfoFailed", resourceCulture);
            }
        }
        
        public static string YouHadSuccessfullyCompletedThe {
            get {
                return ResourceManager.GetString("YouHadSuccessfullyCompletedThe", resourceCulture);
            }
        }
        
        public static string HCDDevice_Update_UseAPWizardToReconnect {
            get {
                return ResourceManager.GetString("HCDDevice_Update_UseAPWizardToReconnect", resourceCulture);
            }
        }
        
        public static string HCDUpdate_MsgBody_ChangeCommandLanguagePart2 {
            get {
                return ResourceManager.GetString("HCDUpdate_MsgBody_ChangeCommandLanguagePart2", resourceCulture);
            }
        }
        
        public static string HCDUpdate_MsgBody_ChangeCommandLanguagePart3 {
            get {
                return ResourceManager.GetString("HCDUpdate_MsgBody_ChangeCommandLanguagePart3", resourceCulture);
            }
        }
        
        public static string MainPage_Menu_AddFont {
            get {
                return ResourceManager.GetString("MainPage_Menu_AddFont", resourceCulture);
            }
        }
        
        public static string MainPage_Menu_AddImage {
            get {
                return ResourceManager.GetString("MainPage_Menu_AddImage", resourceCulture);
            }
        }
        
        public static string MainPage_Menu_AddPrinter {
            get {
                return ResourceManager.GetString("MainPage_Menu_AddPrinter", resourceCulture);
            }
        }
        
        public static string MainPage_Menu_PQWizard {
            get {
                return ResourceManager.GetString("MainPage_Menu_PQWizard", resourceCulture);
            }
        }
        
        public static string MainPage_Menu_Preferences {
            get {
                return ResourceManager.GetString("MainPage_Menu_Preferences", resourceCulture);
            }
        }
        
        public static string MainPage_Menu_UpgradeFirmware {
            get {
                return ResourceManager.GetString("MainPage_Menu_UpgradeFirmware", resourceCulture);
            }
        }
        
        public static string MainPage_Menu_WSWizard {
            get {
                return ResourceManager.GetString("MainPage_Menu_WSWizard", resourceCulture);
            }
        }
        
        public static string MainPage_Tree_Printers {
            get {
                return ResourceManager.GetString("MainPage_Tree_Printers", resourceCulture);
            }
        }
    }
}

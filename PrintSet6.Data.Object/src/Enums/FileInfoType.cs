/*
 * Kinds of device files, each mapped by its Description to a file or type name. Members get
 * distinct implicit values 0 to 22, so aliases such as Config and ConfigInfo match only through
 * GetDescription. Compared with ==, they are different values.
 */
using System.ComponentModel;

namespace PrintSet6.Data.Object.Enums
{
    /// <summary>
    /// The Description names the temp file (FileHelper.GetTempFile) and, for GetFiles, the
    /// printer's file type. Members that one side writes and another reads share a Description.
    /// </summary>
    public enum FileInfoType
    {
        /// <summary>
        /// GetDescription returns SYSTEMINFO for any of these three members, so each one resolves
        /// to the same name.
        /// </summary>
        [Description("SYSTEMINFO")]
        SystemInfoData,
        [Description("SYSTEMINFO")]
        SystemInfo,
        [Description("SYSTEMINFO")]
        TempSystemInfo,
        [Description("SCHEMA")]
        DeviceSchemaInfo,
        [Description("SCHEMA")]
        Schema,
        [Description("CONFIG")]
        ConfigInfo,
        [Description("CONFIG")]
        Config,
        [Description("TESTLABELS")]
        TestLabel,
        [Description("TESTLABELS")]
        TestLabels,
        [Description("STATUS_XML")]
        EntireStatusInfoFile,
        [Description("STATUS_XML")]
        STATUS_XML,
        /// <summary>
        /// Alias resolves to STATUS_XML, the same name as EntireStatusInfoFile.
        /// </summary>
        [Description("STATUS_XML")]
        Alias,
        [Description("SETTINGS_XML")]
        EntireSettingsInfoFile,
        [Description("TESTLABEL_FILE")]
        TestLabelFile,
        [Description("BUTTON_CONFIG")]
        ButtonConfigurationFile,
        [Description("QUICKSET")]
        QuickSetFile,
        [Description("FONT")]
        Fonts,
        [Description("IMAGE")]
        Images,
        [Description("CERTIFICATE")]
        Certificates,
        /// <summary>
        /// CERTIFICATE_FOLDER differs from CERTIFICATE, so folder and files never share a name.
        /// </summary>
        [Description("CERTIFICATE_FOLDER")]
        CertificatesFolder,
        [Description("APPLICATION")]
        Applications,
        [Description("LABEL_FORMAT")]
        LabelFormats,
        [Description("PREPARSER")]
        PreParsers
    }
}

/*
 * Manages the application's per-user data folder and the XML files kept there. The static
 * constructor reads ApplicationDirectoryName from the exe config and sets ApplicationDataPath
 * under the ApplicationData special folder. It then seeds whatever is missing: settings.xml,
 * printerModelInfo.xml copied from the install folder, scanparams.xml (or patches an existing
 * one), Devices/devices.xml and the PrinterImages folder with its generic image. The path helpers
 * build on ApplicationDataPath, which the static constructor sets before any member runs, and
 * per-device files live under Devices/<device id>. The remaining methods are XmlSerializer and
 * LINQ to XML helpers that read, write and patch these files.
 */
using System.Collections.ObjectModel;
using System.Configuration;
using System.Xml;
using System.Xml.Linq;
using log4net;
using log4net.Core;
using PrintSet6.Data.Object;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Helper;
using PrintSet6.Resources;

using ILog = log4net.ILog;

namespace PrintSet6.File.Operation;

public class FileHelper
{
    /// <summary>
    /// Root for the path helpers. The static constructor sets it once, but the public setter lets
    /// callers redirect every later path lookup.
    /// </summary>
    public static string ApplicationDataPath { get; set; }

    private static readonly ILog _log = LogManager.GetLogger(typeof (FileHelper))!;

    /// <summary>
    /// Runs once, before the first use of FileHelper. If the setting is missing or blank, the
    /// thrown exception surfaces wrapped in a TypeInitializationException and the class stays
    /// unusable for the rest of the process. Failures while seeding files are only logged.
    /// </summary>
    static FileHelper()
    {
        var applicationDirectoryName = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
            .AppSettings.Settings["ApplicationDirectoryName"]?.Value;
        if (string.IsNullOrWhiteSpace(applicationDirectoryName))
        {
            throw new ConfigurationErrorsException("ApplicationDirectoryName is not set in the app.config file.");
        }
        var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);    
        ApplicationDataPath = System.IO.Path.Combine(appDataPath, applicationDirectoryName);

        // ApplicationDataPath must already be set here, because the seeding helpers read it rather
        // than the argument passed in.
        CreatePrintSet6Contents(appDataPath);
    }

    #region constants

    /// <summary>
    /// Composite-format pattern: GetTempFile prefixes the system temp path and fills {0} with the
    /// FileInfoType description.
    /// </summary>
    private const string TempFile = "temp_{0}.txt";

    #endregion

    public static string GetTempFile(FileInfoType type)
    {
        // Example: a type whose description is X gives <temp path>temp_X.txt. Only the name is
        // built; no file is created.
        return string.Format(System.IO.Path.GetTempPath() + TempFile, type.GetDescription());
    }

    /// <summary>
    /// Creates the data folder, then each default file only when it is absent, so existing user
    /// files survive restarts. An existing scanparams.xml is patched instead of recreated. Any
    /// exception stops the remaining steps and is only logged.
    /// </summary>
    private static void CreatePrintSet6Contents(string appDataPath)
    {
        try
        {
            System.IO.Directory.CreateDirectory(ApplicationDataPath);

            // Check each file and copy only if missing
            if (!System.IO.File.Exists(GetFilePath("settings.xml")))
            {
                CreateDefaultSettingsXmlFile(ApplicationDataPath);
            }

            if (!System.IO.File.Exists(GetFilePath("printerModelInfo.xml")))
            {
                CreatePrinterModelInfoXML();
            }

            if (!System.IO.File.Exists(GetFilePath("scanparams.xml")))
            {
                CreateDefaultScanParamsXmlFile(ApplicationDataPath);
            }
            else
            {
                EnsureSNMPReadCommunityInAllScanParameters(ApplicationDataPath);
            }

            if (!System.IO.File.Exists(GetDevicesFilePath()))
            {
                CreateEmptyDeviceXmlFile(ApplicationDataPath);
            }

            EnsurePrinterImagesFolderExists();
        }
        catch (Exception ex)
        {
            _log.Error(ex);
        }
    }

    /// <summary>
    /// Removes everything inside directoryPath but keeps the folder itself. Files go first, then
    /// each subfolder is emptied recursively before Directory.Delete, which fails on a non-empty
    /// folder when called without the recursive flag. A missing directory or a locked file throws,
    /// leaving the not yet deleted items in place.
    /// </summary>
    public static void DeleteDirectoryContents(string directoryPath)
    {
        foreach (var file in System.IO.Directory.GetFiles(directoryPath))
        {
            System.IO.File.Delete(file);
        }

        foreach (var subDirectory in System.IO.Directory.GetDirectories(directoryPath))
        {
            DeleteDirectoryContents(subDirectory);
            System.IO.Directory.Delete(subDirectory);
        }
    }

    /// <summary>
    /// Uses the same depth-first removal as DeleteDirectoryContents, then deletes directoryPath
    /// itself once it is empty.
    /// </summary>
    public static void DeleteDirectoryContentAndDirectory(string directoryPath)
    {
        foreach (var file in System.IO.Directory.GetFiles(directoryPath))
        {
            System.IO.File.Delete(file);
        }

        foreach (var subDirectory in System.IO.Directory.GetDirectories(directoryPath))
        {
            DeleteDirectoryContents(subDirectory);
            System.IO.Directory.Delete(subDirectory);
        }

        System.IO.Directory.Delete(directoryPath);
    }

    /// <summary>
    /// Recursively mirrors source into target. Subfolders are created and filled first, then this
    /// level's files are copied with overwrite enabled.
    /// </summary>
    private static void CopyAll(DirectoryInfo source, DirectoryInfo target)
    {
        foreach (var dirInfo in source.GetDirectories())
        {
            CopyAll(dirInfo, target.CreateSubdirectory(dirInfo.Name));
        }

        foreach (var fileInfo in source.GetFiles())
        {
            var destinationFile = System.IO.Path.Combine(target.FullName, fileInfo.Name);
            fileInfo.CopyTo(destinationFile, true);
        }
    }

    /// <summary>
    /// Writes obj using an XmlSerializer for T. StreamWriter replaces any existing file at
    /// filePath.
    /// </summary>
    public static void SerializeObjectToFile<T>(T obj, string filePath)
    {
        var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

        using (var streamWriter = new StreamWriter(filePath))
        {
            serializer.Serialize(streamWriter, obj);
        }
    }


    /// <summary>
    /// Returns an XML fragment with no declaration and no indentation.
    /// </summary>
    public static string SerializeObjectToString<T>(T obj)
    {
        var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

        // Use namespace-less serialization
        var ns = new System.Xml.Serialization.XmlSerializerNamespaces();
        // An empty prefix and namespace keep XmlSerializer from adding the xsi and xsd
        // declarations to the root element.
        ns.Add("", "");

        var settings = new System.Xml.XmlWriterSettings
        {
            OmitXmlDeclaration = true, // removes <?xml?> header
            Indent = false
        };

        using var stringWriter = new StringWriter();
        using var xmlWriter = System.Xml.XmlWriter.Create(stringWriter, settings);

        serializer.Serialize(xmlWriter, obj, ns);

        return stringWriter.ToString();
    }



    /// <summary>
    /// Deserializes the whole file as T. FileMode.Open throws when the file is missing, and XML
    /// that does not match T makes XmlSerializer throw.
    /// </summary>
    public static T DeserializeXmlFile<T>(string filePath) where T : class
    {
        T result;

        var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
        using (var fs = new FileStream(filePath, FileMode.Open))
        {
            result = serializer.Deserialize(fs) as T;
        }

        return result;
    }

    /// <summary>
    /// Streams the file and deserializes only the first element named elementName, at any depth, as
    /// T. A blank path or missing file throws before the try. A missing element or any read or
    /// parse error returns null (errors are logged first), so null means either not found or
    /// unreadable.
    /// </summary>
    public static T DeserializeFirstElement<T>(string filePath, string elementName) where T : class
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            throw new ArgumentException("File path must be provided", nameof(filePath));
        }

        if (!System.IO.File.Exists(filePath))
        {
            throw new FileNotFoundException("The specified file does not exist", filePath);
        }

        try
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (var reader = XmlReader.Create(fileStream))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

                // Go to the first occurrence of the target element
                if (reader.ReadToFollowing(elementName))
                {
                    // Deserialize reads from the reader's current element, so only that subtree is
                    // consumed.
                    return serializer.Deserialize(reader) as T;
                }
            }
        }
        catch (Exception ex)
        {
            _log.ErrorFormat("Error during XML deserialization: " + ex.Message);
        }

        return null;
    }

    /// <summary>
    /// Fixed location of the device list, &lt;ApplicationDataPath&gt;/Devices/devices.xml; nothing
    /// is created here.
    /// </summary>
    public static string GetDevicesFilePath()
    {
        return System.IO.Path.Combine(System.IO.Path.Combine(ApplicationDataPath, "Devices"), "devices.xml");
    }

    /// <summary>
    /// Returns &lt;ApplicationDataPath&gt;/Devices/&lt;deviceId&gt;/deviceData.xml. It always
    /// creates the device folder and, when createFile is true, a zero-length file, so a new device
    /// gets an existing but empty file.
    /// </summary>
    public static string GetDeviceDataFilePath(Guid deviceId, bool createFile = true)
    {
        var devicesDir = System.IO.Path.Combine(ApplicationDataPath, "Devices");
        var deviceDataFileName = "deviceData.xml";

        var deviceDataPath = System.IO.Path.Combine(devicesDir, deviceId.ToString(), deviceDataFileName);
        var deviceDirectory = System.IO.Path.GetDirectoryName(deviceDataPath);

        // Create directory if it doesn't exist
        if (!System.IO.Directory.Exists(deviceDirectory))
        {
            System.IO.Directory.CreateDirectory(deviceDirectory);
        }

        // Create file if it doesn't exist and createFile is true
        if (createFile && !System.IO.File.Exists(deviceDataPath))
        {
            // The empty using block only creates the file and closes the handle at once.
            using (var stream = System.IO.File.Create(deviceDataPath))
            {
            }
        }

        return deviceDataPath;
    }

    /// <summary>
    /// Same scheme as GetDeviceDataFilePath, for deviceSchema.xml in the same device folder.
    /// </summary>
    public static string GetDeviceSchemaFilePath(Guid deviceId, bool createFile = true)
    {
        var devicesDir = System.IO.Path.Combine(ApplicationDataPath, "Devices");
        var deviceSchemaFileName = "deviceSchema.xml";

        var deviceSchemaPath = System.IO.Path.Combine(devicesDir, deviceId.ToString(), deviceSchemaFileName);
        var deviceDirectory = System.IO.Path.GetDirectoryName(deviceSchemaPath);

        // Create directory if it doesn't exist
        if (!System.IO.Directory.Exists(deviceDirectory))
        {
            System.IO.Directory.CreateDirectory(deviceDirectory);
        }

        // Create file if it doesn't exist and createFile is true
        if (createFile && !System.IO.File.Exists(deviceSchemaPath))
        {
            using (var stream = System.IO.File.Create(deviceSchemaPath))
            {
            }
        }

        return deviceSchemaPath;
    }

    /// <summary>
    /// Combines fileName under ApplicationDataPath and creates its parent folder; a name with
    /// subfolders such as a/b.xml creates &lt;ApplicationDataPath&gt;/a. The file itself is not
    /// created.
    /// </summary>
    public static string GetFilePath(string fileName)
    {
        var path = System.IO.Path.Combine(ApplicationDataPath,
            fileName);
        var directory = System.IO.Path.GetDirectoryName(path);

        // Create directory if it doesn't exist
        if (!System.IO.Directory.Exists(directory))
        {
            System.IO.Directory.CreateDirectory(directory);
        }

        return path;
    }

    /// <summary>
    /// Builds the same path as GetDeviceSchemaFilePath but only tests it, creating neither folder
    /// nor file.
    /// </summary>
    public static bool IsDeviceSchemaFilePathExists(Guid deviceId)
    {
        var devicesDir = System.IO.Path.Combine(ApplicationDataPath, "Devices");
        var deviceSchemaFileName = "deviceSchema.xml";

        var deviceSchemaPath = System.IO.Path.Combine(devicesDir, deviceId.ToString(), deviceSchemaFileName);

        // Check if the file exists
        if (System.IO.File.Exists(deviceSchemaPath))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns the device folder path without creating it; DeleteAllAliasFiles needs this folder to
    /// exist.
    /// </summary>
    public static string GetDeviceDirectoryPath(Guid deviceId)
    {
        return System.IO.Path.Combine(ApplicationDataPath, "Devices", deviceId.ToString());
    }

    /// <summary>
    /// The filePath argument is overwritten, so the file is always written to
    /// &lt;ApplicationDataPath&gt;/Devices/devices.xml, replacing any existing one.
    /// </summary>
    public static void CreateEmptyDeviceXmlFile(string filePath)
    {
        // Form the full file path
        var baseDir = System.IO.Path.Combine(ApplicationDataPath, "Devices");
        filePath = System.IO.Path.Combine(baseDir, "devices.xml");

        // Ensure the directory exists
        if (!System.IO.Directory.Exists(baseDir))
        {
            System.IO.Directory.CreateDirectory(baseDir);
        }

        // One new GUID serves as both the RootGroup Id and the Printers group's GroupId, which
        // links the root to that group. Each call produces a different id.
        var rootGroupId = Guid.NewGuid().ToString();
        var deviceSystem = new XElement("DeviceSystem",
            new XElement("RootGroup",
                new XAttribute("Id", rootGroupId)
            ),
            new XElement("Devices"),
            new XElement("Groups",
                new XElement("Group",
                    new XAttribute("Name", "Printers"),
                    new XAttribute("GroupId", rootGroupId),
                    new XAttribute("Description", "A collection of printers"),
                    new XAttribute("Text", PrintSetResources.AP_AllPrinters)
                )
            )
        );

        var xDocument = new XDocument(
            new XDeclaration("1.0", "utf-8", "yes"),
            deviceSystem
        );

        xDocument.Save(filePath);
    }

    /// <summary>
    /// filePath is the target folder, and settings.xml is appended to it. DevicesWorkingDirectory
    /// stores the absolute Devices path as resolved at creation time, and any existing file is
    /// overwritten.
    /// </summary>
    public static void CreateDefaultSettingsXmlFile(string filePath)
    {
        var devicesDir = System.IO.Path.Combine(ApplicationDataPath, "Devices");
        filePath = System.IO.Path.Combine(filePath, "settings.xml");

        var settings = new XElement("Settings",
            new XElement("DevicesWorkingDirectory", devicesDir),
            new XElement("Language", "English"),
            new XElement("ChangePrinterName", "No"),
            new XElement("PrinterNamePrefix", "HONEYWELL"),
            new XElement("PrinterNameSuffix", "SERIALNUMBER"),
            new XElement("ModelName", "Yes")
        );

        var xDocument = new XDocument(
            new XDeclaration("1.0", "utf-8", "yes"),
            settings
        );

        xDocument.Save(filePath);
    }

    /// <summary>
    /// Copies the bundled XML/PrinterModelInfo.xml from the install folder into the data folder.
    /// File.Copy without overwrite throws if the destination exists; that and every other failure
    /// is only logged.
    /// </summary>
    public static void CreatePrinterModelInfoXML()
    {
        string sourcePath =
            System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "PrinterModelInfo.xml");
        string destPath = GetFilePath("printerModelInfo.xml");
        try
        {
            if (System.IO.File.Exists(sourcePath))
            {
                System.IO.File.Copy(sourcePath, destPath);
                _log.Debug("PrinterModelInfo.xml copied from " + sourcePath + " to " + destPath);
            }
            else
            {
                _log.Warn("Source file not found: " + sourcePath);
            }
        }
        catch (Exception ex)
        {
            _log.Error("Failed to copy PrinterModelInfo.xml", ex);
        }
    }

    /// <summary>
    /// Creates PrinterImages under the data folder and copies GenericPrinterImage.png into it from
    /// the install folder. An existing copy is never replaced, and failures are logged, not thrown.
    /// GetPrinterImageByModel falls back to this image.
    /// </summary>
    public static void EnsurePrinterImagesFolderExists()
    {
        try
        {
            var printerImagesDir = System.IO.Path.Combine(ApplicationDataPath, "PrinterImages");

            // Create folder if not exists
            if (!System.IO.Directory.Exists(printerImagesDir))
            {
                System.IO.Directory.CreateDirectory(printerImagesDir);
                _log.Info($"Created PrinterImages folder at: {printerImagesDir}");
            }

            // Copy GenericPrinterImage.png from the application's PrinterImages folder
            var sourceGeneric = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterImages", "GenericPrinterImage.png");
            var destGeneric = System.IO.Path.Combine(printerImagesDir, "GenericPrinterImage.png");

            if (System.IO.File.Exists(sourceGeneric))
            {
                // Copy only if not already exists
                if (!System.IO.File.Exists(destGeneric))
                {
                    System.IO.File.Copy(sourceGeneric, destGeneric, overwrite: false);
                    _log.Debug($"GenericPrinterImage.png copied to: {destGeneric}");
                }
            }
            else
            {
                _log.Warn($"Source generic printer image not found: {sourceGeneric}");
            }
        }
        catch (Exception ex)
        {
            _log.Error("Failed to ensure PrinterImages folder and generic image", ex);
        }
    }

    /// <summary>
    /// filePath is the target folder. Two entries are seeded: an IPv4 limited broadcast and the
    /// IPv6 all-nodes multicast address. EnsureSNMPReadCommunityInAllScanParameters reads only the
    /// root's ScanParameters children, so the root's name is never matched.
    /// </summary>
    public static void CreateDefaultScanParamsXmlFile(string filePath)
    {
        filePath = System.IO.Path.Combine(filePath, "scanparams.xml");

        var document = new XElement("test",
            new XElement("ScanParameters",
                new XElement("Enabled", "true"),
                new XElement("Description", "Local subnet"),
                new XElement("ScanType", "0"),
                new XElement("Broadcast", "255.255.255.255"),
                new XElement("SNMPReadCommunity", "public")
            ),
            new XElement("ScanParameters",
                new XElement("Enabled", "true"),
                new XElement("Description", "Local IPv6 subnet"),
                new XElement("ScanType", "3"),
            new XElement("Broadcast", "ff02::1"),
            new XElement("SNMPReadCommunity", "public")
            )
        );

        var xDocument = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), document);

        xDocument.Save(filePath);
    }

    /// <summary>
    /// Collects the text of every Model element at any depth, in document order. A missing file
    /// gives an empty collection, while malformed XML throws from XDocument.Load.
    /// </summary>
    public static ObservableCollection<string> LoadModelsFromXml(string filePath)
    {
        var items = new ObservableCollection<string>();

        if (System.IO.File.Exists(filePath))
        {
            var document = XDocument.Load(filePath);
            foreach (var item in document.Descendants("Model"))
            {
                items.Add(item.Value);
            }
        }

        return items;
    }

    /// <summary>
    /// Returns the root element, or null when the file is missing.
    /// </summary>
    public static XElement ReadXmlFile(string filePath)
    {
        if (System.IO.File.Exists(filePath))
        {
            return XElement.Load(filePath);
        }

        return null;
    }

    /// <summary>
    /// Returns the text after the last backslash; forward slashes are not treated as separators.
    /// Example: C:\dir\a.txt gives a.txt. A string with no backslash comes back whole, because
    /// LastIndexOf gives -1 and Substring starts at 0.
    /// </summary>
    public static string GetFileName(string szPath)
    {
        var iLastSlash = szPath.LastIndexOf("\\");

        return szPath.Substring(iLastSlash + 1);
    }

    /// <summary>
    /// Upper-cases the first character of the file name with invariant culture, so /x/report.txt
    /// gives Report.txt. The name must be non-empty, or fileName[0] throws.
    /// </summary>
    public static string FormatFileName(string filePath)
    {
        var fileName = System.IO.Path.GetFileName(filePath);
        return char.ToUpper(fileName[0], System.Globalization.CultureInfo.InvariantCulture) + fileName.Substring(1);
    }

    /// <summary>
    /// Example: model M1 gives the path of PrinterImages/M1.png if that file exists, otherwise the
    /// path of PrinterImages/GenericPrinterImage.png.
    /// </summary>
    public static Uri GetPrinterImageByModel(string model)
    {
        var printerImagesDir = System.IO.Path.Combine(ApplicationDataPath, "PrinterImages");

        // 1) Try exact match: "<model>.png"
        var modelFile = System.IO.Path.Combine(printerImagesDir, model + ".png");

        // 2) Fallback to the generic image in PrinterImages
        var genericFile = System.IO.Path.Combine(printerImagesDir, "GenericPrinterImage.png");

        // If model-specific file doesn't exist, fallback to generic
        if (!System.IO.File.Exists(modelFile))
        {
            modelFile = genericFile;
        }

        // Return the Uri pointing to whichever file we ended up with.
        // Even if neither exists, we return a Uri to the generic path (root still set),
        // so Image won't crash with null. 
        return new Uri(modelFile, UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// The argument is replaced by the scanparams.xml path under the data folder. Each
    /// ScanParameters child of the root that lacks SNMPReadCommunity gets one set to public. The
    /// file is saved only when something was added, so an up-to-date file is not rewritten.
    /// </summary>
    public static void EnsureSNMPReadCommunityInAllScanParameters(string filePath)
    {
        filePath = GetFilePath("scanparams.xml");
        if (System.IO.File.Exists(filePath))
        {
            XDocument document = XDocument.Load(filePath);

            var scanParameters = document.Root?.Elements("ScanParameters");
            if (scanParameters != null)
            {

                bool updated = false;
                foreach (var scanParam in scanParameters)
                {
                    if (scanParam.Element("SNMPReadCommunity") == null)
                    {
                        scanParam.Add(new XElement("SNMPReadCommunity", "public"));
                        updated = true;
                    }
                }

                if (updated)
                {
                    document.Save(filePath);
                }
            }
        }

    }


/// <summary>
/// Adds modelName to printerModelInfo.xml unless it is already listed. A PrinterModel's Value is
/// the concatenated text of its children, so one holding a single Model equals that model name. The
/// check is ordinal and case-sensitive, so M1 and m1 each get an entry. If the root is not
/// SupportedPrinterModel, nothing is added, but the file is still saved and the addition logged.
/// </summary>
public static void UpdateSupportedPrintersXml(string modelName)
{
    string filePath = GetFilePath("printerModelInfo.xml");
    if (!System.IO.File.Exists(filePath))
    {
        throw new System.IO.FileNotFoundException("SupportedPrinterModel.xml not found.");
    }
    var xmlDoc = XDocument.Load(filePath);
    
    var existingModels = xmlDoc.Descendants("PrinterModel").Select(x => x.Value).ToList();

    if (!existingModels.Contains(modelName))
    {
        xmlDoc.Element("SupportedPrinterModel")?.Add(new XElement("PrinterModel", new XElement("Model", modelName)));
        xmlDoc.Save(filePath);
        _log.Info($"Added new printer model to SupportedPrinterModel.xml: {modelName}");
    }
}
    
    /// <summary>
    /// Deletes every .ALS file in the device folder. A failure on one file is logged and the loop
    /// continues, but a missing device folder makes GetFiles throw to the caller.
    /// </summary>
    public static void DeleteAllAliasFiles(Guid deviceId)
    {
        foreach (var file in System.IO.Directory.GetFiles(GetDeviceDirectoryPath(deviceId), "*.ALS"))
        {
            try
            {
                System.IO.File.Delete(file);
            }
            catch (Exception ex)
            {
                _log.Error("Failed to delete file: " + file, ex);
            }
        }
    }
}

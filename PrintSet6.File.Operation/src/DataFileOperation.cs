/*
 * Merges printer data, staged as temporary XML files, into one XML data file per device, and
 * stores the device's configuration schema beside it. The builder methods set the device id and at
 * most one connection kind on shared fields. Execute loads the existing data file, or starts an
 * empty PrintSet root, and saves the schema first. It then runs every merge step against the
 * shared _printSetXml tree and writes the tree back. Each step that finds its temp file replaces
 * its own section of the tree and deletes that temp file, whether the step succeeds or fails;
 * sections whose temp file is absent keep their existing content.
 */
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using log4net;
using PrintSet6.Data.Object.File;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Helper;
using PrintSet6.File.Operation.Interface;

namespace PrintSet6.File.Operation;

/// <summary>
/// Builder-style operation: the values given to the With methods stay in the fields across calls
/// until Reset clears them, so WithDeviceId must come before Execute or WriteFetchPrinterData.
/// </summary>
public class DataFileOperation : IDataFileOperation
{
    /// <summary>
    /// Picks the data file, schema file and device directory paths; it is Guid.Empty after Reset.
    /// </summary>
    private Guid _deviceId;
    /// <summary>
    /// At most one of the three connection fields is non-null, because each With method for a
    /// connection clears the other two; the last call wins.
    /// </summary>
    private FileNetworkConnectionInfo _networkConnectionInfo;
    private FileUsbConnectionInfo _usbConnectionInfo;
    private FileSerialConnectionInfo _serialConnectionInfo;
    /// <summary>
    /// Tree being merged. It is null until Execute assigns it and again after Reset, and every
    /// merge step dereferences it, so those steps only work after Execute has loaded or created it.
    /// </summary>
    private XElement _printSetXml;
    private readonly ILog _log = LogManager.GetLogger(typeof(DataFileOperation));

    public void Execute()
    {
        // An existing data file keeps every section that this run has no temp file for.
        if (System.IO.File.Exists(FileHelper.GetDeviceDataFilePath(_deviceId, false)))
        {
            _printSetXml = FileHelper.ReadXmlFile(FileHelper.GetDeviceDataFilePath(_deviceId, true));
        }
        else
        {
            // A device with no data file starts from an empty root, so only sections with a temp
            // file end up in the saved file.
            _printSetXml = new XElement("PrintSet");
        }
        
        // The schema is handled first, so a schema that cannot be cleaned or parsed throws before
        // any section is merged or the data file is written.
        SaveDeviceSchemaFromTempFile();
        SetXElementFromTempFile();
        // Reached only if no step threw; on an exception the file on disk is left as it was.
        _printSetXml.Save(FileHelper.GetDeviceDataFilePath(_deviceId, true));
    }

    /// <summary>
    /// Records in the device's data file whether the printer's data must be fetched again; the rest
    /// of the file is kept.
    /// </summary>
    public void WriteFetchPrinterData(bool isRequired)
    {
        // Works on the file directly rather than on _printSetXml, so it needs only the device id
        // and can run without Execute.
        var filePath = FileHelper.GetDeviceDataFilePath(_deviceId, true);
        // new FileInfo(...).Length throws FileNotFoundException when the file does not exist; a
        // zero-length file is treated as an empty PrintSet root.
        var printSetXml = new FileInfo(filePath).Length > 0 ? FileHelper.ReadXmlFile(filePath) : new XElement("PrintSet");
        if (printSetXml.Element("FetchPrinterData") == null)
        {
            printSetXml.Add(new XElement("FetchPrinterData"));
        }

        // Adds the element on first use and otherwise overwrites only its IsRequired attribute,
        // written as "true" or "false".
        printSetXml.Element("FetchPrinterData").SetAttributeValue("IsRequired", isRequired);
        printSetXml.Save(filePath);
    }

    /// <summary>
    /// Runs only when USB info was set; any null string field is written as an empty attribute
    /// rather than omitted.
    /// </summary>
    private void SetUsbConnectionInfoFromTempFile()
    {
        if (_usbConnectionInfo != null)
        {
            if (_printSetXml.Element("ConnectionInfo") != null)
            {
                // Element returns the first match only, so this removes one existing
                // ConnectionInfo before the new one is appended at the end of the root.
                _printSetXml.Element("ConnectionInfo").Remove();
            }
            
            var usbConnInfo = new XElement("ConnectionInfo",
                new XAttribute("VidPid", _usbConnectionInfo.VidPid ?? string.Empty),
                new XAttribute("CPU", _usbConnectionInfo.Cpu ?? string.Empty),
                new XAttribute("WindowsPrinterName", _usbConnectionInfo.WindowsPrinterName ?? string.Empty),
                new XAttribute("CommType",EnumHelper.GetDescription(_usbConnectionInfo.Type)));
            _printSetXml.Add(usbConnInfo);
        }
        
    }

    /// <summary>
    /// Replaces ConnectionInfo with the network settings. Values are passed without a fallback, so
    /// a null IPAddress makes the XAttribute constructor throw.
    /// </summary>
    private void SetNetworkConnectionInfoFromTempFile()
    {
        if (_networkConnectionInfo != null)
        {
            if (_printSetXml.Element("ConnectionInfo") != null)
            {
                _printSetXml.Element("ConnectionInfo").Remove();
            }
            
            var networkConnInfo = new XElement("ConnectionInfo",
                new XAttribute("IPAddress", _networkConnectionInfo.IPAddress),
                new XAttribute("Port", _networkConnectionInfo.Port),
                new XAttribute("Secure", _networkConnectionInfo.Secure),
                new XAttribute("CommType", EnumHelper.GetDescription(_networkConnectionInfo.Type)));
            _printSetXml.Add(networkConnInfo);
        }
    }

    /// <summary>
    /// Replaces ConnectionInfo with the serial port settings. Each value goes into the XAttribute
    /// constructor as it is, with no empty-string fallback.
    /// </summary>
    private void SetSerialConnectionInfoFromTempFile()
    {
        if (_serialConnectionInfo != null)
        {
            if (_printSetXml.Element("ConnectionInfo") != null)
            {
                _printSetXml.Element("ConnectionInfo").Remove();
            }
            var serialConnInfo = new XElement("ConnectionInfo",
                new XAttribute("PortName", _serialConnectionInfo.PortName),
                new XAttribute("BaudRate", _serialConnectionInfo.BaudRate),
                new XAttribute("Parity", _serialConnectionInfo.Parity),
                new XAttribute("DataBits", _serialConnectionInfo.DataBits),
                new XAttribute("StopBits", _serialConnectionInfo.StopBits),
                new XAttribute("Handshake", _serialConnectionInfo.Handshake),
                new XAttribute("CommType", EnumHelper.GetDescription(_serialConnectionInfo.Type)));
            _printSetXml.Add(serialConnInfo);
        }
    }

    /// <summary>
    /// Runs after the connection setters, so the language is written onto whichever ConnectionInfo
    /// is current. That may be one kept from the existing data file when no connection info was
    /// supplied. If settings.xml has no Language element, an empty string is written.
    /// </summary>
    private void UpdateConnectionInfo()
    {
        var connectionInfo = _printSetXml.Element("ConnectionInfo");
        
        if (connectionInfo == null)
        {
            return;
        }
        
        // settings.xml is read on every call; the first Language element anywhere in that file is
        // used.
        var settingsXml = FileHelper.ReadXmlFile(FileHelper.GetFilePath("settings.xml"));
        var language = settingsXml.Descendants("Language").FirstOrDefault()?.Value ?? string.Empty;
        connectionInfo.SetAttributeValue("DeviceSchemaLanguage", language);
    }
    
    /// <summary>
    /// Acts only when both certificate temp files exist; if only one exists, nothing is merged and
    /// that file is left on disk.
    /// </summary>
    private void SetCertificatesFromTempFile()
    {
        if (System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.CertificatesFolder)) && 
            System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Certificates)))
        {
            try
            {
                var certificatesXmlStr =  System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.Certificates));
                var certificatesFolderXmlStr =  System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.CertificatesFolder));
                
                var certificatesXml = XElement.Parse(certificatesXmlStr);
                var certificatesFolderXml = XElement.Parse(certificatesFolderXmlStr);
                
                // The old section is removed before the new list is checked, so when no
                // certificate survives the filter the data file ends up with no Certificates
                // element at all.
                if(_printSetXml.Element("Certificates") != null)
                {
                    _printSetXml.Element("Certificates").Remove();
                }
                
                // Entries from the folder listing come before those from the certificates listing.
                // Paths ending in ".0" are dropped, while a File with no Path attribute is kept
                // and gets an empty FilePath.
                var certificatesList = certificatesFolderXml.Descendants("File")
                    .Concat(certificatesXml.Descendants("File"))
                    .Where(p => !(p.Attribute("Path")?.Value.EndsWith(".0") ?? false));
                
                
                if (certificatesList.Any())
                {
                    // Type is "Public" when the path contains "public" in any letter case,
                    // otherwise "Private". For example, "certs/Public_Key.pem" gives Public and
                    // "certs/key.pem" gives Private.
                    var printSetCertificates = new XElement("Certificates", certificatesList.Select(file => new { file, filePath = file.Attribute("Path")?.Value ?? string.Empty })
                        .Select(e => new XElement("Certificate", new XAttribute("FilePath", e.filePath), new XAttribute("Size", e.file.Attribute("Size")?.Value ?? string.Empty), new XAttribute("Type", e.filePath.ToLower().Contains("public") ? "Public" : "Private"), new XAttribute("Location", e.file.Attribute("Location")?.Value ?? string.Empty))));
                    _printSetXml.Add(printSetCertificates);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
            finally
            {
                // Both temp files are deleted even when parsing fails, so a bad listing is not
                // retried on the next run.
                System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.CertificatesFolder));
                System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.Certificates));
            }
        }
    }

    /// <summary>
    /// Makes USB the only connection kind; SetUsbConnectionInfoFromTempFile is then the only setter
    /// that writes ConnectionInfo.
    /// </summary>
    public IDataFileOperation WithUsbInfo(FileUsbConnectionInfo usbConnectionInfo)
    {
        _networkConnectionInfo = null;
        _serialConnectionInfo = null;
        _usbConnectionInfo = usbConnectionInfo;
        return this;
    }

    /// <summary>
    /// Returns the same instance, so the device id can be chained with one of the connection
    /// setters.
    /// </summary>
    public IDataFileOperation WithDeviceId(Guid deviceId)
    {
        _deviceId = deviceId;
        return this;
    }

    public IDataFileOperation WithNetworkInfo(FileNetworkConnectionInfo networkConnectionInfo)
    {
        _usbConnectionInfo = null;
        _serialConnectionInfo = null;
        _networkConnectionInfo = networkConnectionInfo;
        return this;
    }

    public IDataFileOperation WithSerialInfo(FileSerialConnectionInfo info)
    {
        _networkConnectionInfo = null;
        _usbConnectionInfo = null;
        _serialConnectionInfo = info;
        return this;
    }

    /// <summary>
    /// Order matters. The connection setters must come before UpdateConnectionInfo, and SystemInfo
    /// before Fonts, because GetFontIDFromAlias reads SystemInfo/CommandLanguage from the tree. If
    /// a step throws, the later steps do not run and their temp files stay on disk for the next
    /// run.
    /// </summary>
    public void SetXElementFromTempFile()
    {
        SetNetworkConnectionInfoFromTempFile();
        SetUsbConnectionInfoFromTempFile();
        SetSerialConnectionInfoFromTempFile();
        UpdateConnectionInfo();
        SetSystemInfoFromTempFile();
        SetConfigFromTempFile();
        SetFontsFromTempFile();
        SetAliasFromTempFile();
        SetImagesFromTempFile();
        SetCertificatesFromTempFile();
        SetTestLabelsFromTempFile();
        SetApplicationsFromTempFile();
        SetLabelFormatsFromTempFile();
        SetPreParsersFromTempFile();
    }

    /// <summary>
    /// Rebuilds the Config section as a flat list of parameters from the first Group under the
    /// config file's root element.
    /// </summary>
    private void SetConfigFromTempFile()
    {
        if (System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Config)))
        {
            try
            {
                var configFileContents = System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.Config));
                var configXml = XDocument.Parse(configFileContents);
                // Removed before the root Group is looked for, so a config file without a Group
                // leaves the data file with no Config section.
                if (_printSetXml.Element("Config") != null)
                {
                    _printSetXml.Element("Config").Remove();
                }

                var parentGroupXml = configXml.Root?.Element("Group");
                
                if (parentGroupXml != null)
                {
                    var path = new List<string>{parentGroupXml.Attribute("Name")?.Value};
                    var configElement = new XElement("Config");
                    var parameters = new XElement("Parameters");
                    configElement.Add(parameters);
                    // Config is attached to the tree before the recursion, so SetConfig fills the
                    // Parameters element in place.
                    _printSetXml.Add(configElement);
                    SetConfig(parentGroupXml, path, parameters);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
            finally
            {
                System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.Config));
            }
        }
    }

    /// <summary>
    /// Flattens nested groups into Parameter elements, all added to the same parentElement and
    /// named by the comma-joined group path. For example, Group "System" &gt; Group "Clock" &gt;
    /// Field "Time" with text "12:00" gives Parameter Name="System,Clock,Time" holding Value
    /// Name="Printer" with "12:00". Elements other than Group and Field are ignored.
    /// </summary>
    private void SetConfig(XElement group, List<string> path, XElement parentElement)
    {
        foreach (var element in group.Elements())
        {
            if (element.Name == "Group")
            {
                var name = element.Attribute("Name")?.Value;
                // A Group without a Name is skipped together with its whole subtree.
                if(name != null){
                    // A new list for each group keeps sibling groups from adding to each other's
                    // paths.
                    var currentPath = new List<string>(path){ name };
                    SetConfig(element, currentPath, parentElement);
                }
            } else if (element.Name == "Field")
            {
                var name = element.Attribute("Name")?.Value;
                var value = element.Value;
                
                // A Field without a Name still gets a parameter, with a trailing comma, for
                // example "System,".
                var parameterElement = new XElement("Parameter",
                    new XAttribute("Name", string.Join(",", path) + "," + name),
                    new XElement("Value",
                        new XAttribute("Name", "Printer"), value)
                );
                parentElement.Add(parameterElement);
            }
                   
        }
    }
    
    /// <summary>
    /// Runs before any other merge step in Execute, so a schema that fails to parse throws before
    /// the data file is loaded further or saved. The temp schema file is deleted on success and
    /// when cleaning or parsing fails, so the same bad content is never read again on the next run.
    /// </summary>
    private void SaveDeviceSchemaFromTempFile()
    {
       if(System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Schema)))
            {
                var  xmlResponse = System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.Schema), System.Text.Encoding.UTF8);
                // Trimmed so the declaration check and the DevInfo match are not upset by leading
                // or trailing whitespace.
                xmlResponse = xmlResponse.Trim(); 
                xmlResponse  = FixXmlDeclaration(xmlResponse);
                string cleanConfigSchema;
                try
                {
                    cleanConfigSchema = CleanConfigurationSchema(xmlResponse);
                }
                catch
                {
                    System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.Schema));
                    throw;
                }
                // After HTML-decoding, any '&' not followed by a named or decimal entity is
                // escaped again. For example, "A & B" becomes "A &amp; B", while "&lt;" and
                // "&#38;" stay as they are.
                var  unescapedXml =  Regex.Replace(WebUtility.HtmlDecode(cleanConfigSchema), "&(?!\\w+;|#\\d+;)", "&amp;").Trim();
                
                // Validate that the content is parseable XML
                try
                {
                    XDocument.Parse(unescapedXml);
                }
                catch (XmlException xmlEx)
                {
                    _log.Error(xmlEx);
                    
                    // Add context to the error message
                    var lines = unescapedXml.Split('\n');
                    var contextLines = lines.Skip(Math.Max(0, xmlEx.LineNumber - 2)).Take(3);
                    _log.Error($"XML Parsing Error: {xmlEx.Message}");                  
                    _log.Error($"Problematic context: {string.Join("\n", contextLines)}" );
                    
                    // Delete the temporary file - it's not valid XML
                    System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.Schema));
                    throw;
                }
                
                // Overwrites any earlier schema for this device; only content that parsed as XML
                // gets here.
                System.IO.File.WriteAllText(FileHelper.GetDeviceSchemaFilePath(_deviceId, true), unescapedXml);
                System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.Schema));
            }   
    }

    /// <summary>
    /// Moves the first XML declaration to the start of the text. Replace removes every copy of that
    /// exact declaration. For example, "abc&lt;?xml version=\"1.0\"?&gt;&lt;r/&gt;" becomes the
    /// declaration, a newline, and "abc&lt;r/&gt;". Text without a declaration is returned
    /// unchanged.
    /// </summary>
    private string FixXmlDeclaration(string xml)
    {
        // Find the XML declaration
        var match = Regex.Match(xml, @"<\?xml[^>]*\?>");
        
        string declaration = match.Success ? match.Value : string.Empty;
        
        if (!string.IsNullOrEmpty(declaration))
        {
            // Remove the declaration from its current position
            xml = xml.Replace(declaration, string.Empty).Trim();
            
            // Put it back at the beginning
            xml = declaration + "\n" + xml;
        }
        
        return xml;
    }
    
    /// <summary>
    /// Pulls the schema out of a GetConfigSchema DevInfo reply. It throws when the reply has no
    /// closing DevInfo tag. Otherwise it strips every remaining DevInfo tag, HTML-decodes the text,
    /// and cuts the result after the first closing Subsystem tag.
    /// </summary>
    public string CleanConfigurationSchema(string configSchemaResponse)
    {
        var responseStr = configSchemaResponse;
        var pattern = "<DevInfo Action=\"GetConfigSchema\" Status=\"OK\">(?<schema>.+)</DevInfo>";

        if (responseStr.EndsWith("</DevInfo>") || responseStr.Contains("</DevInfo>"))
        {
            // The match runs from the first opening tag with exactly Action="GetConfigSchema"
            // Status="OK" to the last closing DevInfo tag, across lines. If that exact opening tag
            // is absent, the group value is an empty string and the result is empty. Backspace
            // characters are removed.
            responseStr = Regex.Match(responseStr, pattern, RegexOptions.Singleline).Groups["schema"]
                .Value.Replace("\u0008", "")
                .Replace("<DevInfo Action=\"GetConfigSchema\" Status=\"OK\">", "");
            responseStr = responseStr.Replace("</DevInfo>", "").Trim();

            configSchemaResponse = responseStr;
        }
        else
        {
            throw new Exception("Unable to get current settings from printer");
        }

        configSchemaResponse = configSchemaResponse.Trim();

        var devInfoPattern = "<DevInfo[^>]*>|</DevInfo>";
        // Without Multiline, ^ matches only the start of the text, so this drops whitespace only
        // before a leading declaration. "\n\0" pairs are removed after decoding.
        string cleanSchemaResponse = Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(configSchemaResponse, devInfoPattern, string.Empty)), @"^\s*<\?xml", "<?xml").Replace("\n\0", "").Trim();

        // Everything after the first "</Subsystem>" closing tag is cut off; 12 is that tag's
        // length. If the tag starts at index 100, the first 112 characters are returned. Text
        // without that tag is returned whole.
        int subsystemEndTag = cleanSchemaResponse.IndexOf("</Subsystem>");
        return subsystemEndTag < 0 ? cleanSchemaResponse : cleanSchemaResponse.Substring(0, subsystemEndTag + 12);

    }
    
    
    
    /// <summary>
    /// Copies each direct child of the system info root as a plain name and text pair. Attributes
    /// and any nesting below the first level are not kept.
    /// </summary>
    private void SetSystemInfoFromTempFile()
    {
        if (System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.SystemInfo)))
        {
            try
            {
                var  systemInfoXmlStr =  System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.SystemInfo));

                // The section is removed before parsing. A parse failure then leaves it missing
                // only in memory, since the exception also stops the save.
                if(_printSetXml.Element("SystemInfo") != null)
                {
                    _printSetXml.Element("SystemInfo").Remove();
                }
                
                // "\n\0" pairs are removed before parsing, the same cleanup applied to the schema.
                var systemInfoXml = XElement.Parse(systemInfoXmlStr.Replace("\n\0",""));
                
                var printSetSystemInfo = new XElement("SystemInfo", systemInfoXml.Elements().Select(e => new XElement(e.Name, e.Value)));
                _printSetXml.Add(printSetSystemInfo);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
            finally
            {
                System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.SystemInfo));
            }
        }
    }

    /// <summary>
    /// Every File element at any depth becomes a Font. A missing attribute becomes an empty string,
    /// RemoveFromPrinter defaults to "false" and AliasName is always empty.
    /// </summary>
    private void SetFontsFromTempFile()
    {
        if (System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Fonts)))
        {
            try
            {
                var fontsXmlStr =  System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.Fonts));
                var fontsXml = XElement.Parse(fontsXmlStr);
                if(_printSetXml.Element("Fonts") != null)
                {
                    _printSetXml.Element("Fonts").Remove();
                }
                // FontID comes from the listing when it is non-empty; otherwise it is looked up in
                // the device's alias files on disk.
                var fonts = new XElement("Fonts", fontsXml
                    .Descendants("File")
                    .Select(file => new XElement("Font", 
                            new XAttribute("Name", file.Attribute("Name")?.Value ?? string.Empty), 
                            new XAttribute("FilePath", file.Attribute("Path")?.Value ?? string.Empty), 
                            new XAttribute("AliasName", string.Empty),
                            new XAttribute("Type", file.Attribute("Type")?.Value ?? string.Empty),
                            new XAttribute("Size", file.Attribute("Size")?.Value ?? string.Empty),
                            new XAttribute("Location", file.Attribute("Location")?.Value ?? string.Empty),
                            new XAttribute("FontID", !string.IsNullOrEmpty(file.Attribute("FontID")?.Value) ? 
                                file.Attribute("FontID")?.Value ?? string.Empty : 
                                GetFontIDFromAlias(file.Attribute("Name")?.Value)),
                            new XAttribute("ShortName", file.Attribute("ShortName")?.Value ?? string.Empty),
                            new XAttribute("Language", file.Attribute("Language")?.Value ?? string.Empty),
                            new XAttribute("EsimPointSize", file.Attribute("EsimPointSize")?.Value ?? string.Empty),
                            new XAttribute("EsimWidth", file.Attribute("EsimWidth")?.Value ?? string.Empty),
                            new XAttribute("EsimRotate", file.Attribute("EsimRotate")?.Value ?? string.Empty),
                            new XAttribute("IPLPointSize", file.Attribute("IPLPointSize")?.Value ?? string.Empty),
                            new XAttribute("IPLHeight", file.Attribute("IPLHeight")?.Value ?? string.Empty),
                            new XAttribute("IPLWidth", file.Attribute("IPLWidth")?.Value ?? string.Empty),
                            new XAttribute("RemoveFromPrinter", file.Attribute("RemoveFromPrinter")?.Value ?? "false"))));
                _printSetXml.Add(fonts);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
            finally
            {
                System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.Fonts));
            }
        }
    }

    /// <summary>
    /// Pre-parsers, applications and label formats all use SetFileBasedElement with the same three
    /// attributes: FilePath, Size and Location.
    /// </summary>
    private void SetPreParsersFromTempFile()
    {
        SetFileBasedElement(
            "PreParsers", 
            FileInfoType.PreParsers, 
            "PreParser", 
            file => new[] {
                new XAttribute("FilePath", file.Attribute("Path")?.Value ?? string.Empty),
                new XAttribute("Size", file.Attribute("Size")?.Value ?? string.Empty),
                new XAttribute("Location", file.Attribute("Location")?.Value ?? string.Empty)
            });
    }

    private void SetApplicationsFromTempFile()
    {
        SetFileBasedElement(
            "Applications", 
            FileInfoType.Applications, 
            "Application", 
            file => new[] {
                new XAttribute("FilePath", file.Attribute("Path")?.Value ?? string.Empty),
                new XAttribute("Size", file.Attribute("Size")?.Value ?? string.Empty),
                new XAttribute("Location", file.Attribute("Location")?.Value ?? string.Empty)
            });
    }

    private void SetLabelFormatsFromTempFile()
    {
        SetFileBasedElement(
            "LabelFormats", 
            FileInfoType.LabelFormats, 
            "LabelFormat", 
            file => new[] {
                new XAttribute("FilePath", file.Attribute("Path")?.Value ?? string.Empty),
                new XAttribute("Size", file.Attribute("Size")?.Value ?? string.Empty),
                new XAttribute("Location", file.Attribute("Location")?.Value ?? string.Empty)
            });
    }

    /// <summary>
    /// Scans every *.ALS file in the device directory, line by line, and returns the id group of
    /// the first line whose font group equals fontName exactly. It returns an empty string when
    /// nothing matches. Directory.GetFiles throws if the device directory does not exist.
    /// </summary>
    private string GetFontIDFromAlias(string fontName)
    {
        var aliasFiles = Directory.GetFiles(FileHelper.GetDeviceDirectoryPath(_deviceId), "*.ALS");
        // Read from the tree, so this depends on SetSystemInfoFromTempFile having run earlier in
        // the same merge, or on SystemInfo kept from the existing file.
        var cmdLanguage = _printSetXml.Element("SystemInfo")?.Element("CommandLanguage")?.Value;
        var pattern = StaticDetails.GetPatternForCommandLanguage(cmdLanguage);

        string fontLabel = "font";
        // For esim and ipl, in any letter case, the font name is taken from the pattern's
        // "sysfont" group; all other languages use "font".
        if (cmdLanguage?.ToLower() == "esim" || cmdLanguage?.ToLower() == "ipl")
        {
            fontLabel = "sysfont";
        }
        
        foreach (var aliasFile in aliasFiles)
        {
            // Checked again because the file can be removed between listing and reading.
            if (System.IO.File.Exists(aliasFile))
            {
                // Splitting on both CR and LF with empty entries removed means CRLF line endings
                // produce no blank lines.
                var allLines = System.IO.File.ReadAllText(aliasFile).Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var line in allLines)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        var match = Regex.Match(line, pattern);
                        if (match.Success)
                        {
                            var id = match.Groups["id"].Value;
                            if (match.Groups[fontLabel].Value == fontName)
                            {
                                return id;
                            }
                        }
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Both Name and FilePath are taken from the Path attribute. Unlike fonts and images, no
    /// Location attribute is written.
    /// </summary>
    private void SetAliasFromTempFile()
    {
        if (System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Alias)))
        {
            try
            {
                var aliasXmlStr =  System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.Alias));
                var aliasXml = XElement.Parse(aliasXmlStr);
                if(_printSetXml.Element("Alias") != null)
                {
                    _printSetXml.Element("Alias").Remove();
                }
                var alias = new XElement("Alias", aliasXml
                    .Descendants("File")
                    .Select(file => new XElement("Alias", 
                        new XAttribute("Name", file.Attribute("Path")?.Value ?? string.Empty), 
                        new XAttribute("FilePath", file.Attribute("Path")?.Value ?? string.Empty), 
                        new XAttribute("Type", file.Attribute("Type")?.Value ?? string.Empty),
                        new XAttribute("Size", file.Attribute("Size")?.Value ?? string.Empty),
                        new XAttribute("RemoveFromPrinter", file.Attribute("RemoveFromPrinter")?.Value ?? "false"))));
                _printSetXml.Add(alias);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
            finally
            {
                System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.Alias));
            }
        }
    }

    /// <summary>
    /// Same shape as the font merge without the font-specific fields: each File becomes an Image,
    /// AliasName is always empty and RemoveFromPrinter defaults to "false".
    /// </summary>
    private void SetImagesFromTempFile()
    {
        if (System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.Images)))
        {
            try
            {
                var imagesXmlStr =  System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.Images));
                var imagesXml = XElement.Parse(imagesXmlStr);
                if(_printSetXml.Element("Images") != null)
                {
                    _printSetXml.Element("Images").Remove();
                }
                var images = new XElement("Images", imagesXml
                    .Descendants("File")
                    .Select(file => new XElement("Image", new XAttribute("Name", file.Attribute("Name")?.Value ?? string.Empty), 
                        new XAttribute("FilePath", file.Attribute("Path")?.Value ?? string.Empty), 
                        new XAttribute("AliasName", string.Empty),
                        new XAttribute("Type", file.Attribute("Type")?.Value ?? string.Empty),
                        new XAttribute("Size", file.Attribute("Size")?.Value ?? string.Empty),
                        new XAttribute("Location", file.Attribute("Location")?.Value ?? string.Empty),
                        new XAttribute("RemoveFromPrinter", file.Attribute("RemoveFromPrinter")?.Value ?? "false"))));
                _printSetXml.Add(images);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
            finally
            {
                System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.Images));
            }
        }
    }

    /// <summary>
    /// Stores all test label text as a single attribute on PrinterTestLabels.
    /// </summary>
    private void SetTestLabelsFromTempFile()
    {
        if (System.IO.File.Exists(FileHelper.GetTempFile(FileInfoType.TestLabels)))
            {
                try
                {
                    var testLabelsXmlStr =  System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.TestLabels));
                    var testLabelsXml = XElement.Parse(testLabelsXmlStr);
                    if(_printSetXml.Element("PrinterTestLabels") != null)
                    {
                        _printSetXml.Element("PrinterTestLabels").Remove();
                    }
                    //remove line breaks for single line
                    var labels = testLabelsXml.Value.Trim().Replace("\n", "");
                    var testLabels = new XElement("PrinterTestLabels", new XAttribute("Labels", labels));
                    _printSetXml.Add(testLabels);
                }
                catch (Exception ex)
                {
                    _log.Error(ex);
                    throw;
                }
                finally
                {
                    System.IO.File.Delete(FileHelper.GetTempFile(FileInfoType.TestLabels));
                }
            }
    }

    /// <summary>
    /// Clears all state so the instance can be reused. WithDeviceId, and any connection setter,
    /// must be called again before the next Execute.
    /// </summary>
    public IDataFileOperation Reset()
    {
        _deviceId = Guid.Empty;
        _networkConnectionInfo = null;
        _usbConnectionInfo = null;
        _serialConnectionInfo = null;
        _printSetXml = null;
        return this;
    }
        
    /// <summary>
    /// Shared merge for sections that list files: each File element at any depth becomes one
    /// childElementName element carrying the attributes that attributeGenerator returns. Unlike the
    /// certificate merge, the root element is added even when there are no File entries.
    /// </summary>
    private void SetFileBasedElement(string rootElementName, FileInfoType fileType, string childElementName, Func<XElement, IEnumerable<XAttribute>> attributeGenerator)
    {
        if (!System.IO.File.Exists(FileHelper.GetTempFile(fileType)))
        {
            return;
        }

        try 
        {
            var xmlStr = System.IO.File.ReadAllText(FileHelper.GetTempFile(fileType));
            var xml = XElement.Parse(xmlStr);
            
            // Remove existing element if it exists
            _printSetXml.Element(rootElementName)?.Remove();
            
            // Create new element with child elements using the attribute generator
            var element = new XElement(rootElementName, 
                xml.Descendants("File").Select(file => 
                    new XElement(childElementName, attributeGenerator(file))));
            
            _printSetXml.Add(element);
        }
        catch (Exception ex)
        {
            _log.Error(ex);
            throw;
        }
        finally
        {
            // Deleted on success and on failure alike, matching the other merge steps.
            System.IO.File.Delete(FileHelper.GetTempFile(fileType));
        }
    }

}

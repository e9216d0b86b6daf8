// Stand-in for the label printer (a device this machine lacks): its state (settings, file store,
// transfers, wizard) and one reply per request. Schema, defaults and initial files come from Data/.
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace PrinterStandIn
{
    internal sealed class PrinterDevice
    {
        /// <summary>Per connection: whether UserAuthentication succeeded.</summary>
        internal sealed class Session
        {
            public bool Authenticated;
        }

        private sealed class StoredFile
        {
            public byte[] Data;
            public string Type = "File", List = "", FontID = "";
        }

        private const string SettingsRoot = "Printer Settings";
        private static readonly string[] ResetOptions = { "OtherConfiguration", "NetworkConfiguration", "UserFiles" };

        private readonly XElement _device;
        private readonly XElement _schema;
        private readonly string _schemaReply;
        private readonly Dictionary<XElement, string> _values = new Dictionary<XElement, string>();
        private readonly Dictionary<string, StoredFile> _files = new Dictionary<string, StoredFile>();
        private readonly (string User, string Password)? _credentials;
        private readonly bool _requireAuthentication;
        private readonly int _packetSize;
        private string _uploadPath, _downloadPath;
        private long _uploadSize;
        private MemoryStream _upload;
        private int _uploadNext, _downloadSequence, _wizardLabel;
        private byte[] _download;

        public PrinterDevice(string dataDirectory, bool tls, string user, string password)
        {
            _device = XElement.Load(Path.Combine(dataDirectory, "device.xml"));
            _schema = XElement.Load(Path.Combine(dataDirectory, "schema.xml"));
            _credentials = user == null && password == null ? null : (user ?? "", password ?? "");
            _requireAuthentication = tls && _credentials != null;
            _packetSize = (int)SystemInfoElement("DataPacketSize");

            foreach (var field in _schema.Descendants("Field").ToList())
            {
                if ((string)field.Attribute("Enum") is string values)
                    field.Add(values.Split('|').Select((v, i) => new XElement("Enumeration",
                        new XAttribute("Value", v), new XAttribute("DisplayValue", v), new XAttribute("Position", i))));
                var range = field.Attributes().Where(a => a.Name.LocalName is "Min" or "Max" or "MinLen" or "MaxLen").ToList();
                if (range.Count > 0)
                    field.Add(new XElement("Range", range));
                if ((string)field.Attribute("Depends") is string depends)
                    field.Add(new XElement("Depends", new XElement("DependsField",
                        new XAttribute("Name", depends.Split('=')[0]), new XAttribute("Value", depends.Split('=')[1]))));
                range.Concat(new[] { field.Attribute("Enum"), field.Attribute("Depends") }).Where(a => a != null).Remove();
                // the secure mode of this stand-in is the device's Secure Communication setting
                if (tls && (string)field.Attribute("Name") == "Secure Communication")
                    field.SetAttributeValue("Default", "Enable");
                _values[field] = Default(field) ?? throw new InvalidDataException($"bad default of field {field.Attribute("Name")}");
            }

            var schema = new XElement(_schema);
            schema.Descendants().Attributes().Where(a => a.Name.LocalName is "Default" or "ReadOnly" or "Option").Remove();
            _schemaReply = Reply("GetConfigSchema", "OK", schema);
            ResetFiles();
        }


        public string Handle(string text, byte[] packetData, Session session)
        {
            if (text[0] == '\u001B')
                return text.Contains("{_CLC:HCD}") ? "Connected\r\n" : "ERR\r\n";

            XElement request;
            try
            {
                request = XElement.Parse(text);
            }
            catch (XmlException)
            {
                return Reply(Regex.Match(text, "Action=\"([^\"]*)\"").Groups[1].Value, "ERROR");
            }

            var action = (string)request.Attribute("Action") ?? "";
            if (_requireAuthentication && !session.Authenticated && action is not ("RQ_CONN" or "END_CONN" or "UserAuthentication"))
                return Reply(action, "NotAuthenticated");

            switch (action)
            {
                case "RQ_CONN": return Reply("ACK_CONN", "OK");
                case "END_CONN": return Reply(action, "OK");
                case "UserAuthentication":
                    session.Authenticated = _credentials == null || _credentials == ((string)request.Element("Username") ?? "", (string)request.Element("Password") ?? "");
                    return Reply(action, session.Authenticated ? "OK" : "AuthenticationFailed");
                case "SYSTEMINFO": return SystemInfo();
                case "GetConfig": return Reply(action, "OK", request.Elements("Group").Select(g => Select(g, _schema)));
                case "GetConfigSchema": return _schemaReply;
                case "SetConfig": return Reply(action, Apply(request.Elements("Group")) ? "OK" : "ERROR");
                case "GetFiles": return Reply(action, "OK", ListFiles((string)request.Element("File")?.Attribute("Type")));
                case "ShellCommand": return Shell((string)request.Element("Command") ?? "");
                case "FactoryDefault": return FactoryDefault(request.Elements("Option").Select(o => o.Value.Trim()).ToList());
                case "PrintQualityWizard": return Wizard((string)request.Attribute("Option"), (int?)request.Attribute("Selected") ?? 0);
                case "UpgradeResource": return UpgradeResource((string)request.Element("ResourceName"), (string)request.Element("Path"));
                case "InstallFiles": return Install(request.Element("File"));
                case "DeleteFiles":
                    return Reply(action, request.Elements("File").All(f => _files.Remove((string)f.Attribute("Path") ?? "")) ? "OK" : "NotFound");
                case "SetLocalization":
                    var known = _device.Element("Languages").Value.Split('|').Contains((string)request.Element("Language"));
                    return Reply(action, known ? "OK" : "UnknownLanguage");
                case "UploadFile": return BeginUpload((string)request.Element("FilePath"), (long?)request.Element("Size") ?? -1);
                case "PACKET": return ReceivePacket(request, packetData);
                case "TransferFile": return BeginDownload((string)request.Element("FilePath"));
                case "ACK_DATA": return Packet(1);
                case "ACK_PACKET": return AckPacket((string)request.Attribute("Status"), (int?)request.Attribute("Sequence") ?? 0);
                default: return Reply(action, "ERROR");
            }
        }

        /// <summary>A DevInfo reply on one line: Action, Status (when given), further attributes and content.</summary>
        private static string Reply(string action, string status, params object[] content)
        {
            var reply = new XElement("DevInfo", new XAttribute("Action", action), status == null ? null : new XAttribute("Status", status), content, "");
            return reply.ToString(SaveOptions.DisableFormatting);
        }

        #region Settings

        private string Default(XElement field) => ToStored(field, (string)field.Attribute("Default") ?? "");

        /// <summary>
        /// The value as the device keeps it, or null when the field does not accept it: enumerated fields
        /// keep the Position (given as Position, Value or DisplayValue); ranges are checked.
        /// </summary>
        private static string ToStored(XElement field, string value)
        {
            var enumerations = field.Elements("Enumeration").ToList();
            if (enumerations.Count > 0)
                return (string)(enumerations.FirstOrDefault(e => (string)e.Attribute("Position") == value)
                                ?? enumerations.FirstOrDefault(e => (string)e.Attribute("Value") == value || (string)e.Attribute("DisplayValue") == value))
                    ?.Attribute("Position");
            var range = field.Element("Range");
            if (range == null)
                return value;
            if (range.Attribute("Min") != null)
                return int.TryParse(value, out var n) && n >= (int)range.Attribute("Min") && n <= (int)range.Attribute("Max") ? value : null;
            return value.Length >= (int)range.Attribute("MinLen") && value.Length <= (int)range.Attribute("MaxLen") ? value : null;
        }

        private static XElement Child(XElement parent, XName kind, string name) =>
            parent.Elements(kind).FirstOrDefault(e => (string)e.Attribute("Name") == name);

        /// <summary>The requested part of the settings tree: an empty Group means all of it, otherwise the named children.</summary>
        private XElement Select(XElement request, XElement parent)
        {
            var node = Child(parent, request.Name, (string)request.Attribute("Name"));
            if (node == null)
                return null;
            if (node.Name == "Field")
                return new XElement("Field", node.Attribute("Name"), _values[node]);
            var children = request.HasElements ? request.Elements()
                : node.Elements().Where(e => e.Name == "Group" || e.Name == "Field").Select(e => new XElement(e.Name, e.Attribute("Name")));
            return new XElement("Group", node.Attribute("Name"), children.Select(c => Select(c, node)));
        }

        /// <summary>Sets all the given fields, or none when one of them is unknown, read-only or out of range.</summary>
        private bool Apply(IEnumerable<XElement> groups)
        {
            var changes = new List<(XElement Field, string Value)>();
            if (!Collect(groups, _schema, changes))
                return false;
            foreach (var (field, value) in changes)
                _values[field] = value;
            return true;
        }

        private bool Collect(IEnumerable<XElement> requests, XElement parent, List<(XElement, string)> changes)
        {
            foreach (var request in requests)
            {
                var node = Child(parent, request.Name, (string)request.Attribute("Name"));
                if (node == null)
                    return false;
                if (node.Name == "Group")
                {
                    if (!Collect(request.Elements(), node, changes))
                        return false;
                    continue;
                }
                var value = ToStored(node, request.Value);
                if (value == null || node.Attribute("ReadOnly") != null && value != _values[node])
                    return false;
                changes.Add((node, value));
            }
            return true;
        }

        /// <summary>A setting by its path "Printer Settings,Group,...,Field"; enumerated fields give their Value.</summary>
        private string Setting(string path)
        {
            var node = path.Split(',').Aggregate(_schema, (parent, name) => parent.Elements().First(e => (string)e.Attribute("Name") == name));
            var value = _values[node];
            return (string)node.Elements("Enumeration").FirstOrDefault(e => (string)e.Attribute("Position") == value)?.Attribute("Value") ?? value;
        }

        private string FactoryDefault(List<string> options)
        {
            if (options.Count == 0 || options.Any(o => !ResetOptions.Contains(o)))
                return Reply("FactoryDefault", null, new XElement("Message", "Unknown factory default option"));
            foreach (var field in _values.Keys.ToList())
            {
                var option = field.Ancestors().Select(g => (string)g.Attribute("Option")).FirstOrDefault(o => o != null) ?? "OtherConfiguration";
                if (options.Contains(option))
                    _values[field] = Default(field);
            }
            if (options.Contains("UserFiles"))
                ResetFiles();
            return Reply("FactoryDefault", null, new XElement("Message", "Applying factory default settings"));
        }

        #endregion

        #region System info, shell and wizard

        private XElement SystemInfoElement(string name) => _device.Element("SystemInfo").Element(name);

        private long FlashUsed => _files.Values.Sum(f => (long)f.Data.Length);

        private long FlashAvailable => (long)SystemInfoElement("FlashTotalMemInfo") - FlashUsed;

        private string SystemInfo()
        {
            var lines = _device.Element("SystemInfo").Elements().Select(e => new XElement(e.Name,
                e.Name == "FlashUsedMemInfo" ? FlashUsed.ToString()
                : e.Name == "FlashAvailableMemInfo" ? FlashAvailable.ToString()
                : (string)e.Attribute("Setting") is string path ? Setting(path) : e.Value).ToString());
            return $"<DevInfo Action=\"SYSTEMINFO\" Status=\"OK\">\n{string.Join("\n", lines)}\n</DevInfo>";
        }

        private string Shell(string command)
        {
            var args = Regex.Matches(command, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
            string Arg(string flag) => args.IndexOf(flag) is var i && i >= 0 && i + 1 < args.Count ? args[i + 1] : null;

            var program = args.FirstOrDefault() ?? "";
            var output = program switch
            {
                "testlabel" when args.Skip(1).FirstOrDefault() == "list" => _device.Element("TestLabels").Value.Trim(),
                "shmutil" when Arg("-o") == "getstatvalue" && Arg("-k") == "Supply,Battery" =>
                    $"level={SystemInfoElement("BatteryLifePercent").Value} extPower={_device.Attribute("ExtPower").Value}",
                "reboot" => Reboot(),
                _ when program.EndsWith("cfg") && Arg("-o") == "xmlexportset" && Arg("-k") is string path => ExportSettings(path),
                _ when program.EndsWith("cfg") && Arg("-o") == "xmlimportset" && Arg("-k") is string path => ImportSettings(path),
                _ => $"error: unknown command: {command}"
            };
            return Reply("ShellCommand", output.StartsWith("error") ? "ERROR" : "OK", output);
        }

        private string Reboot()
        {
            _upload = null;
            _download = null;
            _wizardLabel = 0;
            return "rebooting";
        }

        private string ExportSettings(string path)
        {
            var settings = Select(new XElement("Group", new XAttribute("Name", SettingsRoot)), _schema);
            _files[path] = new StoredFile { Data = Encoding.UTF8.GetBytes(settings.ToString(SaveOptions.DisableFormatting)) };
            return $"settings exported to {path}";
        }

        private string ImportSettings(string path)
        {
            if (!_files.TryGetValue(path, out var file))
                return $"error: no such file {path}";
            try
            {
                var root = XElement.Parse(Encoding.UTF8.GetString(file.Data));
                return Apply(root.Name == "Group" ? new[] { root } : root.Elements("Group")) ? $"settings imported from {path}" : $"error: invalid settings in {path}";
            }
            catch (XmlException)
            {
                return $"error: {path} is not a settings file";
            }
        }

        /// <summary>Start prints label 1, each Cont the next label, Stop ends the wizard.</summary>
        private string Wizard(string option, int selected)
        {
            switch (option)
            {
                case "Start":
                    _wizardLabel = 1;
                    break;
                case "Cont" when _wizardLabel > 0 && selected >= 1 && selected <= _wizardLabel:
                    _wizardLabel++;
                    break;
                case "Stop" when _wizardLabel > 0:
                    _wizardLabel = 0;
                    return Reply("PrintQualityWizard", "OK");
                default:
                    return Reply("PrintQualityWizard", "ERROR");
            }
            return Reply("PrintQualityWizard", null, new XAttribute("Select", _wizardLabel));
        }

        #endregion

        #region Files and transfers

        private void ResetFiles()
        {
            _files.Clear();
            foreach (var file in _device.Element("Files").Elements("File"))
            {
                // lines end in CR only: a serial reader drops LF, which would break Size and CRC
                var lines = file.Value.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                _files[(string)file.Attribute("Path")] = new StoredFile
                {
                    Data = Encoding.UTF8.GetBytes(string.Concat(lines.Select(l => l + "\r"))),
                    Type = (string)file.Attribute("Type"),
                    List = (string)file.Attribute("List") ?? ""
                };
            }
        }

        private static string Normalize(string type) => type?.ToLowerInvariant().TrimEnd('s');

        /// <summary>Files whose Type matches the requested one (ignoring case and a plural s) or that are listed under it.</summary>
        private IEnumerable<XElement> ListFiles(string type) =>
            _files.Where(f => Normalize(f.Value.Type) == Normalize(type) || f.Value.List.Split('|').Contains(type, StringComparer.OrdinalIgnoreCase))
                .Select(f => new XElement("File", new XAttribute("Path", f.Key), new XAttribute("Name", Path.GetFileName(f.Key)),
                    new XAttribute("Type", f.Value.Type), new XAttribute("Size", f.Value.Data.Length), new XAttribute("Location", "Flash"),
                    new XAttribute("FontID", f.Value.FontID), new XAttribute("RemoveFromPrinter", "false")));

        private string Install(XElement file)
        {
            if (!_files.TryGetValue((string)file?.Attribute("Path") ?? "", out var stored))
                return Reply("InstallFiles", "NotFound");
            stored.Type = (string)file.Attribute("Type") ?? stored.Type;
            stored.FontID = (string)file.Attribute("FontID") ?? stored.FontID;
            return Reply("InstallFiles", "OK");
        }

        private string UpgradeResource(string resource, string path)
        {
            var directory = (string)_device.Attribute("UpgradePath");
            if (resource == "Prepare")
                return Reply("UpgradeResource", "OK", new XElement("Path", directory));
            var found = path != null && _files.Keys.Any(k => k == path || k.StartsWith(path.TrimEnd('/') + "/"));
            return Reply("UpgradeResource", null, new XElement("Message", found ? "Upgrading the resource" : "Resource not found"));
        }

        private static int Crc(byte[] data)
        {
            var crc = 0;
            foreach (var b in data)
            {
                crc = (crc >> 4) ^ (((b ^ crc) & 0xF) * 0x1081);
                crc = (crc >> 4) ^ ((((b >> 4) ^ crc) & 0xF) * 0x1081);
            }
            return crc;
        }

        private string BeginUpload(string path, long size)
        {
            if (string.IsNullOrEmpty(path) || size < 0)
                return Reply("ACK_DATA", "ERROR");
            if (size > FlashAvailable + (_files.TryGetValue(path, out var old) ? old.Data.Length : 0))
                return Reply("ACK_DATA", "ERR003");
            (_uploadPath, _uploadSize, _upload, _uploadNext) = (path, size, new MemoryStream(), 1);
            return Reply("ACK_DATA", "OK");
        }

        private string ReceivePacket(XElement header, byte[] data)
        {
            var sequence = (int?)header.Attribute("Sequence") ?? 0;
            var total = (int?)header.Attribute("Total") ?? 0;
            if (_upload == null || sequence < 1 || sequence > _uploadNext || !string.Equals(Crc(data).ToString("X"), (string)header.Attribute("CRC"), StringComparison.OrdinalIgnoreCase))
                return Reply("ACK_PACKET", "ERROR", new XAttribute("Sequence", sequence));
            if (sequence == _uploadNext)
            {
                _upload.Write(data);
                _uploadNext++;
            }
            if (sequence < total)
                return Reply("ACK_PACKET", "OK", new XAttribute("Sequence", sequence));
            if (_upload.Length != _uploadSize)
                return Reply("UploadFile", "ERROR");
            _files[_uploadPath] = new StoredFile { Data = _upload.ToArray() };
            _upload = null;
            return Reply("UploadFile", "OK");
        }

        private string BeginDownload(string path)
        {
            if (path == null || !_files.TryGetValue(path, out var file))
                return Reply("RQ_DATA", "NotFound");
            (_downloadPath, _download, _downloadSequence) = (path, file.Data, 0);
            return Reply("RQ_DATA", "OK");
        }

        private int DownloadTotal => Math.Max(1, (_download.Length + _packetSize - 1) / _packetSize);

        /// <summary>Packet n of the download: Size and CRC of the raw bytes; .ico/.png data as Base64, other files as text.</summary>
        private string Packet(int sequence)
        {
            if (_download == null || sequence < 1 || sequence > DownloadTotal)
                return Reply("PACKET", "ERROR");
            _downloadSequence = sequence;
            var offset = (sequence - 1) * _packetSize;
            var chunk = _download[offset..Math.Min(_download.Length, offset + _packetSize)];
            var text = _downloadPath.EndsWith("ico") || _downloadPath.EndsWith("png") ? Convert.ToBase64String(chunk) : Encoding.UTF8.GetString(chunk);
            return $"<DevInfo Action=\"PACKET\" Sequence=\"{sequence}\" Total=\"{DownloadTotal}\" Size=\"{chunk.Length}\" CRC=\"{Crc(chunk):X}\">{text}</DevInfo>";
        }

        /// <summary>OK for the packet last sent moves on (or ends the transfer); an ERROR or a repeated ACK resends it.</summary>
        private string AckPacket(string status, int sequence)
        {
            if (_download == null)
                return Reply("TransferFile", "ERROR");
            if (status != "OK" || sequence != _downloadSequence)
                return Packet(_downloadSequence);
            if (sequence < DownloadTotal)
                return Packet(sequence + 1);
            _download = null;
            return Reply("TransferFile", "OK");
        }

        #endregion
    }
}

using System.IO.Ports;
using PrintSet6.AutoDiscovery.NMap.Helper;
using PrintSet6.Communication.Operation.Factory;
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.Data.Object.Xml;
using PrintSet6.File.Operation;
using ConnectionInfo = PrintSet6.Data.Object.Common.ConnectionInfo;

namespace PrintSet6.UI.Utilities
{
    /// <summary>
    /// Opens the printer the program starts with: the one named on the command line
    /// (address [port]) or else the first device in devices.xml. A printer not yet known is fetched
    /// and registered in devices.xml; a known one is refreshed when its data file asks for it.
    /// </summary>
    public class PrinterOpener
    {
        private const int DefaultPort = 9300;
        private readonly Func<ConnectionInfo, Task<bool>> _askCredentials;

        /// <param name="askCredentials">Fills in the user name and password of a secure network
        /// connection; false when the user cancels.</param>
        public PrinterOpener(Func<ConnectionInfo, Task<bool>> askCredentials)
        {
            _askCredentials = askCredentials;
        }

        /// <summary>
        /// Returns null when the credential prompt is cancelled; throws when there is no printer to
        /// open or it does not answer.
        /// </summary>
        public async Task<PrinterModel> OpenAsync(string[] args)
        {
            var deviceSystem = FileHelper.DeserializeXmlFile<DeviceSystem>(FileHelper.GetDevicesFilePath());
            int port = args.Length > 1 ? int.Parse(args[1]) : DefaultPort;
            var known = (deviceSystem.Devices ?? new List<Device>())
                .Select(d => (d.DeviceId, PrintSet: new FillXmlData().WithDeviceId(d.DeviceId).Fill()))
                .FirstOrDefault(d => args.Length == 0 || d.PrintSet?.ConnectionInfo?.IPAddress == args[0] && d.PrintSet.ConnectionInfo.Port == port);

            ConnectionInfo connectionInfo;
            if (known.PrintSet?.ConnectionInfo != null)
            {
                connectionInfo = ToConnectionInfo(known.DeviceId, known.PrintSet.ConnectionInfo);
                if (connectionInfo.NetworkInfo?.Secure == true && !await _askCredentials(connectionInfo)) return null;
                await RefreshWhenRequired(connectionInfo, known.PrintSet);
            }
            else if (args.Length == 0)
            {
                throw new InvalidOperationException("No printer to open: start the program with <address> [port].");
            }
            else
            {
                connectionInfo = new ConnectionInfo
                {
                    DeviceId = Guid.NewGuid(),
                    Type = CommunicationType.Network,
                    NetworkInfo = new NetworkConnectionInfo { IPAddress = args[0], Port = port, Secure = IsSecure(args[0]) }
                };
                if (connectionInfo.NetworkInfo.Secure && !await _askCredentials(connectionInfo)) return null;
                await FetchAndRegister(connectionInfo, deviceSystem);
            }

            var printSet = new FillXmlData().WithDeviceId(connectionInfo.DeviceId).Fill();
            // The name recorded in devices.xml follows the printer's.
            var device = deviceSystem.Devices?.FirstOrDefault(d => d.DeviceId == connectionInfo.DeviceId);
            if (device != null && device.Name != printSet?.SystemInfo?.PrinterName)
            {
                device.Name = printSet?.SystemInfo?.PrinterName;
                FileHelper.SerializeObjectToFile(deviceSystem, FileHelper.GetDevicesFilePath());
            }
            return new PrinterModel
            {
                ConnectionInfo = connectionInfo,
                PrintSet = printSet,
                PrinterName = printSet?.SystemInfo?.PrinterName,
                Model = printSet?.SystemInfo?.ModelName,
                Status = new PrinterStatus { Name = printSet?.SystemInfo?.PrinterStatus }
            };
        }

        /// <summary>
        /// Read as ConnectionTypeViewModel does; a printer whose SNMP agent does not answer is taken
        /// as not secure.
        /// </summary>
        private static bool IsSecure(string address)
        {
            try
            {
                return NetworkHelper.GetPrinterSecureStatus(NetworkHelper.SNMPQuery("public", address)) == "Enabled";
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static async Task FetchAndRegister(ConnectionInfo connectionInfo, DeviceSystem deviceSystem)
        {
            // GetAllDataAsync saves alias files into the device folder; no data file may exist yet,
            // since Execute cannot read an empty one.
            Directory.CreateDirectory(FileHelper.GetDeviceDirectoryPath(connectionInfo.DeviceId));
            var operation = await OperationFactory.Instance.WithConnectionInfo(connectionInfo).GetOperation()
                ?? throw new DeviceNotRespondingException($"The printer at {connectionInfo.NetworkInfo.IPAddress}:{connectionInfo.NetworkInfo.Port} does not answer.");
            await operation.GetDeviceSchema(CancellationToken.None);
            // The rest is fetched and the data file written as a refresh does.
            var printerModel = new PrinterModel { ConnectionInfo = connectionInfo };
            await new RefreshPrinterInformation(printerModel).GetNewDataFromThePrinter(false, null);

            // Recorded among the known printers under the printer's name.
            var name = printerModel.PrintSet?.SystemInfo?.PrinterName;
            (deviceSystem.Devices ??= new List<Device>()).Add(new Device { Name = name, DeviceId = connectionInfo.DeviceId });
            (deviceSystem.RootGroup.DeviceRefs ??= new List<DeviceRef>()).Add(new DeviceRef { DeviceId = connectionInfo.DeviceId });
            FileHelper.SerializeObjectToFile(deviceSystem, FileHelper.GetDevicesFilePath());
        }

        /// <summary>
        /// Fetches the printer's data again when the data file asks for it (FetchPrinterData) or was
        /// read in another language than settings.xml names; the language is set only in that case.
        /// </summary>
        private static async Task RefreshWhenRequired(ConnectionInfo connectionInfo, PrintSet printSet)
        {
            var language = FileHelper.ReadXmlFile(FileHelper.GetFilePath("settings.xml")).Descendants("Language").FirstOrDefault()?.Value ?? string.Empty;
            bool isLanguageChanged = printSet.ConnectionInfo.DeviceSchemaLanguage != language;
            if (printSet.FetchPrinterData?.IsRequired == true || isLanguageChanged)
            {
                await new RefreshPrinterInformation(new PrinterModel { ConnectionInfo = connectionInfo }).GetNewDataFromThePrinter(isLanguageChanged, language);
                new DataFileOperation().WithDeviceId(connectionInfo.DeviceId).WriteFetchPrinterData(false);
            }
        }

        private static ConnectionInfo ToConnectionInfo(Guid deviceId, PrintSet6.Data.Object.Xml.ConnectionInfo file) => new ConnectionInfo
        {
            DeviceId = deviceId,
            Type = Enum.Parse<CommunicationType>(file.CommType),
            NetworkInfo = file.IPAddress == null ? null : new NetworkConnectionInfo { IPAddress = file.IPAddress, Port = file.Port, Secure = file.Secure },
            UsbInfo = file.WindowsPrinterName == null ? null : new UsbConnectionInfo { WindowsPrinterName = file.WindowsPrinterName, VidPid = file.VidPid, Cpu = file.CPU },
            SerialInfo = file.PortName == null ? null : new SerialConnectionInfo
            {
                PortName = file.PortName,
                BaudRate = file.BaudRate,
                Parity = Enum.Parse<Parity>(file.Parity),
                DataBits = file.DataBits,
                StopBits = Enum.Parse<StopBits>(file.StopBits),
                Handshake = Enum.Parse<Handshake>(file.Handshake)
            }
        };
    }
}

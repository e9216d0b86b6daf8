using log4net;
using PrintSet6.AutoDiscovery.NMap.Helper;
using PrintSet6.Communication.Operation.Factory;
using PrintSet6.Communication.Operation.Interface;
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.File;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.Data.Object.Xml;
using ConnectionInfo = PrintSet6.Data.Object.Common.ConnectionInfo;
using PrintSet6.File.Operation;
using PrintSet6.File.Operation.Interface;
using PrintSet6.Library.Wrapper;
using PrintSet6.Resources;
using PrintSet6.UI.Commands;
using PrintSet6.UI.Events;
using PrintSet6.UI.Stores;
using PrintSet6.UI.Utilities;
using PrintSet6.UI.ViewModels.ModalViewModels;
using PrintSet6.UI.ViewModels.PrinterCertificates;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Linq;

namespace PrintSet6.UI.ViewModels.ConnectionTypes
{
    /// <summary>
    /// ViewModel for managing connection type switching between Serial, USB, Wireless, and Ethernet for printers.
    /// Handles UI state, user interactions, and connection logic for different printer communication types.
    /// </summary>
    public class ConnectionTypeViewModel : ViewModelBase
    {
        // Logger instance for tracking operations and errors
        private readonly ILog _log = LogManager.GetLogger(typeof(ConnectionTypeViewModel));

        // Printer model containing printer configuration and connection info
        private readonly PrinterModel _printerModel;

        // Navigation store for handling main navigation
        private readonly NavigationStore _navigationStore;

        // Modal navigation store for handling modal dialogs
        private readonly ModalNavigationStore _modalNavigationStore;

        // Utility for refreshing printer information after connection changes
        private readonly RefreshPrinterInformation _refreshPrinterInformation;

        // Modal view model for operation progress indication
        private readonly ConfigOperationModalViewModel _configOperationModalViewModel;

        // Event arguments for printer connection status
        private PrinterConnectedEventArgs? _eventArgs = null;

        // Modal view model for secure communication setup (e.g., SSL/TLS)
        private SecureCommunicationModalViewModel? secureCommunicationModalViewModel = null;

        // ID of the existing device (if found)
        private Guid existingDeviceId;

        // ID for the new device configuration
        private Guid newDeviceId;

        // List of devices and their system information
        private DeviceSystem? deviceSystem;

        // Modal for warning messages
        private WarningModalViewModel? _warningModal = null;

        // Modal for success messages
        private SuccessModalViewModel? _successModal = null;

        // Connection info for the selected printer
        private ConnectionInfo connectionInfo = null;

        // Indicates if the target device exists in system
        private bool isDeviceExists = false;

        // Collection of available COM ports
        public ObservableCollection<string> ComPort { get; set; }

        // File and XML operation utilities
        private readonly IDataFileOperation _dataFileOperation = new DataFileOperation();
        private readonly IFillXmlData _fillXmlData = new FillXmlData();

        // Parameter operation utility for querying printer configs
        private ParameterOperation parameterOperation = new ParameterOperation();

        /// <summary>
        /// Constructor: Initializes the ViewModel and sets up commands and initial state.
        /// </summary>
        /// <param name="printerModel">Current printer model</param>
        /// <param name="navigationStore">Main navigation store</param>
        /// <param name="modalNavigationStore">Modal navigation store</param>
        /// <param name="eventArgs">Printer connection event arguments</param>
        public ConnectionTypeViewModel(PrinterModel printerModel, NavigationStore navigationStore, ModalNavigationStore modalNavigationStore, PrinterConnectedEventArgs eventArgs)
        {
            _eventArgs = eventArgs;
            _printerModel = printerModel;
            _navigationStore = navigationStore;
            _modalNavigationStore = modalNavigationStore;
            _refreshPrinterInformation = new RefreshPrinterInformation(_printerModel);
            _configOperationModalViewModel = new ConfigOperationModalViewModel(_modalNavigationStore);

            // Set deviceId for parameter operations
            parameterOperation.WithDeviceId(_printerModel.ConnectionInfo.DeviceId);

            // Each option is offered only when the printer's saved system info has the matching
            // MAC address or serial port value.
            IsEthernetHasValue = !string.IsNullOrEmpty(_printerModel.PrintSet.SystemInfo.EthernetMACAddress);
            IsWirelessHasValue = !string.IsNullOrEmpty(_printerModel.PrintSet.SystemInfo.WifiMACAddress);
            IsSerialHasValue = !string.IsNullOrEmpty(_printerModel.PrintSet.SystemInfo.SerialPort1);

            // Determine initial connection option to enable/disabled in UI
            ResetRadioButton();

            // The command awaits the whole switch, so progress, warning and success modals are all
            // driven from this one call.
            RadioButtonChanged = new RelayCommand(
                           async () =>
                           {
                               await ExecuteRadioButtonChanged();
                           });
        }

        /// <summary>
        /// Validates if the given IP address is valid (not null or handle-case 0.0.0.0).
        /// </summary>
        private static bool IsValidIp(string ip) =>
            !string.IsNullOrEmpty(ip) && ip != "0.0.0.0";

        /// <summary>
        /// Resets radio button states based on current printer communication info.
        /// Used to sync the UI with current connection.
        /// </summary>
        private void ResetRadioButton()
        {
            var networkInfo = _printerModel.ConnectionInfo.NetworkInfo;

            // Load config values that typically indicate supported connection types
            var configValues = new Dictionary<ParamType, string?>
            {
                [ParamType.PrinterIP] = parameterOperation.GetPrinterConfigValue(ParamType.PrinterIP)?.Printer,
                [ParamType.InterfaceIP] = parameterOperation.GetPrinterConfigValue(ParamType.InterfaceIP)?.Printer,
                [ParamType.InterfaceEthIP] = parameterOperation.GetPrinterConfigValue(ParamType.InterfaceEthIP)?.Printer,
                [ParamType.InterfaceMacAddress] = parameterOperation.GetPrinterConfigValue(ParamType.InterfaceMacAddress)?.Printer,
                [ParamType.Port] = parameterOperation.GetPrinterConfigValue(ParamType.Port)?.Printer,
                [ParamType.WifiPrinterIP] = parameterOperation.GetPrinterConfigValue(ParamType.WifiPrinterIP)?.Printer,
                [ParamType.WifiPort] = parameterOperation.GetPrinterConfigValue(ParamType.WifiPort)?.Printer,
                [ParamType.InterfaceWifiMacAddress] = parameterOperation.GetPrinterConfigValue(ParamType.InterfaceWifiMacAddress)?.Printer
            };

            // If existing network configuration is present, determine Ethernet or Wireless connection
            if (networkInfo is not null)
            {
                bool ethernetExists = IsValidIp(configValues[ParamType.InterfaceEthIP]) &&
                     (networkInfo.IPAddress == configValues[ParamType.InterfaceEthIP] ||
                      networkInfo.IPAddress == configValues[ParamType.InterfaceIP]);

                // Wireless is judged from PrinterIP being valid; the live address may match either
                // PrinterIP or WifiPrinterIP.
                bool wifiExists = IsValidIp(configValues[ParamType.PrinterIP]) &&
                    (networkInfo.IPAddress == configValues[ParamType.PrinterIP] ||
                     networkInfo.IPAddress == configValues[ParamType.WifiPrinterIP]);

                // Ethernet is checked before wireless, so if both match the same address the
                // Ethernet option wins.
                if (ethernetExists)
                {
                    IsShiftToEthernet = true;
                }
                else if (wifiExists)
                {
                    IsShiftToWireless = true;
                }
                else
                {
                    // When the live address matches neither interface, the option is chosen from
                    // configured values alone, which needs both a valid IP and a MAC address.
                    EvaluateEthernetOrWirelessConnection(configValues);
                }
            }
            else
            {
                // A connection without network info is treated as serial or USB.
                EvaluateSerialOrUsbConnection();
            }
        }

        /// <summary>
        /// Determines if Ethernet or Wireless is the preferred connection option and updates UI accordingly.
        /// </summary>
        private void EvaluateEthernetOrWirelessConnection(Dictionary<ParamType, string?> configValues)
        {
            // Ethernet again takes priority; if neither interface has both a valid IP and a MAC,
            // no option is set here.
            if (IsValidIp(configValues[ParamType.InterfaceEthIP]) &&
                configValues[ParamType.InterfaceMacAddress] is not null)
            {
                IsShiftToEthernet = true;
            }
            else if (IsValidIp(configValues[ParamType.PrinterIP]) &&
                     configValues[ParamType.InterfaceWifiMacAddress] is not null)
            {
                IsShiftToWireless = true;
            }
        }

        /// <summary>
        /// Determines if Serial or USB is the preferred connection option and updates UI accordingly.
        /// </summary>
        private void EvaluateSerialOrUsbConnection()
        {
            // Serial is preferred over USB when both are present; if neither is present no radio
            // option is set.
            if (_printerModel.ConnectionInfo.SerialInfo is not null)
            {
                IsShiftToSerial = true;
            }
            else if (_printerModel.ConnectionInfo.UsbInfo is not null)
            {
                IsShiftToUSB = true;
            }
        }

        /// <summary>
        /// Handles UI state and logic when user selects a new connection type.
        /// Performs input validation and triggers connection switch logic.
        /// </summary>
        private async Task ExecuteRadioButtonChanged()
        {
            // The progress modal is shown before any slow work starts, and each branch later
            // closes it or replaces it with a warning or success modal.
            _configOperationModalViewModel.OperationStatus = PrintSetResources.AutoConenct_Autoconnect_Load_Connecting;
            _modalNavigationStore.CurrentViewModel = _configOperationModalViewModel;

            // New warning and success modals are made for each attempt, so text from an earlier
            // attempt is not shown again.
            _warningModal = new WarningModalViewModel(_modalNavigationStore);
            _successModal = new SuccessModalViewModel(_modalNavigationStore);

            // Use the current device ID for the new configuration
            newDeviceId = _printerModel.ConnectionInfo.DeviceId;

            // The device list is read from disk on every switch so the lookup sees the current
            // saved devices.
            deviceSystem = FileHelper.DeserializeXmlFile<DeviceSystem>(FileHelper.GetDevicesFilePath());

            // The device is matched by ID, so another saved printer of the same name is never
            // written to.
            Device? existingDevice = deviceSystem.Devices.FirstOrDefault(x => x.DeviceId == _printerModel?.ConnectionInfo.DeviceId);
            // Cleared on every attempt so a match from an earlier attempt cannot carry over.
            isDeviceExists = false;
            if (existingDevice is not null)
            {
                isDeviceExists = true;
                existingDeviceId = existingDevice.DeviceId;
            }

            // Shift to USB
            if (IsShiftToUSB)
            {
                await SwitchToUSB();
            }
            // Shift to Serial
            else if (IsShiftToSerial)
            {
                await SwitchToSerial();
            }
            // Shift to Wireless
            else if (IsShiftToWireless)
            {
                await SwitchToWireless();
            }
            // Shift to Ethernet
            else if (IsShiftToEthernet)
            {
                await SwitchToEthernet();
            }
        }

        /// <summary>
        /// Opens secure communication modal for secure ethernet/wired networks and collects credentials if required.
        /// </summary>
        private async Task<ConnectionInfo> OpenSecureCommunicationModal(ConnectionInfo connectionInfo)
        {
            // The modal receives the current event args together with the connection info it fills
            // in.
            secureCommunicationModalViewModel = new SecureCommunicationModalViewModel(_modalNavigationStore, connectionInfo, _eventArgs);
            _modalNavigationStore.CurrentViewModel = secureCommunicationModalViewModel;
            var result = await secureCommunicationModalViewModel.ShowDialogAsync();
            // A cancelled dialog returns null without closing the modal store here.
            if (result == false)
            {
                return null!;
            }
            // Closes the credential dialog before the caller continues with the connection
            // attempt.
            _modalNavigationStore.Close();
            return secureCommunicationModalViewModel.ConnectionInfo;
        }


        /// <summary>
        /// Resets the radio state, then shows the warning in place of the progress modal.
        /// </summary>
        private void ShowDeviceNotFoundMsg()
        {
            ResetRadioButton();
            _modalNavigationStore.CurrentViewModel = _warningModal;
            _warningModal.WarningMessage = PrintSetResources.Device_ID_Not_Found ?? "";
        }

        /// <summary>
        /// Handles switching the printer connection to USB.
        /// Initializes new connection info, attempts to establish communication,
        /// updates printer model and device data upon success, and handles failures.
        /// </summary>
        private async Task SwitchToUSB()
        {
            // Check if already connected via USB
            if (_printerModel.ConnectionInfo.Type == CommunicationType.Usb)
            {
                // Selecting the type already in use only shows a notice; the radio state is reset
                // first so the UI shows the current link again.
                ResetRadioButton();
                _modalNavigationStore.CurrentViewModel = _warningModal;
                _warningModal.WarningMessage = PrintSetResources.ConnectionMsgUSB ?? "";
                _ = await _warningModal.ShowDialogAsync();
                return;
            }

            // USB and serial save under the existing device's ID, so they cannot proceed without a
            // matching device.
            if (!isDeviceExists)
            {
                ShowDeviceNotFoundMsg();
                return;
            }

            try
            {
            UsbRegPrinter usbRegPrinter = new UsbRegPrinter();
            // Reading the connected USB printers runs on a worker thread so the UI stays
            // responsive during the lookup.
            ArrayList connectedUsbPrinters = await Task.Run(() => usbRegPrinter.GetConnectedUsbDevices());

            List<UsbConnectionInfo> usbDevices = new List<UsbConnectionInfo>();
            for (int i = 0; i < connectedUsbPrinters.Count; i++)
            {
                usbDevices.Add(new UsbConnectionInfo { WindowsPrinterName = connectedUsbPrinters[i].ToString() });
            }

            // With no USB printers found, the progress modal is closed before the failure warning
            // is shown.
            if (usbDevices.Count == 0)
            {
                _modalNavigationStore.Close();
                HandleUSBConnectionFailure();
                return;
            }
                // Counts tried devices so failure is reported only after the last USB printer has
                // also failed the serial-number check.
                int iterationCount = 0;
                foreach (var usb in usbDevices)
                {
                    ++iterationCount;
                    // initialize new connection info
                    connectionInfo = new ConnectionInfo
                    {
                        DeviceId = existingDeviceId,
                        UsbInfo = usb,
                        Type = CommunicationType.Usb
                    };

                    // Attempt to establish new connection using usb info
                    var operations = await OperationFactory.Instance.Reset().WithConnectionInfo(connectionInfo).GetOperation();

                    if (operations is null)
                    {
                        HandleUSBConnectionFailure();
                        return;
                    }

                    // Assign the connection only if the serial number matches the current printer
                    var tempUsbSerialNumber = await GetSerialNumberAsync(operations);
                    // Only a printer reporting the same serial number as the current one is
                    // accepted, so a different device on USB is never saved as this printer.
                    if (_printerModel.PrintSet.SystemInfo.SerialNumber == tempUsbSerialNumber)
                    {
                        // Update file with new USB connection info
                        _dataFileOperation
                        .WithUsbInfo(new FileUsbConnectionInfo
                        {
                            Cpu = string.Empty,
                            Type = CommunicationType.Usb,
                            VidPid = string.Empty,
                            WindowsPrinterName = connectionInfo.UsbInfo.WindowsPrinterName
                        })
                        .WithDeviceId(connectionInfo.DeviceId)
                        .Execute();

                        // Refresh printer system info after connection change
                        PrintSet6.Data.Object.Xml.PrintSet printSet = _fillXmlData.WithDeviceId(connectionInfo.DeviceId).Fill();
                        var systemInfo = printSet.SystemInfo;

                        // update printer model
                        _printerModel.PrinterName = systemInfo.PrinterName;
                        _printerModel.Model = systemInfo.ModelName;
                        _printerModel.Status = new PrinterStatus() { Name = systemInfo.PrinterStatus };
                        _printerModel.ConnectionInfo = connectionInfo;
                        _printerModel.PrintSet = printSet;

                        // Set the event arguments
                        _eventArgs!.PrinterModel = _printerModel;
                        // Stops at the first matching printer; later USB devices are not queried.
                        break;
                    }
                    else
                    {
                        // A mismatch on a device other than the last one moves on to the next
                        // device without a message.
                        if (iterationCount == usbDevices.Count)
                        {
                            HandleUSBConnectionFailure();
                            return;
                        }
                    }
                }
                // Show success modal only if the connection types matches
                _modalNavigationStore.Close();
                // The model's type is USB only if a match was saved above, so success is shown
                // only then.
                if (_printerModel.ConnectionInfo.Type == CommunicationType.Usb)
                {
                    _modalNavigationStore.CurrentViewModel = _successModal;
                    _successModal.Message = PrintSetResources.Connection_Switch_String_USB_Success ?? "";
                }
            }
            catch (DeviceNotRespondingException ex)
            {
                HandleDeviceNotRespondingMessage();
                _log.Error(ex.Message);
            }

            // Handle generic exceptions during connection switching
            catch (Exception ex)
            {
                HandleUSBConnectionFailure();
                _log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Handles failure scenarios when switching to USB connection.
        /// Displays a warning modal and resets radio buttons to their previous state.
        /// </summary>
        private void HandleUSBConnectionFailure()
        {
            ResetRadioButton();
            _modalNavigationStore.CurrentViewModel = _warningModal;
            _warningModal.WarningMessage = PrintSetResources.Connection_Switch_String_USB_Fail + ".\n" + PrintSetResources.Connect_USB_No_InterDriver_Failed;

        }

        /// <summary>
        /// Attempts to switch the printer connection to the selected COM port (Serial).
        /// Validates device existence, establishes a connection, checks serial number,
        /// updates printer model and configuration files on success, and handles failures.
        /// </summary>
        private async Task SwitchToSerial()
        {
            // Check if already connected via Serial
            if (_printerModel.ConnectionInfo.Type == CommunicationType.Serial)
            {
                ResetRadioButton();
                _modalNavigationStore.CurrentViewModel = _warningModal;
                _warningModal.WarningMessage = PrintSetResources.ConnectionMsgSerial ?? "";
                _ = await _warningModal.ShowDialogAsync();
                return;
            }
            if (!isDeviceExists)
            {
                ShowDeviceNotFoundMsg();
                return;
            }

            try
            {
                // The port is opened with SerialPort defaults for everything except the name, and
                // those same defaults are what get saved.
                SerialPort serialPort = new SerialPort(SelectedComPort);

                connectionInfo = new ConnectionInfo
                {
                    SerialInfo = new SerialConnectionInfo()
                    {
                        PortName = serialPort.PortName,
                        BaudRate = serialPort.BaudRate,
                        Parity = serialPort.Parity,
                        DataBits = serialPort.DataBits,
                        StopBits = serialPort.StopBits,
                        Handshake = serialPort.Handshake
                    },
                    DeviceId = existingDeviceId,
                    Type = CommunicationType.Serial
                };
                IOperation operations = await OperationFactory.Instance.Reset().WithConnectionInfo(connectionInfo).GetOperation();

                if (operations == null)
                {
                    HandleSerialConnectionFailure();
                    return;
                }
                var tempSerialNumber = await GetSerialNumberAsync(operations);
                // A different device on the chosen COM port is rejected by comparing serial
                // numbers before anything is saved.
                if (_printerModel.PrintSet.SystemInfo.SerialNumber != tempSerialNumber)
                {
                    HandleSerialConnectionFailure();
                    return;
                }
                // Update file with new Serial connection info
                _dataFileOperation.WithSerialInfo(new FileSerialConnectionInfo()
                {
                    PortName = serialPort.PortName,
                    BaudRate = serialPort.BaudRate,
                    Parity = serialPort.Parity.ToString(),
                    DataBits = serialPort.DataBits,
                    StopBits = serialPort.StopBits.ToString(),
                    Handshake = serialPort.Handshake.ToString(),
                    Type = CommunicationType.Serial
                })
                .WithDeviceId(connectionInfo.DeviceId)
                .Execute();

                PrintSet6.Data.Object.Xml.PrintSet printSet = _fillXmlData.WithDeviceId(connectionInfo.DeviceId).Fill();
                var systemInfo = printSet.SystemInfo;

                _printerModel.PrinterName = systemInfo.PrinterName;
                _printerModel.Model = systemInfo.ModelName;
                _printerModel.Status = new PrinterStatus() { Name = systemInfo.PrinterStatus };
                _printerModel.ConnectionInfo = connectionInfo;
                _printerModel.PrintSet = printSet;

                // Set the event arguments
                _eventArgs!.PrinterModel = _printerModel;

                _modalNavigationStore.Close();
                // Success is shown only when the model now holds a serial connection.
                if (_printerModel.ConnectionInfo.Type == CommunicationType.Serial)
                {
                    _modalNavigationStore.CurrentViewModel = _successModal;
                    _successModal.Message = PrintSetResources.Connection_Switch_String_Serial_Success!;
                }
            }
            catch (DeviceNotRespondingException ex)
            {
                HandleDeviceNotRespondingMessage();
                _log.Error(ex.Message);
            }
            // Handle generic exceptions during connection switching
            catch (Exception ex)
            {
                HandleSerialConnectionFailure();
                _log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Handles failures when switching to the Serial connection.
        /// Resets radio button state and displays a warning modal to the user.
        /// </summary>
        private void HandleSerialConnectionFailure()
        {
            ResetRadioButton();
            _modalNavigationStore.CurrentViewModel = _warningModal;
            _warningModal.WarningMessage = PrintSetResources.Connection_Switch_String_Serial_Fail ?? "";

        }

        /// <summary>
        /// Switches the printer connection to use Wireless networking.
        /// Attempts connection, updates printer info and UI, or handles failure.
        /// </summary>
        private async Task SwitchToWireless()
        {
            var printerNetwork = new ParameterOperation();
            printerNetwork.WithDeviceId(_printerModel.ConnectionInfo.DeviceId);

            string? networkip = printerNetwork.GetPrinterConfigValue(ParamType.PrinterIP)?.Printer;
            string? networkPort = _printerModel.PrintSet.ConnectionInfo?.Port == 0 ? "9300" : _printerModel.PrintSet.ConnectionInfo?.Port.ToString();
            if (!isDeviceExists)
            {
                ShowDeviceNotFoundMsg();
                return;
            }

            try
            {
                // Query the printer's secure status over SNMP.
                var snmpStatus = NetworkHelper.GetPrinterSecureStatus(NetworkHelper.SNMPQuery("public", networkip!));

                // update connection info
                connectionInfo = new ConnectionInfo
                {
                    DeviceId = newDeviceId,
                    NetworkInfo = new NetworkConnectionInfo
                    {
                        IPAddress = networkip,
                        Port = int.Parse(networkPort!),
                        Secure = snmpStatus == "Enabled"
                    },
                    Type = CommunicationType.Network
                };

                // If wireless is secure, open the additional password modal
                if (connectionInfo.NetworkInfo.Secure)
                {
                    // ConfigureAwait(true) keeps the code after this point on the UI thread, as it
                    // sets view-model and modal properties.
                    connectionInfo = await OpenSecureCommunicationModal(connectionInfo).ConfigureAwait(true);
                    // A cancelled dialog has closed itself: nothing is switched.
                    if (connectionInfo is null)
                    {
                        ResetRadioButton();
                        return;
                    }
                }

                // Attempt to establish new connection using wireless connection info
                var operations = await OperationFactory.Instance.WithConnectionInfo(connectionInfo).GetOperation().ConfigureAwait(true);
                if (operations is null)
                {
                    HandleWirelessConnectionFailure();
                    return;
                }

                // Update file with new network connection info
                _dataFileOperation
                .WithNetworkInfo(new FileNetworkConnectionInfo
                {
                    IPAddress = networkip,
                    Port = int.Parse(networkPort!),
                    Type = CommunicationType.Network
                })
                .WithDeviceId(newDeviceId)
                .Execute();

                // Refresh printer system info after connection change
                PrintSet6.Data.Object.Xml.PrintSet printSet = _fillXmlData.WithDeviceId(newDeviceId).Fill();
                var systemInfo = printSet.SystemInfo;

                // Update printer model
                _printerModel.PrinterName = systemInfo?.PrinterName;
                _printerModel.Model = systemInfo?.ModelName;
                _printerModel.Status = new PrinterStatus() { Name = systemInfo.PrinterStatus };
                // A fresh ConnectionInfo is built so the model carries the credentials collected
                // in the modal, while the file record written above holds only IP, port and type.
                _printerModel.ConnectionInfo = new ConnectionInfo()
                {
                    NetworkInfo = new NetworkConnectionInfo()
                    {
                        IPAddress = networkip,
                        Port = int.Parse(networkPort!),
                        Secure = connectionInfo.NetworkInfo.Secure,
                        UserName = connectionInfo.NetworkInfo.UserName,
                        Password = connectionInfo.NetworkInfo.Password
                    },

                    DeviceId = newDeviceId,
                    Type = CommunicationType.Network
                };
                _printerModel.PrintSet = printSet;
                _eventArgs!.PrinterModel = _printerModel;

                // Show success modal only if the connection types matches
                _modalNavigationStore.Close();
                if (_printerModel.ConnectionInfo.Type == CommunicationType.Network)
                {
                    _modalNavigationStore.CurrentViewModel = _successModal;
                    _successModal.Message = PrintSetResources.Connection_Switch_String_Wireless_Success ?? "";
                }
            }
            catch (DeviceNotRespondingException ex)
            {
                HandleDeviceNotRespondingMessage();
                _log.Error(ex.Message);
            }
            catch (Exception ex)
            {
                HandleWirelessConnectionFailure();
                _log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Resets UI if switching to Wireless fails and shows warning modal.
        /// </summary>
        private void HandleWirelessConnectionFailure()
        {
            ResetRadioButton();
            _modalNavigationStore.CurrentViewModel = _warningModal;
            _warningModal.WarningMessage = PrintSetResources.Connection_Switch_String_Wireless_Fail ?? "";
        }

        /// <summary>
        /// Switches the printer connection to use Ethernet networking.
        /// Attempts connection, updates printer info and UI, or handles failure.
        /// </summary>
        private async Task SwitchToEthernet()
        {
            var printerNetwork = new ParameterOperation();
            printerNetwork.WithDeviceId(_printerModel.ConnectionInfo.DeviceId);

            string? networkip = printerNetwork.GetPrinterConfigValue(ParamType.InterfaceEthIP)?.Printer;
            string? networkPort = _printerModel.PrintSet.ConnectionInfo?.Port == 0 ? "9300" : _printerModel.PrintSet.ConnectionInfo?.Port.ToString();
            if (!isDeviceExists)
            {
                ShowDeviceNotFoundMsg();
                return;
            }

            try
            {
                // Query the printer's secure status over SNMP.
                IList<Lextm.SharpSnmpLib.Variable>? result = NetworkHelper.SNMPQuery("public", networkip!);
                var snmpStatus = NetworkHelper.GetPrinterSecureStatus(result);
                // update connection info
                connectionInfo = new ConnectionInfo
                {
                    DeviceId = newDeviceId,
                    NetworkInfo = new NetworkConnectionInfo
                    {
                        IPAddress = networkip,
                        Port = int.Parse(networkPort!),
                        Secure = snmpStatus == "Enabled"
                    },
                    Type = CommunicationType.Network
                };

                // Open the secure communication modal
                if (connectionInfo.NetworkInfo.Secure)
                {
                    connectionInfo = await OpenSecureCommunicationModal(connectionInfo).ConfigureAwait(true);
                    if (connectionInfo is null)
                    {
                        ResetRadioButton();
                        return;
                    }
                }

                // Attempt to establish new connection using ethernet connection info
                var operations = await OperationFactory.Instance.WithConnectionInfo(connectionInfo).GetOperation().ConfigureAwait(true);
                if (operations is null)
                {
                    HandleEthernetConnectionFailure();
                    return;
                }

                // Update file with new network connection info
                _dataFileOperation
                .WithNetworkInfo(new FileNetworkConnectionInfo
                {
                    IPAddress = networkip,
                    Port = int.Parse(networkPort!),
                    Type = CommunicationType.Network
                })
                .WithDeviceId(newDeviceId);

                // Persist the accumulated changes (IP, Port) to the configuration file
                _dataFileOperation.Execute();

                // Refresh printer system info after connection change
                PrintSet6.Data.Object.Xml.PrintSet printSet = _fillXmlData.WithDeviceId(newDeviceId).Fill();
                var systemInfo = printSet.SystemInfo;

                // Update printer model
                _printerModel.PrinterName = systemInfo?.PrinterName;
                _printerModel.Model = systemInfo?.ModelName;
                _printerModel.Status = new PrinterStatus() { Name = systemInfo.PrinterStatus };
                // The model carries the credentials collected in the modal, as in the wireless switch.
                _printerModel.ConnectionInfo = new ConnectionInfo()
                {
                    NetworkInfo = new NetworkConnectionInfo()
                    {
                        IPAddress = networkip,
                        Port = int.Parse(networkPort!),
                        Secure = snmpStatus == "Enabled",
                        UserName = connectionInfo.NetworkInfo.UserName,
                        Password = connectionInfo.NetworkInfo.Password
                    },

                    DeviceId = newDeviceId,
                    Type = CommunicationType.Network
                };
                _printerModel.PrintSet = printSet;
                _eventArgs!.PrinterModel = _printerModel;

                // Show success modal only if the connection types matches
                _modalNavigationStore.Close();
                if (_printerModel.ConnectionInfo.Type == CommunicationType.Network)
                {
                    _modalNavigationStore.CurrentViewModel = _successModal;
                    _successModal.Message = PrintSetResources.Connection_Switch_String_Ethernet_Success ?? "";
                }
            }
            catch (DeviceNotRespondingException ex)
            {
                HandleDeviceNotRespondingMessage();
                _log.Error(ex.Message);
            }
            catch (Exception ex)
            {
                HandleEthernetConnectionFailure();
                _log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Resets state and displays warning if Ethernet connection fails.
        /// </summary>
        private void HandleEthernetConnectionFailure()
        {
            ResetRadioButton();
            _modalNavigationStore.CurrentViewModel = _warningModal;
            _warningModal.WarningMessage = PrintSetResources.Connection_Switch_String_Ethernet_Fail ?? "";
        }

        /// <summary>
        /// Shared by all four switches when the device stops responding; it resets the radio state
        /// like the other failure handlers.
        /// </summary>
        private void HandleDeviceNotRespondingMessage()
        {
            ResetRadioButton();
            _modalNavigationStore.CurrentViewModel = _warningModal;
            _warningModal.WarningMessage = PrintSetResources.CommandExceptions_DeviceIsNotResponding ?? "";
        }

        /// <summary>
        /// Retrieves the serial number from the device using system information operations.
        /// </summary>
        /// <param name="operations">Device operations interface.</param>
        /// <returns>Serial number as string, or null if not found.</returns>
        private async Task<string?> GetSerialNumberAsync(IOperation operations)
        {
            // try operation first before write - important
            await operations.GetSystemInfo(CancellationToken.None);

            // Read the temporary file and parse its XML content to retrieve system information
            XElement result = XElement.Parse(System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.TempSystemInfo)).Replace("\n\0", ""));
            // Rebuilds a flat SystemInfo element from the direct children only, keeping each
            // child's name and text value, so nested markup inside a child is flattened to its
            // text.
            XElement systemInfo = new XElement("SystemInfo",
                    result.Elements().Select(e => new XElement(e.Name, e.Value)));
            return systemInfo.Element("SerialNumber")?.Value;
        }

        #region Radio Button and Properties

        private bool _isShiftToSerial;
        /// <summary>Indicates if user attempts to shift to SERIAL</summary>
        public bool IsShiftToSerial
        {
            get => _isShiftToSerial;
            set
            {
                // The port list is refreshed only when serial changes from off to on, so the list
                // and selection are rebuilt each time serial is picked.
                if (SetProperty(ref _isShiftToSerial, value) && _isShiftToSerial)
                {
                    // Refresh the list of available COM ports
                    string[] ports = SerialPort.GetPortNames();
                    ComPort = new ObservableCollection<string>(ports);
                    OnPropertyChanged(nameof(ComPort));

                    // select the first port
                    if (ComPort.Any())
                    {
                        // Selects the first port so SwitchToSerial has a name to open; with no
                        // ports found the selection keeps its earlier value.
                        SelectedComPort = ComPort.First();
                    }
                }
            }
        }

        private bool _isShiftToUSB;
        /// <summary>Indicates if user attempts to shift to USB</summary>
        public bool IsShiftToUSB
        {
            get => _isShiftToUSB;
            set => SetProperty(ref _isShiftToUSB, value);
        }

        private bool _isShiftToWireless;
        /// <summary>Indicates if user attempts to shift to WIRELESS</summary>
        public bool IsShiftToWireless
        {
            get => _isShiftToWireless;
            set => SetProperty(ref _isShiftToWireless, value);
        }

        private bool _isShiftToEthernet;
        /// <summary>Indicates if user attempts to shift to ETHERNET</summary>
        public bool IsShiftToEthernet
        {
            get => _isShiftToEthernet;
            set => SetProperty(ref _isShiftToEthernet, value);
        }

        private string _selectedComPort;
        /// <summary>Get/Set the SELECTED COM PORT</summary>
        public string SelectedComPort
        {
            get => _selectedComPort;
            set => SetProperty(ref _selectedComPort, value);
        }

        private bool _isEthernetHasValue;
        public bool IsEthernetHasValue
        {
            get { return _isEthernetHasValue; }
            set
            {
                SetProperty(ref _isEthernetHasValue, value);
                OnPropertyChanged(nameof(IsEthernetHasValue));
            }
        }

        private bool _isWirelessHasValue;
        public bool IsWirelessHasValue
        {
            get { return _isWirelessHasValue; }
            set
            {
                SetProperty(ref _isWirelessHasValue, value);
                OnPropertyChanged(nameof(IsWirelessHasValue));
            }
        }


        private bool _isSerialHasValue;
        public bool IsSerialHasValue
        {
            get { return _isSerialHasValue; }
            set
            {
                SetProperty(ref _isSerialHasValue, value);
                OnPropertyChanged(nameof(IsSerialHasValue));
            }
        }

        /// <summary>Radio BUTTON change command</summary>
        public ICommand RadioButtonChanged { get; }

        #endregion
    }
}

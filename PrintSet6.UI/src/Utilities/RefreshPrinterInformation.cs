/*
 * Refreshes a printer model's stored information from the device. It gets a communication
 * operation for the model's connection, optionally sets the language and reloads the device
 * schema, and fetches all data. It then runs the data file operation with network, USB or serial
 * details plus the device id. Finally, it replaces the model's PrintSet, updating the shared model
 * in place.
 */
using System.Threading;
using System.Threading.Tasks;
using PrintSet6.Communication.Operation.Factory;
using PrintSet6.Communication.Operation.Interface;
using PrintSet6.Data.Object.File;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.File.Operation;
using PrintSet6.File.Operation.Interface;

namespace PrintSet6.UI.Utilities
{
    public class RefreshPrinterInformation
    {
        private readonly PrinterModel _printerModel;
        private readonly IDataFileOperation _dataFileOperation = new DataFileOperation();
        private readonly IFillXmlData _fillXmlData = new FillXmlData();

        public RefreshPrinterInformation(PrinterModel printerModel)
        {
            _printerModel = printerModel;
        }

        /// <summary>
        /// Each awaited step runs in turn; an exception from any of them stops the method before
        /// the model is updated.
        /// </summary>
        public async Task GetNewDataFromThePrinter(bool isSetLanguageCallRequired, string languageFromSettingsXML)
        {
            // Get details from the printer
            IOperation communicationOperation = await OperationFactory.Instance.WithConnectionInfo(_printerModel.ConnectionInfo).GetOperation();

            if (isSetLanguageCallRequired)
            {
                // Each call gets a token from a new source that nothing cancels, so these calls
                // cannot be cancelled from here.
                await communicationOperation.SetLocalizationLanguage(new CancellationTokenSource().Token, languageFromSettingsXML);
                // The schema is requested only after the language has been set.
                await communicationOperation.GetDeviceSchema(new CancellationTokenSource().Token, false);
            }

            await communicationOperation.GetAllDataAsync(new CancellationTokenSource().Token);

            // Branches are checked in the order network, USB, serial, so only the first present
            // kind is used; with none, no data file operation runs, but the fill below still does.
            if (_printerModel.ConnectionInfo?.NetworkInfo != null)
            {
                _dataFileOperation.WithNetworkInfo(new FileNetworkConnectionInfo()
                {
                    IPAddress = _printerModel.ConnectionInfo?.NetworkInfo.IPAddress,
                    Port = _printerModel.ConnectionInfo.NetworkInfo.Port,
                    Type = _printerModel.ConnectionInfo.Type,
                    Secure = _printerModel.ConnectionInfo.NetworkInfo.Secure
                }).WithDeviceId(_printerModel.ConnectionInfo.DeviceId).Execute();
            }
            else if (_printerModel.ConnectionInfo?.UsbInfo != null)
            {
                _dataFileOperation.WithUsbInfo(new FileUsbConnectionInfo()
                {
                    WindowsPrinterName = _printerModel.ConnectionInfo.UsbInfo.WindowsPrinterName,
                    VidPid = _printerModel.ConnectionInfo.UsbInfo.VidPid,
                    Type = _printerModel.ConnectionInfo.Type,
                    Cpu = _printerModel.ConnectionInfo.UsbInfo.Cpu

                }).WithDeviceId(_printerModel.ConnectionInfo.DeviceId).Execute();
            }
            else if (_printerModel.ConnectionInfo.SerialInfo != null)
            {
                _dataFileOperation.WithSerialInfo(new FileSerialConnectionInfo()
                {
                    PortName = _printerModel.ConnectionInfo.SerialInfo.PortName,
                    BaudRate = _printerModel.ConnectionInfo.SerialInfo.BaudRate,
                    DataBits = _printerModel.ConnectionInfo.SerialInfo.DataBits,
                    Handshake = _printerModel.ConnectionInfo.SerialInfo.Handshake.ToString(),
                    Parity = _printerModel.ConnectionInfo.SerialInfo.Parity.ToString(),
                    StopBits = _printerModel.ConnectionInfo.SerialInfo.StopBits.ToString(),
                    Type = _printerModel.ConnectionInfo.Type
                }).WithDeviceId(_printerModel.ConnectionInfo.DeviceId).Execute();
            }

            // Runs after the connection-specific Execute and overwrites the PrintSet on the shared
            // model.
            _printerModel.PrintSet = _fillXmlData.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).Fill();

        }
    }
}

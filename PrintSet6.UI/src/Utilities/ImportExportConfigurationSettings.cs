/*
 * Both flows pick a local file first, then get an IOperation, which may prompt for credentials.
 * They then show one progress modal in the shared ModalNavigationStore and update its status text
 * between printer steps. A success modal replaces it at the end. Import also reads the
 * configuration back, may reconnect in the other secure mode, rewrites the local files, and then
 * refills PrintSet and refreshes the configuration screen, in that order.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Microsoft.Win32;
using PrintSet6.Communication.Operation.Command;
using PrintSet6.Communication.Operation.Factory;
using PrintSet6.Communication.Operation.Interface;
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.File.Operation.Interface;
using PrintSet6.Resources;
using PrintSet6.UI.Stores;
using PrintSet6.UI.ViewModels.ModalViewModels;
using PrintSet6.UI.ViewModels.PrinterConfigurationSettings;

namespace PrintSet6.UI.Utilities
{
    /// <summary>
    /// Exports the printer's settings to a local file and imports such a file, through the cfg
    /// shell commands of HCDCommands and the file transfers. Failures throw to the caller, which
    /// shows the failed warning.
    /// </summary>
    public class ImportExportConfigurationSettings
    {
        private const string FileFilter = "XML files (*.xml)|*.xml";

        private readonly ILog _log = LogManager.GetLogger(typeof(ImportExportConfigurationSettings));
        private readonly PrinterModel _printerModel;
        private readonly ModalNavigationStore _modalNavigationStore;
        private readonly IFillXmlData _fillXmlData;
        /// <summary>
        /// Supplies the credential prompt, the reconnect, the local file rewrite and the screen
        /// refresh.
        /// </summary>
        private readonly ConfigurationViewModel _configurationViewModel;

        public ImportExportConfigurationSettings(PrinterModel printerModel, ModalNavigationStore modalNavigationStore, IFillXmlData fillXmlData, ConfigurationViewModel configurationViewModel)
        {
            _printerModel = printerModel;
            _modalNavigationStore = modalNavigationStore;
            _fillXmlData = fillXmlData;
            _configurationViewModel = configurationViewModel;
        }

        public async Task ExportConfigurationSettings()
        {
            var dialog = new SaveFileDialog { Title = PrintSetResources.DlgSave_Title_Save, Filter = FileFilter, FileName = "setting-export.xml" };
            // A cancelled dialog returns before any printer traffic.
            if (dialog.ShowDialog() != true)
                return;

            var operation = await GetOperation();
            // Null means the credential prompt was cancelled; no modal has been shown yet.
            if (operation == null)
                return;

            // If a step below throws, this progress modal stays the current modal.
            var configOperationModal = ShowProgress(PrintSetResources.Config_Status_Export);

            // The shell command must run first; the transfer then fetches the printer file
            // PrinterFileOf names for this command.
            if (!await operation.ShellCommand(HCDCommands.ExportSettingsXML))
                throw new Exception("The printer did not export its settings");

            configOperationModal.OperationStatus = PrintSetResources.Config_Status_TransferFile;
            if (!await operation.TransferFile(CancellationToken.None, HCDCommands.PrinterFileOf(HCDCommands.ExportSettingsXML), dialog.FileName, false))
                throw new Exception("The exported settings could not be downloaded");

            // Setting the success modal replaces the progress modal in the store.
            _modalNavigationStore.CurrentViewModel = new SuccessModalViewModel(_modalNavigationStore) { Message = PrintSetResources.Successful_Message_Text };
        }

        /// <summary>
        /// After the import the configuration is read back. On a network connection a failed read,
        /// or a Secure Communication value that no longer matches the connection, reconnects in the
        /// other mode (ConfigurationViewModel.RetryConnection).
        /// </summary>
        public async Task ImportConfigurationSettings()
        {
            var dialog = new OpenFileDialog { Title = PrintSetResources.File_Select_Title_For_Import_Configuration, Filter = FileFilter };
            if (dialog.ShowDialog() != true)
                return;

            var operation = await GetOperation();
            if (operation == null)
                return;

            var configOperationModal = ShowProgress(PrintSetResources.Config_Status_Import);
            // PrintSet must already be loaded, since the upload takes its platform and packet
            // size.
            var systemInfo = _printerModel.PrintSet.SystemInfo;

            // Because || short-circuits, the import command runs only after a successful upload,
            // and either failure throws.
            if (!await operation.UploadFileAsync(CancellationToken.None, dialog.FileName, HCDCommands.PrinterFileOf(HCDCommands.ImportSettingsXML),
                    systemInfo.HardwarePlatform, systemInfo.DataPacketSize.ToString(), null)
                || !await operation.ShellCommand(HCDCommands.ImportSettingsXML))
                throw new Exception("The printer did not import the settings");

            configOperationModal.OperationStatus = PrintSetResources.Modal_PopUp_GetData;
            // Set before the read so the exception filter can use it. On USB or serial, a failed
            // read propagates to the caller.
            var isNetwork = _printerModel.ConnectionInfo.Type == CommunicationType.Network;
            try
            {
                // A false result becomes an exception, so on a network connection it takes the
                // same retry path as a thrown failure.
                if (!await operation.GetConfigInfo())
                    throw new Exception("The settings could not be read back");
            }
            catch (Exception ex) when (isNetwork)
            {
                // Reached only on network connections; the filter leaves all other failures
                // unhandled.
                _log.Error(ex);
                // The same progress modal is passed on, so the retry reports its status into it.
                await _configurationViewModel.RetryConnection(operation, PrintSetResources.Modal_PopUp_GetData, configOperationModal);
            }
            // Runs after either the first read or the retry succeeded.
            _configurationViewModel.CreateXMLFilesLocally();

            // Example: the connection is secure (Secure true), but the imported file turns Secure
            // Communication off. The check returns false, which differs from true, so a second
            // reconnect runs.
            if (isNetwork && _configurationViewModel.CheckIsConnectionSecureFromFile() != _printerModel.ConnectionInfo.NetworkInfo.Secure)
            {
                await _configurationViewModel.RetryConnection(operation, PrintSetResources.Modal_PopUp_GetData, configOperationModal);
                // Rewritten so the local files match the reconnected read.
                _configurationViewModel.CreateXMLFilesLocally();
            }

            // Refilled only after the last rewrite, so PrintSet matches the local files.
            _printerModel.PrintSet = _fillXmlData.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).Fill();
            _modalNavigationStore.CurrentViewModel = new SuccessModalViewModel(_modalNavigationStore) { Message = PrintSetResources.Config_Status_Import_Success };
            // Runs last, after PrintSet has been replaced.
            _configurationViewModel.RefreshPrinterConfigurationSetting();
        }

        /// <summary>
        /// Replaces whatever modal is current. The returned instance lets the caller change its
        /// status text in place.
        /// </summary>
        private ConfigOperationModalViewModel ShowProgress(string status)
        {
            var configOperationModal = new ConfigOperationModalViewModel(_modalNavigationStore) { OperationStatus = status };
            _modalNavigationStore.CurrentViewModel = configOperationModal;
            return configOperationModal;
        }

        /// <summary>
        /// A secure network connection without stored credentials asks for them first, as the
        /// view model's save does; null when that prompt is cancelled. Throws when the printer
        /// refuses the connection.
        /// </summary>
        private async Task<IOperation> GetOperation()
        {
            // May be null on USB or serial; the && chain reads it only after the Network check.
            var networkInfo = _printerModel.ConnectionInfo.NetworkInfo;
            // Prompts only when both user name and password are empty. A returned UserName of null
            // counts as a cancel.
            if (_printerModel.ConnectionInfo.Type == CommunicationType.Network && networkInfo.Secure
                && string.IsNullOrEmpty(networkInfo.UserName) && string.IsNullOrEmpty(networkInfo.Password)
                && (await _configurationViewModel.PromptSecureCommunicationModal(_printerModel.ConnectionInfo)).UserName == null)
                return null;

            // The factory caches by ConnectionInfo.ToString, which includes Secure, so a switched
            // mode gets its own operation. A null operation becomes DeviceNotRespondingException.
            return await OperationFactory.Instance.WithConnectionInfo(_printerModel.ConnectionInfo).GetOperation()
                ?? throw new DeviceNotRespondingException("The printer refused the connection");
        }
    }
}

/*
 * Backs the factory-reset screen. Three checkboxes choose which groups of printer settings to
 * reset. Each change rebuilds a comma-joined query string and makes WPF re-check whether Next may
 * run. Next opens a warning modal that is handed this view model. FactoryResetAsync picks a path
 * by the printer's connection type, sends the query through an operation from OperationFactory,
 * then rewrites the device's data file and reloads the model's settings. A secure network printer
 * with no stored credentials first shows a credential modal. IsRestoring and LoadingText drive the
 * busy display while this runs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using log4net;
using PrintSet6.Communication.Operation.Factory;
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.File.Operation;
using PrintSet6.File.Operation.Interface;
using PrintSet6.Resources;
using PrintSet6.UI.Commands;
using PrintSet6.UI.Events;
using PrintSet6.UI.Stores;
using PrintSet6.UI.ViewModels.ModalViewModels;

namespace PrintSet6.UI.ViewModels
{
    public class FactoryResetViewModel : ViewModelBase
    {
        #region Private Variables
        private readonly PrinterModel _printerModel;
        private readonly ILog _log = LogManager.GetLogger(typeof(FactoryResetViewModel));
        private readonly IDataFileOperation _dataFileOperation = new DataFileOperation();
        private readonly IFillXmlData _fillXmlData = new FillXmlData();
        private readonly NavigationStore _navigationStore;
        private readonly ModalNavigationStore _modalNavigationStore;
        /// <summary>
        /// The selection sent to the printer. UpdateQueryString rebuilds it on every checkbox
        /// change. It is null until the first change, but Next cannot run before then because
        /// CanExecuteCommand needs at least one box set.
        /// </summary>
        private string _queryString;
        /// <summary>
        /// Holds credentials shared with the secure-communication modal. FactoryResetViaNetwork
        /// stores prompted values here, so a later reset by this view model reuses them without
        /// prompting again.
        /// </summary>
        private PrinterConnectedEventArgs _eventArgs;
        #endregion

        #region Properties
        private bool _isSystemSettings;
        public bool IsSystemSettings
        {
            get => _isSystemSettings;
            set
            {
                _isSystemSettings = value;
                OnPropertyChanged(nameof(IsSystemSettings));
                // Makes WPF ask CanExecuteCommand again, so Next turns on or off as soon as a box
                // changes.
                CommandManager.InvalidateRequerySuggested();
                // Runs after the field is set, because UpdateQueryString reads the backing fields
                // and not the properties.
                UpdateQueryString();
            }
        }
        private bool _isNetworkSettings;
        public bool IsNetworkSettings
        {
            get => _isNetworkSettings;
            set
            {
                _isNetworkSettings = value;
                OnPropertyChanged(nameof(IsNetworkSettings));
                CommandManager.InvalidateRequerySuggested();
                UpdateQueryString();
            }
        }
        private bool _isUserInstalledFiles;
        public bool IsUserInstalledFiles
        {
            get => _isUserInstalledFiles;
            set
            {
                _isUserInstalledFiles = value;
                OnPropertyChanged(nameof(IsUserInstalledFiles));
                CommandManager.InvalidateRequerySuggested();
                UpdateQueryString();
            }
        }
        private bool _isRestoring;
        public bool IsRestoring
        {
            get => _isRestoring;
            set => SetProperty(ref _isRestoring, value, nameof(IsRestoring));
        }
        private string _loadingText;
        public string LoadingText
        {
            get => _loadingText;
            set => SetProperty(ref _loadingText, value, nameof(LoadingText));
        }

        #region Command
        public ICommand BackCommand { get; set; }
        public ICommand NextCommand { get; }
        public ICommand CancelCommand { get; set; }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// This is a Constructor
        /// </summary>
        /// <param name="navigationStore">This navigation store is used for Navigation</param>
        public FactoryResetViewModel(PrinterModel printerModel, NavigationStore navigationStore, ModalNavigationStore modalNavigationStore, PrinterConnectedEventArgs eventArgs)
        {
            _eventArgs = eventArgs;
            _printerModel = printerModel;
            _navigationStore = navigationStore;
            _modalNavigationStore = modalNavigationStore;

            BackCommand = new RelayCommand(BackClick, null);
            // Next is enabled only while at least one checkbox is ticked.
            NextCommand = new RelayCommand(OpenFactoryResetModal, CanExecuteCommand);
            CancelCommand = new RelayCommand(CancelRestoring, null);
        }
        #endregion

        #region Methods
        public void OpenFactoryResetModal()
        {
            _modalNavigationStore.CurrentViewModel = new FactoryResetWarningModalViewModel(_modalNavigationStore, this);
        }
        /// <summary>
        /// Runs the reset on the printer's connection type and then goes back three screens. The
        /// per-link methods log their errors and pass them on: a failed reset stays on this screen
        /// and shows the connection warning, and a cancelled credential prompt stays here quietly.
        /// </summary>
        public async Task FactoryResetAsync()
        {
            // The text is set before IsRestoring turns on, so the busy display opens with the
            // right message.
            LoadingText = PrintSetResources.FactoryReset_RestoringPrinterDefaults;
            IsRestoring = true;
            try
            {
                // Only the branch matching the connection type runs. A type other than these three
                // sends nothing, yet still reaches the navigation below.
                if (_printerModel.ConnectionInfo.Type == CommunicationType.Network)
                {
                    await FactoryResetViaNetwork();
                }
                if (_printerModel.ConnectionInfo.Type == CommunicationType.Usb)
                {
                    await FactoryResetViaUSB();
                }
                if (_printerModel.ConnectionInfo.Type == CommunicationType.Serial)
                {
                    await FactoryResetViaSerial();
                }
                IsRestoring = false;
                // Three single steps back, taken only after the reset path returns without
                // throwing.
                _navigationStore.NavigateBack(1);
                _navigationStore.NavigateBack(1);
                _navigationStore.NavigateBack(1);
            }
            catch (OperationCanceledException)
            {
                // Raised by FactoryResetViaNetwork when the credential prompt yields nothing. The
                // busy state is cleared with no warning and no navigation.
                IsRestoring = false;
            }
            catch (Exception ex)
            {
                // Covers a false reply turned into DeviceNotRespondingException and any other
                // failure. Each was already logged by the per-link method and is logged again
                // here.
                IsRestoring = false;
                _log.Error("Factory Reset Exception Occured {0}.", ex);
                var warningModal = new WarningModalViewModel(_modalNavigationStore);
                _modalNavigationStore.CurrentViewModel = warningModal;
                warningModal.WarningMessage = PrintSetResources.Warning_PopUp_Connection_Message;
            }
        }
        private async Task FactoryResetViaNetwork()
        {
            // The prompt appears only when the printer is secure and both stored values are empty.
            // If either value is present, the prompt is skipped.
            if (_printerModel.ConnectionInfo.NetworkInfo.Secure && string.IsNullOrEmpty(_eventArgs.Username) && string.IsNullOrEmpty(_eventArgs.Password))
            {
                var (username, password) = await PromptSecureCommunicationModal(_printerModel.ConnectionInfo);
                // A cancelled prompt gives no credentials: the reset is not sent.
                if (string.IsNullOrEmpty(username) && string.IsNullOrEmpty(password))
                    throw new OperationCanceledException();
                _eventArgs.Username = username;
                _eventArgs.Password = password;
            }
            // The operation factory reads credentials from ConnectionInfo, so they are copied
            // there before the operation is built.
            _printerModel.ConnectionInfo.NetworkInfo.UserName = _eventArgs.Username;
            _printerModel.ConnectionInfo.NetworkInfo.Password = _eventArgs.Password;
            // Only a non-secure printer gets here with neither value; a cancelled prompt stops above.
            if (_eventArgs != null && string.IsNullOrEmpty(_eventArgs.Username) && string.IsNullOrEmpty(_eventArgs.Password))
            {
                // A connection with no credentials at all is marked non-secure on the shared
                // model, and the change stays on the model after this reset.
                _printerModel.ConnectionInfo.NetworkInfo.Secure = false;
            }
            try
            {
                // GetOperation is awaited to get the connection's operation, whose
                // FactoryResetAsync returns a bool. A false reply becomes an exception so the
                // caller shows the connection warning.
                if (!await (await OperationFactory.Instance
                    .WithConnectionInfo(_printerModel.ConnectionInfo)
                    .GetOperation())
                    .FactoryResetAsync(_queryString))
                    throw new DeviceNotRespondingException("The printer did not apply the factory reset.");
                LoadingText = PrintSetResources.FactoryReset_RebootingPrinter;
                // Waits one second before the data file is written and the settings are reloaded.
                await Task.Delay(1000);
                // Both calls use the same device id. The file write comes before Fill rebuilds
                // PrintSet.
                _dataFileOperation.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).WriteFetchPrinterData(true);
                _printerModel.PrintSet = _fillXmlData.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).Fill();
            }
            catch (Exception ex)
            {
                // Logged and rethrown unchanged, so FactoryResetAsync alone decides between the
                // quiet stop and the warning modal.
                _log.Error("Error while Reseting Factory Default Settings {0}", ex);
                throw;
            }
        }
        private async Task FactoryResetViaUSB()
        {
            try
            {
                // Same sequence as the network path, without any credential handling.
                if (!await (await OperationFactory.Instance
                    .WithConnectionInfo(_printerModel.ConnectionInfo)
                    .GetOperation())
                    .FactoryResetAsync(_queryString))
                    throw new DeviceNotRespondingException("The printer did not apply the factory reset.");
                LoadingText = PrintSetResources.FactoryReset_RebootingPrinter;
                await Task.Delay(1000);
                _dataFileOperation.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).WriteFetchPrinterData(true);
                _printerModel.PrintSet = _fillXmlData.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).Fill();
            }
            catch (Exception ex)
            {
                _log.Error("Error while Reseting Factory Default Settings {0}", ex);
                throw;
            }
        }
        private async Task FactoryResetViaSerial()
        {
            try
            {
                // Same sequence as the network path, without any credential handling.
                if (!await (await OperationFactory.Instance
                    .WithConnectionInfo(_printerModel.ConnectionInfo)
                    .GetOperation())
                    .FactoryResetAsync(_queryString))
                    throw new DeviceNotRespondingException("The printer did not apply the factory reset.");
                LoadingText = PrintSetResources.FactoryReset_RebootingPrinter;
                await Task.Delay(1000);
                _dataFileOperation.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).WriteFetchPrinterData(true);
                _printerModel.PrintSet = _fillXmlData.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).Fill();
            }
            catch (Exception ex)
            {
                _log.Error("Error while Reseting Factory Default Settings {0}", ex);
                throw;
            }
        }
        /// <summary>
        /// This method is used to create a instance of <see cref="SecureCommunicationModalViewModel"/> and return a 
        /// username and password.
        /// </summary>
        /// <param name="connectionInfo">connectionInfo object</param>
        /// <returns>Username and Password.</returns>
        public async Task<(string, string)> PromptSecureCommunicationModal(ConnectionInfo connectionInfo)
        {
            // The modal is given the shared event args along with the connection info.
            var secureCommunicationModal = new SecureCommunicationModalViewModel(_modalNavigationStore, connectionInfo, _eventArgs);
            _modalNavigationStore.CurrentViewModel = secureCommunicationModal;
            //closed modal using cancel button return a false.
            if (!await secureCommunicationModal.ShowDialogAsync())
            {
                IsRestoring = false;
                return (null, null);
            }
            // A confirmed dialog whose two fields are both empty is also treated as a cancel by
            // the caller.
            return (secureCommunicationModal.UserName, secureCommunicationModal.Password);
        }
        #endregion
        #region CanExecuteCommand Methods
        public bool CanExecuteCommand()
        {
            // Used as Next's CanExecute. It returns false only when all three boxes are clear.
            return IsSystemSettings || IsNetworkSettings || IsUserInstalledFiles;
        }
        #endregion
        #region Command Methods(Back,Cancel)
        /// <summary>
        /// This method is used to navigate back to the previous page.
        /// </summary>
        private void BackClick()
        {
            // Goes back one screen, unlike a finished reset, which goes back three.
            _navigationStore.NavigateBack(1);
        }
        private void UpdateQueryString()
        {
            // Parts are appended in a fixed order. With all three boxes ticked the result is
            // "OtherConfiguration,NetworkConfiguration,UserFiles". With only network and user
            // files ticked it is ",NetworkConfiguration,UserFiles". With none ticked it is empty.
            string query = string.Empty;
            if (_isSystemSettings)
                query += "OtherConfiguration";
            if (_isNetworkSettings)
                query += ",NetworkConfiguration";
            if (_isUserInstalledFiles)
                query += ",UserFiles";
            _queryString = query;
        }
        private void CancelRestoring()
        { 
            // Only clears the busy flag. A reset already awaiting the printer keeps running, and
            // when it finishes its result still decides navigation or the warning.
            IsRestoring = false;
        }
        #endregion

    }
}

using System.Windows.Input;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.UI.Commands;
using PrintSet6.UI.Events;
using PrintSet6.UI.Stores;
using PrintSet6.UI.ViewModels.ConnectionTypes;
using PrintSet6.UI.ViewModels.PrinterConfigurationSettings;
using PrintSet6.UI.ViewModels.PrinterTestLabelAndInformation;

namespace PrintSet6.UI.ViewModels
{
    /// <summary>
    /// The opened printer's name, model and status, and the way to its screens. The screens change
    /// the shared PrinterModel; the view reads it again when it is shown again.
    /// </summary>
    public class PrinterDetailsViewModel : ViewModelBase
    {
        private readonly PrinterModel _printerModel;

        public string PrinterName => _printerModel.PrinterName;
        public string Model => _printerModel.Model;
        public string StatusText => _printerModel.Status?.Name;

        /// <summary>
        /// A ready printer is connected; a status text naming a ConnectionStatus is that status.
        /// </summary>
        public ConnectionStatus Status => StatusText == "Ready" ? ConnectionStatus.Connected
            : Enum.TryParse(StatusText, true, out ConnectionStatus status) ? status : ConnectionStatus.Unknown;

        public ICommand ConnectionTypeCommand { get; }
        public ICommand ConfigurationCommand { get; }
        public ICommand FactoryResetCommand { get; }
        public ICommand TestLabelsCommand { get; }

        public PrinterDetailsViewModel(PrinterModel printerModel, NavigationStore navigationStore, ModalNavigationStore modalNavigationStore, PrinterConnectedEventArgs eventArgs)
        {
            _printerModel = printerModel;
            ConnectionTypeCommand = new RelayCommand(() => navigationStore.CurrentViewModel = new ConnectionTypeViewModel(printerModel, navigationStore, modalNavigationStore, eventArgs));
            ConfigurationCommand = new RelayCommand(() => navigationStore.CurrentViewModel = new ConfigurationViewModel(printerModel, modalNavigationStore, navigationStore, eventArgs));
            FactoryResetCommand = new RelayCommand(() => navigationStore.CurrentViewModel = new FactoryResetViewModel(printerModel, navigationStore, modalNavigationStore, eventArgs));
            TestLabelsCommand = new RelayCommand(() => navigationStore.CurrentViewModel = new TestLabelsAndInformationViewModel(printerModel));
        }
    }
}

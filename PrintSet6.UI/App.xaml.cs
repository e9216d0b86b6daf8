using System.Windows;
using System.Windows.Controls;
using log4net;
using PrintSet6.Data.Object.Wpf.TreeModels;
using PrintSet6.Resources;
using PrintSet6.UI.Events;
using PrintSet6.UI.Stores;
using PrintSet6.UI.Utilities;
using PrintSet6.UI.ViewModels;
using PrintSet6.UI.ViewModels.ModalViewModels;

namespace PrintSet6.UI
{
    /// <summary>
    /// Start: shows the main window, opens the printer named on the command line (address [port])
    /// or else the first known one, and shows its details. A failure is shown, then the program ends.
    /// </summary>
    public partial class App : Application
    {
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var navigationStore = new NavigationStore();
            var modalNavigationStore = new ModalNavigationStore();
            var eventArgs = new PrinterConnectedEventArgs();
            new MainWindow { DataContext = new MainViewModel(navigationStore, modalNavigationStore) }.Show();

            var progress = new ConfigOperationModalViewModel(modalNavigationStore) { OperationStatus = PrintSetResources.AutoConenct_Autoconnect_Load_Connecting };
            modalNavigationStore.CurrentViewModel = progress;
            try
            {
                var printerModel = await new PrinterOpener(async connectionInfo =>
                {
                    var secureModal = new SecureCommunicationModalViewModel(modalNavigationStore, connectionInfo, eventArgs);
                    modalNavigationStore.CurrentViewModel = secureModal;
                    bool isOk = await secureModal.ShowDialogAsync();
                    modalNavigationStore.CurrentViewModel = progress;
                    return isOk;
                }).OpenAsync(e.Args);
                if (printerModel == null)
                {
                    Shutdown();
                    return;
                }
                eventArgs.PrinterModel = printerModel;
                modalNavigationStore.Close();
                navigationStore.CurrentViewModel = new PrinterDetailsViewModel(printerModel, navigationStore, modalNavigationStore, eventArgs);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(typeof(App)).Error(ex);
                // InvalidOperationException: no printer to open; anything else: the printer did not answer as expected.
                var warningModal = new WarningModalViewModel(modalNavigationStore)
                {
                    WarningMessage = ex is InvalidOperationException ? ex.Message : PrintSetResources.Warning_PopUp_Connection_Message
                };
                modalNavigationStore.CurrentViewModel = warningModal;
                await warningModal.ShowDialogAsync();
                Shutdown();
            }
        }

        /// <summary>
        /// PasswordBox.Password cannot be bound: the secure modal's view hands it over here.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = (PasswordBox)sender;
            ((SecureCommunicationModalViewModel)passwordBox.DataContext).Password = passwordBox.Password;
        }

        /// <summary>
        /// Xaml.Behaviors is not served: the selected tree item reaches the configuration screen's
        /// TreeViewItemSelectedCommand (its node's SelectedCommand) from here.
        /// </summary>
        private void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
        {
            var treeViewItem = (TreeViewItem)e.OriginalSource;
            ((TreeNode)treeViewItem.DataContext).SelectedCommand?.Execute(treeViewItem);
        }
    }
}

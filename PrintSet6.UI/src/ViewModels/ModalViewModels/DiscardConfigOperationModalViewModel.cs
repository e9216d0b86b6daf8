/*
 * Confirmation modal whose Yes clears the configuration screen's pending edits; No only closes it
 * through the base class.
 */
using PrintSet6.UI.Stores;
using PrintSet6.UI.ViewModels.PrinterConfigurationSettings;

namespace PrintSet6.UI.ViewModels.ModalViewModels
{
    /// <summary>
    /// Yes drops the pending configuration edits.
    /// </summary>
    public class DiscardConfigOperationModalViewModel : DialogModalViewModel
    {
        private readonly ConfigurationViewModel _configurationViewModel;

        public DiscardConfigOperationModalViewModel(ModalNavigationStore modalNavigationStore, ConfigurationViewModel configurationViewModel) : base(modalNavigationStore)
        {
            _configurationViewModel = configurationViewModel;
        }

        /// <summary>
        /// Runs after the modal store has closed and before ShowDialogAsync completes with true.
        /// </summary>
        protected override void OnOk()
        {
            _configurationViewModel.DiscardChanges();
        }
    }
}

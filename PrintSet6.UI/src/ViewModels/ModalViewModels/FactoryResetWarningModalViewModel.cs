using PrintSet6.UI.Stores;

namespace PrintSet6.UI.ViewModels.ModalViewModels
{
    /// <summary>
    /// Yes closes the modal and runs the reset, whose progress the factory reset screen shows.
    /// </summary>
    public class FactoryResetWarningModalViewModel : DialogModalViewModel
    {
        private readonly FactoryResetViewModel _factoryResetViewModel;

        public FactoryResetWarningModalViewModel(ModalNavigationStore modalNavigationStore, FactoryResetViewModel factoryResetViewModel) : base(modalNavigationStore)
        {
            _factoryResetViewModel = factoryResetViewModel;
        }

        protected override async void OnOk()
        {
            await _factoryResetViewModel.FactoryResetAsync();
        }
    }
}

using PrintSet6.UI.Stores;

namespace PrintSet6.UI.ViewModels.ModalViewModels
{
    /// <summary>
    /// Progress modal without buttons; whoever shows it closes or replaces it.
    /// </summary>
    public class ConfigOperationModalViewModel : ViewModelBase
    {
        private string _operationStatus;
        public string OperationStatus
        {
            get => _operationStatus;
            set => SetProperty(ref _operationStatus, value);
        }

        public ConfigOperationModalViewModel(ModalNavigationStore modalNavigationStore)
        {
        }
    }
}

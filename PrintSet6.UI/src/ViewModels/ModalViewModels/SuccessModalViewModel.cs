/*
 * Message modal; Message notifies the view when set, and either button closes it and completes
 * ShowDialogAsync.
 */
using PrintSet6.UI.Stores;

namespace PrintSet6.UI.ViewModels.ModalViewModels
{
    public class SuccessModalViewModel : DialogModalViewModel
    {
        private string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public SuccessModalViewModel(ModalNavigationStore modalNavigationStore) : base(modalNavigationStore)
        {
        }
    }
}

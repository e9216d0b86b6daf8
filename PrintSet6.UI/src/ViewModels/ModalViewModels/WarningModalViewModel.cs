/*
 * Warning modal; WarningMessage notifies the view when set, and OK or Cancel closes it and
 * completes ShowDialogAsync with that answer.
 */
using PrintSet6.UI.Stores;

namespace PrintSet6.UI.ViewModels.ModalViewModels
{
    public class WarningModalViewModel : DialogModalViewModel
    {
        private string _warningMessage;
        public string WarningMessage
        {
            get => _warningMessage;
            set => SetProperty(ref _warningMessage, value);
        }

        public WarningModalViewModel(ModalNavigationStore modalNavigationStore) : base(modalNavigationStore)
        {
        }
    }
}

using System.Windows.Input;
using PrintSet6.UI.Commands;
using PrintSet6.UI.Stores;

namespace PrintSet6.UI.ViewModels.ModalViewModels
{
    /// <summary>
    /// A modal with an OK (or Yes) and a Cancel (or No) button. Either button closes the modal
    /// store first, so whatever the answer starts may open the next modal.
    /// </summary>
    public abstract class DialogModalViewModel : ViewModelBase
    {
        private readonly ModalNavigationStore _modalNavigationStore;
        private readonly TaskCompletionSource<bool> _answer = new TaskCompletionSource<bool>();

        public ICommand OkCommand { get; }
        public ICommand CancelCommand { get; }

        protected DialogModalViewModel(ModalNavigationStore modalNavigationStore)
        {
            _modalNavigationStore = modalNavigationStore;
            OkCommand = new RelayCommand(() => Answer(true));
            CancelCommand = new RelayCommand(() => Answer(false));
        }

        /// <summary>
        /// Completes with true on OK and false on Cancel.
        /// </summary>
        public Task<bool> ShowDialogAsync() => _answer.Task;

        protected virtual void OnOk()
        {
        }

        private void Answer(bool isOk)
        {
            _modalNavigationStore.Close();
            if (isOk) OnOk();
            _answer.TrySetResult(isOk);
        }
    }
}

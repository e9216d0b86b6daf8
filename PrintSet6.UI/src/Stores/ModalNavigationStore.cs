using PrintSet6.UI.ViewModels;

namespace PrintSet6.UI.Stores
{
    /// <summary>
    /// The modal shown over the main window; null when none is open.
    /// </summary>
    public class ModalNavigationStore
    {
        private ViewModelBase _currentViewModel;

        public event Action CurrentViewModelChanged;

        public ViewModelBase CurrentViewModel
        {
            get => _currentViewModel;
            set
            {
                _currentViewModel = value;
                CurrentViewModelChanged?.Invoke();
            }
        }

        public void Close()
        {
            CurrentViewModel = null;
        }
    }
}

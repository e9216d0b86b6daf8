using System.Windows.Input;
using PrintSet6.UI.Commands;
using PrintSet6.UI.Stores;

namespace PrintSet6.UI.ViewModels
{
    /// <summary>
    /// The main window's screen and modal. The stores may change off the UI thread (after a secure
    /// prompt), so the window follows them only through these notifying properties.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly ModalNavigationStore _modalNavigationStore;

        public ViewModelBase CurrentViewModel => _navigationStore.CurrentViewModel;
        public ViewModelBase CurrentModalViewModel => _modalNavigationStore.CurrentViewModel;
        public ICommand BackCommand { get; }

        public MainViewModel(NavigationStore navigationStore, ModalNavigationStore modalNavigationStore)
        {
            _navigationStore = navigationStore;
            _modalNavigationStore = modalNavigationStore;
            _navigationStore.CurrentViewModelChanged += () => OnPropertyChanged(nameof(CurrentViewModel));
            _modalNavigationStore.CurrentViewModelChanged += () => OnPropertyChanged(nameof(CurrentModalViewModel));
            BackCommand = new RelayCommand(() => _navigationStore.NavigateBack(1));
        }
    }
}

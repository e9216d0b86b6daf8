using PrintSet6.UI.ViewModels;

namespace PrintSet6.UI.Stores
{
    /// <summary>
    /// The screen shown in the main window, with a back stack of the screens before it.
    /// </summary>
    public class NavigationStore
    {
        private readonly Stack<ViewModelBase> _backStack = new Stack<ViewModelBase>();
        private ViewModelBase _currentViewModel;

        public event Action CurrentViewModelChanged;

        /// <summary>
        /// Setting a screen keeps the one shown before on the back stack.
        /// </summary>
        public ViewModelBase CurrentViewModel
        {
            get => _currentViewModel;
            set
            {
                if (_currentViewModel is not null) _backStack.Push(_currentViewModel);
                _currentViewModel = value;
                CurrentViewModelChanged?.Invoke();
            }
        }

        /// <summary>
        /// Goes back up to the given number of screens; the first screen is never left.
        /// </summary>
        public void NavigateBack(int steps)
        {
            for (int i = 0; i < steps && _backStack.Count > 0; i++)
            {
                _currentViewModel = _backStack.Pop();
            }
            CurrentViewModelChanged?.Invoke();
        }
    }
}

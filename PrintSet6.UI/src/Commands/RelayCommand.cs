/*
 * Two ICommand adapters for view-model actions: one parameterless with an optional enable test,
 * and one typed that passes the cast parameter. Neither raises CanExecuteChanged itself.
 * Subscribers are handed to CommandManager.RequerySuggested.
 */
using System.Windows.Input;

namespace PrintSet6.UI.Commands
{
    /// <summary>
    /// Runs an action; WPF asks CanExecute again whenever CommandManager suggests a requery.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <summary>
        /// With no predicate, the command is always enabled.
        /// </summary>
        public bool CanExecute(object parameter) => _canExecute?.Invoke() ?? true;

        public void Execute(object parameter) => _execute();
    }

    /// <summary>
    /// Runs an action with the command parameter.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public RelayCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => true;

        /// <summary>
        /// A parameter that is not a T throws InvalidCastException. A null parameter for a
        /// value-type T also throws.
        /// </summary>
        public void Execute(object parameter) => _execute((T)parameter);
    }
}

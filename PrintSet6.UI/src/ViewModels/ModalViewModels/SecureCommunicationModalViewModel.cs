/*
 * Credential modal for a secure connection; the entered user name and password are copied out only
 * when OK is pressed.
 */
using PrintSet6.Data.Object.Common;
using PrintSet6.UI.Events;
using PrintSet6.UI.Stores;

namespace PrintSet6.UI.ViewModels.ModalViewModels
{
    /// <summary>
    /// Asks for the user name and password of a secure network connection. OK writes them into
    /// the given connection info and event args.
    /// </summary>
    public class SecureCommunicationModalViewModel : DialogModalViewModel
    {
        private readonly PrinterConnectedEventArgs _eventArgs;

        public ConnectionInfo ConnectionInfo { get; }

        private string _userName;
        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }

        private string _password;
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public SecureCommunicationModalViewModel(ModalNavigationStore modalNavigationStore, ConnectionInfo connectionInfo, PrinterConnectedEventArgs eventArgs) : base(modalNavigationStore)
        {
            ConnectionInfo = connectionInfo;
            _eventArgs = eventArgs;
        }

        /// <summary>
        /// Cancel skips this, leaving both targets untouched. NetworkInfo must be non-null here,
        /// and empty fields are written as null.
        /// </summary>
        protected override void OnOk()
        {
            ConnectionInfo.NetworkInfo.UserName = UserName;
            ConnectionInfo.NetworkInfo.Password = Password;
            _eventArgs.Username = UserName;
            _eventArgs.Password = Password;
        }
    }
}

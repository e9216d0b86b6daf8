using PrintSet6.Data.Object.Wpf;

namespace PrintSet6.UI.Events
{
    /// <summary>
    /// The printer a screen works on, with the credentials given for its secure connection.
    /// </summary>
    public class PrinterConnectedEventArgs : EventArgs
    {
        public PrinterModel PrinterModel { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}

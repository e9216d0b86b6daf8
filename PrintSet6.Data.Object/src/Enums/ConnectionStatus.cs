/*
 * Printer connection states; Connected is value zero, the enum's default.
 */
namespace PrintSet6.Data.Object.Enums
{
    public enum ConnectionStatus
    {
        Connected,
        MultipleJobs,
        Printing,
        Disconnected,
        Unknown,
        Error,
        Warning,
        Retry
    }
}

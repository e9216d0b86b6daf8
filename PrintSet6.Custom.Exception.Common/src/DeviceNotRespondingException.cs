/*
 * Exception derived from ApplicationException whose primary constructor passes the caller's
 * message through unchanged.
 */
namespace PrintSet6.Custom.Exception.Common;

public class DeviceNotRespondingException(string message) : System.ApplicationException(message)
{
}

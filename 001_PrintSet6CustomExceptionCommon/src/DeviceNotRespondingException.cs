namespace PrintSet6.Custom.Exception.Common;

/// <summary>
/// Primary constructor passes the message straight through.
/// </summary>
public class DeviceNotRespondingException(string message) : System.ApplicationException(message)
{
}

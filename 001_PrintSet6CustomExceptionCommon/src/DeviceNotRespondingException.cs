namespace PrintSet6.Custom.Exception.Common;

/// <summary>
/// Primary constructor passes the message straight through; file name differs from class name.
/// </summary>
public class DeviceNotRespondingException(string message) : System.ApplicationException(message)
{
}

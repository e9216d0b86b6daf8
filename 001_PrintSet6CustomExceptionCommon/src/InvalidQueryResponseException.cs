namespace PrintSet6.Custom.Exception.Common;

/// <summary>
/// Derives from System.Exception, so catch blocks for ApplicationException never catch it.
/// </summary>
public class InvalidQueryResponseException : System.Exception
{
    public InvalidQueryResponseException(string message) : base(message)
    {
    }
}

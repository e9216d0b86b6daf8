/*
 * Exception carrying the caller's message; it derives directly from System.Exception, so catch
 * blocks for ApplicationException do not catch it.
 */
namespace PrintSet6.Custom.Exception.Common;

public class InvalidQueryResponseException : System.Exception
{
    public InvalidQueryResponseException(string message) : base(message)
    {
    }
}

/*
 * Exception derived from ApplicationException that passes the caller's message to the base
 * constructor unchanged.
 */
namespace PrintSet6.Custom.Exception.Common;

public class ReadSchemaException : System.ApplicationException
{
    public ReadSchemaException(string message) : base(message)
    {
    }
}

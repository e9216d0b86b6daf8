namespace PrintSet6.Custom.Exception.Common;

public class ReadSchemaException : System.ApplicationException
{
    /// <summary>
    /// The message is passed unchanged, with no prefix added.
    /// </summary>
    public ReadSchemaException(string message) : base(message)
    {
    }
}

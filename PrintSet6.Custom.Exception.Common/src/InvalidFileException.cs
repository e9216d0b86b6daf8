/*
 * Exception derived from ApplicationException whose message is built from the name of the
 * offending file.
 */
namespace PrintSet6.Custom.Exception.Common;

public class InvalidFileException : System.ApplicationException
{
    /// <summary>
    /// The file name is appended with no separator beyond the space, so "a.txt" gives "Error in
    /// this file a.txt".
    /// </summary>
    public InvalidFileException(string fileName) : base("Error in this file " + fileName)
    {
    }
}

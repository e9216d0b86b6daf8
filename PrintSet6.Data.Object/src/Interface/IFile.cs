namespace PrintSet6.Data.Object.Interface
{
    /// <summary>
    /// Interface used for Zpl & Zplz file types
    /// </summary>
    public interface IFile
    {
        /// <summary>
        /// Used to store the file path
        /// </summary>
        string FilePath { get; }
        /// <summary>
        /// Used to store the size of the file
        /// </summary>
        int Size { get; }
        /// <summary>
        /// Used to store whether a file is stored in the printer
        /// </summary>
        string? Location { get; }
    }
}

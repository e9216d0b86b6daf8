namespace PrintSet6.Data.Object.Wpf
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no member.
    /// </summary>
    public enum FontCategory
    {
        Computer = 1,
        Printer = 2,
    }

    public enum FontStatus
    {
        Resident = 1,
        CustomerDownloaded = 2,
    }
}

namespace PrintSet6.Data.Object.Wpf;

/// <summary>
/// A font alias file listed by the printer.
/// </summary>
public class Alias
{
    public string Name { get; set; }
    public string FilePath { get; set; }
    public string Type { get; set; }
    public string FileName { get; set; }
    public int Size { get; set; }
    public bool RemoveFromPrinter { get; set; }
}

namespace PrintSet6.Data.Object.File;

/// <summary>
/// A setting's values (Printer, User) and its schema item, as read from the device files.
/// </summary>
public class FileParameterValue
{
    public string Printer { get; set; }
    public string User { get; set; }
}

public class FileParameterItem
{
    public List<FileParameterEnumeration> Enumeration { get; set; }
    public FileParameterRange Range { get; set; }
    public List<FileParameterDepends> Depends { get; set; }
}

public class FileParameterEnumeration
{
    public string Value { get; set; }
    public string DisplayValue { get; set; }
    public int Position { get; set; }
}

public class FileParameterRange
{
    public int Min { get; set; }
    public int Max { get; set; }
}

public class FileParameterDepends
{
    public string Name { get; set; }
    public string Value { get; set; }
}

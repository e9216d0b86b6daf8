using ConnectionInfo = PrintSet6.Data.Object.Common.ConnectionInfo;
using PrintSet6.Data.Object.Xml;

namespace PrintSet6.Data.Object.Wpf;

/// <summary>
/// The printer being worked on: how to reach it and its data file's content.
/// </summary>
public class PrinterModel
{
    public ConnectionInfo ConnectionInfo { get; set; }
    public PrintSet PrintSet { get; set; }
    public string PrinterName { get; set; }
    public string Model { get; set; }
    public PrinterStatus Status { get; set; }
}

public class PrinterStatus
{
    public string Name { get; set; }
}

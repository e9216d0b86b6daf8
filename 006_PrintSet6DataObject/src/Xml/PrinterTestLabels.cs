using System.Xml.Serialization;

namespace PrintSet6.Data.Object.Xml;

/// <summary>
/// Labels is kept as a string, so its numeric content is not checked at this layer.
/// </summary>
public class PrinterTestLabels
{
    /// <summary>
    /// 打印机打印数量
    /// </summary>
    [XmlAttribute(AttributeName = "Labels")]
    public string Labels { get; set; }
}

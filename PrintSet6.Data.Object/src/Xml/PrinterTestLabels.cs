/*
 * The Labels attribute is held as text, not parsed as a count.
 */
using System.Xml.Serialization;

namespace PrintSet6.Data.Object.Xml;

public class PrinterTestLabels
{
    /// <summary>
    /// 打印机打印数量
    /// </summary>
    [XmlAttribute(AttributeName = "Labels")]
    public string Labels { get; set; }
}

/*
 * A certificate entry read from XML attributes. Size stays a string, so it is never parsed as a
 * number.
 */
using System.Xml.Serialization;

namespace PrintSet6.Data.Object.Xml;

public class Certificate
{
    [XmlAttribute(AttributeName = "FilePath")]
    public string FilePath { get; set; }

    [XmlAttribute(AttributeName = "Size")]
    public string Size { get; set; }

    [XmlAttribute(AttributeName = "Type")]
    public string Type { get; set; }

    [XmlAttribute(AttributeName = "Location")]
    public string Location { get; set; }
}

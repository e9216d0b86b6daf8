/*
 * XML shapes of a device and a group, all read from attributes. A malformed Id or GroupId makes
 * deserialization throw, since the Guid must parse.
 */
using System.Xml.Serialization;

namespace PrintSet6.Data.Object.Xml;

public class Device
{
    [XmlAttribute(AttributeName = "Name")]
    public string Name { get; set; }

    [XmlAttribute(AttributeName = "Id")]
    public Guid DeviceId { get; set; }
}

public class Group
{
    [XmlAttribute(AttributeName = "Name")]
    public string Name { get; set; }

    [XmlAttribute(AttributeName = "GroupId")]
    public Guid GroupId { get; set; }

    [XmlAttribute(AttributeName = "Description")]
    public string Description { get; set; }

    [XmlAttribute(AttributeName = "Text")]
    public string Text { get; set; }
}

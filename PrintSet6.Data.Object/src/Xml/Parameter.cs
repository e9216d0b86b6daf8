using System.Xml.Serialization;

namespace PrintSet6.Data.Object.Xml;

/// <summary>
/// One setting: Name is the comma-joined group path plus the field name; each Value is named
/// Printer or by its user.
/// </summary>
public class Parameter
{
    [XmlAttribute(AttributeName = "Name")]
    public string Name { get; set; }

    [XmlElement(ElementName = "Value")]
    public List<ParameterValue> Values { get; set; }
}

public class ParameterValue
{
    [XmlAttribute(AttributeName = "Name")]
    public string Name { get; set; }

    [XmlText]
    public string Value { get; set; }
}

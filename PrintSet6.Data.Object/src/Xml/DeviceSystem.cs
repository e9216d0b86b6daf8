/*
 * XML model of a device hierarchy. DeviceSystem holds a RootGroup plus Devices and Groups lists.
 * RootGroup and DeviceGroup point to devices and groups only by Guid Id attributes.
 */
using System.Xml.Serialization;

namespace PrintSet6.Data.Object.Xml;
[XmlRoot("DeviceSystem")]
public class DeviceSystem
{
    [XmlElement("RootGroup")]
    public RootGroup RootGroup { get; set; }

    /// <summary>
    /// XmlArray plus XmlArrayItem wraps the items, as
    /// &lt;Devices&gt;&lt;Device/&gt;...&lt;/Devices&gt;. RootGroup's lists are different: their
    /// Device and Group elements sit directly inside it.
    /// </summary>
    [XmlArray("Devices")]
    [XmlArrayItem("Device")]
    public List<Device>? Devices { get; set; }

    [XmlArray("Groups")]
    [XmlArrayItem("Group")]
    public List<Group>? Groups { get; set; }
}

public class RootGroup
{
    [XmlAttribute(AttributeName = "Id")]
    public Guid Id { get; set; }

    [XmlElement("Device")]
    public List<DeviceRef>? DeviceRefs { get; set; }

    [XmlElement("Group")]
    public List<DeviceGroup>? DeviceGroups { get; set; }
}

public class DeviceRef
{
    [XmlAttribute(AttributeName = "Id")]
    public Guid DeviceId { get; set; }
}

public class DeviceGroup
{
    [XmlAttribute(AttributeName = "Id")]
    public Guid Id { get; set; }

    [XmlElement("Device")]
    public List<GroupDeviceRefs>? GroupDeviceRefs { get; set; }
}

public class GroupDeviceRefs
{
    [XmlAttribute(AttributeName = "Id")]
    public Guid Id { get; set; }
}

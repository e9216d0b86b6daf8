using System.Xml.Serialization;

namespace PrintSet6.Data.Object.Xml;

public class Certificates
{
    /// <summary>
    /// With XmlElement instead of XmlArray, each Certificate element sits directly under
    /// Certificates with no wrapping list element.
    /// </summary>
    [XmlElement("Certificate")]
    public List<Certificate>? CertificateList { get; set; }
}

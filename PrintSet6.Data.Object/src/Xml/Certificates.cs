/*
 * Repeated Certificate elements deserialize directly into CertificateList, with no wrapper
 * element.
 */
using System.Xml.Serialization;

namespace PrintSet6.Data.Object.Xml;

public class Certificates
{
    [XmlElement("Certificate")]
    public List<Certificate>? CertificateList { get; set; }
}

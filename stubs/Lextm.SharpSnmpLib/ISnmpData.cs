// Stand-in for Lextm.SharpSnmpLib, which is not served here: a BER-encoded SNMP value.
namespace Lextm.SharpSnmpLib
{
    public interface ISnmpData
    {
        /// <summary>BER tag of the value (0x04 OCTET STRING, 0x80 noSuchObject, ...).</summary>
        byte TypeCode { get; }

        /// <summary>Content octets, without tag and length.</summary>
        byte[] GetRaw();
    }
}

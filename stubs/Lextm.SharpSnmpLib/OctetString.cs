// Stand-in for Lextm.SharpSnmpLib, which is not served here: OCTET STRING value.
using System.Text;

namespace Lextm.SharpSnmpLib
{
    public class OctetString : ISnmpData
    {
        private readonly byte[] _raw;

        public OctetString(string text) : this(Encoding.UTF8.GetBytes(text)) { }

        public OctetString(byte[] raw)
        {
            _raw = raw;
        }

        public byte TypeCode => Ber.OctetString;

        public byte[] GetRaw() => _raw;

        public override string ToString() => Encoding.UTF8.GetString(_raw);
    }
}

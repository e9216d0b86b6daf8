// Stand-in for Lextm.SharpSnmpLib, which is not served here: NULL, the v2c exceptions
// (noSuchObject, noSuchInstance, endOfMibView) and any other tag, kept as raw bytes.
namespace Lextm.SharpSnmpLib
{
    public class RawData : ISnmpData
    {
        private readonly byte[] _raw;

        public RawData(byte typeCode, byte[] raw)
        {
            TypeCode = typeCode;
            _raw = raw;
        }

        public static RawData Null => new RawData(Ber.Null, []);

        public byte TypeCode { get; }

        public byte[] GetRaw() => _raw;

        public override string ToString() => TypeCode switch
        {
            Ber.Null => "Null",
            0x80 => "NoSuchObject",
            0x81 => "NoSuchInstance",
            0x82 => "EndOfMibView",
            _ => Convert.ToHexString(_raw)
        };
    }
}

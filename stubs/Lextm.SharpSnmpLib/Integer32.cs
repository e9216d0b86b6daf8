// Stand-in for Lextm.SharpSnmpLib, which is not served here: INTEGER value.
namespace Lextm.SharpSnmpLib
{
    public class Integer32 : ISnmpData
    {
        public Integer32(int value)
        {
            ToInt32 = value;
        }

        public int ToInt32 { get; }

        public byte TypeCode => Ber.Integer;

        public byte[] GetRaw() => Ber.EncodeInteger(ToInt32);

        public override string ToString() => ToInt32.ToString();
    }
}

// Stand-in for Lextm.SharpSnmpLib, which is not served here: the BER encoding SNMP messages use.
using System.Buffers.Binary;

namespace Lextm.SharpSnmpLib
{
    internal static class Ber
    {
        public const byte Integer = 0x02;
        public const byte OctetString = 0x04;
        public const byte Null = 0x05;
        public const byte ObjectIdentifier = 0x06;
        public const byte Sequence = 0x30;
        public const byte GetRequest = 0xA0;
        public const byte GetResponse = 0xA2;

        public static byte[] Tlv(ISnmpData data) => Tlv(data.TypeCode, data.GetRaw());

        public static byte[] Tlv(byte tag, params byte[][] parts)
        {
            byte[] content = parts.SelectMany(p => p).ToArray();
            var result = new List<byte> { tag };
            if (content.Length < 0x80)
            {
                result.Add((byte)content.Length);
            }
            else
            {
                byte[] length = EncodeInteger(content.Length).SkipWhile(b => b == 0).ToArray();
                result.Add((byte)(0x80 | length.Length));
                result.AddRange(length);
            }
            result.AddRange(content);
            return result.ToArray();
        }

        /// <summary>Two's complement, big-endian, fewest octets.</summary>
        public static byte[] EncodeInteger(int value)
        {
            byte[] bytes = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(bytes, value);
            int start = 0;
            while (start < 3 && (bytes[start] == 0 && bytes[start + 1] < 0x80 || bytes[start] == 0xFF && bytes[start + 1] >= 0x80))
            {
                start++;
            }
            return bytes[start..];
        }

        public static int DecodeInteger(byte[] raw)
        {
            int value = raw.Length > 0 && raw[0] >= 0x80 ? -1 : 0;
            foreach (byte b in raw)
            {
                value = (value << 8) | b;
            }
            return value;
        }

        public static ISnmpData Decode(byte tag, byte[] raw) => tag switch
        {
            Integer => new Integer32(DecodeInteger(raw)),
            OctetString => new OctetString(raw),
            ObjectIdentifier => new ObjectIdentifier(raw),
            _ => new RawData(tag, raw)
        };
    }

    /// <summary>Reads one TLV after another from BER-encoded bytes.</summary>
    internal class BerReader(byte[] data)
    {
        private int _position;

        public bool More => _position < data.Length;

        public byte[] Read(out byte tag)
        {
            tag = data[_position++];
            int length = data[_position++];
            if (length >= 0x80)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = (length << 8) | data[_position++];
                }
            }
            byte[] content = data[_position..(_position + length)];
            _position += length;
            return content;
        }

        public byte[] Read(byte expectedTag)
        {
            byte[] content = Read(out byte tag);
            if (tag != expectedTag)
            {
                throw new FormatException($"SNMP: expected tag 0x{expectedTag:X2}, got 0x{tag:X2}");
            }
            return content;
        }

        public ISnmpData ReadData()
        {
            byte[] raw = Read(out byte tag);
            return Ber.Decode(tag, raw);
        }
    }
}

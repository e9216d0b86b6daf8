// Stand-in for Lextm.SharpSnmpLib, which is not served here: one variable binding (OID, value).
namespace Lextm.SharpSnmpLib
{
    public class Variable
    {
        /// <summary>A binding with a NULL value, as a GET request carries it.</summary>
        public Variable(ObjectIdentifier id) : this(id, RawData.Null) { }

        public Variable(ObjectIdentifier id, ISnmpData data)
        {
            Id = id;
            Data = data;
        }

        public ObjectIdentifier Id { get; }

        public ISnmpData Data { get; }

        public override string ToString() => $"{Id}: {Data}";
    }
}

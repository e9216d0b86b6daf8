// Stand-in for Lextm.SharpSnmpLib, which is not served here: SNMP protocol versions.
namespace Lextm.SharpSnmpLib
{
    public enum VersionCode
    {
        V1 = 0,
        V2 = 1
    }
}

// Stand-in for Lextm.SharpSnmpLib, which is not served here: sends an SNMP GET over UDP
// and returns the variable bindings of the answer.
using System.Net;
using System.Net.Sockets;

namespace Lextm.SharpSnmpLib.Messaging
{
    public static class Messenger
    {
        /// <summary>
        /// GETs the given variables (their values are sent as NULL) from the agent at endpoint.
        /// Throws TimeoutException when no answer comes within timeout milliseconds, SocketException
        /// when the host reports the port closed, and InvalidOperationException on an SNMP error-status.
        /// </summary>
        public static IList<Variable> Get(VersionCode version, IPEndPoint endpoint, OctetString community, IList<Variable> variables, int timeout)
        {
            int requestId = Random.Shared.Next(1, int.MaxValue);
            byte[] bindings = Ber.Tlv(Ber.Sequence, variables.Select(v => Ber.Tlv(Ber.Sequence, Ber.Tlv(v.Id), Ber.Tlv(v.Data))).ToArray());
            byte[] request = Ber.Tlv(Ber.Sequence,
                Ber.Tlv(new Integer32((int)version)),
                Ber.Tlv(community),
                Ber.Tlv(Ber.GetRequest, Ber.Tlv(new Integer32(requestId)), Ber.Tlv(new Integer32(0)), Ber.Tlv(new Integer32(0)), bindings));

            byte[] answer;
            using (var udp = new UdpClient(endpoint.AddressFamily))
            {
                udp.Client.ReceiveTimeout = timeout;
                udp.Connect(endpoint);
                udp.Send(request, request.Length);
                IPEndPoint from = null;
                try
                {
                    answer = udp.Receive(ref from);
                }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut)
                {
                    throw new TimeoutException($"SNMP: no answer from {endpoint} within {timeout} ms");
                }
            }

            var message = new BerReader(new BerReader(answer).Read(Ber.Sequence));
            message.Read(Ber.Integer);
            message.Read(Ber.OctetString);
            var pdu = new BerReader(message.Read(Ber.GetResponse));
            int answerId = Ber.DecodeInteger(pdu.Read(Ber.Integer));
            int errorStatus = Ber.DecodeInteger(pdu.Read(Ber.Integer));
            int errorIndex = Ber.DecodeInteger(pdu.Read(Ber.Integer));
            if (answerId != requestId)
            {
                throw new FormatException($"SNMP: answer to request {answerId}, expected {requestId}");
            }
            if (errorStatus != 0)
            {
                throw new InvalidOperationException($"SNMP: error-status {errorStatus} at index {errorIndex}");
            }

            var result = new List<Variable>();
            var list = new BerReader(pdu.Read(Ber.Sequence));
            while (list.More)
            {
                var binding = new BerReader(list.Read(Ber.Sequence));
                var id = new ObjectIdentifier(binding.Read(Ber.ObjectIdentifier));
                result.Add(new Variable(id, binding.ReadData()));
            }
            return result;
        }
    }
}

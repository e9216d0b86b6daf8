/*
 * Hands out one cached channel per distinct connection description through a single shared
 * instance. Callers set the connection info with WithConnectionInfo, optionally after Reset, and
 * then call GetChannel. GetChannel either returns the channel already stored under that info's
 * ToString text or builds a network, USB or serial channel and stores it. The connection info and
 * the cache both live on the shared instance, so they persist between callers until Reset clears
 * them.
 */
using PrintSet6.Communication.Channel.Interface;
using PrintSet6.Communication.Channel.Network;
using PrintSet6.Communication.Channel.Serial;
using PrintSet6.Communication.Channel.Usb;
using PrintSet6.Data.Object.Common;

using PrintSet6.Data.Object.Enums;

namespace PrintSet6.Communication.Channel.Factory
{
    public sealed class ChannelFactory : IChannelFactory
    {
        private static readonly Lazy<ChannelFactory> _lazyInstance = new Lazy<ChannelFactory>(() => new ChannelFactory());
        private  readonly Dictionary<string,IChannel> _channelContainer = new Dictionary<string, IChannel>();
        private ConnectionInfo _connectionInfo;
        public static ChannelFactory Instance
        {
            get => _lazyInstance.Value;
        }
        private ChannelFactory()
        {
        }
        public IChannelFactory Reset()
        {
            _channelContainer.Clear();
            _connectionInfo = null;
            return this;
        }        
        public IChannelFactory WithConnectionInfo(ConnectionInfo connectionInfo)
        {
            _connectionInfo = connectionInfo;
            return this;
        }
        public IChannel GetChannel()
        {
            // Two ConnectionInfo objects with the same ToString text get the same channel object,
            // including whatever connection it holds. A null _connectionInfo, as after Reset,
            // throws here.
            if (_channelContainer.TryGetValue(_connectionInfo.ToString(), out var channel))
                return channel;
            switch (_connectionInfo.Type)
            {
                case CommunicationType.ETHERNET:
                    channel = new NetworkChannel(_connectionInfo.NetworkInfo);
                    break;
                case CommunicationType.USB:
                    channel = new UsbChannel(_connectionInfo.UsbInfo.WindowsPrinterName);
                    break;
                case CommunicationType.SERIAL:
                    channel = new SerialChannel(_connectionInfo.SerialInfo);
                    break;
                default:
                    throw new NotSupportedException(_connectionInfo.Type.ToString());
            }
            _channelContainer.Add(_connectionInfo.ToString(), channel);
            return channel;
        }
    }
}

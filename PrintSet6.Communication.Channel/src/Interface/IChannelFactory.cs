/*
 * Fluent factory contract: Reset and WithConnectionInfo return the factory so GetChannel can
 * follow them.
 */
using PrintSet6.Data.Object.Common;

namespace PrintSet6.Communication.Channel.Interface
{
    public interface IChannelFactory
    {
        IChannelFactory Reset();
        IChannelFactory WithConnectionInfo(ConnectionInfo info);
        IChannel GetChannel();
    }
}

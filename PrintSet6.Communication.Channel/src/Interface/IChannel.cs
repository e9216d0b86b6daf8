/*
 * Common contract for a device connection over network, USB or serial: connect, send text or raw
 * bytes, read a reply within a timeout given in seconds, disconnect, and report connection state
 * and the last send or receive time.
 */
using PrintSet6.Data.Object.Enums;
using System.Text;

namespace PrintSet6.Communication.Channel.Interface
{
    public interface IChannel
    {
        CommunicationType CommunicationType
        { get; }
        Task<bool> ConnectAsync();
        Task<bool> SendAsync(string data);
        Task<StringBuilder> ReadAsync(CancellationToken cancellationToken = default,int timeOutInSeconds=60);
        bool ReadByteByByteEnabled { get; set; }
        Task<StringBuilder> ReadByteByByteAsync(CancellationToken cancellationToken);
        bool Disconnect();
        IChannel WithPattern(string pattern);
        Task<bool> SendByteAsync(byte[] data);
        DateTime? LastCommunicatedTime { get; }
        bool IsConnected { get; }
    }
}

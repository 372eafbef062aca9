/*
 * Lets code depend on an interface rather than the framework Ping class. Every member except the
 * first has the signature of a System.Net.NetworkInformation.Ping overload. Only the single-string
 * Send returns the project's own Models.PingReply; all the others return the framework PingReply,
 * so callers of that overload get a different type.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace NinjectKernel.Wrappers
{
    /// <summary>
    /// Ping service. Send(string) reports a failure as a TimedOut reply; the other members are
    /// those of the framework Ping.
    /// </summary>
    public interface IPing
    {
        /// <summary>
        /// The namespace is written out because the PingReply brought in by the using directive is
        /// the framework type.
        /// </summary>
        Models.PingReply Send(string host);

        /// <summary>
        /// The timeout is in milliseconds, as in the framework Ping.
        /// </summary>
        PingReply Send(string hostNameOrAddress, int timeout);

        PingReply Send(IPAddress address);

        PingReply Send(IPAddress address, int timeout);

        /// <summary>
        /// buffer is the payload sent in the echo request and expected back in the reply.
        /// </summary>
        PingReply Send(string hostNameOrAddress, int timeout, byte[] buffer);

        PingReply Send(IPAddress address, int timeout, byte[] buffer);

        /// <summary>
        /// options carries the TTL and don't-fragment settings of the outgoing packet.
        /// </summary>
        PingReply Send(string hostNameOrAddress, int timeout, byte[] buffer, PingOptions options);

        PingReply Send(IPAddress address, int timeout, byte[] buffer, PingOptions options);

        void SendAsync(IPAddress address, int timeout, byte[] buffer, PingOptions options, object userToken);

        void SendAsync(string hostNameOrAddress, int timeout, byte[] buffer, PingOptions options, object userToken);

        void SendAsync(IPAddress address, int timeout, byte[] buffer, object userToken);

        void SendAsync(string hostNameOrAddress, int timeout, byte[] buffer, object userToken);

        void SendAsync(IPAddress address, int timeout, object userToken);

        void SendAsync(IPAddress address, object userToken);

        void SendAsync(string hostNameOrAddress, int timeout, object userToken);

        void SendAsync(string hostNameOrAddress, object userToken);

        void SendAsyncCancel();

        /// <summary>
        /// The task-based overloads return the framework PingReply, even when given a plain host
        /// string.
        /// </summary>
        Task<PingReply> SendPingAsync(IPAddress address);

        Task<PingReply> SendPingAsync(string hostNameOrAddress);

        Task<PingReply> SendPingAsync(IPAddress address, int timeout);

        Task<PingReply> SendPingAsync(string hostNameOrAddress, int timeout);

        Task<PingReply> SendPingAsync(IPAddress address, int timeout, byte[] buffer);

        Task<PingReply> SendPingAsync(string hostNameOrAddress, int timeout, byte[] buffer);

        Task<PingReply> SendPingAsync(IPAddress address, int timeout, byte[] buffer, PingOptions options);

        Task<PingReply> SendPingAsync(string hostNameOrAddress, int timeout, byte[] buffer, PingOptions options);
    }
}

/*
 * Wraps System.Net.NetworkInformation.Ping behind IPing. The class derives from the framework Ping
 * and implements each IPing member shown here explicitly, passing the same arguments to the
 * matching base overload, so an IPing caller gets framework behaviour on this instance. The one
 * public method, Send(string), works differently: it pings through a separate framework Ping and
 * copies the result into the plugin's own PingReply model. It turns the listed exceptions into a
 * TimedOut reply instead of throwing.
 */
using System.Net;
using System.Net.NetworkInformation;
using NinjectKernel.Wrappers.Models;
using IPAddress = System.Net.IPAddress;
using PingReply = NinjectKernel.Wrappers.Models.PingReply;

namespace NinjectKernel.Wrappers
{
    // ReSharper disable once InconsistentNaming
    internal class Ping : System.Net.NetworkInformation.Ping, IPing
    {
        /// <summary>
        /// This has the same parameter list as the base Send(string). A call through a reference
        /// typed as this class reaches this method and gets the model PingReply; a call through a
        /// framework Ping reference reaches the base method instead.
        /// </summary>
        public PingReply Send(string host)
        {
            // The send uses its own framework Ping, disposed when the method returns, so a
            // SendAsync still pending on this object neither blocks it nor is affected by it.
            using var p = new System.Net.NetworkInformation.Ping();
            try
            {
                var pr = p.Send(new System.UriBuilder(host).Host, (int)System.TimeSpan.FromSeconds(2).TotalMilliseconds);
                // The four fields are copied as they are, and Status can be any IPStatus, so a
                // returned reply does not by itself mean Success.
                return new PingReply()
                {
                    Status = pr.Status,
                    Address = pr.Address,
                    Options = pr.Options,
                    RoundtripTime = pr.RoundtripTime
                };
            }
            catch (WebException)
            {
                // Address and Options are null and RoundtripTime is 0 here, so callers must check
                // Status before reading Address or Options.
                return new PingReply()
                {
                    Status = IPStatus.TimedOut,
                    Address = null,
                    Options = null,
                    RoundtripTime = 0
                };
            }
            catch (System.Exception e) when (e is PingException || e is System.Net.Sockets.SocketException || e is System.UriFormatException || e is System.ArgumentException)
            {
                // Raised when the name cannot be resolved or the send itself fails (Mono reports an
                // unresolved name as a SocketException), or when the string yields no host to ping;
                // mapped to the same TimedOut reply as the WebException case.
                return new PingReply()
                {
                    Status = IPStatus.TimedOut,
                    Address = null,
                    Options = null,
                    RoundtripTime = 0
                };
            }
        }

        #region IPing

        /// <summary>
        /// This member is reachable only through an IPing reference. It calls base so that the
        /// framework implementation runs on this instance with the caller's timeout in
        /// milliseconds.
        /// </summary>
        System.Net.NetworkInformation.PingReply IPing.Send(string hostNameOrAddress, int timeout)
        {
            return base.Send(hostNameOrAddress, timeout);
        }

        System.Net.NetworkInformation.PingReply IPing.Send(IPAddress address)
        {
            return base.Send(address);
        }

        System.Net.NetworkInformation.PingReply IPing.Send(IPAddress address, int timeout)
        {
            return base.Send(address, timeout);
        }

        System.Net.NetworkInformation.PingReply IPing.Send(string hostNameOrAddress, int timeout, byte[] buffer)
        {
            return base.Send(hostNameOrAddress, timeout, buffer);
        }

        System.Net.NetworkInformation.PingReply IPing.Send(IPAddress address, int timeout, byte[] buffer)
        {
            return base.Send(address, timeout, buffer);
        }

        System.Net.NetworkInformation.PingReply IPing.Send(string hostNameOrAddress, int timeout, byte[] buffer, PingOptions options)
        {
            return base.Send(hostNameOrAddress, timeout, buffer, options);
        }

        System.Net.NetworkInformation.PingReply IPing.Send(IPAddress address, int timeout, byte[] buffer, PingOptions options)
        {
            return base.Send(address, timeout, buffer, options);
        }

        /// <summary>
        /// Asynchronous sends report through this instance's inherited PingCompleted event, with
        /// userToken handed back in the event arguments. The framework Ping raises
        /// InvalidOperationException if another send starts on the same instance while one is still
        /// pending.
        /// </summary>
        void IPing.SendAsync(IPAddress address, int timeout, byte[] buffer, PingOptions options, object userToken)
        {
            base.SendAsync(address, timeout, buffer, options, userToken);
        }

        void IPing.SendAsync(string hostNameOrAddress, int timeout, byte[] buffer, PingOptions options, object userToken)
        {
            base.SendAsync(hostNameOrAddress, timeout, buffer, options, userToken);
        }

        void IPing.SendAsync(IPAddress address, int timeout, byte[] buffer, object userToken)
        {
            base.SendAsync(address, timeout, buffer, userToken);
        }

        void IPing.SendAsync(string hostNameOrAddress, int timeout, byte[] buffer, object userToken)
        {
            base.SendAsync(hostNameOrAddress, timeout, buffer, userToken);
        }

        void IPing.SendAsync(IPAddress address, int timeout, object userToken)
        {
            base.SendAsync(address, timeout, userToken);
        }

        void IPing.SendAsync(IPAddress address, object userToken)
        {
            base.SendAsync(address, userToken);
        }

        void IPing.SendAsync(string hostNameOrAddress, int timeout, object userToken)
        {
            base.SendAsync(hostNameOrAddress, timeout, userToken);
        }

        void IPing.SendAsync(string hostNameOrAddress, object userToken)
        {
            base.SendAsync(hostNameOrAddress, userToken);
        }

        /// <summary>
        /// This cancels only a pending asynchronous send on this instance. It has no effect on the
        /// private Ping that Send(string) creates.
        /// </summary>
        void IPing.SendAsyncCancel()
        {
            base.SendAsyncCancel();
        }

        /// <summary>
        /// The task-based overloads return the framework Task unchanged. The one-request-at-a-time
        /// rule of the instance still applies until that task completes.
        /// </summary>
        System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> IPing.SendPingAsync(IPAddress address)
        {
            return base.SendPingAsync(address);
        }

        System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> IPing.SendPingAsync(string hostNameOrAddress)
        {
            return base.SendPingAsync(hostNameOrAddress);
        }

        System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> IPing.SendPingAsync(IPAddress address, int timeout)
        {
            return base.SendPingAsync(address, timeout);
        }

        System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> IPing.SendPingAsync(string hostNameOrAddress, int timeout)
        {
            return base.SendPingAsync(hostNameOrAddress, timeout);
        }

        System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> IPing.SendPingAsync(IPAddress address, int timeout, byte[] buffer)
        {
            return base.SendPingAsync(address, timeout, buffer);
        }

        System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> IPing.SendPingAsync(string hostNameOrAddress, int timeout, byte[] buffer)
        {
            return base.SendPingAsync(hostNameOrAddress, timeout, buffer);
        }

        System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> IPing.SendPingAsync(IPAddress address, int timeout, byte[] buffer, PingOptions options)
        {
            return base.SendPingAsync(address, timeout, buffer, options);
        }

        /// <summary>
        /// This is the fullest string overload. It also forwards PingOptions, such as TTL and the
        /// DontFragment flag, to the base call.
        /// </summary>
        System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> IPing.SendPingAsync(string hostNameOrAddress, int timeout, byte[] buffer, PingOptions options)
        {
            return base.SendPingAsync(hostNameOrAddress, timeout, buffer, options);
        }

        #endregion
    }
}

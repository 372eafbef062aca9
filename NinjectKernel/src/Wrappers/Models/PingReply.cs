using System.Net;
using System.Net.NetworkInformation;

namespace NinjectKernel.Wrappers.Models
{
    /// <summary>
    /// Settable copy of the framework ping reply, so tests and the timeout path can build one.
    /// Address and Options are null and RoundtripTime is 0 when the ping failed inside Ping.Send.
    /// </summary>
    public class PingReply
    {
        //
        // Сводка:
        //     Gets the status of an attempt to ping another computer.
        //
        // Возврат:
        //     An System.Net.NetworkInformation.IPStatus value that reports the result of an
        //     attempt to ping another computer.
        public IPStatus Status { get; set; }

        //
        // Сводка:
        //     Returns the IP address of the computer that sent the ICMP echo reply.
        //
        // Возврат:
        //     An System.Net.IPAddress object that indicates the destination for the ICMP echo
        //     message.
        public IPAddress Address { get; set; }

        //
        // Сводка:
        //     Returns the number of milliseconds it took to send an Internet Control Message
        //     Protocol (ICMP) echo request and receive the corresponding ICMP echo reply message.
        //
        // Возврат:
        //     An System.Int64 value that indicates the round trip time, in milliseconds.
        public long RoundtripTime { get; set; }

        //
        // Сводка:
        //     Returns the options used to transmit the reply to an Internet Control Message
        //     Protocol (ICMP) echo request.
        //
        // Возврат:
        //     A System.Net.NetworkInformation.PingOptions object.
        public PingOptions Options { get; set; }
    }
}

using System.Net;
using System.Net.Sockets;

namespace GALNONIX.Common.TCP
{
    public static class UdpLib
    {
        /// <summary>
        /// True for a multicast address: IPv4 224.0.0.0 to 239.255.255.255, or IPv6 ff00::/8.
        /// Text that is no IP address gives false.
        /// </summary>
        public static bool IsMultiCastIP(string ip)
        {
            if (!IPAddress.TryParse(ip, out IPAddress address)) return false;
            if (address.AddressFamily == AddressFamily.InterNetworkV6) return address.IsIPv6Multicast;
            byte first = address.GetAddressBytes()[0];
            return first >= 224 && first <= 239;
        }
    }
}

/*
 * Stand-in for Plugin.Connectivity, which no registry here serves: IsConnected tells whether any
 * network interface of this machine is up (Linux reports loopback, where the service stand-in
 * listens, as Unknown rather than Up, so loopback counts too).
 */
using System.Linq;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static ConnectivityImplementation Current { get; } = new ConnectivityImplementation();
    }

    public class ConnectivityImplementation
    {
        public bool IsConnected =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback);
    }
}

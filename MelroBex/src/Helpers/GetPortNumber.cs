/*
 * Finds a free loopback TCP port by binding to port 0, reading the port the OS picked, then
 * releasing the listener.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace MelroBex.Helpers
{
    public static class GetPortNumber
    {
        public static int GetRandomUnusedPort()
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

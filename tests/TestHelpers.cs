/*
 * Asks the OS for a free loopback port by listening on port 0, reads the port it was given and
 * stops listening, so a test can bind that port itself.
 */
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    public static class TestHelpers
    {
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

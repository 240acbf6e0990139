// Stand-in for the two IP lookup sites that BriveTra's IPLocation reads (mode 0 and mode 1 pages).
// It listens on 127.0.0.1 as the HTTP proxy that http_proxy names, and answers a request for
// either site with a page in that site's format for the caller's own address, located by a
// ranges file (ranges.txt beside it, or the file given after the port); other hosts get 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace IPLookup
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var listener = Start(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
            Console.WriteLine("IP lookup stand-in on " + listener.LocalEndpoint);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving on the port (0 for any free one) and returns the listener.
        /// </summary>
        public static TcpListener Start(int port, string rangesFile)
        {
            var ranges = File.ReadAllLines(rangesFile ?? Path.Combine(AppContext.BaseDirectory, "ranges.txt"))
                .Where(line => line.Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split('|')).ToArray();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => Serve(client, ranges));
                }
            });
            return listener;
        }

        private static void Serve(TcpClient client, string[][] ranges)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var target = reader.ReadLine()?.Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                var caller = ((IPEndPoint)client.Client.RemoteEndPoint).Address.MapToIPv4();
                var found = ranges.FirstOrDefault(range => InRange(caller, range[0]))
                    ?? new[] { "", "未知地址", "--", "Unknown", "", "" };
                Uri url;
                string page = null;
                // The request line must carry an absolute URI, as a proxy request does. A site
                // answers a plain origin-form request, but here such a request gets 404.
                if (target != null && target.Length > 1 && Uri.TryCreate(target[1], UriKind.Absolute, out url))
                {
                    if (url.Host == "www.cz88.net")
                    {
                        page = string.Format("<html><body><span id=\"IPMessage\">{0}</span><br/>"
                            + "<span id=\"AddrMessage\">{1}</span></body></html>", caller, found[1]);
                    }
                    else if (url.Host == "cqcounter.com")
                    {
                        page = string.Format("<html><body><table><tr><td>IP Address</td><td>{0} </td></tr>"
                            + "<tr><td>IP Location</td><td>{1}, {2}</td></tr><tr><td>City</td><td>{3}, {2}</td></tr>"
                            + "<tr><td>ISP</td><td>{4}</td></tr></table></body></html>",
                            caller, found[2], found[3], found[4], found[5]);
                    }
                }
                var body = Encoding.UTF8.GetBytes(page ?? "Not Found");
                var head = Encoding.ASCII.GetBytes((page != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                    + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + body.Length
                    + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        private static bool InRange(IPAddress address, string range)
        {
            var parts = range.Split('/');
            var bits = int.Parse(parts[1]);
            var mask = bits == 0 ? 0u : uint.MaxValue << (32 - bits);
            return (ToNumber(address) & mask) == (ToNumber(IPAddress.Parse(parts[0])) & mask);
        }

        private static uint ToNumber(IPAddress address)
        {
            var bytes = address.GetAddressBytes();
            return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
        }
    }
}

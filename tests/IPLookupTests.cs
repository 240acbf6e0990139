/*
 * Runs IPLocation against the IPLookup program, which serves as the process-wide web proxy, so
 * both lookup pages are answered locally and report the loopback caller. The default proxy is
 * global state, so it is put back in the finally block along with stopping the lookup server.
 */
using System.Net;
using BriveTra.Net;
using Xunit;

namespace Tests
{
    public class IPLookupTests
    {
        [Fact]
        public void BothPagesGiveTheCallersAddressAndLocation()
        {
            var lookup = IPLookup.Program.Start(0, null);
            var proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://" + lookup.LocalEndpoint);
            try
            {
                var location = new IPLocation();
                // PushUrl starts at the first page, mode 0; its answer carries the place text but
                // no ISP is checked, while mode 1 below also gives "Loopback".
                Assert.True(location.TryPickupIP(Http.RequestUrl(location.PushUrl)));
                Assert.Equal("127.0.0.1", location.IP);
                Assert.Equal("本机地址", location.Location);

                location.SetPushModel(1);
                Assert.True(location.TryPickupIP(Http.RequestUrl(location.PushUrl)));
                Assert.Equal("127.0.0.1", location.IP);
                Assert.Equal("This machine Local", location.Location);
                Assert.Equal("Loopback", location.ISP);

                // A URL other than the lookup pages gets no usable answer through this proxy, and
                // Http.RequestUrl lets the WebException through instead of returning text.
                Assert.Throws<WebException>(() => Http.RequestUrl("http://example.com/"));
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                lookup.Stop();
            }
        }
    }
}

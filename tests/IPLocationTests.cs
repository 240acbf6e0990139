/*
 * Checks how IPLocation picks the page to ask and how it parses each page's HTML into IP, Location
 * and ISP. Pick builds a fresh IPLocation, sets its mode and parses the given text, so each case
 * starts from empty state.
 */
using BriveTra.Net;
using Xunit;

namespace Tests
{
    public class IPLocationTests
    {
        private static IPLocation Pick(int mode, string content)
        {
            var location = new IPLocation();
            location.SetPushModel(mode);
            location.TryPickupIP(content);
            return location;
        }

        [Fact]
        public void PushModelChoosesThePage()
        {
            var location = new IPLocation();
            Assert.Contains("cz88", location.PushUrl);
            location.SetPushModel(1);
            Assert.Contains("cqcounter", location.PushUrl);
            // A mode with no page of its own falls back to the mode-0 page, yet PushType still
            // reports the number that was set.
            location.SetPushModel(5);
            Assert.Contains("cz88", location.PushUrl);
            Assert.Equal(5, location.PushType);
            Assert.False(location.HasValue());
            // A new location has no value, and text without the expected fields is rejected.
            Assert.False(location.TryPickupIP("<html>nothing</html>"));
        }

        [Fact]
        public void ChunZhenPageSplitsLocationAndIsp()
        {
            var page = "<span id=\"IPMessage\">1.2.3.4</span><span id=\"AddrMessage\">{0}</span>";
            // The address text "广东省 深圳市电信ADSL" is split after the city: the province and city are
            // joined without the space, "电信" becomes the ISP and "ADSL" is dropped.
            var full = Pick(0, string.Format(page, "广东省 深圳市电信ADSL"));
            Assert.Equal("1.2.3.4", full.IP);
            Assert.Equal("广东省深圳市", full.Location);
            Assert.Equal("电信", full.ISP);

            var noIsp = Pick(0, string.Format(page, "本机地址CZ88.NET"));
            Assert.Equal("本机地址", noIsp.Location);
            Assert.Equal("", noIsp.ISP);

            // With no city, the part before the space is the location and the rest is taken as the
            // ISP.
            var noCity = Pick(0, string.Format(page, "美国 加州"));
            Assert.Equal("美国", noCity.Location);
            Assert.Equal("加州", noCity.ISP);

            // When the city ends the text, the ISP comes out as a single space rather than empty.
            var cityLast = Pick(0, string.Format(page, "广东省 深圳市"));
            Assert.Equal("广东省深圳市", cityLast.Location);
            Assert.Equal(" ", cityLast.ISP);
        }

        [Fact]
        public void CqCounterPageJoinsCityAndProvince()
        {
            var page = "<td>IP Address</td><td>5.6.7.8 </td><td>IP Location</td><td>CN, Guangdong</td>"
                + "<td>City</td><td>{0}, CN</td><td>ISP</td><td>China Telecom</td>";
            var full = Pick(1, string.Format(page, "Shenzhen"));
            // The trailing space after the address cell is trimmed, and the city from "Shenzhen,
            // CN" is put before the province from "CN, Guangdong".
            Assert.Equal("5.6.7.8", full.IP);
            Assert.Equal("Shenzhen Guangdong", full.Location);
            Assert.Equal("China Telecom", full.ISP);

            // A city shorter than two characters gives way to the province.
            Assert.Equal("Guangdong", Pick(1, string.Format(page, "-")).Location);
        }
    }
}

/*
 * Pulls the caller's public IP, location and ISP out of the HTML of one of two lookup pages.
 * SetPushModel chooses the page and stores its address in PushUrl. The fetched HTML is then passed
 * to TryPickupIP, which clears the results and runs the regex parser that matches PushType. The
 * parsers write straight into the IP, Location and ISP properties.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BriveTra.Net
{
    /// <summary>
    /// IP地址及地理位置处理
    /// </summary>
    public class IPLocation
    {
        /// <summary>
        /// 初始化类
        /// </summary>
        public IPLocation()
        {
            // Index 0 selects the default page, so a new instance is ready without a call to
            // SetPushModel.
            SetPushModel(0);
        }

        /// <summary>
        /// IP地址
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// 地理位置
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        ///运营商
        /// </summary>
        public string ISP { get; set; }
        /// <summary>
        /// 推送类型
        /// </summary>
        public int PushType { get; set; }
        /// <summary>
        /// 推送地址
        /// </summary>
        public string PushUrl { get; set; }
        /// <summary>
        /// 是否存在IP地址及地理位置
        /// </summary>
        /// <returns>bool</returns>
        public bool HasValue()
        {
            if (!string.IsNullOrEmpty(IP) || !string.IsNullOrEmpty(Location))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置推送模式（两种：0纯真，1计数器）
        /// </summary>
        /// <param name="pushIndex">推送Index</param>
        public void SetPushModel(int pushIndex)
        {
            PushType = pushIndex;
            // Only 1 picks the second page; 0, negative or any other value falls to the default,
            // while PushType still keeps the raw number.
            switch (pushIndex)
            {
                case 1: // CQCounter
                    this.PushUrl = @"http://cqcounter.com/whois/what_is_my_ip.php";
                    break;
                default: // chunzhen
                    this.PushUrl = @"http://www.cz88.net/ip/viewip778_utf8.aspx";
                    break;
            }
        }
        /// <summary>
        /// 获取更定推送的IP及地理位置
        /// </summary>
        /// <param name="content"></param>
        public bool TryPickupIP(string content)
        {
            // Clearing first keeps values from an earlier page out of this result, because the
            // parsers set only the fields they find.
            this.ISP = string.Empty;
            this.IP = string.Empty;
            this.Location = string.Empty;
            switch (PushType)
            {
                case 1: // CQCounter
                    GetCQcounterIP(content);
                    break;
                default: // chunzhen
                    GetChunZhenIP(content);
                    break;
            }
            return HasValue();
        }
        /// <summary>
        /// 获取Cqcounter中IP资料
        /// </summary>
        public void GetCQcounterIP(string content)
        {
            // Each pattern skips past the tag after its label and then captures: the IP up to the
            // next space, the city up to a comma, the province from the first comma up to '<', and
            // the ISP up to '<'.
            var ipReg = new Regex("IP Address</td>([^>]+)>(?<i>[^ ]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            var provinceReg = new Regex("IP Location</td>([^,]+),(?<p>[^<]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            var cityReg = new Regex("City</td>([^>]+)>(?<c>[^,]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            var ispReg = new Regex("ISP</td>([^>]+)>(?<s>[^<]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            var match = ipReg.Match(content);
            if (match.Success)
            {
                this.IP = match.Groups["i"].Value;
            }
            var city = cityReg.Match(content);
            if (city.Success)
            {
                this.Location = city.Groups["c"].Value;
            }
            var province = provinceReg.Match(content);
            if (province.Success)
            {
                // The city comes first; a city shorter than two characters is replaced by the
                // trimmed province, otherwise the untrimmed province is appended, so city "Paris"
                // and captured " France" give "Paris France".
                if (string.IsNullOrEmpty(this.Location) || this.Location.Length < 2)
                {
                    Location = province.Groups["p"].Value.Trim();
                }
                else
                {
                    Location += province.Groups["p"].Value;
                }
            }
            var isp = ispReg.Match(content);
            if (isp.Success)
            {
                this.ISP = isp.Groups["s"].Value;
            }
        }
        /// <summary>
        /// 获取Chunzhen中IP资料
        /// </summary>
        public void GetChunZhenIP(string content)
        {
            var ipReg = new Regex("IPMessage\">(?<i>[^<]*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            var locationReg = new Regex("AddrMessage\">(?<p>[^<]*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            var mIP = ipReg.Match(content);
            if (mIP.Success)
            {
                this.IP = mIP.Groups["i"].Value;
            }

            var mLocation = locationReg.Match(content);
            // Without a location match the method stops and leaves Location and ISP as they were,
            // which is empty when called through TryPickupIP.
            if (!mLocation.Success)
                return;

            var loca = mLocation.Groups["p"].Value.Replace("ADSL", "").Replace("CZ88.NET", "");
            var index = loca.IndexOf(' ');
            // The first space separates the place from the provider; with no space, or a space
            // only at the end, the whole text is the location.
            if (index < 0 || (index + 1) == loca.Length)   // 无服务商
            {
                this.Location = loca;
                this.ISP = string.Empty;
            }
            else
            {
                // Example: for "P Q市R", Location becomes "P" and "Q市R" goes to GetChunzhenISP,
                // which appends "Q市" to give "PQ市" and returns "R" as the ISP.
                this.Location = loca.Remove(index);
                this.ISP = GetChunzhenISP(loca.Substring(index).Trim());
            }
        }
        /// <summary>
        /// 获取分离运营商算法
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        private string GetChunzhenISP(string location)
        {
            var index = location.IndexOf("市") + 1;    // 查找“市”地址分割点
            if (index < 1)   // 为查询到市，则返回剩余情况
            {
                return location;
            }
            if (index == location.Length)   // 若最后一个为市，则要给Location补个空格，防止无法正常截取
            {
                location += " ";
            }
            // This changes the Location property, so it relies on GetChunZhenIP having set
            // Location beforehand.
            Location += location.Remove(index);
            return location.Substring(index);
        }
    }
}

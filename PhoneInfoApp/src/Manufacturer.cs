/*
 * Holds a fixed table of phone makers with their numbers, support phones and sites. Find picks an
 * entry by the device manufacturer name, and Default builds a separate entry for when Find gives
 * null.
 */
using System;
using System.Linq;

namespace PhoneInfoApp
{
    /// <summary>
    /// Windows Phone 7 手机制造商
    /// </summary>
    public class Manufacturer
    {
        /// <summary>名称（与DeviceManufacturer一致）</summary>
        public string Key { get; private set; }
        /// <summary>编号（对应资源MadeIn+ID）</summary>
        public int ID { get; private set; }
        /// <summary>客服电话</summary>
        public string Phone { get; private set; }
        /// <summary>官方网站</summary>
        public string WebSite { get; private set; }

        /// <summary>
        /// IDs run from 1 to 8, leaving 0 to Default. Several entries have an empty Phone, so
        /// callers get an empty string rather than null for them.
        /// </summary>
        private static readonly Manufacturer[] _List = {
            new Manufacturer { ID = 1, Key = "HTC", Phone = "", WebSite = "http://www.htc.com/" },
            new Manufacturer { ID = 2, Key = "Samsung", Phone = "400-810-5858", WebSite = "http://www.samsung.com/" },
            new Manufacturer { ID = 3, Key = "LG", Phone = "400-819-9999", WebSite = "http://www.lg.com/" },
            new Manufacturer { ID = 4, Key = "Dell", Phone = "", WebSite = "http://www.dell.com/" },
            new Manufacturer { ID = 5, Key = "Nokia", Phone = "400-880-0123", WebSite = "http://www.nokia.com/" },
            new Manufacturer { ID = 6, Key = "Acer", Phone = "", WebSite = "http://www.acer.com/" },
            new Manufacturer { ID = 7, Key = "Fujitsu", Phone = "", WebSite = "http://www.fujitsu.com/" },
            new Manufacturer { ID = 8, Key = "ZTE", Phone = "", WebSite = "http://www.zte.com.cn/" }
        };

        /// <summary>
        /// 按DeviceManufacturer查找制造商（不分大小写），未知则为null
        /// </summary>
        public static Manufacturer Find(string name) {
            // The comparison is ordinal and ignores case, so "samsung" or "SAMSUNG" finds the
            // Samsung entry. An unknown name or null gives null, since no Key is null. The keys
            // are distinct, so at most one entry can match.
            return _List.FirstOrDefault(m => string.Equals(m.Key, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 未知制造商时显示的平台厂商
        /// </summary>
        public static Manufacturer Default() {
            // Builds a new object on each call, so two calls never give the same reference. Its ID
            // 0 lies outside the table's 1 to 8.
            return new Manufacturer { ID = 0, Key = "Microsoft", Phone = "800-820-3800", WebSite = "http://www.windowsphone.com/" };
        }
    }
}

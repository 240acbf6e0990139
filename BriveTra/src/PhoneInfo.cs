/*
 * Reports device, system and app-memory facts as display strings. GetInfo matches a property name
 * without regard to case and either formats it as a special case or looks it up plainly in
 * DeviceExtendedProperties; both indexers go through it. GetDetailInfo builds a text report by
 * calling GetInfo for each name and labelling each line with a caption from PropertySummaryList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BriveTra.Object;
using Microsoft.Phone.Info;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Devices;
using System.Net.NetworkInformation;

namespace BriveTra
{
    /// <summary>
    /// 设备信息
    /// </summary>
    /// <remarks>移除anid扩展属性获取失败情况下的异常；</remarks>
    public class PhoneInfo
    {
        /// <summary>
        /// 当前手机/平板是否连接网络
        /// </summary>
        /// <returns></returns>
        public static bool HasNetwork()
        {
            return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
        }
        /// <summary>
        /// 当前设备是否模拟器
        /// </summary>
        /// <returns></returns>
        public static bool IsEmulator()
        {
            return Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator;
        }
        #region 获取|设备相关资料信息

        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public string this[PhoneInfoProperty propertyName]
        {
            // The enum member's name is the lookup key, so renaming a member changes what is
            // fetched.
            get { return GetInfo(propertyName.ToString()); }
        }
        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public string this[string propertyName]
        {
            get { return GetInfo(propertyName); }
        }
        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <param name="propertyName">Microsoft.Phone.Info.DeviceExtendedProperties中键名称（或PhoneInfoProperty枚举）</param>
        /// <returns></returns>
        public string GetInfo(string propertyName)
        {
            string info = string.Empty;
            object value = null;
            ulong tempUlong = 0;    // 用于暂存UL临时变量
            // Only the switch uses the lower-cased name; the platform lookups below receive
            // propertyName with its original casing.
            switch (propertyName.ToLower())
            {
                case "anid":
                    if (UserExtendedProperties.TryGetValue(propertyName, out value) && value is string)
                    {
                        // 去除装饰(Guid前面两位无关及在云中的匿名标志)
                        info = value.ToString().Substring(2, 32);
                    }

                    // The 32 hex digits are parsed as a Guid and returned in uppercase, grouped
                    // 8-4-4-4-12 with hyphens; with no usable value the empty Guid's text is
                    // returned, so this case never yields an empty string.
                    if (!string.IsNullOrEmpty(info))
                    {
                        info = new Guid(info).ToString().ToUpper();
                    }
                    else
                    {
                        info = Guid.Empty.ToString();
                    }

                    break;
                case "deviceuniqueid":
                    // The id is a byte array shown as uppercase hex, two characters per byte; any
                    // other value type leaves the result empty.
                    if (DeviceExtendedProperties.TryGetValue(propertyName, out value) && value is byte[])
                    {
                        info = Convert2.HexString(value as byte[]);
                    }
                    break;
                case "devicetotalmemory":
                case "applicationcurrentmemoryusage":
                case "applicationpeakmemoryusage":
                case "applicationmemoryusagelimit":
                    // The value is read through its text form, so any numeric type works; a zero
                    // or unparsable value leaves the result empty, and, for example, 536,870,912
                    // becomes "512 MB".
                    if (DeviceExtendedProperties.TryGetValue(propertyName, out value)
                        && ulong.TryParse(value.ToString(), out tempUlong)
                        && tempUlong > 0)
                    {
                        info = Convert2.MByte(tempUlong) + " MB";
                    }
                    break;
                #region 获取OS相关属性设备系统
                case "version":
                    info = System.Environment.Version.ToString();
                    break;
                case "osversion":
                    info = System.Environment.OSVersion.Version.ToString();
                    break;
                case "os":
                    info = System.Environment.OSVersion.ToString();
                    break;
                case "devicetype":
                    info = Microsoft.Devices.Environment.DeviceType.ToString();
                    break;
                case "networkavailable":
                    info = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable().ToString();
                    break;
                case "networktype":
                    info = Microsoft.Phone.Net.NetworkInformation.NetworkInterface.NetworkInterfaceType.ToString();
                    break;
                case "boottime":
                    // Boot time is now minus the milliseconds since start, so a tick count of
                    // 3,600,000 gives one hour ago, formatted with the current culture.
                    info = System.DateTime.Now.AddMilliseconds(-System.Environment.TickCount64).ToString();
                    break;
                #endregion
                default:
                    // Any other name, including enum members not handled above, is a direct
                    // platform lookup; a missing key gives an empty string.
                    if (DeviceExtendedProperties.TryGetValue(propertyName, out value))
                    {
                        info = value.ToString();
                    }
                    break;
            }
            return info;
        }
        /// <summary>
        /// 获取用户相关属性信息
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public object GetUserInfo(string propertyName)
        {
            // Unlike GetInfo, these return the raw platform object with no formatting or fallback.
            return Microsoft.Phone.Info.UserExtendedProperties.GetValue(propertyName);
        }
        /// <summary>
        /// 获取设备相关属性信息
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public object GetDeviceInfo(string propertyName)
        {
            return Microsoft.Phone.Info.DeviceExtendedProperties.GetValue(propertyName);
        }

        #endregion
        #region 跨级属性相关操作方法

        /// <summary>
        /// Casting 0 to 9 yields DeviceManufacturer through BootTime in declaration order, so ANID,
        /// DeviceUniqueId, the network entries and the app memory entries are left out; reordering
        /// the enum changes the report.
        /// </summary>
        public static string GetDetailInfo()
        {
            // 获取PhoneInfoProperty枚举前10项属性
            var names = new List<string>();
            for (var i = 0; i < 10; i++)
            {
                names.Add(((PhoneInfoProperty)i).ToString());
            }
            return GetDetailInfo(names.ToArray());
        }
        /// <summary>
        /// 获取手机属性信息
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string GetDetailInfo(params string[] propertyName)
        {
            // Null or no names gives an empty string, without even the header.
            if (propertyName == null || propertyName.Length == 0)
            {
                return string.Empty;
            }
            var info = new StringBuilder(512);
            PhoneInfo phone = new PhoneInfo();
            var summaryList = PropertySummaryList();
            info.AppendLine("手机信息");
            for (int i = 0; i < propertyName.Length; i++)
            {
                string name = propertyName[i];
                string value = phone.GetInfo(name);
                // Properties with an empty value are skipped, so an unknown name or a zero memory
                // reading adds no line.
                if (!string.IsNullOrEmpty(value))
                {
                    // The summary list ignores case, so "devicetotalmemory" still finds its
                    // caption and prints "物理内存：512 MB"; names without a caption, such as
                    // NetworkAvailable, are printed as given.
                    if (summaryList.ContainsKey(name))
                    {
                        name = summaryList[name];
                    }
                    info.AppendFormat("{0}：{1}", name, value);
                    info.AppendLine();
                }
            }
            info.AppendLine();
            return info.ToString();
        }
        /// <summary>
        /// 重现设备属性相关中文概述
        /// </summary>
        /// <returns></returns>
        public static ListString<string> PropertySummaryList()
        {
            // A new list is built on each call; ListString.Add stores the keys lower-cased, so
            // lookups in any casing match.
            var summaryList = new ListString<string>();
            summaryList.Add("ANID", "用户标识");
            summaryList.Add("DeviceManufacturer", "制造厂商");
            summaryList.Add("DeviceName", "设备型号");
            summaryList.Add("DeviceUniqueId", "设备标识");
            summaryList.Add("DeviceType", "设备类型");
            summaryList.Add("DeviceFirmwareVersion", "固件版本");
            summaryList.Add("DeviceHardwareVersion", "硬件版本");
            summaryList.Add("DeviceTotalMemory", "物理内存");
            summaryList.Add("ApplicationCurrentMemoryUsage", "已用内存");
            summaryList.Add("ApplicationPeakMemoryUsage", "使用峰值");
            summaryList.Add("ApplicationMemoryUsageLimit", "最大内存");
            summaryList.Add("OS", "操作系统");
            summaryList.Add("OSVersion", "系统版本");
            summaryList.Add("Version", ".Net版本");
            summaryList.Add("NetworkType", "网络连接");
            summaryList.Add("BootTime", "开机时间");

            return summaryList;
        }
        #endregion
    }
}

using System;

namespace BriveTra
{
    /// <summary>
    /// 设备属性
    /// </summary>
    public enum PhoneInfoProperty
    {
        #region 设备信息
        /// <summary>设备制造商</summary>
        DeviceManufacturer,
        /// <summary>设备名称（型号）</summary>
        DeviceName,
        /// <summary>设备类型</summary>
        DeviceType,
        /// <summary>设备固件版本</summary>
        DeviceFirmwareVersion,
        /// <summary>设备硬件版本</summary>
        DeviceHardwareVersion,
        /// <summary>设备内存</summary>
        DeviceTotalMemory,
        #endregion
        #region OS相关
        /// <summary>操作系统</summary>
        OS,
        /// <summary>.Net CLR 版本</summary>
        Version,
        /// <summary>系统版本</summary>
        OSVersion,
        /// <summary>开机时间</summary>
        BootTime,
        #endregion
        #region 用户属性
        /// <summary>用户标识（匿名 ID）</summary>
        ANID,
        /// <summary>设备唯一标识（7.1）</summary>
        DeviceUniqueId,
        #endregion
        #region 程序运行环境属性
        /// <summary>是否有网络连接</summary>
        NetworkAvailable,
        /// <summary>网络类型</summary>
        NetworkType,
        /// <summary>当前已用内存</summary>
        ApplicationCurrentMemoryUsage,
        /// <summary>应用峰值内存</summary>
        ApplicationPeakMemoryUsage,
        /// <summary>应用内存上限</summary>
        ApplicationMemoryUsageLimit
        #endregion
    }
}

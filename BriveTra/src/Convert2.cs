/*
 * Formats numbers for display: byte arrays become uppercase hex text, and byte counts become whole
 * megabytes of 1024 × 1024 bytes.
 */
using System;
using System.Linq;
using System.Text;

namespace BriveTra
{
    /// <summary>
    /// Convert扩展
    /// </summary>
    public static class Convert2
    {
        #region HexString(byte[] byteArray)

        /// <summary>
        /// 输入Byte数组返回16进制字符串
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns>16进制字符串</returns>
        public static string HexString(params byte[] byteArray)
        {
            // Null or empty input gives an empty string.
            if (byteArray == null || byteArray.Length < 1)
            {
                return string.Empty;
            }
            else
            {
                var tempBuilder = new StringBuilder(byteArray.Length * 2);
                for (int i = 0; i < byteArray.Length; i++)
                {
                    // Convert.ToString with base 16 gives lowercase digits without a leading zero,
                    // so 10 becomes "a" and is padded to "0a"; the final ToUpper then makes it
                    // "0A".
                    tempBuilder.Append(Convert.ToString(byteArray[i], 16).PadLeft(2, '0'));
                }
                return tempBuilder.ToString().ToUpper();
            }
        }

        #endregion

        #region MByte(..)

        /// <summary>
        /// 自动把byte计算为mb
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>返回以MByte为单位的大小</returns>
        public static int MByte(ulong bytes)
        {
            // Integer division floors at each step, so 3,000,000 bytes gives 2, not 2.86.
            return (int)(bytes / 1024 / 1024);
        }

        #endregion
    }
}

/*
 * Keeps the interface language as a culture code under one LocalData key, where an empty code
 * means the phone's own language. InitialLanguage turns the stored code, or the detected one when
 * none is stored, into the current UI culture.
 */
using System.Collections.Generic;
using System.Globalization;
using BriveTra;

namespace PhoneInfoApp
{
    /// <summary>
    /// 界面语言
    /// </summary>
    public class LocalizedStrings
    {
        private const string _CultureCodeKey = "Language.CultureCode";

        /// <summary>
        /// 可选语言，与语言选项顺序一致（空为自动检测）
        /// </summary>
        public static List<string> CultureCodeList {
            // Builds a new list on each read, so changing a returned list affects no later read.
            // The order, empty first, is what language indexes refer to.
            get { return new List<string> { "", "en-US", "zh-CN", "zh-TW" }; }
        }

        /// <summary>
        /// 已保存的语言（空为跟随手机）
        /// </summary>
        public static string CultureCode {
            get { return LocalData.Get(_CultureCodeKey, string.Empty); }
            set { LocalData.Add(_CultureCodeKey, value); }
        }

        /// <summary>
        /// 应用已保存的语言，未保存则用手机语言
        /// </summary>
        public static void InitialLanguage() {
            string code = string.IsNullOrEmpty(CultureCode) ? DetectCultureCode() : CultureCode;
            CultureInfo.CurrentUICulture = new CultureInfo(code);
        }

        /// <summary>
        /// 手机本身的语言
        /// </summary>
        public static string DetectCultureCode() {
            return CultureInfo.InstalledUICulture.Name;
        }
    }
}

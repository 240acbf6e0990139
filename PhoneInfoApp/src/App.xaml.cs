/*
 * Sets up the phone application. The constructor reads the launched flag before storing true under
 * the same key, so FirstRun is the opposite of what was read, and then builds the root frame.
 * LanguageIndex converts between the stored culture code and its position in CultureCodeList.
 */
using System.Windows;
using BriveTra;
using Microsoft.Phone.Controls;

namespace PhoneInfoApp
{
    public partial class App : Application
    {
        private const string _LaunchedKey = "App.Launched";

        /// <summary>
        /// 应用程序的根框架
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 是否本机首次运行
        /// </summary>
        public static bool FirstRun { get; private set; }

        /// <summary>
        /// 当前语言（CultureCodeList序号），设置后立即生效并保存
        /// </summary>
        public static int LanguageIndex {
            // Gives -1 when the stored code is not in the list. An empty stored code gives 0. An
            // index outside 0 to 3 makes the setter's list lookup throw
            // ArgumentOutOfRangeException.
            get { return LocalizedStrings.CultureCodeList.IndexOf(LocalizedStrings.CultureCode); }
            set {
                LocalizedStrings.CultureCode = LocalizedStrings.CultureCodeList[value];
                LocalizedStrings.InitialLanguage();
            }
        }

        public App() {
            FirstRun = !LocalData.Get<bool>(_LaunchedKey);
            LocalData.Add(_LaunchedKey, true);
            InitializeComponent();
            RootFrame = new PhoneApplicationFrame();
        }
    }
}

/*
 * As soon as it is navigated to, this page calls the base handler and then navigates on to the
 * relative /MainPage.xaml.
 */
using System;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace PhoneInfoApp
{
    /// <summary>
    /// 切换语言后重新打开主页
    /// </summary>
    public partial class SwitchPage : PhoneApplicationPage
    {
        public SwitchPage() {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e) {
            base.OnNavigatedTo(e);
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }
    }
}

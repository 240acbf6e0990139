/*
 * Code-behind for a Windows Phone pivot page that reads device details, network state and GPS
 * position into text boxes and builds a text report from them that can be shared. Each pivot's
 * Loaded handler fills its own section: phone details with the matched manufacturer's phone and
 * web links, the connection type with an optional asynchronous public-IP lookup, and a language
 * picker. Position tracking uses a GeoCoordinateWatcher that a toggle starts and stops, and its
 * events pass results back to the UI thread through the Dispatcher. The report reads back the text
 * boxes as shown rather than querying again, so each section holds whatever was last displayed.
 * The IP-lookup switch is kept across runs through LocalData.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PhoneInfoApp.LocalizedResources;
using BriveTra;
using BriveTra.Net;
using Microsoft.Phone.Controls;
using System.Device.Location;
using Microsoft.Phone.Net.NetworkInformation;
using System.Text;
using Microsoft.Phone.Tasks;

namespace PhoneInfoApp
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region 初始化

        public MainPage() {
            // Runs before InitializeComponent, so the language setup happens before the page's
            // XAML is built.
            LocalizedStrings.InitialLanguage();
            InitializeComponent();
        }

        /// <summary>
        /// Replaced with a new PhoneInfo on each pivotInfo_Loaded; its indexer returns the display
        /// string for each PhoneInfoProperty.
        /// </summary>
        private PhoneInfo _Info;
        /// <summary>
        /// Created by StartLocation and stopped and disposed by CloseLocation; stays null until
        /// location tracking is first switched on.
        /// </summary>
        private GeoCoordinateWatcher _Watcher;

        #endregion

        #region 页面状态记忆..
        /// <summary>
        /// LocalData key under which the AutoPushIP setting is stored.
        /// </summary>
        private string _AutoPushIPKey = "Network.AutoPushIP";
        #endregion

        #region 语言切换

        /// <summary>
        /// 加载语言切换选项
        /// </summary>
        private void InitialLanguageList() {
            // Loaded comes again each time the page is returned to: the handler is taken off while
            // the list and its choice are loaded again, and pickerLanguage_Loaded attaches it once.
            this.pickerLanguage.SelectionChanged -= pickerLanguage_SelectionChanged;
            // The selected index is used directly as an index into
            // LocalizedStrings.CultureCodeList, so the order of this list must match that list
            // entry for entry.
            this.pickerLanguage.ItemsSource = new System.Collections.Generic.List<string> { AppResources.AutoDetect, "English", "中文(简体)", "中文(繁體)" };
        }
        /// <summary>
        /// 切换语言..
        /// </summary>
        private void pickerLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Returns early when the selection is cleared, for example while the items are being
            // replaced.
            if (this.pickerLanguage.SelectedItem == null) return;
            int index = this.pickerLanguage.SelectedIndex;
            string message = AppResources.SwitchTo + " \"" + this.pickerLanguage.Items[index].ToString() + "\"";
            var result = MessageBox.Show(message, this.pickerLanguage.Header.ToString(),
                 MessageBoxButton.OKCancel);
            switch (result) {
                case MessageBoxResult.OK:
                    // OK stores the index on App and goes to SwitchPage so the new language takes
                    // effect now.
                    App.LanguageIndex = index;// 立即生效
                    NavigationService.Navigate(new Uri("/SwitchPage.xaml", UriKind.Relative));
                    break;
                default:
                    // On Cancel the reboot note is appended only if the label has no "(" yet, so
                    // choosing again does not add it twice; the culture code is still recorded for
                    // the next start.
                    if (!this.txtLanguage.Text.Contains("(")) {
                        this.txtLanguage.Text += "(" + AppResources.AlertReboot + ")";// 重启生效
                    }
                    LocalizedStrings.CultureCode = LocalizedStrings.CultureCodeList[index];
                    break;
            }
        }

        private void pickerLanguage_Loaded(object sender, RoutedEventArgs e)
        {
            // Restores the picker to the stored culture before the handler is attached at the end,
            // so this programmatic selection does not raise the confirmation dialog.
            if (!string.IsNullOrEmpty(LocalizedStrings.CultureCode)) {
                var index = LocalizedStrings.CultureCodeList
                    .IndexOf(LocalizedStrings.CultureCode);
                pickerLanguage.SelectedIndex = index;
            }
            pickerLanguage.SelectionChanged += new SelectionChangedEventHandler(pickerLanguage_SelectionChanged);
        }

        #endregion

        #region 手机信息

        private void pivotInfo_Loaded(object sender, RoutedEventArgs e) {
            InitialPhoneInfo();
            // The emulator warning appears only on the first run, after the phone details have
            // been filled in.
            if (App.FirstRun && PhoneInfo.IsEmulator()) {
                MessageBox.Show(AppResources.AlertEmulator, AppResources.AlertTitle,
                    MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// 初始化手机信息..
        /// </summary>
        private void InitialPhoneInfo() {
            _Info = new PhoneInfo();

            this.txtPhoneVer.Text = GetPhoneVer();
            // The values below come from the PhoneInfo indexer as display strings; txtUserID and
            // txtDeviceID are read again later when the report is built.
            this.txtDeviceName.Text = _Info[PhoneInfoProperty.DeviceName];
            this.txtOSVer.Text = _Info[PhoneInfoProperty.OSVersion];
            this.txtFirmwareVer.Text = _Info[PhoneInfoProperty.DeviceFirmwareVersion];
            this.txtHardwareVer.Text = _Info[PhoneInfoProperty.DeviceHardwareVersion];
            this.txtRamTotal.Text = _Info[PhoneInfoProperty.DeviceTotalMemory];
            this.txtDotNetVer.Text = _Info[PhoneInfoProperty.Version];
            this.txtUserID.Text = _Info[PhoneInfoProperty.ANID];
            this.txtDeviceID.Text = _Info[PhoneInfoProperty.DeviceUniqueId];
            this.txtStartTime.Text = _Info[PhoneInfoProperty.BootTime];

            // Find the maker from the device's manufacturer name.
            var server = Manufacturer.Find(_Info[PhoneInfoProperty.DeviceManufacturer]);

            // Falls back to Manufacturer.Default() when no maker matches, so the fields below
            // always have a server to read from.
            if (server == null) {
                server = Manufacturer.Default();
            }

            // The " ®" suffix added here is stripped again in hbServerTel_Click and GetBasicInfo.
            this.txtServerKey.Text = server.Key + " ®";
            // Looks up the resource named "MadeIn" plus the maker ID in the detected culture (ID 3
            // gives "MadeIn3") and appends AppResources.MadeIn; on the emulator this text is
            // replaced at the end of the method.
            this.txtServerName.Text = AppResources.ResourceManager.GetString("MadeIn" + server.ID,
                new System.Globalization.CultureInfo(LocalizedStrings.DetectCultureCode())) + AppResources.MadeIn;

            this.hbServerTel.Content = server.Phone;
            if (server.WebSite.Length > 27) {
                this.hbServerUrl.Content = server.WebSite.Remove(server.WebSite.Length - 1).Replace("http://www.", "");
            }
            else if (server.WebSite.Length > 20) {
                this.hbServerUrl.Content = server.WebSite.Remove(server.WebSite.Length - 1).Replace("http://", "");
            }
            else {
                this.hbServerUrl.Content = server.WebSite;
            }
            // The full URL is kept in Tag, because the displayed Content may be shortened;
            // hbServerUrl_Click opens the Tag value.
            this.hbServerUrl.Tag = server.WebSite;

            if (PhoneInfo.IsEmulator()) {
                txtServerName.Text =  AppResources.Emulator;
            }            
        }

        /// <summary>
        /// 拨打制造商电话..
        /// </summary>
        private void hbServerTel_Click(object sender, RoutedEventArgs e) {
            HyperlinkButton btn = sender as HyperlinkButton;
            // Does nothing when the manufacturer has no phone number, so an empty link does not
            // open the dialer.
            if (btn != null && !string.IsNullOrEmpty(btn.Content.ToString())) {
                PhoneCallTask phoneCallTask = new PhoneCallTask();
                // Shows the maker key, without the " ®" suffix, as the call's display name.
                phoneCallTask.DisplayName = txtServerKey.Text.Replace(" ®", "");
                phoneCallTask.PhoneNumber = btn.Content.ToString();
                phoneCallTask.Show();
            }
        }
        /// <summary>
        /// 浏览官方网页..
        /// </summary>
        private void hbServerUrl_Click(object sender, RoutedEventArgs e) {
            HyperlinkButton btn = sender as HyperlinkButton;
            if (btn != null && !string.IsNullOrEmpty(btn.Content.ToString())) {
                WebBrowserTask webBrowserTask = new WebBrowserTask();
                // Browses to the full URL from Tag, not the shortened text shown on the button.
                webBrowserTask.URL = btn.Tag.ToString();
                webBrowserTask.Show();
            }
        }

        private string GetPhoneVer() {
            System.Version ver = Environment.OSVersion.Version;
            string result = ver.Major.ToString();
            // Reports only the major version, except that OS version 7.10 is shown as "7.5". For
            // example, 7.10.x gives "7" + ".5"; 8.0 gives "8".
            if (ver.Major == 7 && ver.Minor == 10) {
                result += ".5";
            }
            return result;
        }

        #endregion

        #region 报告

        /// <summary>
        /// 获得手机基本信息..
        /// </summary>
        private string GetBasicInfo() {
            StringBuilder result = new StringBuilder(256);
            // The key text "Key ®" loses its "®" and keeps its space, so the line reads the label,
            // then "Key DeviceName".
            result.AppendLine(txtDeviceName0.Text + txtServerKey.Text.Replace("®", "")
                +txtDeviceName.Text);
            result.AppendLine(txtOSVer0.Text + txtOSVer.Text);
            result.AppendLine(txtDotNetVer0.Text + txtDotNetVer.Text);
            result.AppendLine(txtFirmwareVer0.Text + txtFirmwareVer.Text);
            result.AppendLine(txtHardwareVer0.Text + txtHardwareVer.Text);
            result.AppendLine(txtRamTotal0.Text + txtRamTotal.Text);
            result.AppendLine(txtStartTime0.Text + txtStartTime.Text);            
            result.AppendLine();            
            return result.ToString();
        }

        #endregion

        #region 网络

        /// <summary>
        /// Created fresh in pivotNetwork_Loaded; PushIP and ResponseCallback rely on it having been
        /// set there.
        /// </summary>
        public IPLocation MyIPLocation { get; set; } // 当前IP地址及位置信息..

        private void pivotNetwork_Loaded(object sender, RoutedEventArgs e) {
            MyIPLocation = new IPLocation();
            // Switches the lookup to push model 1 when the culture is en-US or the Unknown
            // resource is the English "N/A"; otherwise the new IPLocation keeps the model it
            // starts with.
            if (LocalizedStrings.CultureCode == "en-US" ||  AppResources.Unknown == "N/A") {
                MyIPLocation.SetPushModel(1);
            }
            InitialNetwork();
        }

        /// <summary>
        /// 初始化网络状态..
        /// </summary>
        private void InitialNetwork() {

            var interfaceType = NetworkInterface.NetworkInterfaceType; // 当前网络状况..
            string imgKey = ""; // 图标
            string netType = ""; // 网络连接状态..

            // None and Unknown share the "net0" icon and both cellular kinds share "net1"; any
            // other type leaves imgKey empty, so the icon is left unchanged.
            switch (interfaceType) {
                case NetworkInterfaceType.None:// 无连接
                case NetworkInterfaceType.Unknown:
                    imgKey = "net0";
                    netType = AppResources.Unknown;
                    break;
                case NetworkInterfaceType.MobileBroadbandGsm:// 移动宽带
                case NetworkInterfaceType.MobileBroadbandCdma:
                    imgKey = "net1";
                    netType = AppResources.NetType1;
                    break;
                case NetworkInterfaceType.Wireless80211:// 无线连接
                    imgKey = "net2";
                    netType = AppResources.NetType2;
                    break;
                case NetworkInterfaceType.Ethernet:// 以太网连接
                case NetworkInterfaceType.GigabitEthernet:
                    imgKey = "net3";
                    netType = AppResources.NetType3;
                    break;
                default:
                    break;
            }

            if (!string.IsNullOrEmpty(imgKey)) {
                imgNetStatus.Source = LocalFile.GetResourcesImage(imgKey + ".png");
            }

            // The public IP is requested only when PhoneInfo reports a network connection.
            bool isNetworkAvailable = PhoneInfo.HasNetwork();
            this.txtNetworkSwitch.Text = isNetworkAvailable ? AppResources.NetOn : AppResources.NetOff;
            this.txtNetworkType.Text = interfaceType.ToString();
            this.txtNetworkType1.Text = netType;

            if (isNetworkAvailable) {
                PushIP();
            }
        }

        /// <summary>
        /// 输出IP
        /// </summary>
        private void PushIP() {
            // The automatic IP request is made only when the stored switch is on.
            if (AutoPushIP == false) return; // 为此物理手机自定义 自动获取IP开关..

            // Fetches MyIPLocation.PushUrl asynchronously; the response is handled in
            // ResponseCallback on a background thread.
            System.Net.HttpWebRequest request = System.Net.WebRequest.CreateHttp(MyIPLocation.PushUrl);
            request.BeginGetResponse(new AsyncCallback(ResponseCallback), request);
        }
        /// <summary>
        /// 接收返回结果..
        /// </summary>
        private void ResponseCallback(IAsyncResult result) {
            
            // Placeholder values, shown when the request fails or TryPickupIP cannot parse the
            // reply.
            IPLocation net = new IPLocation
            {
                IP = "0.0.0.0",
                Location = AppResources.Unknown,
                ISP = ""
            };
            try {
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)result.AsyncState;
                System.Net.WebResponse response = request.EndGetResponse(result);
                using (System.IO.Stream responseStream = response.GetResponseStream()) {
                    using (var reader = new System.IO.StreamReader(responseStream)) {
                        string source = reader.ReadToEnd();
                        // MyIPLocation replaces the placeholder only when TryPickupIP succeeds on
                        // the response body.
                        if (MyIPLocation.TryPickupIP(source)) {
                            net = MyIPLocation;
                        }                       
                    }
                }
            }
            catch {
            }
            finally {
                // Runs in finally so the IP fields are always updated, and goes through the
                // Dispatcher because this callback is not on the UI thread.
                this.Dispatcher.BeginInvoke(() =>
                {
                    txtNetworkIP.Text = net.IP;
                    txtNetworkLocation.Text = net.Location;
                    txtNetworkService.Text = net.ISP;
                });
            }
        }

        private string GetNetworkInfo() {
            StringBuilder result = new StringBuilder(256);
            result.AppendLine(AppResources.NetTitle);
            result.AppendLine(txtNetworkSwitch0.Text + txtNetworkSwitch.Text);
            result.AppendLine(txtNetworkType0.Text + txtNetworkType.Text);
            result.AppendLine(txtNetworkIP0.Text + txtNetworkIP.Text);
            result.AppendLine(txtNetworkLocation0.Text + txtNetworkLocation.Text);
            result.AppendLine(txtNetworkService0.Text + txtNetworkService.Text);
            result.AppendLine();
            return result.ToString();
        }
        #endregion

        #region 开关定位属性..
        public bool AutoPushIP {
            // Stored through LocalData under _AutoPushIPKey, so the switch is kept across runs of
            // the app.
            get { return LocalData.Get<bool>(_AutoPushIPKey); }
            set { LocalData.Add(_AutoPushIPKey, value); }
        }
        
        private void toggleIPLocation_Loaded(object sender, RoutedEventArgs e) {
            // Only the on state is restored on load; when the stored value is false the toggle is
            // left as the XAML set it.
            if (AutoPushIP) {
                toggleIPLocation.IsChecked = true;
                SetIPLocationToggle();
            }
        }
        private void SetIPLocationToggle() {
            // A null IsChecked is treated like false: the label shows disabled and false is
            // stored.
            if (toggleIPLocation.IsChecked != null) {
                if (toggleIPLocation.IsChecked.Value) {
                    this.AutoPushIP = true;
                    this.toggleIPLocation.Content = AppResources.IPEnabled;
                    return;
                }
            }
            this.toggleIPLocation.Content = AppResources.IPDisabled;
            this.AutoPushIP = false;
        }

        private void toggleIPLocation_Unchecked(object sender, RoutedEventArgs e) {
            SetIPLocationToggle();
        }

        private void toggleIPLocation_Checked(object sender, RoutedEventArgs e) {
            SetIPLocationToggle();
            // Turning the switch on requests the IP at once, after SetIPLocationToggle has stored
            // true, so the guard in PushIP lets the request through.
            PushIP();
        }


        private void StartLocation() {
            // The accuracy is read from the radio buttons once, when the watcher is built, which
            // is why they are disabled below while tracking runs.
            _Watcher = new GeoCoordinateWatcher(GetAccuracy());
            _Watcher.MovementThreshold = 21;//21 米位置移动后才会发生位置更新事件..
            _Watcher.StatusChanged += new EventHandler<GeoPositionStatusChangedEventArgs>(_Watcher_StatusChanged);
            _Watcher.PositionChanged += new EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>>(_Watcher_PositionChanged);
            _Watcher.Start();

            rbtnHigh.IsEnabled = false;
            rbtnDefault.IsEnabled = false;
            btnSaveLoction.IsEnabled = true;
        }
        private void CloseLocation() {
            if (_Watcher != null) {
                _Watcher.Stop();
                // Re-enables the accuracy choice so the next StartLocation can use a different
                // setting, and turns off the save button.
                _Watcher.Dispose();
            }
            this.txtStatus.Text = AppResources.IPDisabled;
            rbtnHigh.IsEnabled = true;
            rbtnDefault.IsEnabled = true;
            btnSaveLoction.IsEnabled = false;
        }

        private void _Watcher_PositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e) {
            // Watcher events can arrive off the UI thread, so the text boxes are updated through
            // the Dispatcher.
            this.Dispatcher.BeginInvoke(() =>
            {
                var coord = e.Position.Location;
                // Positions with IsUnknown set are ignored, so the previous values stay on screen.
                if (!coord.IsUnknown) {
                    this.txtLongitude.Text = coord.Longitude.ToString();
                    this.txtLatitude.Text = coord.Latitude.ToString();
                    this.txtAltitude.Text = coord.VerticalAccuracy.ToString() + " M";
                    if (coord.Speed > 0) {
                        // Converts metres per second to kilometres per hour as speed × 3600 /
                        // 1000; for example, 5 m/s shows as "5.0 M/S    18 KM/H".
                        this.txtSpeed.Text = string.Format("{0:N1} M/S    {1:N0} KM/H", coord.Speed, coord.Speed * 60 * 60 / 1000);
                    }
                    else {
                        this.txtSpeed.Text = "0.0 M/S    0 KM/H";
                    }
                }
            });
        }

        private void _Watcher_StatusChanged(object sender, GeoPositionStatusChangedEventArgs e) {
            this.Dispatcher.BeginInvoke(() =>
            {
                var status = e.Status.ToString();
                // Only "disabled" is translated; every other status is shown by its enum name.
                switch (status.ToLower()) {
                    case "disabled":
                        status = AppResources.IPDisabled;
                        break;
                    case "ready":
                    case "initializing":
                    case "nodata":
                    default:
                        break;
                }

                // If the translated text is empty, the raw enum name is shown instead.
                if (!string.IsNullOrEmpty(status)) {
                    txtStatus.Text = status;
                }
                else {
                    this.txtStatus.Text = e.Status.ToString();
                }
            });
        }

        private GeoPositionAccuracy GetAccuracy() {
            // High accuracy only when rbtnHigh is explicitly checked; null or unchecked gives
            // Default.
            if (this.rbtnHigh.IsChecked != null && this.rbtnHigh.IsChecked.Value) {
                return GeoPositionAccuracy.High;
            }
            else {
                return GeoPositionAccuracy.Default;
            }
        }

        #endregion

        #region 位置
        private void toggleLocation_Checked(object sender, RoutedEventArgs e) {
            this.toggleLocation.Content = AppResources.IPEnabled;
            StartLocation();
        }

        private void toggleLocation_Unchecked(object sender, RoutedEventArgs e) {
            this.toggleLocation.Content = AppResources.IPDisabled;
            CloseLocation();
        }

        private void btnSaveLoction_Click(object sender, RoutedEventArgs e) {
            // Refuses to save until the watcher has filled in both coordinates, and shows an alert
            // instead.
            if (string.IsNullOrEmpty(txtLatitude.Text) || string.IsNullOrEmpty(txtLongitude.Text)) {
                MessageBox.Show(AppResources.AlertLocation, AppResources.AlertTitle,
                               MessageBoxButton.OK);
                return;
            }
            if (txtLocationList.Visibility == Visibility.Collapsed) {
                txtLocationList.Visibility = Visibility.Visible;
            }
            // Entries are prepended, so the newest is first, e.g. "-14:05:09 Lat:31.2,Long:121.5".
            string item = string.Format("-{2} Lat:{0},Long:{1}\n", txtLatitude.Text,
                txtLongitude.Text, DateTime.Now.ToString("HH:mm:ss"));
            txtLocationList.Text = item + txtLocationList.Text;
        }

        #endregion

        #region 位置详情..
        private string GetCurrentLocationInfo () {
            StringBuilder result = new StringBuilder(256);
            result.AppendLine(pivotLocation.Header.ToString());
            result.AppendLine(txtStatus0.Text + txtStatus.Text);
            result.AppendLine(txtLongitude0.Text + txtLongitude.Text);
            result.AppendLine(txtLatitude0.Text + txtLatitude.Text);
            result.AppendLine(txtAltitude0.Text + txtAltitude.Text);
            result.AppendLine(txtSpeed0.Text + txtSpeed.Text);
            // The saved-positions block and its heading are added only when at least one position
            // has been saved.
            if (!string.IsNullOrEmpty(txtLocationList.Text)) {
                result.AppendLine(AppResources.SaveLocation);
                result.AppendLine(txtLocationList.Text);
            }
            result.AppendLine();
            return result.ToString();
        }
        #endregion

        #region 生成分享报告..
        private void btnGenerateReport_Click(object sender, RoutedEventArgs e) {
            
            StringBuilder result = new StringBuilder(1024);            
            // Each checked section is appended in a fixed order: basic info, IDs, network, then
            // location, followed by the title and time footer.
            if (chkReportInfo.IsChecked.Value) {
                result.AppendLine(chkReportInfo.Content.ToString());
                result.Append(GetBasicInfo());
            }

            // 选中其中任一项时才添加文本标题..
            if (chkReportUser.IsChecked.Value || chkReportDevice.IsChecked.Value) {
                result.AppendLine(AppResources.ReportID);
                if (chkReportUser.IsChecked.Value) {
                    result.AppendLine(AppResources.UserID + this.txtUserID.Text);
                }
                if (chkReportDevice.IsChecked.Value) {
                    result.AppendLine(AppResources.DeviceID + this.txtDeviceID.Text);
                }
                result.AppendLine();
            }

            if (chkReportNetwork.IsChecked.Value) {
                result.Append(GetNetworkInfo());
            }
            if (chkReportLocation.IsChecked.Value) {
                result.Append(GetCurrentLocationInfo());
            }
            result.AppendLine(AppResources.AppTitle + " " + DateTime.Now.ToString());
            this.txtReprot.Text = result.ToString();            
            this.pnlReport.Visibility = Visibility.Visible;
            // The scroll is queued on the Dispatcher so it runs after this handler returns, once
            // the report panel that was just made visible is shown.
            this.Dispatcher.BeginInvoke(() => {
                svReport.ScrollToVerticalOffset(520);
            }); 
        }

        private void btnEmailReport_Click(object sender, RoutedEventArgs e) {
            EmailComposeTask emailComposeTask = new EmailComposeTask();
            // The subject combines the device name and the app title; the body is the report text
            // as last generated.
            emailComposeTask.Subject = "Windows Phone " + txtDeviceName.Text + " " + AppResources.AppTitle;
            emailComposeTask.Body = txtReprot.Text;
            emailComposeTask.Show();
        }

        private void btnNoPreview_Click(object sender, RoutedEventArgs e) {
            // Clears the report, hides its panel and scrolls back to the top, undoing
            // btnGenerateReport_Click.
            this.txtReprot.Text = string.Empty;
            this.pnlReport.Visibility = Visibility.Collapsed;
            svReport.ScrollToVerticalOffset(0);
        }
        #endregion


        private void pivotPageList_Loaded(object sender, RoutedEventArgs e) {
            // Runs on every load of the settings pivot, so the language list is rebuilt each time
            // the page is returned to.
            InitialLanguageList();
        }
    }
}

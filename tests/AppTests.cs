/*
 * Runs the PhoneInfoApp host as a child process and drives it like a user through text commands on
 * its standard input, such as show, tap, pick, gps, back, ok/cancel and quit, then checks the
 * screen text it prints. xUnit makes a new instance for each test, so each test gets its own
 * storage folder; restarts within one test share it, which is how the tests see what the app
 * remembers between runs. Dispose deletes that folder after the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives PhoneInfoApp through the stand-in phone host, as its README starts it.
    /// </summary>
    public class AppTests : IDisposable
    {
        private readonly string _Storage = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid());
        private readonly StringBuilder _Output = new StringBuilder();
        private Process _Host;

        public void Dispose()
        {
            if (Directory.Exists(_Storage))
            {
                Directory.Delete(_Storage, true);
            }
        }

        private void Start(string profile, string language = "C.UTF-8", string proxy = "")
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "PhoneHost.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            start.Environment["PHONE_PROFILE"] = Path.Combine(AppContext.BaseDirectory, "phones", profile + ".txt");
            start.Environment["PHONE_STORAGE"] = _Storage;
            start.Environment["http_proxy"] = proxy;
            // LC_ALL takes precedence over LANG for the host's culture, so both are set to the
            // same language.
            start.Environment["LANG"] = start.Environment["LC_ALL"] = language;
            // Cleared so that a restarted host's output is checked without the previous run's.
            _Output.Clear();
            _Host = Process.Start(start);
            // Output arrives on a background thread while WaitFor reads the buffer, so both sides
            // lock it.
            _Host.OutputDataReceived += (sender, e) => { lock (_Output) _Output.AppendLine(e.Data); };
            _Host.BeginOutputReadLine();
        }

        private void Send(params string[] lines)
        {
            foreach (var line in lines)
            {
                _Host.StandardInput.WriteLine(line);
            }
        }

        /// <summary>
        /// Sends "show" until the screen holds the text, and gives all that the host printed.
        /// </summary>
        private string WaitFor(string text)
        {
            // Up to 100 tries 200 ms apart, about 20 seconds; "show" makes the host print the
            // screen again, and a match anywhere in the output so far counts.
            for (var i = 0; i < 100; i++)
            {
                Send("show");
                Thread.Sleep(200);
                lock (_Output)
                {
                    if (_Output.ToString().Contains(text))
                    {
                        return _Output.ToString();
                    }
                }
            }
            throw new Xunit.Sdk.XunitException("never shown: " + text + "\n" + _Output);
        }

        /// <summary>
        /// Sends the lines and "quit", and gives all that the host printed.
        /// </summary>
        private string Run(params string[] lines)
        {
            Send(lines);
            Send("quit");
            // The timeout wait fails the test if the host hangs; the wait with no timeout that
            // follows also waits until the redirected output has been fully read.
            Assert.True(_Host.WaitForExit(30000));
            _Host.WaitForExit();
            return _Output.ToString();
        }

        [Fact]
        public void PhonePivotShowsTheMakerInThePhonesLanguage()
        {
            Start("handset", "zh_CN.UTF-8");
            var screen = Run("show");
            // With zh_CN, the maker line and hotline are shown in Chinese.
            Assert.Contains("Nokia ® 诺基亚制造 <400-880-0123>", screen);
            Assert.Contains("<www.nokia.com>", screen);
            Assert.Contains("Device: Lumia 800", screen);
            Assert.Contains("Firmware: 1600.2487.8107.12070", screen);
            Assert.Contains("Hardware: 112.1402.2.0", screen);
            Assert.Contains("Memory: 512 MB", screen);
            Assert.Contains("01234567-89AB-CDEF-0123-456789ABCDEF", screen);
            Assert.Contains("0A1B2C3D4E5F60718293A4B5C6D7E8F901234567", screen);
            // A real handset gets no emulator alert.
            Assert.DoesNotContain("[MessageBox]", screen);
        }

        [Fact]
        public void EmulatorIsAlertedOnItsFirstRunOnly()
        {
            Start("emulator");
            var first = Run("show");
            Assert.Contains("[MessageBox] Phone Info: The app is running on the emulator", first);
            Assert.Contains("Microsoft ® Windows Phone Emulator <800-820-3800>", first);
            Assert.Contains("<windowsphone.com>", first);
            Assert.Contains("00000000-0000-0000-0000-000000000000", first);

            // The same storage folder is kept, so this start is no longer the first run and no
            // alert is shown.
            Start("emulator");
            Assert.DoesNotContain("[MessageBox]", Run("show"));
        }

        [Fact]
        public void MakerIsCalledAndItsSiteOpened()
        {
            Start("handset");
            var output = Run("tap hbServerTel", "tap hbServerUrl");
            Assert.Contains("[PhoneCallTask] Call 400-880-0123 (Nokia)", output);
            Assert.Contains("[WebBrowserTask] Open http://www.nokia.com/", output);
        }

        [Fact]
        public void NetworkPivotLooksUpTheAddressAndRemembersTheSwitch()
        {
            // The lookup server's endpoint is passed as the host's http_proxy, so the app's
            // address lookup is answered locally.
            var lookup = IPLookup.Program.Start(0, null);
            var proxy = "http://" + lookup.LocalEndpoint;
            try
            {
                Start("handset", "C.UTF-8", proxy);
                Send("tap toggleIPLocation");
                // The lookup completes in the background, so the test polls with WaitFor instead
                // of one show.
                var screen = WaitFor("Location: This machine Local");
                Assert.Contains("[image net2.png]", screen);
                Assert.Contains("Network: On", screen);
                // Carriage returns are removed so that the line-break checks pass with either line
                // ending.
                Assert.Contains("Type: Wireless80211\nWireless (Wi-Fi)", screen.Replace("\r", ""));
                Assert.Contains("IP: 127.0.0.1", screen);
                Assert.Contains("ISP: Loopback", screen);
                Run();

                // The switch is kept; in Chinese the other site is asked.
                Start("emulator", "zh_TW.UTF-8", proxy);
                // The IP switch turned on in the first run is still on, and the Chinese language
                // makes the app ask the other lookup page, which names the place differently.
                screen = WaitFor("Location: 本机地址");
                Assert.Contains("IP [on] 開啟", screen);
                Assert.Contains("[image net3.png]", screen);
                Assert.Contains("Type: Ethernet\n乙太網路", screen.Replace("\r", ""));
                Run();
            }
            finally
            {
                lookup.Stop();
            }
        }

        [Fact]
        public void LocationPivotShowsAndSavesPositions()
        {
            Start("handset");
            // Saving before any GPS fix gives the "No position yet" alert; the fix gives 10 m/s,
            // which shows as 10 × 3.6 = 36 KM/H, with accuracy 5 m.
            var output = Run("tap toggleLocation", "tap rbtnHigh", "tap btnSaveLoction",
                "gps 22.5 114.25 10 5", "show", "tap btnSaveLoction", "gps 23.25 113.5", "tap btnSaveLoction", "show");
            Assert.Contains("rbtnHigh can't be tapped", output);
            Assert.Contains("[MessageBox] Phone Info: No position yet", output);
            Assert.Contains("Status: Ready", output);
            Assert.Contains("Speed: 10.0 M/S    36 KM/H", output);
            Assert.Contains("Accuracy: 5 M", output);
            // Saved positions are listed newest first, each with its time of saving.
            Assert.Matches(@"-\d\d:\d\d:\d\d Lat:23.25,Long:113.5\n-\d\d:\d\d:\d\d Lat:22.5,Long:114.25", output.Replace("\r", ""));

            Start("handset");
            // Turning location on and off again leaves Save disabled.
            output = Run("tap toggleLocation", "tap toggleLocation", "show");
            Assert.Contains("GPS [off] Off", output);
            Assert.Contains("<Save> (disabled)", output);
        }

        [Fact]
        public void ReportIsGeneratedEmailedAndClosed()
        {
            Start("handset");
            // Two report checkboxes are tapped off before the report is generated, so the mail
            // keeps the identifiers but lacks the user ID and the device line.
            var output = Run("tap chkReportInfo", "tap chkReportDevice", "tap btnGenerateReport", "show",
                "tap btnEmailReport", "tap btnNoPreview", "show");
            Assert.Contains("[EmailComposeTask] Subject: Windows Phone Lumia 800 Phone Info", output);
            var mail = output.Substring(output.IndexOf("[EmailComposeTask]"));
            Assert.Contains("Identifiers\nDevice ID: 0A1B2C3D4E5F60718293A4B5C6D7E8F901234567", mail.Replace("\r", ""));
            Assert.DoesNotContain("User ID:", mail);
            Assert.DoesNotContain("Device: Nokia", mail);
            Assert.Contains("<E-mail>", output);
            // The E-mail button is only on the screen; the mailed text stops before it.
            Assert.DoesNotContain("<E-mail>", mail);

            Start("handset");
            // A fresh start has the checkboxes back in their default state, and the report then
            // includes the Phone section.
            output = Run("tap btnGenerateReport", "tap btnEmailReport");
            Assert.Contains("Phone\nDevice: Nokia Lumia 800\n", output.Replace("\r", ""));
        }

        [Fact]
        public void LanguageSwitchesNowOrAtTheNextStart()
        {
            Start("handset");
            // Confirming with ok switches the language at once, so the screen is already in
            // Chinese.
            var output = Run("pick pickerLanguage 2", "ok", "show");
            Assert.Contains("[MessageBox] Language: Switch the language to \"中文(简体)\" (ok/cancel)", output);
            Assert.Contains("Network: 已连接", output);

            // Returned to, the page is loaded again and still asks once.
            Start("handset");
            // The Chinese language saved in the previous run is still in use; after back the page
            // loads again, and picking English then cancelling asks only once and marks the change
            // as taking effect after a restart.
            output = Run("back", "pick pickerLanguage 1", "cancel", "show");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, @"\[MessageBox\] Language"));
            Assert.Contains("Language(重启后生效)", output);
            Assert.Contains("Language: English", output);
            Assert.Contains("Network: 已连接", output);

            Start("handset");
            // The English choice from the previous run applies at this start.
            Assert.Contains("Network: On", Run("show"));
        }
    }
}

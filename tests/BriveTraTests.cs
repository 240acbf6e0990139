using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using BriveTra;
using BriveTra.Net;
using Xunit;

// The phone profile is one environment variable of the process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BriveTraTests
    {
        [DataContract]
        public class Person
        {
            [DataMember] public string Name { get; set; }
        }

        private static PhoneInfo OnPhone(string profile)
        {
            Environment.SetEnvironmentVariable("PHONE_PROFILE",
                Path.Combine(AppContext.BaseDirectory, "phones", profile + ".txt"));
            return new PhoneInfo();
        }

        [Fact]
        public void DeviceDetailsComeFromThePhone()
        {
            var phone = OnPhone("handset");
            Assert.Equal("Lumia 800", phone[PhoneInfoProperty.DeviceName]);
            // Property names given as strings match regardless of case, since the profile is keyed
            // case-insensitively.
            Assert.Equal("NOKIA", phone["devicemanufacturer"]);
            Assert.Equal("512 MB", phone.GetInfo("DeviceTotalMemory"));
            // Only the unit is checked, because this value comes from the test process's own
            // working set.
            Assert.EndsWith(" MB", phone.GetInfo("ApplicationCurrentMemoryUsage"));
            Assert.Equal("0A1B2C3D4E5F60718293A4B5C6D7E8F901234567", phone[PhoneInfoProperty.DeviceUniqueId]);
            // The two leading characters and the "&E=…" tail are trimmed from the raw ANID.
            Assert.Equal("01234567-89AB-CDEF-0123-456789ABCDEF", phone[PhoneInfoProperty.ANID]);
            Assert.StartsWith("A=", (string)phone.GetUserInfo("ANID"));
            Assert.Equal("Wireless80211", phone[PhoneInfoProperty.NetworkType]);
            // NetworkAvailable is the text of a bool, "True" or "False", matching HasNetwork at
            // that moment.
            Assert.Equal(PhoneInfo.HasNetwork().ToString(), phone[PhoneInfoProperty.NetworkAvailable]);
            Assert.False(PhoneInfo.IsEmulator());
            Assert.True(DateTime.Parse(phone[PhoneInfoProperty.BootTime]) <= DateTime.Now);
        }

        [Fact]
        public void EmulatorWithoutAnidGivesTheEmptyGuid()
        {
            var phone = OnPhone("emulator");
            Assert.True(PhoneInfo.IsEmulator());
            Assert.Equal(Guid.Empty.ToString(), phone[PhoneInfoProperty.ANID]);
            // An unknown name gives empty text through the indexer, but GetDeviceInfo throws
            // ArgumentOutOfRangeException for the same name.
            Assert.Equal("", phone["NoSuchProperty"]);
            Assert.Throws<ArgumentOutOfRangeException>(() => phone.GetDeviceInfo("NoSuchProperty"));
        }

        [Fact]
        public void SummaryIsLabelledAndLeavesOutEmptyValues()
        {
            OnPhone("handset");
            // With no names given, the summary uses its default list and Chinese labels with a
            // full-width colon.
            var summary = PhoneInfo.GetDetailInfo();
            Assert.StartsWith("手机信息", summary);
            Assert.Contains("制造厂商：NOKIA", summary);
            Assert.Contains("物理内存：512 MB", summary);

            // Names with no value, here "NoSuchProperty" and "Custom", are left out instead of
            // appearing with an empty value; an empty name list gives an empty string.
            var named = PhoneInfo.GetDetailInfo("devicename", "NoSuchProperty", "Custom");
            Assert.Contains("设备型号：Lumia 800", named);
            Assert.DoesNotContain("NoSuchProperty", named);
            Assert.Equal(string.Empty, PhoneInfo.GetDetailInfo(new string[0]));
        }

        [Fact]
        public void JsonRoundTripsAndRejectsBadText()
        {
            var json = Json2.Serializer(new Person { Name = "张三" });
            Assert.Equal("{\"Name\":\"张三\"}", json);
            Assert.Equal("张三", ((Person)Json2.Deserialize<Person>(json)).Name);

            Person person;
            Assert.True(Json2.TryDeserialize(json, out person));
            Assert.Equal("张三", person.Name);
            // Text that does not parse makes TryDeserialize return false and leave the out value
            // null; the JSON literal null is also treated as a failure.
            Assert.False(Json2.TryDeserialize("{not json", out person));
            Assert.Null(person);
            Assert.False(Json2.TryDeserialize("null", out person));
        }

        [Fact]
        public void LocalDataOverwritesAndFallsBack()
        {
            LocalData.Add("Tests.Key", 1);
            // A second Add with the same key replaces the first value.
            LocalData.Add("Tests.Key", 2);
            Assert.Equal(2, LocalData.Get<int>("Tests.Key"));
            // Asking for a type other than the one stored gives the default or the given fallback
            // instead of throwing, the same as for a missing key.
            Assert.Null(LocalData.Get<string>("Tests.Key"));
            Assert.Equal("x", LocalData.Get("Tests.Key", "x"));
            Assert.Equal(7, LocalData.Get("Tests.Missing", 7));
            Assert.Equal(0, LocalData.Get<int>("Tests.Missing"));
        }

        [Fact]
        public void ImagesComeFromThePackage()
        {
            foreach (var folder in new[] { "Resources", "Images" })
            {
                Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, folder));
                // Each file holds its folder's name, so the bytes read back show which folder was
                // used.
                File.WriteAllText(Path.Combine(AppContext.BaseDirectory, folder, "test.png"), folder);
            }
            var app = new Application();

            Assert.Equal(Encoding.UTF8.GetBytes("Resources"), LocalFile.GetResourcesImage("test.png").Data);
            // The ResourcesPath application resource moves lookups from the Resources folder,
            // which is used when it is unset, to the folder it names.
            app.Resources["ResourcesPath"] = "Images/";
            Assert.Equal(Encoding.UTF8.GetBytes("Images"), LocalFile.GetResourcesImage("test.png").Data);
        }

        [Fact]
        public async Task RequestUrlReturnsTheBody()
        {
            var port = TestHelpers.FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // RequestUrl blocks until the answer arrives, so it runs on another task while
                // this one accepts and answers the request.
                var served = Task.Run(() => Http.RequestUrl("http://127.0.0.1:" + port + "/page"));
                var context = await listener.GetContextAsync();
                Assert.Equal("GET", context.Request.HttpMethod);
                var body = Encoding.UTF8.GetBytes("<p>页面</p>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                Assert.Equal("<p>页面</p>", await served);
            }
        }
    }
}

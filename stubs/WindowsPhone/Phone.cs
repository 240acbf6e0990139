// Stand-in for the Windows Phone SDK: the device, user and network properties of one phone,
// read from the plain key=value phone profile that the environment variable PHONE_PROFILE names.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Microsoft.Phone.Info
{
    internal static class PhoneProfile
    {
        /// <summary>
        /// The profile's keys and texts; a key that the profile lacks is absent.
        /// </summary>
        public static bool TryGet(string key, out string text)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var path = System.Environment.GetEnvironmentVariable("PHONE_PROFILE");
            if (!string.IsNullOrEmpty(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var index = line.IndexOf('=');
                    if (index > 0 && !line.StartsWith("#"))
                    {
                        values[line.Remove(index).Trim()] = line.Substring(index + 1).Trim();
                    }
                }
            }
            return values.TryGetValue(key, out text);
        }

        /// <summary>
        /// The profile's value of an enum key, or the given one when the key is absent.
        /// </summary>
        public static T Choice<T>(string key, T absent) where T : struct
        {
            string text;
            return TryGet(key, out text) ? Enum.Parse<T>(text, true) : absent;
        }

        /// <summary>
        /// The value of a property that was looked up; one that is absent throws.
        /// </summary>
        public static object Found(bool found, object value, string propertyName)
        {
            if (!found)
            {
                throw new ArgumentOutOfRangeException(nameof(propertyName), propertyName);
            }
            return value;
        }
    }

    public static class DeviceExtendedProperties
    {
        public static bool TryGetValue(string propertyName, out object propertyValue)
        {
            string text;
            propertyValue = null;
            if (string.Equals(propertyName, "ApplicationCurrentMemoryUsage", StringComparison.OrdinalIgnoreCase))
            {
                // Both memory usage values come from the host process's working set here, not from
                // the app's memory on a phone.
                propertyValue = Process.GetCurrentProcess().WorkingSet64;
            }
            else if (string.Equals(propertyName, "ApplicationPeakMemoryUsage", StringComparison.OrdinalIgnoreCase))
            {
                propertyValue = Process.GetCurrentProcess().PeakWorkingSet64;
            }
            else if (PhoneProfile.TryGet(propertyName, out text))
            {
                if (string.Equals(propertyName, "DeviceUniqueId", StringComparison.OrdinalIgnoreCase))
                {
                    // The hex text from the profile becomes the byte array of the ID.
                    propertyValue = Convert.FromHexString(text);
                }
                else if (propertyName.EndsWith("Memory", StringComparison.OrdinalIgnoreCase)
                    || propertyName.EndsWith("Limit", StringComparison.OrdinalIgnoreCase))
                {
                    propertyValue = long.Parse(text);
                }
                else
                {
                    propertyValue = text;
                }
            }
            return propertyValue != null;
        }

        public static object GetValue(string propertyName)
        {
            object value;
            return PhoneProfile.Found(TryGetValue(propertyName, out value), value, propertyName);
        }
    }

    public static class UserExtendedProperties
    {
        public static bool TryGetValue(string propertyName, out object propertyValue)
        {
            string text;
            propertyValue = PhoneProfile.TryGet(propertyName, out text) ? text : null;
            return propertyValue != null;
        }

        public static object GetValue(string propertyName)
        {
            object value;
            return PhoneProfile.Found(TryGetValue(propertyName, out value), value, propertyName);
        }
    }
}

namespace Microsoft.Devices
{
    public enum DeviceType { Device, Emulator }

    public static class Environment
    {
        public static DeviceType DeviceType
        {
            get { return Microsoft.Phone.Info.PhoneProfile.Choice("DeviceType", DeviceType.Device); }
        }
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum NetworkInterfaceType
    {
        None, Unknown, MobileBroadbandGsm, MobileBroadbandCdma, Wireless80211, Ethernet, GigabitEthernet
    }

    public static class NetworkInterface
    {
        public static NetworkInterfaceType NetworkInterfaceType
        {
            get { return Microsoft.Phone.Info.PhoneProfile.Choice("NetworkInterfaceType", NetworkInterfaceType.None); }
        }
    }
}

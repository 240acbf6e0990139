// Stand-in for the Windows Phone SDK: the application settings, kept in a file in the phone's
// storage folder (PHONE_STORAGE, or IsolatedStore beside the program) so that they survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings _ApplicationSettings;
        private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();
        private readonly DataContractSerializer _Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
        private readonly string _Path;

        private IsolatedStorageSettings()
        {
            var folder = Environment.GetEnvironmentVariable("PHONE_STORAGE");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(AppContext.BaseDirectory, "IsolatedStore");
            }
            _Path = Path.Combine(folder, "ApplicationSettings.xml");
            if (File.Exists(_Path))
            {
                using (var file = File.OpenRead(_Path))
                {
                    _Values = (Dictionary<string, object>)_Serializer.ReadObject(file);
                }
            }
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return _ApplicationSettings ?? (_ApplicationSettings = new IsolatedStorageSettings()); }
        }

        public object this[string key]
        {
            get { return _Values[key]; }
            set { _Values[key] = value; }
        }

        public bool Contains(string key)
        {
            return _Values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            _Values.Add(key, value);
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            object stored;
            if (_Values.TryGetValue(key, out stored) && stored is T)
            {
                value = (T)stored;
                return true;
            }
            value = default(T);
            return false;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_Path));
            using (var file = File.Create(_Path))
            {
                _Serializer.WriteObject(file, _Values);
            }
        }
    }
}

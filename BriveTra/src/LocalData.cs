/*
 * Keeps small values in the application's isolated-storage settings under string keys. Add inserts
 * or overwrites a value, and the Get overloads read a typed value, falling back to default(T) or
 * to a value the caller supplies when the key is absent. Every method works on the one static
 * Setting object.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;

namespace BriveTra
{
    /// <summary>
    /// 本地数据操作
    /// </summary>
    public static class LocalData
    {
        /// <summary>
        /// 全局存储对象
        /// </summary>
        public static IsolatedStorageSettings Setting = IsolatedStorageSettings.ApplicationSettings;
        /// <summary>
        /// 保存到本地
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public static void Add(string key, object data)
        {
            // Checking first makes Add an upsert, so a repeated key replaces the stored value
            // instead of being added twice.
            if (Setting.Contains(key))
            {
                Setting[key] = data;
            }
            else
            {
                Setting.Add(key, data);
            }
        }
        /// <summary>
        /// 获取本地数据
        /// </summary>
        /// <typeparam name="T">需要获取数据类型</typeparam>
        /// <param name="key">Settings Key</param>
        public static T Get<T>(string key)
        {
            T val = default(T);
            if (Setting.TryGetValue<T>(key, out val))
            {
                return val;
            }
            else
            {
                return default(T);
            }
        }
        /// <summary>
        /// 获取本地数据
        /// </summary>
        /// <param name="key">Settings Key</param>
        /// <param name="defaultValue">若无则返回的默认数据</param>
        public static T Get<T>(string key, T defaultValue)
        {
            T val = default(T);
            // Only a missing key returns defaultValue; a stored value is returned as is, even when
            // it is default(T), such as 0 or null.
            if (Setting.TryGetValue<T>(key, out val))
            {
                return val;
            }
            else
            {
                return defaultValue;
            }
        }
    }
}

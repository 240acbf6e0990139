using System;
using System.Collections.Generic;

namespace BriveTra.Object
{
    /// <summary>
    /// 自定增强型字符串列表
    /// </summary>
    /// <remarks>size-Object</remarks>
    public class ListString<T> : Dictionary<string, T>
    {
        /// <summary>
        /// 获取或设置指定的元素。
        /// </summary>
        /// <param name="key">要获取或设置的元素的键（不分大小写）</param>
        /// <returns>与指定的键相关联的元素</returns>
        public new T this[string key]
        {
            // Keys are lowered on every access, so "ANID" and "anid" reach the same entry.
            // Anything that calls the base Dictionary members directly skips this lowering.
            get { return base[key.ToLower()]; }
            set { base[key.ToLower()] = value; }
        }
        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <param name="key">键</param>
        /// <returns></returns>
        public new bool ContainsKey(string key)
        {
            // Hides the base method only when called through a ListString reference.
            return base.ContainsKey(key.ToLower());
        }
        /// <summary>
        /// 添加数据（不分大小写）
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="value">数据索引</param>
        public new void Add(string key, T value)
        {
            // Adding an existing key replaces its value instead of throwing as Dictionary.Add
            // would.
            key = key.ToLower();
            if (base.ContainsKey(key))
            {
                base[key] = value;
            }
            else
            {
                base.Add(key, value);
            }
        }
    }
}

/*
 * Declares an abstract string-keyed store of TValue values whose subclasses supply setting,
 * reading, existence checks, key listing, removal, a read-only indexer, and clearing of either
 * every key or only the keys a predicate selects.
 */
using Validation2;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Storage;

namespace Storage
{
    /// <summary>保存数据的类
    /// </summary>
    internal abstract class KeyValueStore<TValue>
    {
        /// <summary>保存数据的类的构造函数
        /// </summary>
        public KeyValueStore()
        {
        }
        /// <summary>按名称置值
        /// </summary>
        public abstract void SetValue(string key, TValue value);
        /// <summary>按名称判断是否存在
        /// </summary>
        public abstract bool ContainsKey(string key);

        /// <summary>按名称读值
        /// </summary>
        public abstract TValue GetValue(string key);

        public abstract IEnumerable<string> GetKeys();

        public abstract void RemoveKey(string key);

        public abstract void Clear();
        public abstract void Clear(Func<string, bool> predicate);

        public abstract TValue this[string key] { get; }

        /// <summary>
        /// Plain public counters that start at zero; the base class never changes them, so any
        /// counting is left to derived types.
        /// </summary>
        public int ReadCount = 0;
        public int WriteCount = 0;
        public int ErrorCount = 0;
    }
}

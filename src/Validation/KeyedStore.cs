/*
 * Abstract contract for a string-keyed store: subclasses supply setting, lookup, key enumeration,
 * single and bulk removal by key predicate, and an indexer.
 */
using System;
using System.Collections.Generic;

namespace Validation
{
    internal abstract class KeyedStore<TValue>
    {

        #region 公共成员

        /// <summary>
        /// These public counters are only declared here; nothing in this class updates them.
        /// </summary>
        public int CapacityLimit;
        public int ItemCount;
        public int Revision;

        public abstract void SetValue(string key, TValue value);

        public abstract bool ContainsKey(string key);

        public abstract TValue GetValue(string key);

        public abstract IEnumerable<string> GetKeys();

        public abstract void RemoveKey(string key);

        public abstract void Clear();

        public abstract void RemoveWhere(Func<string, bool> predicate);

        #endregion

        public abstract TValue this[string key] { get; }
    }
}

/*
 * Declares the abstract contract for a store of TValue items keyed by string; subclasses implement
 * every lookup, removal, clearing and key-listing operation.
 */
using Collections.Store;
namespace Collections.Store
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Collections.Concurrent;

    internal abstract class ItemStore<TValue>
    {
        /// <summary>
        /// These public fields are never updated by the base class, so each subclass must keep them
        /// current itself.
        /// </summary>
        public int Version;
        public int Count;
        public int Capacity;


        public abstract void Set(string key, TValue value);
        public abstract bool ContainsKey(string key);
        public abstract TValue Get(string key);
        public abstract IEnumerable<string> Keys();
        public abstract void Remove(string key);
        public abstract void Clear();
        public abstract void ClearWhere(Func<string, bool> func);
        public abstract TValue this[string key] { get; }
    }

}

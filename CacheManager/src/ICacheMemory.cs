/*
 * Contract for an in-memory cache filled from value factories, where an optional region prefixes
 * keys.
 */
using System;

namespace CacheManager
{
    public interface ICacheMemory
    {
        bool Create<T>(object key, Func<T> value, string region = null);

        T Get<T>(object key, string region = null);

        T GetOrCreate<T>(object key, Func<T> value, string region = null);

        void Remove(string key);
    }
}

/*
 * Contract for a string-valued cache addressed by key and region, with an absolute expiration
 * given on each write and listing of a region's keys or entries.
 */
using System;
using System.Collections.Generic;

namespace CacheManager
{
    public interface ICache
    {
        void Clear();

        bool Contains(string key, string region);

        void DeleteValue(string key, string region);

        string GetValue(string key, string region);

        IDictionary<string, string> GetAll(string region);

        IEnumerable<string> GetKeys(string region);

        void RemoveValue(string key, string region);

        void SetValue(string key, string value, string region, DateTimeOffset absoluteExpiration);
    }
}

/*
 * Keeps string values by key and region in a file-backed cache stored in a "plugin-cache" folder
 * beside the executing assembly. Each member builds a fresh FileCache through GetFileCache, so
 * this object holds no cache state and separate instances share the same entries on disk. Writes
 * and removals log the call and the cache directory, while reads log nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.IO;
using System.Diagnostics.CodeAnalysis;

using LogManager;

namespace CacheManager
{
    internal class Cache : ICache
    {
        private const string CacheFolderName = "plugin-cache";

        private readonly ILogger Logger;

        public Cache()
        {
            this.Logger = LogDIController.GetLogger("Cache");
        }

        public void Clear()
        {
            var fileCache = Cache.GetFileCache;
            fileCache.Clear();
            this.Logger.Info($"Call {nameof(this.Clear)}\nCacheDir:{fileCache.CacheDir}");
        }

        public void RemoveValue(string key, string region)
        {
            var fileCache = Cache.GetFileCache;
            fileCache.Remove(key, region);
            this.Logger.Info($"Call {nameof(this.RemoveValue)} with key:{key} region:{region}\nCacheDir:{fileCache.CacheDir}");
        }

        public IEnumerable<string> GetKeys(string region)
        {
            return Cache.GetFileCache.GetKeys(region).ToList();
        }

        public IDictionary<string, string> GetAll(string region)
        {
            var fileCache = Cache.GetFileCache;
            var keys = fileCache.GetKeys(region);
            // Values are converted with "as string", so an entry that is not a string shows up
            // with a null value instead of throwing.
            return fileCache.GetValues(keys, region).ToDictionary(i => i.Key, i => i.Value as string);
        }

        public string GetValue(string key, string region)
        {
            // Returns null when the key is absent, and any stored object is turned into text by
            // ToString.
            return Cache.GetFileCache.Get(key, region)?.ToString();
        }

        public void SetValue(string key, string value, string region, DateTimeOffset absoluteExpiration)
        {
            var fileCache = Cache.GetFileCache;
            fileCache.Set(key, value, absoluteExpiration, region);
            this.Logger.Info($"Call {nameof(this.SetValue)} with key:{key} value:{value} region:{region} {string.Format("{0}:{1}", nameof(absoluteExpiration), absoluteExpiration)}\nCacheDir:{fileCache.CacheDir}");
        }

        public void DeleteValue(string key, string region)
        {
            var fileCache = Cache.GetFileCache;
            // Has the same effect as RemoveValue; only the logged method name differs.
            fileCache.Remove(key, region);
            this.Logger.Info($"Call {nameof(this.DeleteValue)} with key:{key} region:{region}\nCacheDir:{fileCache.CacheDir}");
        }

        public bool Contains(string key, string region)
        {
            return Cache.GetFileCache.Contains(key, region);
        }

        #region Helpers

        /// <summary>
        /// Created anew on every access. The root is the assembly's folder plus CacheFolderName,
        /// and false and a 30-day TimeSpan go to the constructor.
        /// </summary>
        private static FileCache GetFileCache => new FileCache(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Cache.CacheFolderName), false, new TimeSpan(30, 0, 0, 0));

        #endregion
    }
}

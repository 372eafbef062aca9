/*
 * Wraps an injected IMemoryCache and folds an optional region into the key as "region_key": region
 * "users" with key 42 gives "users_42", while a null or empty region leaves "42". Entries written
 * here expire 12 hours after they are set.
 */
using System;
using Microsoft.Extensions.Caching.Memory;

namespace CacheManager
{
    public class CacheMemory : ICacheMemory, IDisposable
    {
        private readonly IMemoryCache _cache;
        private bool disposedValue;

        public CacheMemory(IMemoryCache cache)
        {
            this._cache = cache;
        }

        public bool Create<T>(object key, Func<T> value, string region = null)
        {
            var _key = string.IsNullOrEmpty(region) ? key.ToString() : $"{region}_{key}";

            // Any exception, whether from the value factory or from Set, is swallowed and reported
            // as false.
            try
            {
                var option = new MemoryCacheEntryOptions().SetAbsoluteExpiration(TimeSpan.FromHours(12));
                _cache.Set(_key, value(), option);
                return true;

            }catch(Exception)
            {
                return false;
            }           
        }

        public T Get<T>(object key, string region = null)
        {
            var _key = string.IsNullOrEmpty(region) ? key.ToString() : $"{region}_{key}";
            // A missing key and a stored value that is not a T both yield default(T).
            return _cache.TryGetValue(_key, out T _value) ? _value : default(T);
        }

        public T GetOrCreate<T>(object key, Func<T> value, string region = null)
        {
            var _key = string.IsNullOrEmpty(region) ? key.ToString() : $"{region}_{key}";
            // The factory runs only on a miss; a hit returns the stored value without calling it.
            if(!_cache.TryGetValue(_key, out T _value))
            {
                _value = value();
                var option = new MemoryCacheEntryOptions()
                    .SetSize(1)
                    .SetPriority(CacheItemPriority.High)
                    .SetAbsoluteExpiration(TimeSpan.FromHours(12));
                _cache.Set(_key, _value, option);
            }
            return _value;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Disposes the IMemoryCache given to the constructor, and disposedValue turns
                    // later calls into no-ops.
                    _cache.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region Helpers
        /// <summary>
        /// Takes the already-composed key, so an entry stored with a region must be removed by its
        /// "region_key" form.
        /// </summary>
        public void Remove(string key)
        {
            this._cache.Remove(key);
        }
        #endregion
    }
}

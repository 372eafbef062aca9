/*
 * Checks the two caches that CacheDIController.Kernel gives out. The file cache keeps string
 * values per region with an expiry, lets two instances see each other's writes and removals, and
 * Clear empties every region. The memory cache builds a value once per key and region. The
 * constructor rewrites the config and resets the cache kernel, so each test starts from a fresh
 * kernel.
 */
using System;
using System.Linq;
using CacheManager;
using Ninject;
using Xunit;

namespace PayMePlugin.Tests
{
    public class CacheTests
    {
        private const string Region = "cache_tests";

        public CacheTests()
        {
            TestConfig.Write();
            CacheDIController.Reset();
        }

        [Fact]
        public void FileCache_KeepsValuesByRegionUntilRemovedOrCleared()
        {
            var cache = CacheDIController.Kernel.Get<ICache>();
            var later = DateTimeOffset.Now.AddHours(1);

            cache.SetValue("a", "1", Region, later);
            cache.SetValue("b", "2", Region, later);
            // The same key "a" goes into another region, to show that regions keep equal keys
            // apart.
            cache.SetValue("a", "other", "other_region", later);

            // Another instance sees the same folder.
            var other = CacheDIController.Kernel.Get<ICache>();
            Assert.Equal("1", other.GetValue("a", Region));
            Assert.True(other.Contains("b", Region));
            // Sorted because Assert.Equal compares the two sequences in order.
            Assert.Equal(new[] { "a", "b" }, other.GetKeys(Region).OrderBy(k => k));
            Assert.Equal("2", other.GetAll(Region)["b"]);

            // RemoveValue and DeleteValue each take a key out through one instance. The other
            // instance then misses both, while "a" in other_region stays.
            other.RemoveValue("a", Region);
            other.DeleteValue("b", Region);
            Assert.Null(cache.GetValue("a", Region));
            Assert.False(cache.Contains("b", Region));
            Assert.Equal("other", cache.GetValue("a", "other_region"));

            // Clear empties every region, not only Region, as the other_region check below shows.
            cache.Clear();
            Assert.Null(cache.GetValue("a", "other_region"));
            Assert.Empty(cache.GetKeys(Region));
            TestConfig.SettleFileCache();
        }

        [Fact]
        public void FileCache_ExpiredValueIsGone()
        {
            var cache = CacheDIController.Kernel.Get<ICache>();

            // An expiry one second in the past must read back as absent at once, both by GetValue
            // and by Contains.
            cache.SetValue("expired", "x", Region, DateTimeOffset.Now.AddSeconds(-1));

            Assert.Null(cache.GetValue("expired", Region));
            Assert.False(cache.Contains("expired", Region));
        }

        [Fact]
        public void MemoryCache_GetOrCreateRunsTheFactoryOnceAndKeysByRegion()
        {
            var cache = CacheDIController.Kernel.Get<ICacheMemory>();
            var calls = 0;

            // The second call returns the first value and its factory never runs, so calls stays
            // at 1.
            Assert.Equal("value", cache.GetOrCreate(42, () => { calls++; return "value"; }, "user"));
            Assert.Equal("value", cache.GetOrCreate(42, () => { calls++; return "changed"; }, "user"));
            Assert.Equal(1, calls);
            Assert.Equal("value", cache.Get<string>(42, "user"));
            // Without a region the same key 42 is not found, so the region is part of the stored
            // key.
            Assert.Null(cache.Get<string>(42));

            // Removing "user_42" clears the entry stored as key 42 in region "user", which shows
            // the two joined by an underscore.
            cache.Remove("user_42");
            Assert.Null(cache.Get<string>(42, "user"));

            // Create stores the factory's result, not the factory.
            Assert.True(cache.Create(7, () => "made", "user"));
            Assert.Equal("made", cache.Get<string>(7, "user"));
        }
    }
}

/*
 * Registers one MemoryCache with default options, a new Cache for each ICache request, and one
 * CacheMemory whose IMemoryCache is resolved from CacheDIController's static kernel rather than
 * from the binding context.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Caching.Memory;
using Ninject;
using Ninject.Modules;

namespace CacheManager.Modules
{
    internal class CacheDIModule : NinjectModule
    {
        #region Methods

        public override void Load()
        {
            this.Bind<IMemoryCache>().ToMethod(context => new Microsoft.Extensions.Caching.Memory.MemoryCache(new Microsoft.Extensions.Caching.Memory.MemoryCacheOptions())).InSingletonScope();
            this.Bind<ICache>().To<Cache>();
            this.Bind<ICacheMemory>().ToMethod(context => new CacheMemory(CacheDIController.Kernel.Get<IMemoryCache>())).InSingletonScope();
        }

        #endregion
    }
}

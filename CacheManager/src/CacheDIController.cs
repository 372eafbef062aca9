/*
 * Exposes the Ninject kernel of one static DIController built over CacheDIModule, so callers
 * anywhere resolve cache services from a single shared container. Reset passes on to its
 * ResetNinjectModule.
 */
using Microsoft.Extensions.Caching.Memory;
using Ninject;
using NinjectKernel;

namespace CacheManager
{
    public static class CacheDIController
    {
        #region Properties
        public static IKernel Kernel => CacheDIController.DIController.Kernel;
        #endregion

        public static void Reset()
        {
            CacheDIController.DIController.ResetNinjectModule();
        }

        #region Helpers

        private static readonly DIController<Modules.CacheDIModule> DIController = new DIController<Modules.CacheDIModule>();

        #endregion
    }
}

/*
 * Assembles an IxtanoClient through Ninject. The cache comes from the cache kernel, and the config
 * is either the one passed in or the config kernel's. Both go as constructor arguments to the
 * Ixtano kernel. Given IxtanoModule's scope, each call yields a new client with its own
 * HttpClient.
 */
using System.Collections.Generic;
using System.Linq;
using AlraTor.Ninject;
using CacheManager;
using ConfigManager;
using ConfigManager.Models;
using LogManager;
using Ninject;
using Ninject.Parameters;

namespace AlraTor.Ninject.Modules
{
    public static class GetIxtanoClient
    {
        public static IIxtanoClient Client(IIxtanoConfig config = null)
        {
            // The argument names must match the IxtanoClient constructor's parameter names
            // exactly, or Ninject cannot apply them.
            var list = new List<ConstructorArgument>
            {
                new ConstructorArgument("cache", CacheDIController.Kernel.Get<ICacheMemory>()),
            };

            if (config != null)
            {
                list.Add(new ConstructorArgument("config", config));
            }
            else
            {
                list.Add(new ConstructorArgument("config", ConfigDIController.Kernel.Get<IIxtanoConfig>()));
            }

            return IxtanoDIController.Kernel.Get<IIxtanoClient>(list.ToArray());
        }
    }
}

/*
 * Binds each config interface to its ConfigLoader method in singleton scope, so config.json is
 * read only on first resolve of that interface, and later resolves from the kernel reuse the
 * instance.
 */
using ConfigManager.Models;
using ConfigManager.Modules.Helpers;
using Ninject;
using Ninject.Modules;

namespace ConfigManager.Modules
{
    internal class ConfigModule : NinjectModule
    {
        public override void Load()
        {
            // A missing file surfaces as FileNotFoundException at resolve time, not at load.
            Bind<IPayMeConfig>().ToMethod(context => ConfigLoader.PayMeConfigLoad()).InSingletonScope();
            Bind<IClickConfig>().ToMethod(context => ConfigLoader.ClickConfigLoad()).InSingletonScope();
            Bind<IPluginConfig>().ToMethod(context => ConfigLoader.PluginConfigLoad()).InSingletonScope();
            Bind<IIxtanoConfig>().ToMethod(context => ConfigLoader.IxtanoConfigLoad()).InSingletonScope();
        }
    }
}

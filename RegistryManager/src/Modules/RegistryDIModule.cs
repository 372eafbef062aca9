/*
 * Ninject binding with no scope set, so each IRegistry request gets a new Registry.
 */
using Ninject.Modules;

namespace RegistryManager.Modules
{
    internal class RegistryDIModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IRegistry>().To<Registry>();
        }
    }
}

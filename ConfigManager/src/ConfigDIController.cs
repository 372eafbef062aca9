/*
 * Exposes one process-wide Ninject kernel built from ConfigModule, through which the config
 * singletons are resolved; Reset passes through to the shared controller.
 */
using ConfigManager.Modules;
using NinjectKernel;
using Ninject;

namespace ConfigManager
{
    public static class ConfigDIController
    {
        private static readonly DIController<ConfigModule> DIController = new DIController<ConfigModule>();

        public static IKernel Kernel => DIController.Kernel;

        public static void Reset()
        {
            DIController.ResetNinjectModule();
        }
    }
}

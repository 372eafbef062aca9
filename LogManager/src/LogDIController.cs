/*
 * Static entry point that hands out ILogger instances from a Ninject kernel loaded with
 * LogDIModule, stamping each one with the caller's module name.
 */
using LogManager.Modules;
using Ninject;
using NinjectKernel;

namespace LogManager
{
    public static class LogDIController
    {
        public static Ninject.IKernel Kernel
        {
            get
            {
                return DIController.Kernel;
            }
        }

        public static void Reset()
        {
            DIController.ResetNinjectModule();
        }

        public static ILogger GetLogger(string moduleName)
        {
            // Without a scope, Ninject creates a new instance per request, so this name belongs
            // only to the returned logger.
            var logger = Kernel.Get<ILogger>();
            logger.ModuleName = moduleName;
            return logger;
        }

        private static readonly DIController<LogDIModule> DIController = new DIController<LogDIModule>();
    }
}

/*
 * Ninject module binding ILogger to Logger for LogDIController's kernel.
 */
using Ninject.Modules;

namespace LogManager.Modules
{
    internal class LogDIModule : NinjectModule
    {
        public override void Load()
        {
            Bind<ILogger>().To<Logger>();
        }
    }
}

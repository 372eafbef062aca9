using Ninject;
using NinjectKernel.Modules;

namespace NinjectKernel
{
    /// <summary>
    /// Main interface for dependency injection.
    /// Util class aka DI-container.
    /// </summary>
    public static class PluginDIController
    {
        /// <summary>
        /// One shared controller for the whole plugin, so every caller resolves from the same
        /// kernel until Reset discards its bindings.
        /// </summary>
        private static readonly DIController<PayMeDiModule> DIController = new DIController<PayMeDiModule>();

        /// <summary>
        /// Gets IoC container.
        /// </summary>
        public static IKernel Kernel => DIController.Kernel;

        /// <summary>
        /// Reset DI-container (All injections in kernel will be discarded!).
        /// </summary>
        public static void Reset() => DIController.ResetNinjectModule();
    }
}

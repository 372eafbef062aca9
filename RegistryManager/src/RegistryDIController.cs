/*
 * Gives callers a shared Ninject kernel built from the registry module.
 */
using NinjectKernel;
using Ninject;
using RegistryManager.Modules;

namespace RegistryManager 
{
    public static class RegistryDIController
    {
        /// <summary>
        /// Static, so Kernel and Reset both act on this one controller.
        /// </summary>
        private static readonly DIController<RegistryDIModule> DIController 
            = new DIController<RegistryDIModule>();

        public static IKernel Kernel => DIController.Kernel;

        public static void Reset()
        {
            DIController.ResetNinjectModule();
        }
    }
}

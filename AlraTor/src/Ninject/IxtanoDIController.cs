/*
 * Holds one static DIController built on IxtanoModule for the whole process, exposes its Ninject
 * kernel, and lets callers reset the loaded module.
 */
using AlraTor.Ninject.Modules;
using NinjectKernel;
using Ninject;

namespace AlraTor.Ninject
{
    public static class IxtanoDIController
    {
        private static readonly DIController<IxtanoModule> DIController = new DIController<IxtanoModule>();

        public static IKernel Kernel => DIController.Kernel;

        public static void Reset()
        {
            DIController.ResetNinjectModule();
        }
    }
}

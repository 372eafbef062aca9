/*
 * Exposes a process-wide Ninject kernel built from ClientsModule through one static DIController,
 * and lets callers reset that module.
 */
using Ninject;
using NinjectKernel;
using PayMeRestClients.Extensions;
using PayMeRestClients.Modules;

namespace PayMeRestClients
{
    public static class ClientsDIController
    {
        public static IKernel Kernel => DIController.Kernel;

        private static readonly DIController<ClientsModule> DIController = new DIController<ClientsModule>();

        public static void Reset() => DIController.ResetNinjectModule();
    }
}

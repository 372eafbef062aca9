/*
 * Ninject bindings for the receipt client, the Click merchant client and the three queues.
 */
using System;
using ClickRestClients;
using ConfigManager;
using ConfigManager.Models;
using Ninject;
using Ninject.Modules;
using PayMeRestClients.Queues;

namespace PayMeRestClients.Modules
{
    internal class ClientsModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IReceiptClient>().To<ReceiptClient>();
            // The factory runs on each resolution and reads IClickConfig from the config kernel at
            // that point, so the merchant client gets the config that is current at that moment.
            Bind<IMerchantClient>().ToMethod(context =>
            {
                var clickConfig = ConfigDIController.Kernel.Get<IClickConfig>();

                return new MerchantClient(
                    new Uri(clickConfig.Server),
                    clickConfig.MerchantId,
                    clickConfig.MerchantUserId,
                    clickConfig.SecretKey,
                    clickConfig.ServiceId
                );
            });
            // Singleton scope means every consumer shares one instance of each queue.
            Bind<ISendQueue>().To<SendQueue>().InSingletonScope();
            Bind<IAwaitingPayQueue>().To<AwaitingPayQueue>().InSingletonScope();
            Bind<IDoCookingQueue>().To<DoCookingQueue>().InSingletonScope();
        }
    }
}

using System;
using System.Linq;
using System.Reactive.Disposables;
using ConfigManager;
using Ninject;
using NinjectKernel;
using PayMePlugin.Processors;
using Resto.Front.Api;
using Workers;

namespace PayMePlugin
{
    /// <summary>
    /// The plug-in class the front creates: registers the PayMe and Click payment processors,
    /// starts the workers and adds the plug-in's buttons; Dispose undoes all of it.
    /// </summary>
    [PluginLicenseModuleId(Ci.PluginLicenseModuleId)]
    public sealed class Plugin : IFrontPlugin
    {
        private readonly CompositeDisposable _subscriptions;

        public Plugin()
        {
            var operations = PluginDIController.Kernel.Get<IOperationService>();

            // A processor whose registration the front refused comes back as null and is skipped.
            _subscriptions = new CompositeDisposable(new[]
            {
                PayMePaymentProcessor.Register(),
                ClickPaymentProcessor.Register(),
                new WorkerInitializer(),
                operations.AddButtonToOrderEditScreen("PayMe / Click", context => WindowDIController.ShowActionSelectorView(context.Item1.Id)),
                operations.AddButtonToPluginsMenu("Настройки PayMe / Click", context => WindowDIController.ShowConfigurationView(context.Item1)),
            }.Where(subscription => subscription != null));
        }

        public void Dispose()
        {
            _subscriptions.Dispose();
        }
    }
}

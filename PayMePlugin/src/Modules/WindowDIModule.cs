/*
 * Ninject bindings that map each view interface to its WPF window class. The view controller is
 * bound as one shared instance, while every other binding keeps Ninject's default transient scope,
 * so each resolution builds a new window.
 */
using Ninject.Modules;
using PayMePlugin.Views;
using PayMePlugin.Views.ActionSelector;
using PayMePlugin.Views.PayMePayment;
using PayMePlugin.Views.PaymentWaiting;
using PayMePlugin.Views.ClickPayment;
using PayMePlugin.Views.FiscalError;
using PayMePlugin.Views.PluginConfiguration;

namespace PayMePlugin.Modules {
    /// <inheritdoc />
    internal class WindowDIModule : NinjectModule {
        /// <inheritdoc />
        public override void Load () {
            // Singleton so every caller shares one controller and the session it starts and
            // closes.
            Bind<IViewController> ()
                .To<ViewController> ()
                .InSingletonScope();
            Bind<IActionSelectorView>()
                .To<ActionSelectorView>();
            Bind<IPayMePaymentView>()
                .To<PayMePaymentView>();
            Bind<IPaymentWaitingView>()
                .To<PaymentWaitingView>();
            Bind<IClickPaymentView>()
                .To<ClickPaymentView>();
            Bind<IFiscalErrorView>()
                .To<FiscalErrorView>();
            Bind<IPluginConfigurationView>()
                .To<PluginConfigurationView>();
        }
    }
}

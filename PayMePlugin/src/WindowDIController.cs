/*
 * Builds the plugin's windows through a Ninject kernel owned by one static DIController built on
 * WindowDIModule. Each Show method resolves a view interface from that kernel, attaches a view
 * model for the given order or settings, and passes this work as a lambda to the IViewController,
 * which is also resolved from the kernel, so the controller decides when the view is built. Reset
 * calls ResetNinjectModule on the shared controller, which every later resolution goes through.
 */
using Ninject;
using NinjectKernel;
using PayMePlugin.Modules;
using PayMePlugin.Views;
using PayMePlugin.Views.ActionSelector;
using PayMePlugin.Views.ClickPayment;
using PayMePlugin.Views.FiscalError;
using PayMePlugin.Views.PayMePayment;
using PayMePlugin.Views.PaymentWaiting;
using Resto.Front.Api.UI;
using System;
using PayMePlugin.Views.PluginConfiguration;

namespace PayMePlugin
{
    public static class WindowDIController
    {
        static readonly DIController<WindowDIModule> DIController = new DIController<WindowDIModule>();

        public static IKernel Kernel => DIController.Kernel;

        public static void Reset()
        {
            DIController.ResetNinjectModule();
        }

        public static IViewController GetViewController()
        {
            // The controller is resolved on every call, so whether callers share one instance
            // depends on the bindings in WindowDIModule.
            return Kernel.Get<IViewController>();
        }

        public static void ShowActionSelectorView(Guid orderId)
        {
            GetViewController().ShowView(() =>
            {
                var view = Kernel.Get<IActionSelectorView>();
                // The view model is created inside the lambda, so each time it runs it gets a new
                // one tied to this orderId.
                view.DataContext = new ActionSelectorViewModel(orderId);

                return view;
            });
        }

        public static void ShowFiscalErrorView(string errorMessage, Guid orderId)
        {
            GetViewController().ShowView(() =>
            {
                var view = Kernel.Get<IFiscalErrorView>();
                view.DataContext = new FiscalErrorViewModel(errorMessage, orderId);

                return view;
            });
        }

        public static void ShowConfigurationView(IViewManager viewManager)
        {
            GetViewController().ShowView(() =>
            {
                // Here the view model goes in as a constructor argument instead of DataContext.
                // The name "viewModel" must match the constructor parameter name of the bound
                // implementation, or Ninject cannot apply it.
                var view = Kernel.Get<IPluginConfigurationView>(new Ninject.Parameters.ConstructorArgument(
                    "viewModel",
                    new PluginConfigurationViewModel(viewManager)));

                return view;
            });
        }

        public static void ShowPayMePaymentView(Guid orderId)
        {
            GetViewController().ShowView(() =>
            {
                var view = Kernel.Get<IPayMePaymentView>();
                view.DataContext = new PayMePaymentViewModel(orderId);

                return view;
            });
        }

        public static void ShowPaymentWaitingView(Guid orderId)
        {
            GetViewController().ShowView(() =>
            {
                var view = Kernel.Get<IPaymentWaitingView>();
                view.DataContext = new PaymentWaitingViewModel(orderId);

                return view;
            });
        }

        public static void ShowClickPaymentView(Guid orderId)
        {
            GetViewController().ShowView(() =>
            {
                var view = Kernel.Get<IClickPaymentView>();
                view.DataContext = new ClickPaymentViewModel(orderId);

                return view;
            });
        }
    }
}

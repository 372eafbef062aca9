/*
 * Registers the Click payment system with the Resto front API under a fixed key and display name,
 * and supplies the processor object the API calls back into. Register resolves IOperationService
 * from the plugin kernel, creates a new processor and returns the handle that undoes the
 * registration, or null when registration throws. Besides a logger the processor keeps no state,
 * its interface callbacks have empty bodies, and its two boolean queries return constant answers.
 */
using System;
using Resto.Front.Api;
using LogManager;
using Ninject;
using NinjectKernel;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.UI;

namespace PayMePlugin.Processors {
    /// <summary>
    /// Derives from MarshalByRefObject so the API holds it by reference through a remoting proxy
    /// rather than as a copy; see InitializeLifetimeService.
    /// </summary>
    internal sealed class ClickPaymentProcessor : MarshalByRefObject, IPaymentProcessor {
        /// <summary>
        /// Key and name are constants and reach the API only through the two properties below.
        /// </summary>
        private const string paymentSystemKey = "clickpay";
        private const string paymentSystemName = "Click external pay";
        public string PaymentSystemKey => paymentSystemKey;
        public string PaymentSystemName => paymentSystemName;
        /// <summary>
        /// Возможность вывести отладочную информацию в DebugView
        /// </summary>
        private readonly LogManager.ILogger Logger;
        /// <inheritdoc />
		public ClickPaymentProcessor() {
            Logger = LogDIController.GetLogger(nameof(ClickPaymentProcessor));
        }
        /// <inheritdoc />
		public override object InitializeLifetimeService() {
            // A null lease gives the remoting object an unlimited lifetime, so the proxy held by
            // the API does not expire while the registration stands.
            return null;
        }

        public void CollectData(Guid orderId, Guid paymentTypeId, Resto.Front.Api.Data.Security.IUser cashier, IReceiptPrinter printer, IViewManager viewManager, 
			IPaymentDataContext context) {
        }

        public void OnPaymentAdded(Resto.Front.Api.Data.Orders.IOrder order, Resto.Front.Api.Data.Payments.IPaymentItem paymentItem, Resto.Front.Api.Data.Security.IUser cashier, IOperationService operations, IReceiptPrinter printer, IViewManager viewManager, 
            IPaymentDataContext context) {
        }

        public bool OnPreliminaryPaymentEditing(Resto.Front.Api.Data.Orders.IOrder order, Resto.Front.Api.Data.Payments.IPaymentItem paymentItem, Resto.Front.Api.Data.Security.IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, 
			IPaymentDataContext context) {
            // Returns false for any order and payment item without reading them.
            return false;
        }

        public void ReturnPaymentWithoutOrder(decimal sum, Guid? orderId, Guid paymentTypeId, Resto.Front.Api.Data.Organization.IPointOfSale pointOfSale, Resto.Front.Api.Data.Security.IUser cashier, IReceiptPrinter printer, IViewManager viewManager) {
        }

        public void Pay(decimal sum, Resto.Front.Api.Data.Orders.IOrder order, Resto.Front.Api.Data.Payments.IPaymentItem paymentItem, Guid transactionId, Resto.Front.Api.Data.Organization.IPointOfSale pointOfSale, Resto.Front.Api.Data.Security.IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, 
			IPaymentDataContext context) {
        }

        public void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, Resto.Front.Api.Data.Organization.IPointOfSale pointOfSale, Resto.Front.Api.Data.Security.IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context) {
        }

        public void PaySilently(decimal sum, Resto.Front.Api.Data.Orders.IOrder order, Resto.Front.Api.Data.Payments.IPaymentItem paymentItem, Guid transactionId, Resto.Front.Api.Data.Organization.IPointOfSale pointOfSale, Resto.Front.Api.Data.Security.IUser cashier, IReceiptPrinter printer, IPaymentDataContext context) {
        }

        public void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, Resto.Front.Api.Data.Organization.IPointOfSale pointOfSale, Resto.Front.Api.Data.Security.IUser cashier, IReceiptPrinter printer, IPaymentDataContext context) {
        }

        public void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, Resto.Front.Api.Data.Organization.IPointOfSale pointOfSale, Resto.Front.Api.Data.Security.IUser cashier, IReceiptPrinter printer, IViewManager viewManager, 
			IPaymentDataContext context) {
        }

        public bool CanPaySilently(decimal sum, Guid? orderId, Guid paymentTypeId, IPaymentDataContext context) {
            // Returns true for any sum, order and payment type.
            return true;
        }
        /// <summary>
        /// Регистрация настраеваемого платежа Click
        /// </summary>
        /// <returns>Объект для отмены регистрации</returns>
        public static IDisposable Register() {
            // A local logger is needed because the method is static and cannot reach the instance
            // Logger field.
            var logger = LogDIController.GetLogger(nameof(ClickPaymentProcessor));
            // Stays null unless RegisterPaymentSystem returns, so callers of Register must accept
            // a null result.
            IDisposable unregistrator = null;
            try {
                unregistrator = PluginDIController.Kernel
                        .Get<IOperationService>()
                        .RegisterPaymentSystem(new ClickPaymentProcessor(), false);
                logger.Info(nameof(ClickPaymentProcessor) + " was registered.");
            } catch (LicenseRestrictionException ex) {
                logger.Error(ex, nameof(ClickPaymentProcessor) + " wasn't registered.");
            } catch (Exception e) {
                // Any other failure is logged with its own message and, like the case above, is
                // not rethrown.
                logger.Error(e, e.Message);
            }
            return unregistrator;
        }
    }
}

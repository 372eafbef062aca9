// Stand-in for the point-of-sale front's plugin API (Resto.Front.Api), which only the front
// itself ships: the types this plug-in names, with the members it calls or implements.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Organization.Sections;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Print;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.UI;

namespace Resto.Front.Api
{
    /// <summary>The contract of a plug-in class that the front creates and disposes.</summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    /// <summary>The licence module a plug-in class asks the front for.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }

    /// <summary>
    /// The front's services for the running plug-in. Each throws InvalidOperationException until
    /// the host has set it.
    /// </summary>
    public static class PluginContext
    {
        private static ILog _log;
        private static IOperationService _operations;
        private static INotificationService _notifications;

        public static ILog Log
        {
            get => _log ?? throw new InvalidOperationException("Plugin context is not initialized.");
            set => _log = value;
        }

        public static IOperationService Operations
        {
            get => _operations ?? throw new InvalidOperationException("Plugin context is not initialized.");
            set => _operations = value;
        }

        public static INotificationService Notifications
        {
            get => _notifications ?? throw new InvalidOperationException("Plugin context is not initialized.");
            set => _notifications = value;
        }
    }

    public interface ILog
    {
        void Info(string message);

        void Warn(string message);

        void Error(string message);

        void Error(string message, Exception exception);
    }

    public interface INotificationService
    {
        IObservable<(IOrder, IUser)> OrderBillCancelled { get; }
    }

    public interface INotification<T>
    {
    }

    public interface INotification<T, TResult>
    {
    }

    public interface IPaymentProcessor
    {
    }

    public interface IPaymentDataContext
    {
    }

    public interface IOperationService
    {
        IDisposable AddButtonToOrderEditScreen(string caption, Action<(IOrder, IOperationService, IViewManager)> callback, string iconGeometry = null);

        IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager, IReceiptPrinter)> callback);

        void AddErrorMessage(string message, string sender, TimeSpan? timeout = null);

        void AddNotificationMessage(string message, string sender, TimeSpan? timeout = null);

        ICredentials AuthenticateByPin(string pin);

        bool ChangeKitchenOrderItemsProcessingStatus(IKitchenOrder order, IReadOnlyList<IKitchenOrderCookingItem> cookingItems, IReadOnlyList<IKitchenOrderModifierItem> separateModifiers, KitchenOrderItemProcessingStatus newStatus);

        IReadOnlyList<IDeliveryOrder> GetDeliveryOrders(bool includeDeleted = false);

        IReadOnlyList<(int, string, string)> GetExternalOperations();

        ITerminal GetHostTerminal();

        IReadOnlyList<IKitchenOrder> GetKitchenOrders();

        IOrder GetOrderById(Guid id);

        IReadOnlyList<IOrder> GetOrders(bool includeDeleted = false, bool excludeDeliveryOrders = false);

        IReadOnlyList<IPaymentType> GetPaymentTypes();

        void PayOrder(ICredentials credentials, IOrder order);

        bool Print(IPrinterRef printer, Document document, bool checkIsCompleted = false);

        void PrintOrderItems(ICredentials credentials, IOrder order, IReadOnlyList<IOrderCookingItem> orderItems);

        IDisposable RegisterPaymentSystem(IPaymentProcessor paymentProcessor, bool canProcessPaymentReturnWithoutOrder = false);

        void StartProductsCooking(ICredentials credentials, IOrder order, IReadOnlyList<IOrderCookingItem> products);

        ISubmittedEntities SubmitChanges(ICredentials credentials, IEditSession editSession);

        IPrinterRef TryGetDocumentPrinter(IRestaurantSection section = null, bool checkIsConfigured = false);
    }

    public static class OperationServiceExtensions
    {
        /// <summary>A new session that records changes until SubmitChanges applies them.</summary>
        public static IEditSession CreateEditSession(this IOperationService operationService)
        {
            // The service is ignored and a plain recorder is returned, whereas in the front's API
            // the edit session is created by the operation service itself, as a member of
            // IOperationService rather than an extension.
            return new EditSession();
        }
    }
}

namespace Resto.Front.Api.Exceptions
{
    [Serializable]
    public class LicenseRestrictionException : Exception
    {
        public LicenseRestrictionException(string message) : base(message) { }
    }

    [Serializable]
    public class EntityNotFoundException : Exception
    {
        public EntityNotFoundException(string message) : base(message) { }
    }

    [Serializable]
    public class EntityAlreadyInUseException : Exception
    {
        public EntityAlreadyInUseException(string message) : base(message) { }
    }

    [Serializable]
    public class AuthenticationException : Exception
    {
        public AuthenticationException(string message) : base(message) { }
    }
}

namespace Resto.Front.Api.UI
{
    public interface IViewManager
    {
        void ShowOkPopup(string title, string message);
    }

    public interface IReceiptPrinter
    {
    }
}

namespace Resto.Front.Api.Editors
{
    public interface IEditSession
    {
        void AddPaymentItem(decimal sum, IPaymentItemAdditionalData additionalData, IPaymentType paymentType, IOrderStub order);

        void ChangeDeliveryProblemComment(string problemComment, IDeliveryOrderStub order);

        void ChangeDeliveryProblemStatus(bool hasProblem, IDeliveryOrderStub order);
    }

    public interface ISubmittedEntities
    {
    }

    /// <summary>The changes of one edit session, in the order they were made.</summary>
    public class EditSession : IEditSession
    {
        public List<(Guid OrderId, Action<IEditableOrder> Apply)> Changes { get; } = new List<(Guid OrderId, Action<IEditableOrder> Apply)>();

        public void AddPaymentItem(decimal sum, IPaymentItemAdditionalData additionalData, IPaymentType paymentType, IOrderStub order)
        {
            // The additional data is dropped, so only the sum and the payment type reach the
            // order; the front keeps that data with the new payment item.
            Record(order, o => o.AddPayment(sum, paymentType));
        }

        public void ChangeDeliveryProblemComment(string problemComment, IDeliveryOrderStub order)
        {
            Record(order, o => o.ProblemComment = problemComment);
        }

        public void ChangeDeliveryProblemStatus(bool hasProblem, IDeliveryOrderStub order)
        {
            Record(order, o => o.HasProblem = hasProblem);
        }

        private void Record(IOrderStub order, Action<IEditableOrder> change)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));
            Changes.Add((order.Id, change));
        }
    }

    /// <summary>What an edit session may change on an order held by a front.</summary>
    public interface IEditableOrder
    {
        string ProblemComment { get; set; }

        bool HasProblem { get; set; }

        void AddPayment(decimal sum, IPaymentType paymentType);
    }
}

namespace Resto.Front.Api.Editors.Stubs
{
    public interface IOrderStub
    {
        Guid Id { get; }
    }

    public interface IDeliveryOrderStub : IOrderStub
    {
    }
}

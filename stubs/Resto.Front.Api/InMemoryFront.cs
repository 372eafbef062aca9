// Stand-in for the point-of-sale front itself: a plain in-memory front that the tests and the
// example set up and hand to PluginContext. It keeps orders, payment types, users, kitchen
// orders, printed documents, messages and buttons, and applies what the plug-in asks of it.
// RegisterPaymentSystem always refuses: the plug-in's licence is the front's to grant, and this
// stand-in never grants it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Organization.Sections;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Print;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.InMemory
{
    public class InMemoryFront : IOperationService
    {
        public List<Order> Orders { get; } = new List<Order>();
        public List<PaymentType> PaymentTypes { get; } = new List<PaymentType>();
        public Dictionary<string, string> UsersByPin { get; } = new Dictionary<string, string>();
        public Terminal HostTerminal { get; set; } = new Terminal { Id = Guid.NewGuid() };
        public List<KitchenOrder> KitchenOrders { get; } = new List<KitchenOrder>();
        public List<XElement> Printed { get; } = new List<XElement>();
        public List<(string Kind, string Text)> Messages { get; } = new List<(string Kind, string Text)>();
        public List<(string Caption, Action<(IOrder, IOperationService, IViewManager)> Callback)> OrderEditButtons { get; } = new List<(string, Action<(IOrder, IOperationService, IViewManager)>)>();
        public List<(string Caption, Action<(IViewManager, IReceiptPrinter)> Callback)> PluginsMenuButtons { get; } = new List<(string, Action<(IViewManager, IReceiptPrinter)>)>();
        public ViewManager ViewManager { get; } = new ViewManager();
        public FrontLog Log { get; } = new FrontLog();

        /// <summary>Hands this front to the plug-in as the running host.</summary>
        public void Install()
        {
            PluginContext.Log = Log;
            PluginContext.Operations = this;
            PluginContext.Notifications = new Notifications();
        }

        public static void Uninstall()
        {
            PluginContext.Log = null;
            PluginContext.Operations = null;
            PluginContext.Notifications = null;
        }

        /// <summary>The cashier presses a plug-in button on the order edit screen.</summary>
        public void PressOrderEditButton(string caption, IOrder order) =>
            OrderEditButtons.Single(b => b.Caption == caption).Callback((order, this, ViewManager));

        /// <summary>The cashier presses a plug-in button in the plugins menu.</summary>
        public void PressPluginsMenuButton(string caption) =>
            PluginsMenuButtons.Single(b => b.Caption == caption).Callback((ViewManager, null));

        public IDisposable AddButtonToOrderEditScreen(string caption, Action<(IOrder, IOperationService, IViewManager)> callback, string iconGeometry = null)
        {
            var button = (caption, callback);
            OrderEditButtons.Add(button);
            return new Removal(() => OrderEditButtons.Remove(button));
        }

        public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager, IReceiptPrinter)> callback)
        {
            var button = (caption, callback);
            PluginsMenuButtons.Add(button);
            return new Removal(() => PluginsMenuButtons.Remove(button));
        }

        /// <summary>
        /// The timeout is ignored, and the message goes only to Messages and the console; the front
        /// shows it on screen for the timeout given.
        /// </summary>
        public void AddErrorMessage(string message, string sender, TimeSpan? timeout = null) => AddMessage("error", message, sender);

        public void AddNotificationMessage(string message, string sender, TimeSpan? timeout = null) => AddMessage("info", message, sender);

        private void AddMessage(string kind, string message, string sender)
        {
            lock (Messages) Messages.Add((kind, message));
            Console.WriteLine($"[FRONT][{kind}] {sender}: {message}");
        }

        public ICredentials AuthenticateByPin(string pin)
        {
            if (pin == null || !UsersByPin.TryGetValue(pin, out var user))
                throw new AuthenticationException("No user with this pin.");
            return new Credentials { UserName = user };
        }

        public bool ChangeKitchenOrderItemsProcessingStatus(IKitchenOrder order, IReadOnlyList<IKitchenOrderCookingItem> cookingItems, IReadOnlyList<IKitchenOrderModifierItem> separateModifiers, KitchenOrderItemProcessingStatus newStatus)
        {
            // The order and separateModifiers are ignored, cooking items of other kinds are
            // skipped, and true is always returned; the front also sets the status of the separate
            // modifiers passed in.
            foreach (var item in cookingItems.OfType<KitchenProductItem>())
                item.ProcessingStatus = newStatus;
            return true;
        }

        public IReadOnlyList<IDeliveryOrder> GetDeliveryOrders(bool includeDeleted = false) =>
            Orders.OfType<DeliveryOrder>().Where(o => includeDeleted || o.Status != OrderStatus.Deleted).ToList();

        public IReadOnlyList<(int, string, string)> GetExternalOperations() => new List<(int, string, string)>();

        public ITerminal GetHostTerminal() => HostTerminal;

        public IReadOnlyList<IKitchenOrder> GetKitchenOrders() => KitchenOrders;

        public IOrder GetOrderById(Guid id) =>
            Orders.FirstOrDefault(o => o.Id == id) ?? throw new EntityNotFoundException($"Order {id} not found.");

        public IReadOnlyList<IOrder> GetOrders(bool includeDeleted = false, bool excludeDeliveryOrders = false) =>
            Orders.Where(o => includeDeleted || o.Status != OrderStatus.Deleted)
                .Where(o => !excludeDeliveryOrders || !(o is DeliveryOrder)).ToList();

        public IReadOnlyList<IPaymentType> GetPaymentTypes() => PaymentTypes;

        /// <summary>Closes a fully paid order that no editor holds.</summary>
        public void PayOrder(ICredentials credentials, IOrder order)
        {
            var held = Find(order, credentials);
            if (held.Payments.Sum(p => p.Sum) < held.ResultSum)
                throw new InvalidOperationException($"Order {held.Number} is not fully paid.");
            held.Status = OrderStatus.Closed;
        }

        /// <summary>
        /// The printer and checkIsCompleted are ignored and true is always returned; the front
        /// sends the markup to that printer and reports whether printing succeeded.
        /// </summary>
        public bool Print(IPrinterRef printer, Document document, bool checkIsCompleted = false)
        {
            lock (Printed) Printed.Add(document.Markup);
            Console.WriteLine("[FRONT][print] " + document.Markup);
            return true;
        }

        /// <summary>Prints the items in the kitchen and opens their kitchen order.</summary>
        public void PrintOrderItems(ICredentials credentials, IOrder order, IReadOnlyList<IOrderCookingItem> orderItems)
        {
            var held = Find(order, credentials);
            var items = orderItems.Select(i => held.Items.Single(h => h.Id == i.Id)).ToList();
            foreach (var item in items)
            {
                item.Status = OrderItemStatus.PrintedNotCooking;
                item.PrintTime = DateTime.Now;
            }
            KitchenOrders.Add(new KitchenOrder
            {
                BaseOrderId = held.Id,
                Items = items.Select(i => (IKitchenOrderCookingItem)new KitchenProductItem { OrderItemId = i.Id }).ToList()
            });
        }

        public IDisposable RegisterPaymentSystem(IPaymentProcessor paymentProcessor, bool canProcessPaymentReturnWithoutOrder = false)
        {
            throw new LicenseRestrictionException("The plug-in's licence is not granted.");
        }

        public void StartProductsCooking(ICredentials credentials, IOrder order, IReadOnlyList<IOrderCookingItem> products)
        {
            var held = Find(order, credentials);
            foreach (var item in products.Select(i => held.Items.Single(h => h.Id == i.Id)))
            {
                item.Status = OrderItemStatus.CookingStarted;
                item.CookingStartTime = DateTime.Now;
            }
        }

        /// <summary>Applies the session's changes, in order, to the orders they name.</summary>
        public ISubmittedEntities SubmitChanges(ICredentials credentials, IEditSession editSession)
        {
            var session = (EditSession)editSession;
            foreach (var change in session.Changes)
                change.Apply(Find(Orders.FirstOrDefault(o => o.Id == change.OrderId), credentials));
            // An empty result is returned here; the front's result gives access to the entities
            // the session changed.
            return new SubmittedEntities();
        }

        /// <summary>
        /// A new printer is always returned and checkIsConfigured is ignored; the front's method
        /// gives null when no document printer is found.
        /// </summary>
        public IPrinterRef TryGetDocumentPrinter(IRestaurantSection section = null, bool checkIsConfigured = false) => new Printer();

        private Order Find(IOrder order, ICredentials credentials)
        {
            if (!(credentials is Credentials)) throw new AuthenticationException("Unknown credentials.");
            var held = Orders.FirstOrDefault(o => o.Id == order?.Id) ?? throw new EntityNotFoundException($"Order {order?.Id} not found.");
            if (held.IsOpenInEditor) throw new EntityAlreadyInUseException($"Order {held.Number} is open in an editor.");
            return held;
        }

        private sealed class Removal : IDisposable
        {
            private Action _remove;

            public Removal(Action remove) => _remove = remove;

            public void Dispose()
            {
                _remove?.Invoke();
                _remove = null;
            }
        }
    }

    public class Order : IOrder, IEditableOrder
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public int Number { get; set; }
        public OrderStatus Status { get; set; } = OrderStatus.New;
        public List<OrderProductItem> Items { get; } = new List<OrderProductItem>();
        public List<PaymentItem> Payments { get; } = new List<PaymentItem>();
        public Guid LastChangedTerminalId { get; set; }

        /// <summary>While true, changes and payment fail as the front's editor holds the order.</summary>
        public bool IsOpenInEditor { get; set; }

        public string ProblemComment { get; set; }
        public bool HasProblem { get; set; }

        public decimal ResultSum => Items.Sum(i => i.ResultSum);

        IReadOnlyList<IOrderRootItem> IOrder.Items => Items;
        IReadOnlyList<IPaymentItem> IOrder.Payments => Payments;

        public void AddPayment(decimal sum, IPaymentType paymentType) =>
            Payments.Add(new PaymentItem { Sum = sum, Type = paymentType });
    }

    public class DeliveryOrder : Order, IDeliveryOrder
    {
        public DateTime ExpectedDeliverTime { get; set; }
    }

    public class OrderProductItem : IOrderProductItem
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public Product Product { get; set; }
        public decimal Amount { get; set; } = 1;
        public decimal Price { get; set; }
        public decimal ResultSum => Amount * Price;
        public OrderItemStatus Status { get; set; } = OrderItemStatus.Added;
        public DateTime? PrintTime { get; set; }
        public DateTime? CookingStartTime { get; set; }

        IProduct IOrderProductItem.Product => Product;
    }

    public class Product : IProduct
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public decimal? TaxPercent { get; set; }
    }

    public class PaymentType : IPaymentType
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public PaymentTypeKind Kind { get; set; }
    }

    public class PaymentItem : IPaymentItem
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public decimal Sum { get; set; }
        public IPaymentType Type { get; set; }
    }

    public class Terminal : ITerminal
    {
        public Guid Id { get; set; }
    }

    public class Credentials : ICredentials
    {
        public string UserName { get; set; }
    }

    public class KitchenOrder : IKitchenOrder
    {
        public Guid BaseOrderId { get; set; }
        public IReadOnlyList<IKitchenOrderCookingItem> Items { get; set; }
    }

    public class KitchenProductItem : IKitchenOrderProductItem
    {
        public Guid OrderItemId { get; set; }
        public KitchenOrderItemProcessingStatus ProcessingStatus { get; set; } = KitchenOrderItemProcessingStatus.Idle;
        public IReadOnlyList<IKitchenOrderModifierItem> Modifiers { get; set; } = new List<IKitchenOrderModifierItem>();
    }

    public class Printer : IPrinterRef
    {
    }

    public class SubmittedEntities : ISubmittedEntities
    {
    }

    public class ViewManager : IViewManager
    {
        public List<(string Title, string Message)> Popups { get; } = new List<(string Title, string Message)>();

        public void ShowOkPopup(string title, string message) => Popups.Add((title, message));
    }

    public class FrontLog : ILog
    {
        public List<string> Entries { get; } = new List<string>();

        public void Info(string message) => Add("INFO", message);

        public void Warn(string message) => Add("WARN", message);

        public void Error(string message) => Add("ERROR", message);

        public void Error(string message, Exception exception) => Add("ERROR", message + Environment.NewLine + exception);

        private void Add(string level, string message)
        {
            lock (Entries) Entries.Add($"[{level}] {message}");
        }
    }

    public class Notifications : INotificationService
    {
        /// <summary>No bill is cancelled in this front, so nothing is ever published.</summary>
        public IObservable<(IOrder, IUser)> OrderBillCancelled { get; } = new NoEvents<(IOrder, IUser)>();

        private sealed class NoEvents<T> : IObservable<T>
        {
            public IDisposable Subscribe(IObserver<T> observer) => new Removal();

            private sealed class Removal : IDisposable
            {
                public void Dispose() { }
            }
        }
    }
}

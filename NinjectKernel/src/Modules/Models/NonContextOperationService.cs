/*
 * Implements IOperationService without a running host behind it, so plugin code can be exercised
 * against canned answers. Most members only check arguments, return fixed values such as true or
 * null, do nothing, or print to the console. GetDiscountTypes and GetPaymentTypes build five
 * randomly named entries plus a fixed "SailPlay" entry. GetOrderById and SubmitChanges hand back
 * Moq proxies, and GetOrderById fills the order's Items with random data. The class has no fields,
 * so no state is shared between calls and the order of calls does not matter. Each call builds its
 * objects afresh.
 */
using Moq;
using PeanutButter.RandomGenerators;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Cheques;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.DataTransferObjects;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Organization.Sections;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.PreliminaryOrders;
using Resto.Front.Api.Data.Print;
using Resto.Front.Api.Data.ProductStocks;
using Resto.Front.Api.Data.Search;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Data.Taxes;
using Resto.Front.Api.Devices;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.UI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Faker.Extensions;
using Faker;


namespace NinjectKernel.Modules.Models
{
    /// <summary>
    /// Holds no fields, so every member works only from its arguments and freshly generated data.
    /// Results from one call never affect another. For example, two GetOrderById calls with the
    /// same id share that Id but get unrelated Items.
    /// </summary>
    public class NonContextOperationService : IOperationService
    {
        public IDisposable AddButtonToClosedOrderScreen(string caption, Action<(IViewManager, IOrder, ICashRegisterInfo)> callback, string iconGeometry = null)
        {
            throw new NotImplementedException();
        }

        public IDisposable AddButtonToOrderEditScreen(string caption, Action<(IOrder, IOperationService, IViewManager)> callback, string iconGeometry = null)
        {
            throw new NotImplementedException();
        }

        public (Guid, IDisposable) AddButtonToPaymentScreen(string caption, bool isChecked, bool isEnabled, Action<(IOrder, IOperationService, IViewManager, (Guid, string, bool, string))> callback, string iconGeometry = null)
        {
            throw new NotImplementedException();
        }

        public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager, IReceiptPrinter)> callback)
        {
            throw new NotImplementedException();
        }

        public IDisposable AddButtonToProductsReturnScreen(string caption, Action<(IViewManager, Guid, ICashRegisterInfo)> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns true for any arguments, including null ones. The order is not touched, so its
        /// client data does not change after this reports success.
        /// </summary>
        public bool AddClientToOrder(ICredentials credentials, IOrder order, IClient client)
        {
            return true;
        }

        /// <summary>
        /// Returns null for every input. A caller that keeps the result as the created payment item
        /// must be ready for null.
        /// </summary>
        public IPaymentItem AddDonation(ICredentials credentials, IOrder order, IDonationType donationType, IPaymentType paymentType, IPaymentItemAdditionalData additionalData, bool isProcessed, decimal donationSum)
        {
            return null;
        }

        /// <summary>
        /// A call with exactly two arguments binds to this overload, not to the timeout overload
        /// below, because C# prefers the candidate that needs no default arguments.
        /// AddErrorMessage("Disk full", "Sync") prints "[MESSAGE][ERROR] Disk full" and then an
        /// indented "sender: Sync" on the next line.
        /// </summary>
        public void AddErrorMessage(string message, string sender)
        {
            Console.WriteLine("[MESSAGE][ERROR] " + message + "\n         sender: " + sender);
        }

        /// <summary>
        /// Interpolating a null TimeSpan? gives empty text, so a null timeout leaves "timeout:"
        /// with nothing after it. With TimeSpan.FromSeconds(5) the sender line ends with "timeout:
        /// 00:00:05". Unlike the warning variant, the timeout stays on the sender's line.
        /// </summary>
        public void AddErrorMessage(string message, string sender, TimeSpan? timeout = null)
        {
            Console.WriteLine("[MESSAGE][ERROR] " + message + "\n         sender: " + sender + $"        timeout: {timeout}");
        }

        public void AddIikoCardReferrerToOrder(IOrder order, Guid referrerId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Same layout as the error overload, but tagged [INFO]. A two-argument call lands here
        /// rather than on the timeout overload.
        /// </summary>
        public void AddNotificationMessage(string message, string sender)
        {
            Console.WriteLine("[MESSAGE][INFO] " + message + "\n        sender: " + sender);
        }

        /// <summary>
        /// The timeout is appended to the sender line. A null timeout prints as empty text after
        /// "timeout:".
        /// </summary>
        public void AddNotificationMessage(string message, string sender, TimeSpan? timeout = null)
        {
            Console.WriteLine("[MESSAGE][INFO] " + message + "\n        sender: " + sender + $"       timeout: {timeout}");
        }

        public IDisposable AddStatusBarInfo(string text, bool isError = false, byte rank = 255, double widthRate = 1)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Tagged [WARN] and otherwise shaped like the other two-argument message methods.
        /// Two-argument calls resolve here.
        /// </summary>
        public void AddWarningMessage(string message, string sender)
        {
            Console.WriteLine("[MESSAGE][WARN] " + message + "\n        sender: " + sender);
        }

        /// <summary>
        /// Unlike the error and info variants, this overload writes the timeout on its own line
        /// after the sender line. For example, TimeSpan.FromMinutes(1) ends the output with a
        /// separate "timeout: 00:01:00" line.
        /// </summary>
        public void AddWarningMessage(string message, string sender, TimeSpan? timeout = null)
        {
            Console.WriteLine("[MESSAGE][WARN] " + message + "\n        sender: " + sender + "\n" + $"       timeout: {timeout}");
        }

        /// <summary>
        /// Returns null for every pin, including an empty one. If that null is passed on as
        /// credentials, CancelNewDelivery, PayOrder, PayOrderAndPayOutOnUser and ProcessPrepay
        /// raise ArgumentNullException for "credentials". AddClientToOrder and CancelBill accept it
        /// silently.
        /// </summary>
        public ICredentials AuthenticateByPin(string pin)
        {
            return null;
        }

        /// <summary>
        /// Returns null whatever the order and tapeWidth are. Callers that print or measure the
        /// returned bill text must handle null.
        /// </summary>
        public string BillOrder(ICredentials credentials, IOrder order, int tapeWidth)
        {
            return null;
        }

        /// <summary>
        /// Returns null, so callers reading workload figures from the result must check for null
        /// first.
        /// </summary>
        public IDeliveryTerminalWorkload CalculateDeliveryTerminalWorkload()
        {
            return null;
        }

        /// <summary>
        /// Only null is rejected. Empty service or operation names and an empty request array pass
        /// the checks and produce a null result. RegisterExternalOperation, by contrast, also
        /// rejects empty names.
        /// </summary>
        public byte[] CallExternalOperation(string serviceName, string operationName, byte[] request)
        {
            // The checks run in order, so when several arguments are null the exception names the
            // first one. For example, serviceName null and request null reports "serviceName".
            if (serviceName == null)
                throw new ArgumentNullException("serviceName");
            if (operationName == null)
                throw new ArgumentNullException("operationName");
            if (request == null)
                throw new ArgumentNullException("request");
            // Returns null rather than response bytes, even when every argument is valid.
            return null;
        }

        public TResponse CallExternalOperation<TRequest, TResponse>(int pluginModuleId, string serviceName, string operationName, TRequest request, ITerminal terminal = null, SerializationBinder binder = null, ISurrogateSelector surrogateSelector = null)
        {
            throw new NotImplementedException();
        }

        public byte[] CallExternalOperation(int pluginModuleId, string serviceName, string operationName, byte[] request, ITerminal terminal = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Accepts any arguments, including nulls, and changes nothing.
        /// </summary>
        public void CancelBill(ICredentials credentials, IOrder order)
        {
            
        }

        /// <summary>
        /// Validates credentials, then delivery, then cancelCause, and returns without further
        /// effect. When several arguments are null, the first in that order is the one reported.
        /// </summary>
        public void CancelNewDelivery(ICredentials credentials, IDeliveryOrder delivery, IDeliveryCancelCause cancelCause)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException("credentials");
            }
            if (delivery == null)
            {
                throw new ArgumentNullException("delivery");
            }
            if (cancelCause == null)
            {
                throw new ArgumentNullException("cancelCause");
            }
        }

        public void CancelNewDelivery(ICredentials credentials, IDeliveryOrder delivery, IDeliveryCancelCause cancelCause, string cancelComment)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Does nothing with its arguments. Null values are accepted without an exception.
        /// </summary>
        public void CancelNewDeliveryAndHideItemsFromOlap(ICredentials credentials, IDeliveryOrder delivery, IDeliveryCancelCause cancelCause)
        {
            
        }

        /// <summary>
        /// No effect for any reserve or reason, and null arguments are accepted.
        /// </summary>
        public void CancelReserve(ICredentials credentials, IReserve reserve, ReserveCancelReason reason)
        {
            
        }

        /// <summary>
        /// Returns true for every product and payment type pair, nulls included. Callers filtering
        /// payment types by this check keep all of them.
        /// </summary>
        public bool CanProductBePaidWithPaymentType(IProduct product, IPaymentType paymentType)
        {
            return true;
        }

        /// <summary>
        /// Ignores the id, comment and marks. A null Marks dictionary is accepted.
        /// </summary>
        public void ChangeDeliveryOpinion(Guid DeliveryId, string OpinionComment, IDictionary<Guid, int> Marks)
        {
            
        }

        public bool ChangeKitchenOrderItemsProcessingStatus(IKitchenOrder order, IReadOnlyList<IKitchenOrderCookingItem> cookingItems, IReadOnlyList<IKitchenOrderModifierItem> separateModifiers, KitchenOrderItemProcessingStatus newStatus)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Leaves the preliminary order unchanged. Null order or product lists raise nothing.
        /// </summary>
        public void ChangePreliminaryOrder(IPreliminaryOrder order, string newNumber, string newOriginName, IReadOnlyList<PreliminaryOrderItemProduct> newProducts)
        {
            
        }

        public bool CheckCanEditOrder(ICredentials credentials, IOrder order)
        {
            throw new NotImplementedException();
        }

        public bool CheckPermission(IUser user, string permissionCode, IRole role = null)
        {
            throw new NotImplementedException();
        }

        public bool CheckPermissions(IUser user, string[] permissionCodes, PermissionsCheckMode checkMode, IRole role = null)
        {
            throw new NotImplementedException();
        }

        public ProductsSellingRestrictions CheckProductsSellingRestrictions(ICredentials credentials, Dictionary<IProduct, decimal> productsAndAmount)
        {
            throw new NotImplementedException();
        }

        public void CloseCafeSession(ICredentials credentials)
        {
            throw new NotImplementedException();
        }

        public bool ClosePersonalSession(ICredentials credentials, IUser user = null)
        {
            throw new NotImplementedException();
        }

        public IDiscountCard CreateDiscountCard(string cardNumber, string ownerName, IPriceCategory priceCategory, IDiscountType discountType)
        {
            throw new NotImplementedException();
        }

        public IPreliminaryOrder CreatePreliminaryOrder(string number, string originName, IReadOnlyList<PreliminaryOrderItemProduct> products)
        {
            throw new NotImplementedException();
        }

        public void DeleteDonation(ICredentials credentials, IOrder order, IPaymentItem paymentItem)
        {
            throw new NotImplementedException();
        }

        public void DeleteOrder(ICredentials credentials, IOrder order)
        {
            throw new NotImplementedException();
        }

        public void DeleteOrderAndHideItemsFromOlap(ICredentials credentials, IOrder order)
        {
            throw new NotImplementedException();
        }

        public void DeletePreliminaryOrder(IPreliminaryOrder order)
        {
            throw new NotImplementedException();
        }

        public void EnablePreliminaryOrdersScreen()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null delegate is reported as ArgumentNullException("continuousOperation") before the
        /// method goes any further. The delegate is never invoked.
        /// </summary>
        public void ExecuteContinuousOperation(Action<IOperationService> continuousOperation)
        {
            if (continuousOperation == null)
            {
                throw new ArgumentNullException("continuousOperation");
            }
            throw new NotImplementedException();
        }

        public T ExecuteContinuousOperation<T>(Func<IOperationService, T> continuousOperation)
        {
            throw new NotImplementedException();
        }

        public Document FormatDocumentOnPrintingDevice(Guid printingDeviceId, Document documentMarkup)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IPaymentType> GetActivePaymentTypes(IPaymentProcessor processor)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProduct> GetActiveProducts()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IRemovalType> GetActiveRemovalTypes()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IStreet> GetActiveStreets()
        {
            throw new NotImplementedException();
        }

        public Guid GetAgentId()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IAllergenGroup> GetAllergenGroupsByOrderRootItem(IOrderRootItem orderRootItem)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IAllergenGroup> GetAllergenGroupsByProductIds(Guid[] productIds)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProduct> GetAllProducts()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IStreet> GetAllStreets()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<KitchenStatusInfo> GetAvailableKitchenStatuses(IRestaurantSection restaurantSection)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null cash register raises ArgumentNullException naming "cashRegister" first.
        /// </summary>
        public ICafeSession GetCafeSessionByCashRegister(ICashRegisterInfo cashRegister)
        {
            if (cashRegister == null)
            {
                throw new ArgumentNullException("cashRegister");
            }
            throw new NotImplementedException();
        }

        public ICafeSession GetCafeSessionById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ICafeSession> GetCafeSessions()
        {
            throw new NotImplementedException();
        }

        public ICashRegisterInfo GetCashRegisterInfoById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ICashRegisterInfo> GetCashRegisterInfos()
        {
            throw new NotImplementedException();
        }

        public ChangedEntities<IDeliveryOrder> GetChangedDeliveryOrders(int revisionFrom)
        {
            throw new NotImplementedException();
        }

        public ChangedEntities<IOrder> GetChangedOrders(int revisionFrom, bool excludeDeliveryOrders = false)
        {
            throw new NotImplementedException();
        }

        public ChangedEntities<IReserve> GetChangedReserves(int revisionFrom)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductGroup> GetChildGroupsByProductGroup(IProductGroup productGroup)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProduct> GetChildProductsByProductGroup(IProductGroup productGroup)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ICity> GetCities()
        {
            throw new NotImplementedException();
        }

        public ICity GetCityById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IClient GetClientById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IGroupModifier> GetCommonGroupModifiers(ICompoundItemTemplate compoundItemTemplate, IPriceCategory priceCategory)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IGroupModifier> GetCommonGroupModifiersByCompoundItemTemplate(ICompoundItemTemplate compoundItemTemplate)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISimpleModifier> GetCommonSimpleModifiers(ICompoundItemTemplate compoundItemTemplate, IPriceCategory priceCategory)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISimpleModifier> GetCommonSimpleModifiersByCompoundItemTemplate(ICompoundItemTemplate compoundItemTemplate)
        {
            throw new NotImplementedException();
        }

        public ICompoundItemTemplate GetCompoundItemTemplateById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ICompoundItemTemplate> GetCompoundItemTemplates()
        {
            throw new NotImplementedException();
        }

        public IConception GetConceptionById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IConception> GetConceptions()
        {
            throw new NotImplementedException();
        }

        public IUser GetCurrentUser()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IOrderType> GetDeletedOrderTypes()
        {
            throw new NotImplementedException();
        }

        public IDeliveryCancelCause GetDeliveryCancelCauseById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IDeliveryCancelCause> GetDeliveryCancelCauses()
        {
            throw new NotImplementedException();
        }

        public IDeliveryOrder GetDeliveryOrderById(Guid id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A call with no arguments binds to this parameterless overload, not to the one below,
        /// because C# prefers the candidate that fills no default parameters.
        /// </summary>
        public IReadOnlyList<IDeliveryOrder> GetDeliveryOrders()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reached only when includeDeleted is passed explicitly. A call with no arguments binds to
        /// the parameterless overload above.
        /// </summary>
        public IReadOnlyList<IDeliveryOrder> GetDeliveryOrders(bool includeDeleted = false)
        {
            throw new NotImplementedException();
        }

        public IRestaurantSection GetDeliverySection()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductSize> GetDisabledSizesByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IDiscountCard GetDiscountCardById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IDiscountCard> GetDiscountCards()
        {
            throw new NotImplementedException();
        }

        public IDiscountType GetDiscountTypeById(Guid id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds a new list on every call: five entries with random city names, then one fixed
        /// entry named "SailPlay", six in all. Only Name is assigned, so the other members of each
        /// DiscountType keep whatever its constructor leaves.
        /// </summary>
        public IReadOnlyList<IDiscountType> GetDiscountTypes()
        {
            // Times runs the lambda five times and ignores the index i. Names come from a random
            // city generator, so they can repeat within one list and change between calls.
            var types = Faker.Extensions.EnumerableExtensions.Times(5, i => new DiscountType()
            {
                Name = RandomValueGen.GetRandomCityName(),
            }).ToList();

            // The fixed entry is appended after the random ones, so it is the last element (index
            // 5). Lookups by the name "SailPlay" find it on every call.
            types.Add(new DiscountType()
            {
                Name = "SailPlay"
            });

            // The List<DiscountType> is returned as IReadOnlyList<IDiscountType>. Because each
            // call creates a new list, changes a caller makes to one result never show up in
            // another.
            return types;
        }

        public IReadOnlyList<IDonationType> GetDonationTypesCompatibleWith(IOrder order)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyDictionary<string, IReadOnlyList<string>> GetExternalOperations()
        {
            throw new NotImplementedException();
        }

        public IFrontDeliverySettings GetFrontDeliverySettings()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IGroupModifier> GetGroupModifiers(IProduct product, IPriceCategory priceCategory)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IGroupModifier> GetGroupModifiersByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public HierarchicalMenu GetHierarchicalMenu()
        {
            throw new NotImplementedException();
        }

        public Guid GetHostAgentId()
        {
            throw new NotImplementedException();
        }

        public IDeliverySettings GetHostDeliverySettings()
        {
            throw new NotImplementedException();
        }

        public IRestaurant GetHostRestaurant()
        {
            throw new NotImplementedException();
        }

        public CultureInfo GetHostTerminalCultureInfo()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IPointOfSale> GetHostTerminalPointsOfSale()
        {
            throw new NotImplementedException();
        }

        public IHostTerminalSettings GetHostTerminalSettings()
        {
            throw new NotImplementedException();
        }

        public ITerminalsGroup GetHostTerminalsGroup()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProduct> GetInactiveProducts()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IRestaurantSection> GetIncludedInMenuSectionsByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IKitchenOrder GetKitchenOrderById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IKitchenOrder> GetKitchenOrders()
        {
            throw new NotImplementedException();
        }

        public IMarketingSource GetMarketingSourceById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IMarketingSource> GetMarketingSources()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null order raises ArgumentNullException naming "Order", with the parameter's
        /// capitalised spelling.
        /// </summary>
        public IReadOnlyList<IAppliedDiscountItem> GetOrderAppliedDiscounts(IOrder Order)
        {
            if (Order == null)
            {
                throw new ArgumentNullException("Order");
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns a Moq proxy of IOrder with only Id and Items configured. Every call creates a
        /// new mock, so two results for the same id are distinct objects with different item data.
        /// </summary>
        public IOrder GetOrderById(Guid id)
        {

            // Default Moq behaviour is loose, so IOrder members that are not set up below return
            // Moq's default values instead of throwing.
            var item = new Mock<IOrder>();
            // The Id getter echoes the argument, so GetOrderById(x).Id equals x for any Guid,
            // including Guid.Empty.
            item.SetupGet(i => i.Id)
                .Returns(id);

            // Returns(value) evaluates the list once, during setup. Reading Items twice on the
            // same order therefore yields the same five items, while a new GetOrderById call
            // yields a fresh set.
            item.SetupGet(i => i.Items)
                .Returns(
                    Faker.Extensions.EnumerableExtensions
                        .Times(5,
                            i => new OrderRootItem()
                            {
                                Deleted = RandomValueGen.GetRandomBoolean(),
                                Id = Guid.NewGuid(),
                                Amount = RandomValueGen.GetRandomDecimal(1, 10),
                                Price = RandomValueGen.GetRandomDecimal(100, 10000),
                                Product = new Product()
                                {
                                    Id = Guid.NewGuid(),
                                }
                                
                            }).ToList()
                );
            
            // Object is the IOrder proxy that the setups above configure.
            return item.Object;
        }


        public IReadOnlyList<IReadOnlyList<IOrderCookingItem>> GetOrderItemProductGroups(IOrder order)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A call with no arguments binds here rather than to the two-parameter overload below,
        /// since C# prefers the candidate that needs no default arguments.
        /// </summary>
        public IReadOnlyList<IOrder> GetOrders()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Chosen only when at least one of includeDeleted or excludeDeliveryOrders is passed
        /// explicitly.
        /// </summary>
        public IReadOnlyList<IOrder> GetOrders(bool includeDeleted = false, bool excludeDeliveryOrders = false)
        {
            throw new NotImplementedException();
        }

        public IOrderType GetOrderTypeById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IOrderType> GetOrderTypes()
        {
            throw new NotImplementedException();
        }

        public byte[] GetOrganizationFingerprint()
        {
            throw new NotImplementedException();
        }

        public IProductGroup GetParentByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IProductGroup GetParentByProductGroup(IProductGroup productGroup)
        {
            throw new NotImplementedException();
        }

        public IPastOrder GetPastOrder(Guid orderId, int orderNumber)
        {
            throw new NotImplementedException();
        }

        public string GetPaymentSystemKey(IPaymentType paymentType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null payment type raises ArgumentNullException naming "paymentType" before anything
        /// else runs.
        /// </summary>
        public string GetPaymentSystemName(IPaymentType paymentType)
        {
            if (paymentType == null)
            {
                throw new ArgumentNullException("paymentType");
            }
            throw new NotImplementedException();
        }

        public IPaymentType GetPaymentTypeById(Guid id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Mirrors GetDiscountTypes: a new list of five PaymentType entries with random city names,
        /// followed by one named "SailPlay", six entries per call.
        /// </summary>
        public IReadOnlyList<IPaymentType> GetPaymentTypes()
        {
            // The index i is unused, and random names may coincide within one list. Callers should
            // not key on Name, except for the fixed final entry.
            var types = Faker.Extensions.EnumerableExtensions.Times(5, i => new PaymentType()
            {
                Name = RandomValueGen.GetRandomCityName(),
            }).ToList();

            // Appended last, so GetPaymentTypes()[5].Name is "SailPlay" on every call, whatever
            // names the random entries received.
            types.Add(new PaymentType()
            {
                Name = "SailPlay"
            });

            return types;
        }

        public IReadOnlyList<IPaymentType> GetPaymentTypesToPayOutOnUser()
        {
            throw new NotImplementedException();
        }

        public IPointOfSale GetPointOfSaleById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IPreliminaryOrder GetPreliminaryOrderById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IPreliminaryOrder> GetPreliminaryOrders()
        {
            throw new NotImplementedException();
        }

        public decimal GetPrice(IProduct product, IProductSize productSize, IPriceCategory priceCategory, DateTime pricingTime)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IPriceCategory> GetPriceCategories()
        {
            throw new NotImplementedException();
        }

        public IPriceCategory GetPriceCategoryById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IProduct GetProductByBarcode(string barcode, bool includeDeleted = false)
        {
            throw new NotImplementedException();
        }

        public IProduct GetProductById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductCategory> GetProductCategories()
        {
            throw new NotImplementedException();
        }

        public IProductCategory GetProductCategoryById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IProductGroup GetProductGroupById(Guid id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null group raises ArgumentNullException naming "productGroup" before any image work.
        /// </summary>
        public byte[] GetProductGroupMenuImage(IProductGroup productGroup)
        {
            if (productGroup == null)
                throw new ArgumentNullException("productGroup");
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductGroup> GetProductGroups()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null product raises ArgumentNullException naming "product" first.
        /// </summary>
        public byte[] GetProductMenuImage(IProduct product)
        {
            if (product == null)
                throw new ArgumentNullException("product");
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProduct> GetProducts()
        {
            throw new NotImplementedException();
        }

        public IProductScale GetProductScaleById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductScale> GetProductScales()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductSize> GetProductScaleSizes(IProductScale productScale)
        {
            throw new NotImplementedException();
        }

        public IProductSize GetProductSizeById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductSize> GetProductSizes()
        {
            throw new NotImplementedException();
        }

        public Dictionary<IProduct, decimal> GetProductsRemainingAmounts()
        {
            throw new NotImplementedException();
        }

        public IProductStocksList GetProductStocksListById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductStocksList> GetProductStocksLists()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IQuickMenuPage> GetQuickMenu(IRestaurantSection restaurantSection, DayOfWeek dayOfWeek)
        {
            throw new NotImplementedException();
        }

        public Document GetReceiptMarkup(ChequeTask chequeTask, CashRegisterChequeExtensions chequeExtensions, ICashRegisterInfo cashRegister)
        {
            throw new NotImplementedException();
        }

        public IRegion GetRegionById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IRegion> GetRegions()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IDeliveryOrder> GetRelatedDeliveryOrders(IDeliveryOrder delivery)
        {
            throw new NotImplementedException();
        }

        public IRemovalType GetRemovalTypeById(Guid id)
        {
            throw new NotImplementedException();
        }

        public Document GetReportMarkupById(string reportId, ICashRegisterInfo cashRegister)
        {
            throw new NotImplementedException();
        }

        public IPrinterRef GetReportPrinter()
        {
            throw new NotImplementedException();
        }

        public IReserve GetReserveById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IReserve> GetReserves()
        {
            throw new NotImplementedException();
        }

        public IRestaurantSection GetRestaurantSectionById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IRestaurantSection> GetRestaurantSections()
        {
            throw new NotImplementedException();
        }

        public IRole GetRoleById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IRole> GetRoles()
        {
            throw new NotImplementedException();
        }

        public ISectionSchema GetSectionSchemaById(Guid id)
        {
            throw new NotImplementedException();
        }

        public ISectionSchema GetSectionSchemaByRestaurantSection(IRestaurantSection restaurantSection)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISectionSchema> GetSectionSchemas()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Checks Order, then DiscountItem. If both are null, the exception names "Order".
        /// </summary>
        public ISelectiveDiscountItemSettings GetSelectiveDiscountItemSettings(IOrder Order, IDiscountItem DiscountItem)
        {
            if (Order == null)
            {
                throw new ArgumentNullException("Order");
            }
            if (DiscountItem == null)
            {
                throw new ArgumentNullException("DiscountItem");
            }
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISimpleModifier> GetSimpleModifiers(IProduct product, IPriceCategory priceCategory)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISimpleModifier> GetSimpleModifiersByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IGroupModifier> GetSplittableGroupModifiers(ICompoundItemTemplate compoundItemTemplate, IPriceCategory priceCategory)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IGroupModifier> GetSplittableGroupModifiersByCompoundItemTemplate(ICompoundItemTemplate compoundItemTemplate)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISimpleModifier> GetSplittableSimpleModifiers(ICompoundItemTemplate compoundItemTemplate, IPriceCategory priceCategory)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISimpleModifier> GetSplittableSimpleModifiersByCompoundItemTemplate(ICompoundItemTemplate compoundItemTemplate)
        {
            throw new NotImplementedException();
        }

        public IStreet GetStreetById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IRole GetStrictAccordanceToScheduleUserRole(IUser user)
        {
            throw new NotImplementedException();
        }

        public ISurveyItem GetSurveyItemById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISurveyItem> GetSurveyItems()
        {
            throw new NotImplementedException();
        }

        public ITable GetTableById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ITable> GetTables()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ITaxCategory> GetTaxCategories()
        {
            throw new NotImplementedException();
        }

        public ITaxCategory GetTaxCategoryById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ITemplatedModifierParams> GetTemplatedModifiersParamsByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public ITerminal GetTerminalById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ITerminal> GetTerminals()
        {
            throw new NotImplementedException();
        }

        public ITerminalsGroup GetTerminalsGroupById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IPointOfSale> GetTerminalsGroupPointsOfSale(ITerminalsGroup terminalsGroup)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IRestaurantSection> GetTerminalsGroupRestaurantSections(ITerminalsGroup terminalsGroup)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ITerminalsGroup> GetTerminalsGroups()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ITerminal> GetTerminalsGroupTerminals(ITerminalsGroup terminalsGroup)
        {
            throw new NotImplementedException();
        }

        public ITransportSettings GetTransportSettings()
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IDeliveryOrder> GetUpdatedDeliveryOrders(int revisionFrom)
        {
            throw new NotImplementedException();
        }

        public IUser GetUser(ICredentials credentials)
        {
            throw new NotImplementedException();
        }

        public IUser GetUserById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IRole> GetUserRoles(IUser user)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IUser> GetUsers()
        {
            throw new NotImplementedException();
        }

        public bool IsActiveForDeliveries(IDiscountType discountType)
        {
            throw new NotImplementedException();
        }

        public bool IsAllCafeSessionsClosed()
        {
            throw new NotImplementedException();
        }

        public bool IsAllCafeSessionsOpen()
        {
            throw new NotImplementedException();
        }

        public bool IsDeliveryActive()
        {
            throw new NotImplementedException();
        }

        public bool IsDeliveryConfirmationActive()
        {
            throw new NotImplementedException();
        }

        public bool IsMultiCashRegisterConfiguration()
        {
            throw new NotImplementedException();
        }

        public bool IsOrderHasVatInvoice(Guid orderId)
        {
            throw new NotImplementedException();
        }

        public bool IsProductSellingRestricted(IProduct product)
        {
            throw new NotImplementedException();
        }

        public CheckSplitResultDto NeedToSplitOrderBeforePayment(IOrder order)
        {
            throw new NotImplementedException();
        }

        public void OpenCafeSession(ICredentials credentials)
        {
            throw new NotImplementedException();
        }

        public bool OpenPersonalSession(ICredentials credentials, IRole role = null, IUser user = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A two-argument PayOrder call binds to this overload rather than to the one with the
        /// optional cheque info. The checks run credentials first, then order.
        /// </summary>
        public void PayOrder(ICredentials credentials, IOrder order)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException("credentials");
            }
            if (order == null)
            {
                throw new ArgumentNullException("order");
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reached only when chequeAdditionalInfo is passed explicitly. This overload checks no
        /// arguments.
        /// </summary>
        public void PayOrder(ICredentials credentials, IOrder order, ChequeAdditionalInfo chequeAdditionalInfo = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Although sum is nullable, a null sum raises ArgumentNullException("sum") after the
        /// credentials, order and paymentType checks. A caller passing a plain decimal binds to the
        /// overload below instead, because the identity conversion to decimal beats the conversion
        /// to decimal?.
        /// </summary>
        public void PayOrderAndPayOutOnUser(ICredentials credentials, IOrder order, IPaymentType paymentType, decimal? sum)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException("credentials");
            }
            if (order == null)
            {
                throw new ArgumentNullException("order");
            }
            if (paymentType == null)
            {
                throw new ArgumentNullException("paymentType");
            }
            if (!sum.HasValue)
            {
                throw new ArgumentNullException("sum");
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Receives calls whose sum is a non-nullable decimal, with or without cheque info. No
        /// arguments are validated here.
        /// </summary>
        public void PayOrderAndPayOutOnUser(ICredentials credentials, IOrder order, IPaymentType paymentType, decimal sum, ChequeAdditionalInfo chequeAdditionalInfo = null)
        {
            throw new NotImplementedException();
        }

        public void PrepareDeliveryForSending(ICredentials credentials, IDeliveryOrder delivery, bool throwOnChanges = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A two-argument Print call binds here, not to the overload with checkIsCompleted. A null
        /// printer is reported before a null document.
        /// </summary>
        public bool Print(IPrinterRef printer, Document document)
        {
            if (printer == null)
            {
                throw new ArgumentNullException("printer");
            }
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Used when checkIsCompleted is supplied. This overload checks no arguments.
        /// </summary>
        public bool Print(IPrinterRef printer, Document document, bool checkIsCompleted = false)
        {
            throw new NotImplementedException();
        }

        public void PrintBanquet(ICredentials credentials, IReserve banquet)
        {
            throw new NotImplementedException();
        }

        public void PrintBillCheque(ICredentials credentials, IOrder order, PrinterSelectionMode printerSelectionMode = PrinterSelectionMode.ByOrderType)
        {
            throw new NotImplementedException();
        }

        public void PrintDeliveryBill(ICredentials credentials, IDeliveryOrder delivery)
        {
            throw new NotImplementedException();
        }

        public void PrintOrderItems(ICredentials credentials, IOrder order, IReadOnlyList<IOrderCookingItem> orderItems)
        {
            throw new NotImplementedException();
        }

        public void PrintReceiptCheque(Guid cashRegisterId, Document document)
        {
            throw new NotImplementedException();
        }

        public void PrintTableReservedCheque(ICredentials credentials, IReserve reserve)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// All four arguments are checked in order. Because chequeAdditionalInfo is also checked, a
        /// call that leaves it at its default of null raises
        /// ArgumentNullException("chequeAdditionalInfo"). A call through this class with exactly
        /// four arguments binds to this overload.
        /// </summary>
        public void ProcessPrepay(ICredentials credentials, IOrder order, IPaymentItem paymentItem, ChequeAdditionalInfo chequeAdditionalInfo = null)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException("credentials");
            }
            if (order == null)
            {
                throw new ArgumentNullException("order");
            }
            if (paymentItem == null)
            {
                throw new ArgumentNullException("paymentItem");
            }
            if (chequeAdditionalInfo == null)
            {
                throw new ArgumentNullException("chequeAdditionalInfo");
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Takes the extra organization details. No arguments are checked here, so null cheque info
        /// is not rejected in this overload.
        /// </summary>
        public void ProcessPrepay(ICredentials credentials, IOrder order, IPaymentItem paymentItem, ChequeAdditionalInfo chequeAdditionalInfo = null, OrganizationDetailsInfo organizationDetailsInfo = null)
        {
            throw new NotImplementedException();
        }

        public IDisposable RegisterBeforePrintDocumentHandler(Func<(Guid, Document), TextDocumentExtensions> callback)
        {
            throw new NotImplementedException();
        }

        public IDisposable RegisterCashRegisterFactory(ICashRegisterFactory cashRegisterFactory)
        {
            throw new NotImplementedException();
        }

        public IDisposable RegisterChequeTaskProcessor(IChequeTaskProcessor chequeTaskProcessor)
        {
            throw new NotImplementedException();
        }

        public IDisposable RegisterCustomRoundingHandler(Func<IOrder, decimal> callback)
        {
            throw new NotImplementedException();
        }

        public IDisposable RegisterExternalCourierServicesProvider(string providerId, Func<(Guid Id, string Name)[]> getServicesCallback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike CallExternalOperation, the name checks use IsNullOrEmpty, so "" is rejected as
        /// well as null. The second ArgumentException argument sets ParamName to the offending
        /// parameter. serviceName is checked before operationName.
        /// </summary>
        public IDisposable RegisterExternalOperation(string serviceName, string operationName, Func<byte[], byte[]> callback)
        {
            if (string.IsNullOrEmpty(serviceName))
            {
                throw new ArgumentException("\"serviceName\" не может быть неопределенным или пустым.", "serviceName");
            }
            if (string.IsNullOrEmpty(operationName))
            {
                throw new ArgumentException("\"operationName\" не может быть неопределенным или пустым.", "operationName");
            }
            // The callback is checked only after both names pass. A call with an empty serviceName
            // and a null callback therefore reports "serviceName".
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            throw new NotImplementedException();
        }

        public IDisposable RegisterExternalOperation<TRequest, TResponse>(string serviceName, string operationName, Func<(TRequest obj, string clientType, int clientId, Guid terminalId), TResponse> callback, SerializationBinder binder = null, ISurrogateSelector surrogateSelector = null)
        {
            throw new NotImplementedException();
        }

        public IDisposable RegisterExternalOperation(string serviceName, string operationName, Func<(byte[] content, string clientType, int clientId, Guid terminalId), byte[]> callback)
        {
            throw new NotImplementedException();
        }

        public IDisposable RegisterPaymentSystem(IPaymentProcessor paymentProcessor, bool canProcessPaymentReturnWithoutOrder = false)
        {
            throw new NotImplementedException();
        }

        public IDisposable RegisterScaleFactory(IScaleFactory scaleFactory)
        {
            throw new NotImplementedException();
        }

        public bool RemoveOrderClient(ICredentials credentials, IOrder order, IClient client)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IClient> SearchClients(
            ICredentials credentials,
            string query,
            SearchType searchType = SearchType.ByWholeWords,
            ClientFields fields = ClientFields.Name | ClientFields.Phone | ClientFields.Email | ClientFields.Barcode | ClientFields.MagneticCardNumber | ClientFields.CustomCardNumber)
        {
            throw new NotImplementedException();
        }

        public IDiscountCard SearchDiscountCardByNumber(string cardNumber)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IStreet> SearchStreets(string query, SearchType searchType = SearchType.ByWholeWords, StreetFields fields = StreetFields.Name, IReadOnlyList<ICity> cities = null)
        {
            throw new NotImplementedException();
        }

        public void SendDelivery(ICredentials credentials, IDeliveryOrder delivery)
        {
            throw new NotImplementedException();
        }

        public void SendHrsCardTransactionToServer(Guid orderId, string guestName, string guestId, string roomNumber)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IOrder> SplitOrderBetweenCashRegisters(ICredentials credentials, IOrder order)
        {
            throw new NotImplementedException();
        }

        public void StartCourseCooking(ICredentials credentials, IOrder order, OrderItemCourse course)
        {
            throw new NotImplementedException();
        }

        public void StartProductsCooking(ICredentials credentials, IOrder order, IReadOnlyList<IOrderCookingItem> products)
        {
            throw new NotImplementedException();
        }

        public void StartService(ICredentials credentials, IOrder order, IOrderServiceItem service)
        {
            throw new NotImplementedException();
        }

        public void StopService(ICredentials credentials, IOrder order, IOrderServiceItem service)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns a new, unconfigured Moq proxy each time. The edit session is never read or
        /// applied, and every member of the result returns Moq's default values.
        /// </summary>
        public ISubmittedEntities SubmitChanges(ICredentials credentials, IEditSession editSession)
        {
            return new Mock<ISubmittedEntities>().Object;
        }

        public void TryEditCurrentOrder(Action<(IOrder, IOperationService, IViewManager)> callback)
        {
            throw new NotImplementedException();
        }

        public IPrinterRef TryGetBillPrinter(IRestaurantSection section = null, bool checkIsConfigured = false)
        {
            throw new NotImplementedException();
        }

        public ICafeSession TryGetCafeSessionByCashRegister(ICashRegisterInfo cashRegister)
        {
            throw new NotImplementedException();
        }

        public ICafeSession TryGetCafeSessionById(Guid id)
        {
            throw new NotImplementedException();
        }

        public ICashRegisterInfo TryGetCashRegisterInfoById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductGroup> TryGetChildGroupsByProductGroup(IProductGroup productGroup)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProduct> TryGetChildProductsByProductGroup(IProductGroup productGroup)
        {
            throw new NotImplementedException();
        }

        public ICity TryGetCityById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IClient TryGetClientById(Guid id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// IsNullOrWhiteSpace rejects null, "" and blank input such as "   " with an
        /// ArgumentException whose ParamName is "phone".
        /// </summary>
        public IClient TryGetClientByPhone(string phone)
        {
            if (string.IsNullOrWhiteSpace(phone))
            {
                throw new ArgumentException("\"phone\" не может быть пустым или содержать только пробел.", "phone");
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the overload above, this one does not validate the phone text.
        /// </summary>
        public IClient TryGetClientByPhone(ICredentials credentials, string phone)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IGroupModifier> TryGetCommonGroupModifiersByCompoundItemTemplate(ICompoundItemTemplate compoundItemTemplate)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISimpleModifier> TryGetCommonSimpleModifiersByCompoundItemTemplate(ICompoundItemTemplate compoundItemTemplate)
        {
            throw new NotImplementedException();
        }

        public ICompoundItemTemplate TryGetCompoundItemTemplateById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IConception TryGetConceptionById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IDeliveryCancelCause TryGetDeliveryCancelCauseById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IDeliveryOrder TryGetDeliveryOrderById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IProductSize> TryGetDisabledSizesByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IDiscountCard TryGetDiscountCardById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IDiscountType TryGetDiscountTypeById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IPrinterRef TryGetDocumentPrinter(IRestaurantSection section = null, bool checkIsConfigured = false)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IGroupModifier> TryGetGroupModifiersByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IRestaurantSection> TryGetIncludedInMenuSectionsByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IKitchenOrder TryGetKitchenOrderById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IMarketingSource TryGetMarketingSourceById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IOrder TryGetOrderById(Guid id)
        {
            throw new NotImplementedException();
        }

        public string TryGetOrderExternalDataByKey(Guid orderId, string key)
        {
            throw new NotImplementedException();
        }

        public string TryGetOrderExternalDataByKey(IOrder order, string key)
        {
            throw new NotImplementedException();
        }

        public IOrderType TryGetOrderTypeById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IProductGroup TryGetParentByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IProductGroup TryGetParentByProductGroup(IProductGroup productGroup)
        {
            throw new NotImplementedException();
        }

        public IPaymentType TryGetPaymentTypeById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IPointOfSale TryGetPointOfSaleById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IPreliminaryOrder TryGetPreliminaryOrderById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IPriceCategory TryGetPriceCategoryById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IProduct TryGetProductById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IProductCategory TryGetProductCategoryById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IProductGroup TryGetProductGroupById(Guid id)
        {
            throw new NotImplementedException();
        }

        public byte[] TryGetProductGroupMenuImage(IProductGroup productGroup)
        {
            throw new NotImplementedException();
        }

        public byte[] TryGetProductMenuImage(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IProductScale TryGetProductScaleById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IProductSize TryGetProductSizeById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IProductStocksList TryGetProductStocksListById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IPrinterRef TryGetReceiptChequePrinter(bool checkIsConfigured = false)
        {
            throw new NotImplementedException();
        }

        public IRegion TryGetRegionById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IRemovalType TryGetRemovalTypeById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReserve TryGetReserveByExternalId(Guid externalId)
        {
            throw new NotImplementedException();
        }

        public IReserve TryGetReserveById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IRestaurantSection TryGetRestaurantSectionById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IRole TryGetRoleById(Guid id)
        {
            throw new NotImplementedException();
        }

        public ISectionSchema TryGetSectionSchemaById(Guid id)
        {
            throw new NotImplementedException();
        }

        public ISectionSchema TryGetSectionSchemaByRestaurantSection(IRestaurantSection restaurantSection)
        {
            throw new NotImplementedException();
        }

        public ISelectiveDiscountItemSettings TryGetSelectiveDiscountItemSettings(IOrder Order, IDiscountItem DiscountItem)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISimpleModifier> TryGetSimpleModifiersByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<IGroupModifier> TryGetSplittableGroupModifiersByCompoundItemTemplate(ICompoundItemTemplate compoundItemTemplate)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ISimpleModifier> TryGetSplittableSimpleModifiersByCompoundItemTemplate(ICompoundItemTemplate compoundItemTemplate)
        {
            throw new NotImplementedException();
        }

        public IPrinterRef TryGetStickerPrinter(IRestaurantSection section = null, bool checkIsConfigured = false)
        {
            throw new NotImplementedException();
        }

        public IStreet TryGetStreetById(Guid id)
        {
            throw new NotImplementedException();
        }

        public ISurveyItem TryGetSurveyItemById(Guid id)
        {
            throw new NotImplementedException();
        }

        public ITable TryGetTableById(Guid id)
        {
            throw new NotImplementedException();
        }

        public ITaxCategory TryGetTaxCategoryById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyList<ITemplatedModifierParams> TryGetTemplatedModifiersParamsByProduct(IProduct product)
        {
            throw new NotImplementedException();
        }

        public ITerminal TryGetTerminalById(Guid id)
        {
            throw new NotImplementedException();
        }

        public ITerminalsGroup TryGetTerminalsGroupById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IUser TryGetUserById(Guid id)
        {
            throw new NotImplementedException();
        }

        public IDiscountCard UpdateDiscountCard(Guid id, string ownerName, IPriceCategory priceCategory, IDiscountType cardDiscountType)
        {
            throw new NotImplementedException();
        }

        public void UpdatePaymentScreenButtonState(Guid buttonId, string caption = null, bool? isChecked = null, bool? isEnabled = null, string iconGeometry = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Implemented explicitly because a public GetExternalOperations with a dictionary result
        /// already exists, and C# cannot declare two members that differ only in return type.
        /// ((IOperationService)svc).GetExternalOperations() reaches this method, while
        /// svc.GetExternalOperations() reaches the dictionary version.
        /// </summary>
        IReadOnlyList<(int, string, string)> IOperationService.GetExternalOperations()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// As an explicit interface member, this is reachable only through an IOperationService
        /// reference, not through a variable typed as this class.
        /// </summary>
        ITerminal IOperationService.GetHostTerminal()
        {
            throw new NotImplementedException();
        }
    }
}

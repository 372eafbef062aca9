/*
 * Backs the PayMe payment window for one order: keypad commands build a local phone number in
 * Phone, and their predicates read it to allow or block further input and payment. PayCommand
 * pings the configured PayMe server, and on success queues a SendData for the order with the
 * number and Service.PayMe, shows a notice and switches to the payment waiting view. On a failed
 * ping, or through BackCommand, control returns to the action selector for the same order. The
 * Guid constructor must be used for the payment flow, since it alone sets the order id, logger and
 * shown total.
 */
using LogManager;

using Ninject;
using NinjectKernel;
using NinjectKernel.Wrappers;

using PayMeRestClients;
using PayMeRestClients.Enums;
using PayMeRestClients.Queues;
using PayMeRestClients.Queues.Models;

using System;
using System.Collections.Generic;

using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

using ConfigManager;
using ConfigManager.Models;



namespace PayMePlugin.Views.PayMePayment
{
    /// <summary>
    /// Property setters go through the inherited OnPropertyChanged, so the window's bindings see
    /// each change to Phone and Sum.
    /// </summary>
    public class PayMePaymentViewModel : BaseViewModel
    {
        public const string FailPaymeConnectionMessage =
            "Оплата PayMe временно недоступна. Попробуйте еще раз или предложите гостю другой способ оплаты.";
        public const string WithoutPaymeMessage = "Заказ был отложен без применения PayMe";
        public const string ErrorMessage =
            "При работе c плагином PayMe произошла непредвиденная ошибка, пожалуйста обратитесь к техническому специалисту";

        /// <summary>
        /// Local phone part without the "+998" prefix.
        /// </summary>
        public const int PhoneNumberMaxSize = 9;

        /// <summary>
        /// Assigned only in the Guid constructor and read only inside the catch blocks of
        /// PayCommand and BackCommand.
        /// </summary>
        private readonly ILogger Logger;
        /// <summary>
        /// One id ties together the order lookup, the queued SendData and both view switches.
        /// </summary>
        private readonly Guid OrderId;

        /// <summary>
        /// Starts empty rather than null, so the Length checks in every command predicate work
        /// before any digit is typed.
        /// </summary>
        private string _phone = string.Empty;
        /// <summary>
        /// Номер телефона
        /// </summary>
        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                // Every command goes through this setter, so each keypress, backspace or clear
                // refreshes the bound phone display.
                OnPropertyChanged(nameof(Phone));
            }
        }

        private decimal _sum;
        /// <summary>
        /// Set once by the Guid constructor from the order's ResultSum and shown to the cashier as
        /// the amount to pay.
        /// </summary>
        public decimal Sum
        {
            get { return _sum; }
            set {
                _sum = value;
                OnPropertyChanged(nameof(Sum));
            }
        }

        public RelayCommand AddNumberCommand
        {
            get =>
                new RelayCommand((num) => {
                    // The keypad sends each digit as the command parameter; the predicate stops
                    // input at PhoneNumberMaxSize characters.
                    Phone += num.ToString();
                    Console.WriteLine(Phone);
                },
                (num) => {
                    return Phone.Length < PhoneNumberMaxSize;
                });
        }

        public RelayCommand BackspaceCommand
        {
            get =>
                new RelayCommand((o) => {
                    // Only reachable when Phone is not empty, so the index Length - 1 is never
                    // negative.
                    Phone = Phone.Remove(Phone.Length - 1, 1);
                    Console.WriteLine(Phone);
                },
                (o) => {
                    return Phone.Length > 0;
                });
        }

        /// <summary>
        /// Empties the whole number in one step and is disabled while there is nothing to clear.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get =>
                new RelayCommand((o) => {
                    Phone = string.Empty;
                    Console.WriteLine(Phone);
                },
                (o) => {
                    return Phone.Length > 0;
                });
        }

        public RelayCommand PayCommand
        {
            get => new RelayCommand((view) => {
                // Services are resolved on every execution and before the try block, so a failure
                // to resolve them is not turned into the error message below.
                IOperationService operationService = PluginDIController.Kernel.Get<IOperationService>();
                IPayMeConfig payMeConfig = ConfigDIController.Kernel.Get<IPayMeConfig>();
                IPing pingService = PluginDIController.Kernel.Get<IPing>();
                try
                {
                    // A reachability check on the configured server comes first; on failure
                    // nothing is queued and the cashier returns to the action selector with a
                    // 10-second error.
                    if (pingService.Send(payMeConfig.Server).Status != System.Net.NetworkInformation.IPStatus.Success)
                    {
                        operationService.AddErrorMessage(
                             FailPaymeConnectionMessage,
                             Ci.PluginName,
                             TimeSpan.FromSeconds(10)
                         );

                        WindowDIController.ShowActionSelectorView(OrderId);
                    }
                    else
                    {
                        // An empty phone is still queued, with an empty Phone field; a full number
                        // gets the prefix, e.g. "901234567" becomes "+998901234567".
                        if (_phone.Length == 0)
                        {
                            // Both branches build the same SendData apart from Phone; OrderId and
                            // Service.PayMe do not depend on whether a number was entered.
                            ISendQueue sendQueue = ClientsDIController.Kernel.Get<ISendQueue>();
                            sendQueue.Enqueue(
                                new SendData
                                {
                                    OrderId = OrderId,
                                    Phone = string.Empty,
                                    Service = Service.PayMe
                                }
                            );
                        }
                        else
                        {
                            ISendQueue sendQueue = ClientsDIController.Kernel.Get<ISendQueue>();
                            sendQueue.Enqueue(
                                new SendData
                                {
                                    OrderId = OrderId,
                                    Phone = "+998" + this._phone,
                                    Service = Service.PayMe
                                }
                            );
                        }

                        // Reached only after the item was queued without an exception; the notice
                        // stays for 5 seconds.
                        operationService.AddNotificationMessage(
                            "Заказ отложен как требующий оплаты PayMe",
                            Ci.PluginName,
                            TimeSpan.FromSeconds(5)
                        );

                        // The order then waits on the waiting view instead of returning to the
                        // action selector.
                        WindowDIController.ShowPaymentWaitingView(OrderId);
                    }
                }
                catch (Exception exception)
                {
                    // Any exception from the ping, the queue or a view switch ends here: the
                    // cashier gets the generic 10-second error, no further view is opened by this
                    // command, and the exception is logged.
                    operationService.AddErrorMessage(
                            ErrorMessage,
                            Ci.PluginName,
                            TimeSpan.FromSeconds(10)
                        );

                    Logger.Error(exception, exception.Message);
                }
            },
            (view) =>
            {
                // Payment is allowed with either no number or a complete 9-digit one, never a
                // partial number.
                return Phone.Length == PhoneNumberMaxSize || Phone.Length == 0;
            });
        }

        public RelayCommand BackCommand
        {
            // Goes back to the action selector for the same order without pinging or queuing
            // anything.
            get => new RelayCommand((view) => {
                IOperationService operationService = PluginDIController.Kernel.Get<IOperationService>();
                try
                {
                    WindowDIController.ShowActionSelectorView(OrderId);
                }
                catch (Exception exception)
                {
                    // Failures while switching views are reported with the same generic error and
                    // logging as in PayCommand.
                    operationService.AddErrorMessage(
                            ErrorMessage,
                            Ci.PluginName,
                            TimeSpan.FromSeconds(10)
                        );

                    Logger.Error(exception, exception.Message);
                }
            }
            );
        }

        /// <summary>
        /// Leaves Logger and OrderId unset; only the Guid overload prepares the model for
        /// PayCommand and BackCommand.
        /// </summary>
        public PayMePaymentViewModel()
        {

        }

        /// <summary>
        /// Chains to the parameterless constructor, then sets the logger, the order id and the
        /// total, in that order.
        /// </summary>
        public PayMePaymentViewModel(Guid orderId) : this()
        {
            this.Logger = LogDIController.GetLogger(nameof(PayMePaymentViewModel));

            this.OrderId = orderId;

            IOperationService operationService = PluginDIController.Kernel.Get<IOperationService>();
            // The order is fetched through the operation service by its id; only its ResultSum is
            // used.
            Resto.Front.Api.Data.Orders.IOrder order = operationService.GetOrderById(orderId);

            // The order total is read once at construction and not refreshed if the order changes
            // later.
            this.Sum = order.ResultSum;
        }
    }
}

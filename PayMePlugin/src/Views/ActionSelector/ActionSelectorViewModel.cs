/*
 * View model for the action selector, offering three commands: close without PayMe, pay through
 * PayMe, or pay through Click. Services come from the plugin kernel and the order id from the
 * constructor, and problems reach the cashier as IOperationService messages. Both payment commands
 * first ping the server from their configuration and close the session if it is unreachable; PayMe
 * then opens its payment view at once, while Click first checks each product in the order for
 * fiscal data and opens its view only if all checks pass.
 */
using System;
using LogManager;
using Ninject;
using NinjectKernel;
using NinjectKernel.Wrappers;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using ConfigManager;
using ConfigManager.Models;
using AlraTor.Ninject.Modules;
using AlraTor;

namespace PayMePlugin.Views.ActionSelector {
    /// <inheritdoc />
    public class ActionSelectorViewModel : BaseViewModel {
        #region Константы

        /// <summary>
        /// Сообщение об ошибке при проверке связи с сервером PayMe
        /// </summary>
        public const string FailPaymeConnectionMessage = "Заказ отложен. Оплата временно недоступна. Предложите гостю другой способ оплаты.";
        /// <summary>
        /// Сообщение об откладывании чека без PayMe
        /// </summary>
        public const string WithoutPaymeMessage = "Заказ был отложен без применения PayMe";
        /// <summary>
        /// Сообщение об ошибке при оплате
        /// </summary>
        public const string ErrorMessage = "При работе c плагином произошла непредвиденная ошибка, пожалуйста обратитесь к техническому специалисту";

        #endregion

        #region Свойства и поля

        /// <summary>
        /// Возможность вывести отладочную информацию в DebugView
        /// </summary>
        private readonly LogManager.ILogger Logger;
        /// <summary>
        /// ID текущего заказа
        /// </summary>
        private readonly Guid OrderId;
        /// <summary>
        /// Сервис операций
        /// </summary>
        private readonly IOperationService _operationService;
        /// <summary>
        /// Проверка связи с сервером
        /// </summary>
        private readonly IPing _ping;
        /// <summary>
        /// Клиент для получения данных продуктов
        /// </summary>
        private readonly IIxtanoClient _ixtanoClient;
        /// <summary>
        /// Each read of the property builds a new RelayCommand, and the command parameter is
        /// ignored. The five-second notice is queued before the session closes.
        /// </summary>
        public RelayCommand WithoutPayMeButtonCommand {
            get {
                return new RelayCommand((view) => {
                    _operationService.AddNotificationMessage(WithoutPaymeMessage,
                       Ci.PluginName, TimeSpan.FromSeconds(5));
                    WindowDIController.GetViewController().CloseSession();
                });
            }
        }
        /// <summary>
        /// Событие при нажатии кнопки Payme
        /// </summary>
        public RelayCommand PayMeButtonCommand {
            get {
                return new RelayCommand((view) => {
                    // The config is resolved outside the try block, so a failure to resolve it is
                    // not caught by the handler below.
                    var config = ConfigDIController.Kernel.Get<IPayMeConfig>();
                    try {
                        // Any status other than Success counts as unreachable: the cashier sees a
                        // ten-second error and the session is closed instead of opening the
                        // payment view.
                        if (_ping.Send(config.Server).Status != System.Net.NetworkInformation.IPStatus.Success) {
                            _operationService.AddErrorMessage(FailPaymeConnectionMessage,
                                Ci.PluginName, TimeSpan.FromSeconds(10));
                            WindowDIController.GetViewController().CloseSession();
                        } else {
                            WindowDIController.ShowPayMePaymentView(OrderId);
                        }
                    } catch (Exception ex) {
                        // Exceptions from the ping or from opening the view are reported with the
                        // generic message and logged, but the session is left open.
                        _operationService.AddErrorMessage(ErrorMessage, Ci.PluginName, TimeSpan.FromSeconds(10));
                        Logger.Error(ex, ex.Message);
                    }
                });
            }
        }

        /// <summary>
        /// Событие при нажатии кнопки Click
        /// </summary>
        public RelayCommand ClickButtonCommand {
            get {
                return new RelayCommand((view) => {
                    var config = ConfigDIController.Kernel.Get<IClickConfig>();
                    try {
                        // Same reachability test as the PayMe command, against the server from
                        // IClickConfig, with the same failure message and session close.
                        if (_ping.Send(config.Server).Status != System.Net.NetworkInformation.IPStatus.Success) {
                            _operationService.AddErrorMessage(FailPaymeConnectionMessage,
                                Ci.PluginName, TimeSpan.FromSeconds(10));
                            WindowDIController.GetViewController().CloseSession();
                        } else {
                            // Starts true and is only ever cleared, so one failing product blocks
                            // the Click view; an order with no product items goes straight to it.
                            var hasFiscalData = true;
                            foreach (var item in _operationService.GetOrderById(OrderId).Items) {
                                // Only product items are checked; other kinds of order item are
                                // skipped.
                                if (item is IOrderProductItem product) {
                                    try {
                                        var data = _ixtanoClient.GetProduct(product.Product.Id);
                                        // A missing record yields one combined message; otherwise
                                        // the two fields are checked separately, so a product
                                        // lacking both opens two fiscal error views.
                                        if (data == null) {
                                            hasFiscalData = false;
                                            WindowDIController.ShowFiscalErrorView(
                                                "Не указаны данные для данного заказа: ИКПУ, код упаковки продукта",
                                                OrderId);
                                        } else {
                                            if (string.IsNullOrEmpty(data.Ikpu)) {
                                                hasFiscalData = false;
                                                WindowDIController.ShowFiscalErrorView(
                                                    "Не указаны данные для данного заказа: ИКПУ", OrderId);
                                            }
                                            // Only null fails here, so an empty package code
                                            // passes, unlike the Ikpu check above.
                                            if (data.PackageCode == null) {
                                                hasFiscalData = false;
                                                WindowDIController.ShowFiscalErrorView(
                                                    "Не указаны данные для данного заказа: код упаковки продукта",
                                                    OrderId);
                                            }
                                        }
                                    } catch (Exception ex) {
                                        // A lookup failure counts as missing data, but the loop
                                        // goes on. Example: three products where the second throws
                                        // and the third lacks an Ikpu give one error message, one
                                        // fiscal error view and no Click view.
                                        hasFiscalData = false;
                                        _operationService.AddErrorMessage(ErrorMessage, Ci.PluginName,
                                            TimeSpan.FromSeconds(10));
                                        Logger.Error(ex, ex.Message);
                                    }
                                }
                            }

                            if (hasFiscalData) {
                                WindowDIController.ShowClickPaymentView(OrderId);
                            }
                        }
                    } catch (Exception ex) {
                        // This outer handler covers the ping, loading the order and opening the
                        // Click view; it does not close the session.
                        _operationService.AddErrorMessage(ErrorMessage, Ci.PluginName, TimeSpan.FromSeconds(10));
                        Logger.Error(ex, ex.Message);
                    }
                });
            }
        }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ActionSelectorViewModel () : base() { }
        /// <param name="orderId">ID текущего заказа</param>
        public ActionSelectorViewModel (Guid orderId) {
            // Only this constructor sets up the logger, services and order id; the parameterless
            // one leaves every field at its default.
            Logger = LogDIController.GetLogger(nameof(ActionSelectorViewModel));
            _operationService = PluginDIController.Kernel
                    .Get<IOperationService>();
            _ping = PluginDIController.Kernel
                    .Get<IPing>();
            // Client from GetIxtanoClient, built with the registered config; the other services
            // come from the plugin kernel.
            _ixtanoClient = GetIxtanoClient.Client();
            OrderId = orderId;
        }
        #endregion Конструкторы
    }
}

using ConfigManager;
using LogManager;
using Resto.Front.Api;
using Resto.Front.Api.Data.Organization.Sections;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Exceptions;
using System;
using System.Linq;
using System.Xml.Linq;
using Document = Resto.Front.Api.Data.Print.Document;
using IPaymentType = Resto.Front.Api.Data.Payments.IPaymentType;

namespace PluginKernel.Extensions
{
    /// <summary>
    /// Представляет контекст выполнения операций для плагина.
    /// </summary>
    public static class OperationServiceExtensions
    {
        #region Methods
        /// <summary>
        /// Возвращает <see cref="ICredentials">учетные данные</see> пользователя плагина.
        /// </summary>
        /// <param name="operationService"><see cref="IOperationService">сервис</see>,
        /// предоставляющий набор методов для прозрачного взаимодействия с Front-сервером.</param>
        /// <returns>Объект типа <see cref="ICredentials">учетные данные</see>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="AuthenticationException"></exception>
        public static ICredentials GetCredentials(this IOperationService operationService)
        {
            if (operationService == null) throw new ArgumentNullException(nameof(operationService));

            try
            {
                // Each call authenticates again by PIN; failures are logged and also shown to the
                // user before rethrowing.
                return operationService.AuthenticateByPin("<PLUGIN_USER_PIN>");
            }
            catch (AuthenticationException)
            {
                LogDIController.GetLogger("Credentials getter").Warning("Cannot authenticate. Check pin for plugin user.");
                PluginContext.Operations.AddErrorMessage("Не найдена учетная запись администратора для работы плагина PayMe.", Ci.PluginName);

                throw;
            }
        }

        /// <summary>
        /// Возвращает тип оплаты "PayMe".
        /// </summary>
        /// <param name="operationService"><see cref="IOperationService">сервис</see>,
        /// предоставляющий набор методов для прозрачного взаимодействия с Front-сервером.</param>
        /// <returns>Объект типа <see cref="IPaymentType">тип оплаты</see>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static IPaymentType GetPayMePaymentType(this IOperationService operationService)
        {
            if (operationService == null) throw new ArgumentNullException(nameof(operationService));

            try
            {
                // A type named PayMe (ignoring case) that is not of the AccountReceivable kind
                // does not count. First throws InvalidOperationException when none match, and that
                // is caught below.
                return operationService.GetPaymentTypes()
                    .Where(i => i.Name.Equals(Ci.PayMeTypesName, StringComparison.OrdinalIgnoreCase))
                    .First(i => i.Kind == Resto.Front.Api.Data.Payments.PaymentTypeKind.AccountReceivable);
            }
            catch (InvalidOperationException exception)
            {
                LogDIController.GetLogger("PayMePaymentType getter").Error(exception, "PayMe payment type not found for the hall.");
                PluginContext.Operations.AddErrorMessage("Не найден тип оплаты \"PayMe\" для работы с заказами из зала.", Ci.PluginName);

                throw;
            }
        }

        /// <summary>
        /// Возвращает тип оплаты "Click".
        /// </summary>
        /// <param name="operationService"><see cref="IOperationService">сервис</see>,
        /// предоставляющий набор методов для прозрачного взаимодействия с Front-сервером.</param>
        /// <returns>Объект типа <see cref="IPaymentType">тип оплаты</see>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static IPaymentType GetClickPaymentType(this IOperationService operationService)
        {
            if (operationService == null) throw new ArgumentNullException(nameof(operationService));

            try
            {
                // The same rule applies to Click: the name must match and the kind must be
                // AccountReceivable.
                return operationService.GetPaymentTypes()
                    .Where(i => i.Name.Equals(Ci.ClickTypesName, StringComparison.OrdinalIgnoreCase))
                    .First(i => i.Kind == Resto.Front.Api.Data.Payments.PaymentTypeKind.AccountReceivable);
            }
            catch (InvalidOperationException exception)
            {
                LogDIController.GetLogger("ClickPaymentType getter").Error(exception, "Click payment type not found for the hall.");
                PluginContext.Operations.AddErrorMessage("Не найден тип оплаты \"Click\" для работы с заказами из зала.", Ci.PluginName);

                throw;
            }
        }

        /// <summary>
        /// Возвращает тип оплаты "Click КЦ".
        /// </summary>
        /// <param name="operationService"><see cref="IOperationService">сервис</see>,
        /// предоставляющий набор методов для прозрачного взаимодействия с Front-сервером.</param>
        /// <returns>Объект типа <see cref="IPaymentType">тип оплаты</see>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static IPaymentType GetClickCallCenterPaymentType(this IOperationService operationService)
        {
            if (operationService == null) throw new ArgumentNullException(nameof(operationService));

            try
            {
                // Unlike the hall types, this call-center type is matched by name only, with no
                // check on its kind.
                return operationService.GetPaymentTypes().First(i => i.Name.Equals(Ci.ClickCallCenterTypesName, StringComparison.OrdinalIgnoreCase));
            }
            catch (InvalidOperationException exception)
            {
                LogDIController.GetLogger("CLickCallCenterPaymentType getter").Error(exception, "Click КЦ payment type not found for the call center.");
                PluginContext.Operations.AddErrorMessage("Не найден тип оплаты \"Click КЦ\" для работы с заказами из колцентра.", Ci.PluginName);

                throw;
            }
        }

        /// <summary>
        /// Возвращает тип оплаты "PayMe КЦ".
        /// </summary>
        /// <param name="operationService"><see cref="IOperationService">сервис</see>,
        /// предоставляющий набор методов для прозрачного взаимодействия с Front-сервером.</param>
        /// <returns>Объект типа <see cref="IPaymentType">тип оплаты</see>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static IPaymentType GetPayMeCallCenterPaymentType(this IOperationService operationService)
        {
            if (operationService == null) throw new ArgumentNullException(nameof(operationService));

            try
            {
                // As with Click КЦ, only the name is checked here.
                return operationService.GetPaymentTypes().First(i => i.Name.Equals(Ci.PayMeCallCenterTypesName, StringComparison.OrdinalIgnoreCase));
            }
            catch (InvalidOperationException exception)
            {
                LogDIController.GetLogger("PayMeCallCenterPaymentType getter").Error(exception, "PayMe КЦ payment type not found for the call center.");
                PluginContext.Operations.AddErrorMessage("Не найден тип оплаты \"PayMe КЦ\" для работы с заказами из колцентра.", Ci.PluginName);

                throw;
            }
        }

        /// <summary>
        /// Печатает <see cref="XElement">элемент</see> на <see cref="IDocumentPrinter">принтере документов</see>.
        /// </summary>
        /// <param name="operationService"><see cref="IOperationService">сервис</see>,
        /// предоставляющий набор методов для прозрачного взаимодействия с Front-сервером.</param>
        /// <param name="element">Объект типа <see cref="XElement">элемент</see>.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Print(this IOperationService operationService, XElement element)
        {
            if (operationService == null) throw new ArgumentNullException(nameof(operationService));

            // The printer is looked up before the try block, so a failure in this lookup is not
            // caught by the handler below.
            var printer = operationService.TryGetDocumentPrinter(null, false);
            var logger = LogDIController.GetLogger("Document printer");

            try
            {
                var document = new Document { Markup = element };

                operationService.Print(printer, document, false);

                logger.Info($"Document print: {document.Markup}");
            }
            catch (Exception exception)
            {
                logger.Error(exception, $"Печать чека не доступна из-за ошибки. Ошибка: \"{exception.Message}\"");
                operationService.AddErrorMessage($"Печать чека не доступна из-за ошибки. Ошибка: \"{exception.Message}\"", Ci.PluginName, TimeSpan.FromSeconds(10));
            }
        }

        /// <summary>
        /// Печатает текстовую строку на <see cref="IDocumentPrinter">принтере документов</see>.
        /// </summary>
        /// <param name="operationService"><see cref="IOperationService">сервис</see>,
        /// предоставляющий набор методов для прозрачного взаимодействия с Front-сервером.</param>
        /// <param name="text">Текстовая строка.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Print(this IOperationService operationService, string text)
        {
            if (operationService == null) throw new ArgumentNullException(nameof(operationService));

            // The nested "left" elements form the receipt markup for left-aligned text.
            var element = new XElement("left", new XElement("left", text));

            Print(operationService, element);
        }

        /// <summary>
        /// Отмечает заказ-доставку как проблемный с указанным комментарием.
        /// </summary>
        /// <param name="operationService"><see cref="IOperationService">сервис</see>,
        /// предоставляющий набор методов для прозрачного взаимодействия с Front-сервером.</param>
        /// <param name="comment">Комментарий.</param>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see>.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void SetDeliveryProblem(this IOperationService operationService, string comment, Resto.Front.Api.Data.Orders.IOrder order)
        {
            if (operationService == null) throw new ArgumentNullException(nameof(operationService));

            var editSession = operationService.CreateEditSession();

            // A non-delivery order becomes a null stub in these casts, which is then passed to
            // both edit calls.
            editSession.ChangeDeliveryProblemComment(comment, order as Resto.Front.Api.Editors.Stubs.IDeliveryOrderStub);
            editSession.ChangeDeliveryProblemStatus(true, order as Resto.Front.Api.Editors.Stubs.IDeliveryOrderStub);

            // Both changes are submitted in one session, under the plugin user's credentials.
            operationService.SubmitChanges(operationService.GetCredentials(), editSession);
        }
        #endregion
    }
}

using System;

namespace PayMePlugin.Views.FiscalError {
    /// <summary>
    /// Модель окна ошибки фискальных данных: сообщение и возврат к выбору способа оплаты.
    /// </summary>
    public class FiscalErrorViewModel : BaseViewModel {
        private readonly Guid OrderId;

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// Back to the action selector for the same order.
        /// </summary>
        public RelayCommand BackCommand {
            get => new RelayCommand((view) => WindowDIController.ShowActionSelectorView(OrderId));
        }

        /// <param name="errorMessage">Сообщение об ошибке</param>
        /// <param name="orderId">ID текущего заказа</param>
        public FiscalErrorViewModel(string errorMessage, Guid orderId) {
            ErrorMessage = errorMessage;
            OrderId = orderId;
        }
    }
}

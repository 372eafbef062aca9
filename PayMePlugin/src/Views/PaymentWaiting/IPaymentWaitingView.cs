namespace PayMePlugin.Views.PaymentWaiting {
    /// <summary>
    /// Интерфейс окна ожидания оплаты
    /// </summary>
    public interface IPaymentWaitingView : IView {
    }
}

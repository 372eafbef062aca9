namespace PayMePlugin.Views.PayMePayment {
    /// <summary>
    /// Интерфейс окна оплаты PayMe
    /// </summary>
    public interface IPayMePaymentView : IView {
    }
}

namespace PayMePlugin.Views.ClickPayment {
    /// <summary>
    /// Интерфейс окна оплаты Click
    /// </summary>
    public interface IClickPaymentView : IView {
    }
}

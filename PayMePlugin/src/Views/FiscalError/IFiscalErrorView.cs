namespace PayMePlugin.Views.FiscalError {
    /// <summary>
    /// Интерфейс окна ошибки фискальных данных
    /// </summary>
    public interface IFiscalErrorView : IView {
    }
}

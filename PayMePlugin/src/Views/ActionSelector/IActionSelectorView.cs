namespace PayMePlugin.Views.ActionSelector {
    /// <summary>
    /// Интерфейс окна выбора способа оплаты
    /// </summary>
    public interface IActionSelectorView : IView {
    }
}

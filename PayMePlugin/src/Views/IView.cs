using System.Windows;
using System.Windows.Threading;
using PayMePlugin.Views.ActionSelector;
using PayMePlugin.Views.PayMePayment;
using PayMePlugin.Views.PaymentWaiting;
using PayMePlugin.Views.ClickPayment;
using PayMePlugin.Views.FiscalError;
using PayMePlugin.Views.PluginConfiguration;

namespace PayMePlugin.Views {
    /// <summary>
    /// Интерфейс вида
    /// </summary>
    public interface IView {
        /// <summary>
        /// Контекст вида
        /// </summary>
        object DataContext { get; set; }
        /// <summary>
        /// Состояние окна
        /// </summary>
        WindowState WindowState { get; set; }
        /// <summary>
        /// Объект диспетчера
        /// </summary>
        Dispatcher Dispatcher { get; }
        /// <summary>
        /// Событие открытия вида в качестве диалога
        /// </summary>
        /// <returns>Логическое значение открытия вида</returns>
        bool? ShowDialog();
        /// <summary>
        /// Событие открытия вида
        /// </summary>
		void Popup();
        /// <summary>
        /// Событие закрытия вида
        /// </summary>
        void Close();
    }
}

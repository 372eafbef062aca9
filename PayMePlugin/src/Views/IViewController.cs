using System;
using Resto.Front.Api.UI;

namespace PayMePlugin.Views {
    /// <summary>
    /// Интерфейс контроллера видов
    /// </summary>
    public interface IViewController {
        /// <summary>
        /// Закрывает сессию визуального представления
        /// </summary>
        void CloseSession ();
        /// <summary>
        /// Отображает вид
        /// </summary>
        /// <param name="viewGenerator">Генератор вида</param>
        void ShowView (Func<IView> viewGenerator);
        /// <summary>
        /// Начинает сессию визуального представления
        /// </summary>
        /// <param name="viewGenerator">Генератор вида</param>
        void StartSession (Func<IView> viewGenerator);
    }
}

using System;

namespace PluginKernel.Providers
{
    /// <summary>
    /// Представляет провайдера <see cref="DateTime">времени</see>.
    /// </summary>
    public static class DateTimeProvider
    {
        #region Fields
        /// <summary>
        /// Делегат управления текущим временем.
        /// </summary>
        private static Func<DateTime> func_dateTimeNow = () => DateTime.Now;
        #endregion

        #region Properties
        /// <summary>
        /// Возвращает текущее время.
        /// </summary>
        public static DateTime Now => func_dateTimeNow.Invoke();
        #endregion

        #region Methods
        /// <summary>
        /// Устанавливает текущее время.
        /// </summary>
        /// <param name="dateTime">Объект типа <see cref="DateTime">время</see>.</param>
        public static DateTime SetCurent(DateTime dateTime)
        {
            // The lambda captures a fixed value, so Now keeps returning this same moment until
            // ResetCurent is called. This affects every cache expiry computed from Now.
            func_dateTimeNow = () => dateTime;

            return Now;
        }

        /// <summary>
        /// Сбрасывает текущее время до времени сервера.
        /// </summary>
        public static DateTime ResetCurent()
        {
            // Restores reading the live system clock on every access.
            func_dateTimeNow = () => DateTime.Now;

            return Now;
        }
        #endregion
    }
}

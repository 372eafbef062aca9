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
        private static Func<DateTime> _dateTimeNow = () => DateTime.Now;
        #endregion

        #region Properties
        /// <summary>
        /// Возвращает текущее время.
        /// </summary>
        public static DateTime Now => _dateTimeNow.Invoke();
        #endregion

        #region Methods
        /// <summary>
        /// Устанавливает текущее время.
        /// </summary>
        /// <param name="dateTime">Объект типа <see cref="DateTime">время</see>.</param>
        public static DateTime SetCurrent(DateTime dateTime)
        {
            // The lambda captures a fixed value, so Now keeps returning this same moment until
            // ResetCurrent is called. This affects every cache expiry computed from Now.
            _dateTimeNow = () => dateTime;

            return Now;
        }

        /// <summary>
        /// Сбрасывает текущее время до времени сервера.
        /// </summary>
        public static DateTime ResetCurrent()
        {
            // Restores reading the live system clock on every access.
            _dateTimeNow = () => DateTime.Now;

            return Now;
        }
        #endregion
    }
}

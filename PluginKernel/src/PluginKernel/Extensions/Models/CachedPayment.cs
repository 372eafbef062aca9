using System;

namespace PluginKernel.Extensions.Models
{
    /// <summary>
    /// Представляет сущность типа <see cref="CachedPayment">оплата</see> в кеш-памяти.
    /// </summary>
    internal class CachedPayment
    {
        #region Properties
        /// <summary>
        /// Возвращает или задает идентификатор <see cref="CachedPayment">оплаты</see>.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Возвращает или задает сумму <see cref="CachedPayment">оплаты</see>.
        /// </summary>
        public decimal Sum { get; set; }
        #endregion
    }
}

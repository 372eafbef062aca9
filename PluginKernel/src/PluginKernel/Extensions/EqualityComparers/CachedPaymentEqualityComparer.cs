using PluginKernel.Extensions.Models;
using System.Collections.Generic;

namespace PluginKernel.Extensions.EqualityComparers
{
    /// <summary>
    /// Данный класс предназначен для сравнения двух оплат.
    /// </summary>
    internal class CachedPaymentEqualityComparer : IEqualityComparer<CachedPayment>
    {
        #region IEqualityComparer Members
        /// <summary>Определяет, равны ли указанные объекты.</summary>
        /// <param name="x">Первый сравниваемый объект типа <see cref="CachedPayment">оплата</see>.</param>
        /// <param name="y">Второй сравниваемый объект типа <see cref="CachedPayment">оплата</see>.</param>
        /// <returns>Значение <c>true</c>, если указанные объекты равны; в противном случае — <c>false</c>.</returns>
        public bool Equals(CachedPayment x, CachedPayment y)
        {
            // Payments are equal when both Id and Sum match. Neither argument is null-checked.
            return x.Id == y.Id && x.Sum == y.Sum;
        }

        /// <summary>Возвращает хэш-код указанного объекта.</summary>
        /// <param name="obj">Объект типа <see cref="CachedPayment">оплата</see>, для которого возвращается хэш-код.</param>
        /// <returns>Хэш-код для указанного объекта.</returns>
        public int GetHashCode(CachedPayment obj)
        {
            // The hash is built from the same two fields as Equals, so payments that are equal
            // always get the same hash code.
            return obj.Id.GetHashCode() + obj.Sum.GetHashCode();
        }
        #endregion
    }
}

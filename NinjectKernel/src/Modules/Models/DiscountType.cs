using System;
using System.Security;
using System.Runtime.Serialization;
using Resto.Front.Api.Data.Orders;

namespace NinjectKernel.Modules.Models
{
    /// <summary>
    /// Plain settable discount type for use outside the host. Every property is a simple
    /// auto-property with no checks, so any combination of flags, an empty Id or a null Name is
    /// accepted.
    /// </summary>
    internal class DiscountType : IDiscountType
    {
        /// <summary>
        /// Получить или установить имя.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Получить или установить значение, указывающее, является ли запись удаленной.
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Получить или установить признак, активен ли тип скидки.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Получить или установить признак автоматической скидки.
        /// </summary>
        public bool IsAutomatic { get; set; }

        /// <summary>
        /// Получить или установить признак возможности ручного применения скидки.
        /// </summary>
        public bool CanApplyManually { get; set; }

        /// <summary>
        /// Получить или установить признак, что скидка наполняется по номеру сертификата с бумажки
        /// </summary>
        public bool CanApplyByCardNumber { get; set; }

        /// <summary>
        /// Получить или установить признак "скидка выбирается в заказе"
        /// </summary>
        public bool DiscountByFlexibleSum { get; set; }

        /// <summary> Получить или установить возможность использования договоров на скидку с клиентом </summary>
        public bool CanApplyByDiscountCard { get; set; }

        /// <summary> Получить или установить возможность избирательного применения (по блюдам и\или клиентам) </summary>
        public bool CanApplySelectively { get; set; }

        /// <summary>
        /// Получить уникальный идентификатор.
        /// </summary>
        public Guid Id { get; set; }

        /// <inheritdoc />
        /// <exception cref="T:System.NotImplementedException"></exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serializing this type through ISerializable always throws, so it must not be passed
            // to anything that serializes it.
            throw new NotImplementedException();
        }
    }
}

/*
 * An in-memory implementation of IPaymentType whose name, kind, flags, linked discount type and Id
 * are all settable properties with default values until assigned.
 */
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using System;

namespace NinjectKernel.Modules.Models
{
    class PaymentType : IPaymentType
    {
        public string Name { get; set; }

        public bool IsCombinable { get; set; }

        public PaymentTypeKind Kind { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsHidden { get; set; }

        public bool CanDisplayChange { get; set; }

        /// <summary>
        /// DiscountType is null until assigned.
        /// </summary>
        public IDiscountType DiscountType { get; set; }

        public bool CanBeExternalProcessed { get; set; }

        public bool OpenCashDrawerOnPay { get; set; }

        /// <summary>
        /// Id defaults to Guid.Empty.
        /// </summary>
        public Guid Id { get; set; }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            throw new NotImplementedException();
        }
    }
}

using System.Collections.Generic;

namespace ClickRestClients.Models
{
    /// <summary>
    /// Fiscal data of a paid order: the sum received and the sold items.
    /// </summary>
    public class FiscalRequest
    {
        public long PaymentId { get; set; }

        /// <summary>Sum received, in sums.</summary>
        public decimal Cash { get; set; }

        public List<FiscalItem> Items { get; set; }
    }
}

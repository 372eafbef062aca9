namespace ClickRestClients.Models
{
    /// <summary>
    /// One sold item; Price and VAT are in tiyin, Amount in thousandths of a unit.
    /// </summary>
    public class FiscalItem
    {
        public string Name { get; set; }

        /// <summary>Product classification code (IKPU).</summary>
        public string SPIC { get; set; }

        public ulong Units { get; set; }

        public string PackageCode { get; set; }

        public ulong Price { get; set; }

        public ulong Amount { get; set; }

        public ulong VAT { get; set; }

        public int VATPercent { get; set; }

        public CommissionInfo CommissionInfo { get; set; }
    }
}

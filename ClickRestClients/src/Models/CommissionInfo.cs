namespace ClickRestClients.Models
{
    /// <summary>
    /// Taxpayer the item is sold for.
    /// </summary>
    public class CommissionInfo
    {
        public string TIN { get; set; }
    }
}

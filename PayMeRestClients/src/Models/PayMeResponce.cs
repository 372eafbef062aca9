namespace PayMeRestClients.Models
{
    /// <summary>
    /// JSON-RPC response holding either a result or an error.
    /// </summary>
    public class PayMeResponce
    {
        public string JsonRpc { get; set; }

        public string Id { get; set; }

        public PayMeResponceResult Result { get; set; }

        public PayMeError Error { get; set; }
    }
}

/*
 * Receipt operations; GetMethodName turns each into its request method string.
 */
namespace PayMeRestClients.Enums
{
    public enum ReceiptsMethod
    {
        Create,
        Pay,
        Send,
        Cancel,
        Check,
        Get
    }
}

/*
 * Payment service, PayMe or Click, recorded on queued order data.
 */
namespace PayMeRestClients.Enums
{
    public enum Service
    {
        PayMe = 0,
        Click = 1
    }
}

/*
 * Receipt lifecycle states with explicit numbers, which must equal the integers a receipt's state
 * field carries.
 */
namespace PayMeRestClients.Enums
{
    public enum ReceiptState
    {
        Created = 0,
        FirstStage = 1,
        WritingOffMoney = 2,
        ClosingTransaction = 3,
        Paid = 4,
        PausedForManual = 20,
        PendingCancellation = 21,
        PendingClosingTransaction = 30,
        Canceled = 50,
        Error = 100
    }
}

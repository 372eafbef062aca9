/*
 * Orders awaiting payment: FIFO access, lookup and removal by Guid order id, plus PeekRandom.
 */
using System;
using PayMeRestClients.Queues.Models;

namespace PayMeRestClients.Queues
{
    public interface IAwaitingPayQueue
    {
        bool Contains(Guid orderId);

        AwaitingPayData Dequeue();

        void Enqueue(AwaitingPayData awaitingData);

        AwaitingPayData Peek();

        AwaitingPayData PeekRandom();

        AwaitingPayData Find(Guid orderId);

        AwaitingPayData Dequeue(Guid orderId);
    }
}

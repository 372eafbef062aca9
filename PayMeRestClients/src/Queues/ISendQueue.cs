/*
 * Orders to send; SendQueue implements this over a cache, oldest entry first.
 */
using System;
using PayMeRestClients.Queues.Models;

namespace PayMeRestClients.Queues
{
    public interface ISendQueue
    {
        bool Contains(Guid orderId);

        SendData Dequeue();

        void Enqueue(SendData sendData);

        SendData Peek();

        SendData Find(Guid orderId);

        SendData Dequeue(Guid orderId);
    }
}

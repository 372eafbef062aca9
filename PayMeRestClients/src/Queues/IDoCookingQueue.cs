/*
 * Orders for cooking: FIFO Peek and Dequeue, plus Contains, Find and Dequeue by Guid order id.
 */
using System;
using PayMeRestClients.Queues.Models;

namespace PayMeRestClients.Queues
{
    public interface IDoCookingQueue
    {
        bool Contains(Guid orderId);
        
        CookingOrderData Dequeue();
        
        CookingOrderData Dequeue(Guid orderId);
        
        void Enqueue(CookingOrderData cookingOrderData);
        
        CookingOrderData Find(Guid orderId);
        
        CookingOrderData Peek();
    }
}

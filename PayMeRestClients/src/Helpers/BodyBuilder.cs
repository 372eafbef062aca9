/*
 * Fluent builder: SetMethod and SetParams fill one Body and return the builder. GetBody stamps a
 * new Guid id on each call and returns that same Body, so earlier results see the id change.
 */
using System;
using PayMeRestClients.Enums;
using PayMeRestClients.Extensions;
using PayMeRestClients.Models;

namespace PayMeRestClients.Helpers
{
    public class BodyBuilder
    {
        private readonly Body Body;

        public BodyBuilder()
        {
            Body = new Body();
        }

        public BodyBuilder SetMethod(ReceiptsMethod method)
        {
            Body.Method = method.GetMethodName();
            return this;
        }

        public BodyBuilder SetParams(BodyParams bodyParams)
        {
            Body.Params = bodyParams;
            return this;
        }

        public Body GetBody()
        {
            Body.Id = Guid.NewGuid().ToString();
            return Body;
        }
    }
}

/*
 * Brings up a fresh in-memory front for each test. It starts the shared test services, rewrites
 * the config, resets the plug-in's DI kernels so they reread that config, and clears the queues.
 * Only then does it build the front with its host terminal, payment types and plug-in user. The
 * extension methods add orders of fixed content and report what the front said or printed.
 */
using System;
using System.Linq;
using AlraTor.Ninject;
using CacheManager;
using LogManager;
using NinjectKernel;
using PayMeRestClients;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.InMemory;

namespace PayMePlugin.Tests
{
    /// <summary>
    /// The in-memory front set up as the plug-in expects it: the menu service's branch as host
    /// terminal, the four payment types, the plug-in user, and products of the menu.
    /// </summary>
    internal static class TestFront
    {
        public const string PluginUserPin = "<PLUGIN_USER_PIN>";

        public static readonly Product Margherita = new Product { Id = TestServices.Margherita, Name = "Margherita", TaxPercent = 12 };
        public static readonly Product Cola = new Product { Id = TestServices.Cola, Name = "Cola 0.5", TaxPercent = 12 };
        public static readonly Product Napkins = new Product { Id = TestServices.Napkins, Name = "Napkins", TaxPercent = 0 };

        public static InMemoryFront Install(Action<Newtonsoft.Json.Linq.JObject> config = null)
        {
            TestServices.Start();
            TestConfig.Write(config);
            // The kernels are reset after the config is written, so the objects they build read
            // the new settings.
            PluginDIController.Reset();
            LogDIController.Reset();
            CacheDIController.Reset();
            ClientsDIController.Reset();
            IxtanoDIController.Reset();
            TestQueues.Clear();

            var front = new InMemoryFront { HostTerminal = new Terminal { Id = TestServices.HostTerminalId } };
            front.PaymentTypes.Add(new PaymentType { Name = "Cash", Kind = PaymentTypeKind.Cash });
            front.PaymentTypes.Add(new PaymentType { Name = "PayMe", Kind = PaymentTypeKind.AccountReceivable });
            front.PaymentTypes.Add(new PaymentType { Name = "Click", Kind = PaymentTypeKind.AccountReceivable });
            // The call-center types are External, unlike the AccountReceivable PayMe and Click
            // types; the delivery test looks up "PayMe КЦ" by this name.
            front.PaymentTypes.Add(new PaymentType { Name = "PayMe КЦ", Kind = PaymentTypeKind.External });
            front.PaymentTypes.Add(new PaymentType { Name = "Click КЦ", Kind = PaymentTypeKind.External });
            front.UsersByPin[PluginUserPin] = "plugin";
            front.Install();
            return front;
        }

        /// <summary>
        /// Single throws when no type, or more than one, has that name.
        /// </summary>
        public static PaymentType Type(this InMemoryFront front, string name) => front.PaymentTypes.Single(t => t.Name == name);

        /// <summary>A hall order of one Margherita (65 000) and two Colas (2 x 12 000).</summary>
        public static T AddOrder<T>(this InMemoryFront front, T order) where T : Order
        {
            // Numbers run 1, 2, 3 and so on, following the count of orders already on the front.
            order.Number = front.Orders.Count + 1;
            order.LastChangedTerminalId = front.HostTerminal.Id;
            order.Items.Add(new OrderProductItem { Product = Margherita, Price = 65000 });
            // Every order built here totals 65 000 + 2 x 12 000 = 89 000, the sum the tests
            // expect.
            order.Items.Add(new OrderProductItem { Product = Cola, Price = 12000, Amount = 2 });
            front.Orders.Add(order);
            return order;
        }

        public static bool Said(this InMemoryFront front, string text) => front.Messages.Any(m => m.Text.Contains(text));

        /// <summary>
        /// Matches against the printed document's markup, so any text containing &amp; must be
        /// searched for in its escaped form.
        /// </summary>
        public static bool PrintedText(this InMemoryFront front, string text) => front.Printed.Any(p => p.ToString().Contains(text));
    }
}

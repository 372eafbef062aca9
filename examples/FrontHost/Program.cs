using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ConfigManager.Modules.Helpers;
using Newtonsoft.Json.Linq;
using Ninject;
using PayMePlugin.Views.PayMePayment;
using PayMeRestClients;
using PayMeRestClients.Queues;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.InMemory;
using Services;

namespace FrontHost
{
    /// <summary>
    /// Does the front's part for one PayMe payment: starts the service stand-ins, sets up an
    /// in-memory front with a hall order, creates the plug-in as the front would, plays the
    /// cashier and the guest, and shows what the front got until the order is paid.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var configPath = Path.Combine(folder, ConfigLoader.ConfigFileName);
            var config = JObject.Parse(File.ReadAllText(configPath));
            // Each run starts with an empty plug-in cache, so no queue entry of an earlier run's
            // front is left over.
            if (Directory.Exists(Path.Combine(folder, "plugin-cache")))
                Directory.Delete(Path.Combine(folder, "plugin-cache"), true);

            using var services = new StandIns(configPath);

            var front = new InMemoryFront
            {
                HostTerminal = new Terminal { Id = Guid.Parse((string)services.Menu.Data["organizations"][0]["iikoId"]) }
            };
            front.PaymentTypes.Add(new PaymentType { Name = "PayMe", Kind = PaymentTypeKind.AccountReceivable });
            front.PaymentTypes.Add(new PaymentType { Name = "Click", Kind = PaymentTypeKind.AccountReceivable });
            front.PaymentTypes.Add(new PaymentType { Name = "PayMe КЦ", Kind = PaymentTypeKind.External });
            front.PaymentTypes.Add(new PaymentType { Name = "Click КЦ", Kind = PaymentTypeKind.External });
            front.UsersByPin["<PLUGIN_USER_PIN>"] = "plugin";
            var order = new Order { Number = 1, LastChangedTerminalId = front.HostTerminal.Id };
            foreach (var product in services.Menu.Data.SelectTokens("$.menus[*].products[*]").Take(2))
                order.Items.Add(new OrderProductItem
                {
                    Product = new Resto.Front.Api.InMemory.Product { Id = (Guid)product["id"], Name = (string)product["name"], TaxPercent = 12 },
                    Price = (decimal)product["price"]
                });
            front.Orders.Add(order);
            front.Install();

            // The front creates the plug-in class through its parameterless constructor.
            IFrontPlugin plugin = new PayMePlugin.Plugin();
            // The cache folder is new, and the file cache's first clean runs in the background and
            // can drop an entry written meanwhile; in the front the workers' first ticks come before
            // a cashier can reach Pay, so here the folder is let settle first.
            Thread.Sleep(TimeSpan.FromSeconds(2));

            // The cashier enters the guest's phone in the PayMe window and presses Pay. The window
            // itself can't be shown here (no WPF under Mono), so its view model is driven; the
            // waiting window that Pay opens next needs WPF too, and the plug-in reports that step
            // as an error message.
            Console.WriteLine($"Cashier: PayMe for order {order.Number}, sum {order.ResultSum}");
            var payment = new PayMePaymentViewModel(order.Id);
            foreach (var digit in "901234567") payment.AddNumberCommand.Execute(digit);
            payment.PayCommand.Execute(null);
            Console.WriteLine("(The plug-in's error message after Pay is the waiting window, which needs WPF and can't open under Mono; the workers carry on.)");

            var awaiting = ClientsDIController.Kernel.Get<IAwaitingPayQueue>();
            var clock = Stopwatch.StartNew();
            while (awaiting.Find(order.Id) == null && clock.Elapsed < TimeSpan.FromSeconds(30)) Thread.Sleep(200);
            var receiptId = awaiting.Find(order.Id)?.ReceiptId;
            if (receiptId == null)
            {
                Console.WriteLine("No receipt was created.");
                return 1;
            }

            // The guest pays the receipt at PayMe.
            Console.WriteLine($"Guest: pays receipt {receiptId}");
            using (var web = new WebClient())
            {
                web.Headers["X-Auth"] = (string)config["cash_register_id"] + ":" + (string)config["cash_register_password"];
                web.UploadString(new Uri(new Uri((string)config["server"]), "api"),
                    new JObject { ["id"] = 1, ["method"] = "receipts.pay", ["params"] = new JObject { ["id"] = receiptId } }.ToString());
            }

            while (order.Status != OrderStatus.Closed && clock.Elapsed < TimeSpan.FromSeconds(60)) Thread.Sleep(200);
            plugin.Dispose();

            Console.WriteLine();
            Console.WriteLine("Front messages:");
            front.Messages.ForEach(m => Console.WriteLine($"  [{m.Kind}] {m.Text.Trim()}"));
            Console.WriteLine("Printed documents:");
            front.Printed.ForEach(p => Console.WriteLine("  " + p.ToString().Replace("\n", "\n  ")));
            Console.WriteLine("Order payments:");
            order.Payments.ForEach(p => Console.WriteLine($"  {p.Type.Name}: {p.Sum}"));
            Console.WriteLine($"Order status: {order.Status}");
            return order.Status == OrderStatus.Closed ? 0 : 1;
        }
    }
}

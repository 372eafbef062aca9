/*
 * With no front installed, checks that the plugin kernel binds non-context operation, notification
 * and log services. It also pins what the operation service returns: six named payment types
 * ending with SailPlay, orders with the requested id and five items, null from PIN login, and
 * error messages printed to the console with their timeout.
 */
using System;
using System.IO;
using System.Linq;
using Ninject;
using NinjectKernel;
using NinjectKernel.Modules.Models;
using Resto.Front.Api;
using Xunit;

namespace PayMePlugin.Tests
{
    public class NonContextTests
    {
        [Fact]
        public void OutsideTheFront_TheKernelHandsOutTheNonContextServices()
        {
            // Uninstalling the front and then resetting the kernel makes it resolve its bindings
            // with no front present.
            Resto.Front.Api.InMemory.InMemoryFront.Uninstall();
            PluginDIController.Reset();

            var operations = PluginDIController.Kernel.Get<IOperationService>();
            Assert.IsType<NonContextOperationService>(operations);
            Assert.Equal("NonContextNotificationService", PluginDIController.Kernel.Get<INotificationService>().GetType().Name);
            Assert.IsType<NonContextLog>(PluginDIController.Kernel.Get<ILog>());

            var types = operations.GetPaymentTypes();
            Assert.Equal(6, types.Count);
            Assert.Equal("SailPlay", types.Last().Name);
            Assert.All(types, t => Assert.False(string.IsNullOrEmpty(t.Name)));

            var id = Guid.NewGuid();
            var order = operations.GetOrderById(id);
            Assert.Equal(id, order.Id);
            Assert.Equal(5, order.Items.Count);
            // Reading Items twice gives the same list instance, not a new one.
            Assert.Same(order.Items, order.Items);
            Assert.NotNull(operations.SubmitChanges(null, operations.CreateEditSession()));
            Assert.Null(operations.AuthenticateByPin("1234"));
            Assert.Throws<ArgumentNullException>(() => operations.PayOrder(null, order));

            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                operations.AddErrorMessage("no front here", "tests", TimeSpan.FromSeconds(5));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("[MESSAGE][ERROR] no front here", output.ToString());
            Assert.Contains("timeout: 00:00:05", output.ToString());
        }
    }
}

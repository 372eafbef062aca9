/*
 * Constructs the plugin on an in-memory front and checks its lifecycle. It adds one PayMe / Click
 * order-edit button and one plugins-menu button. It logs once that each payment processor was not
 * registered and keeps going. It logs four workers started, and on Dispose it removes both buttons
 * and logs four workers stopped.
 */
using System;
using System.Linq;
using Resto.Front.Api.InMemory;
using Xunit;

namespace PayMePlugin.Tests
{
    public class PluginTests : IDisposable
    {
        private readonly InMemoryFront _front = TestFront.Install();

        public void Dispose() => InMemoryFront.Uninstall();

        /// <summary>
        /// Counts matching log entries, so each message is checked for exactly how often it
        /// appears.
        /// </summary>
        private int Logged(string text) => _front.Log.Entries.ToList().Count(e => e.Contains(text));

        [Fact]
        public void Plugin_AddsButtonsStartsWorkersSurvivesTheRefusedLicenceAndStopsOnDispose()
        {
            var plugin = new Plugin();

            Assert.Equal("PayMe / Click", _front.OrderEditButtons.Single().Caption);
            Assert.Single(_front.PluginsMenuButtons);
            Assert.Equal(1, Logged("PayMePaymentProcessor wasn't registered."));
            Assert.Equal(1, Logged("ClickPaymentProcessor wasn't registered."));
            Assert.Equal(4, Logged("Worker started"));

            plugin.Dispose();

            Assert.Empty(_front.OrderEditButtons);
            Assert.Empty(_front.PluginsMenuButtons);
            Assert.Equal(4, Logged("stoped"));
        }
    }
}

/*
 * Exercises the registry, DI-kernel and ping wrappers against the machine registry and the local
 * test services. Because xUnit builds a new instance for each test, the constructor rewrites the
 * test config before every test. The registry tests write uniquely named values, and the ping test
 * relies on a service answering on the configured server port.
 */
using System;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using Ninject;
using NinjectKernel;
using NinjectKernel.Wrappers;
using RegistryManager;
using Xunit;

namespace PayMePlugin.Tests
{
    public class RegistryAndPingTests
    {
        public RegistryAndPingTests()
        {
            TestConfig.Write();
        }

        [Fact]
        public void Registry_WritesAndReadsBackValues()
        {
            var registry = RegistryDIController.Kernel.Get<IRegistry>();
            var name = "test_" + Guid.NewGuid().ToString("N");

            registry.WriteRegistryValue(name, "1.2.3");
            registry.WriteRegistryValue(name + "_number", 7, RegistryValueKind.DWord);

            Assert.Equal("1.2.3", registry.ReadRegistryValue(name, "missing"));
            // Through the object overload, the stored DWord comes back as a boxed int, so it
            // equals 7.
            Assert.Equal(7, registry.ReadRegistryValue(name + "_number", (object)null));
            Assert.Equal("missing", registry.ReadRegistryValue(name + "_absent", "missing"));
            // A stored value that is not a string reads as null through the string overload.
            Assert.Null(registry.ReadRegistryValue(name + "_number", "missing"));
        }

        [Fact]
        public void Registry_ReadOfAnAbsentKey_GivesTheDefaultAndCreatesNothing()
        {
            const string path = @"SOFTWARE\WOW6432Node\CylaRioPluginVersionControl";
            // Passing false makes the delete a no-op when the key is already absent, so the test
            // starts with no key either way.
            Registry.LocalMachine.DeleteSubKeyTree(path, false);

            Assert.Equal("missing", RegistryDIController.Kernel.Get<IRegistry>().ReadRegistryValue("version", "missing"));
            Assert.Null(Registry.LocalMachine.OpenSubKey(path));
        }

        [Fact]
        public void DIController_DisposesItsKernel()
        {
            var controller = new DIController<EmptyModule>();

            controller.Dispose();

            // The kernel can still be read after Dispose, so its IsDisposed flag can be checked.
            Assert.True(controller.Kernel.IsDisposed);
        }

        private class EmptyModule : Ninject.Modules.NinjectModule
        {
            public override void Load() { }
        }

        [Fact]
        public void Ping_ReachesLoopbackAndReportsFailureAsTimedOut()
        {
            var ping = PluginDIController.Kernel.Get<IPing>();

            // Success needs the PayMe test service, which listens on the config's server port,
            // 18801.
            Assert.Equal(IPStatus.Success, ping.Send("http://127.0.0.1:18801/").Status);

            var failed = ping.Send("http://unknown-host.invalid/");
            Assert.Equal(IPStatus.TimedOut, failed.Status);
            Assert.Null(failed.Address);
        }
    }
}

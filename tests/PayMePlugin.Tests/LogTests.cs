/*
 * Checks the logger that LogDIController hands out. Inside the front it forwards each level to
 * PluginContext.Log. Building it disposes the Serilog global logger it replaces. With no front it
 * writes tagged lines to the console. The constructor resets both DI controllers so each test
 * builds its logger anew, and Dispose clears the front log and rewrites the default config.
 */
using System;
using System.IO;
using LogManager;
using Moq;
using NinjectKernel;
using Resto.Front.Api;
using Xunit;

namespace PayMePlugin.Tests
{
    public class LogTests : IDisposable
    {
        public LogTests()
        {
            PluginDIController.Reset();
            LogDIController.Reset();
        }

        public void Dispose()
        {
            PluginContext.Log = null;
            TestConfig.Write();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Logger_WritesEveryLevelToTheFrontLog(bool extendedLogging)
        {
            // Runs with extended logging both off and on. In either case the front log must
            // receive every level.
            TestConfig.Write(json => json["enabled_extended_logging"] = extendedLogging);
            var frontLog = new Mock<ILog>();
            PluginContext.Log = frontLog.Object;
            var error = new InvalidOperationException("boom");

            var logger = LogDIController.GetLogger("LogTests");
            logger.Info("info message");
            logger.Warning("warning message");
            logger.Error("error message");
            // The exception overload maps to Error(message, exception) on the front log.
            logger.Error(error, "failure message");

            Assert.Equal("LogTests", logger.ModuleName);
            frontLog.Verify(l => l.Info("info message"));
            frontLog.Verify(l => l.Warn("warning message"));
            frontLog.Verify(l => l.Error("error message"));
            frontLog.Verify(l => l.Error("failure message", error));
        }

        [Fact]
        public void Logger_DisposesTheSerilogLoggerItReplaces()
        {
            TestConfig.Write();
            var previous = new DisposableSink();
            // Installs a global Serilog logger whose sink records disposal, so the test can see
            // that GetLogger disposes it.
            Serilog.Log.Logger = new Serilog.LoggerConfiguration().WriteTo.Sink(previous).CreateLogger();

            LogDIController.GetLogger("LogTests");

            Assert.True(previous.Disposed);
        }

        private class DisposableSink : Serilog.Core.ILogEventSink, IDisposable
        {
            public bool Disposed { get; private set; }

            public void Emit(Serilog.Events.LogEvent logEvent) { }

            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void Logger_OutsideTheFront_WritesToTheConsole()
        {
            TestConfig.Write();
            var console = Console.Out;
            var output = new StringWriter();
            // Console output is captured and then restored in finally, so a throwing call cannot
            // leave the test runner writing into the StringWriter.
            Console.SetOut(output);
            try
            {
                LogDIController.GetLogger("LogTests").Warning("no front here");
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("[LOG][WARN] no front here", output.ToString());
        }
    }
}

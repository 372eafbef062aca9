/*
 * Sends each message to two places. One is the host's ILog, resolved from the plugin kernel. The
 * other is a Serilog logger that is built anew from the current configuration on every call and
 * disposed right after. When the plugin config enables extended logging, that Serilog pipeline is
 * enriched with project, source, release, module and payment-server properties and writes to an
 * HTTP sink and to Sentry. Otherwise it has no sinks. ModuleName is read at build time, so it
 * should be set before logging, as LogDIController.GetLogger does.
 */
using System;
using ConfigManager;
using ConfigManager.Models;
using Ninject;
using NinjectKernel;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Serilog.Core;

namespace LogManager
{
    internal class Logger : ILogger
    {
        private const string ProjectPropertyName = "project";
        private const string SourcePropertyName = "source";
        private const string ReleasePropertyName = "release";
        private const string ReleaseTypePropertyName = "release_type";
        private const string ModuleNamePropertyName = "module_name";
        private const string PaymeServerPropertyName = "PayMe.server";
        private const string PaymeCashRegisterId = "PayMe.cash_register_id";
        /// <summary>
        /// Host logging service, resolved once per instance in the constructor.
        /// </summary>
        private readonly ILog IikoLogger;

        /// <summary>
        /// Read each time a Serilog logger is built, so a change applies from the next message on.
        /// </summary>
        public string ModuleName { get; set; }

        public Logger()
        {
            IikoLogger = PluginDIController.Kernel.Get<ILog>();
            // Replaces the process-wide Serilog logger, so every resolved Logger overwrites it
            // with one built from the config as it stands at that moment; the previous one is
            // flushed and disposed first.
            Serilog.Log.CloseAndFlush();
            Serilog.Log.Logger = GetSerilogLogger();
        }

        public void Info(string message)
        {
            IikoLogger.Info(message);

            // A new logger per call means a config change takes effect on the next message; the
            // using block disposes it and its sinks before the method returns.
            using (var logger = GetSerilogLogger())
            {
                logger.Information(message);
            }
        }

        public void Warning(string message)
        {
            IikoLogger.Warn(message);
            using (var logger = GetSerilogLogger())
            {
                logger.Warning(message);
            }
        }

        public void Error(string message)
        {
            IikoLogger.Error(message);
            using (var logger = GetSerilogLogger())
            {
                logger.Error(message);
            }
        }

        public void Error(Exception ex, string message)
        {
            // ILog takes the message first and the exception second, the reverse of Serilog's
            // order below.
            IikoLogger.Error(message, ex);
            using (var logger = GetSerilogLogger())
            {
                logger.Error(ex, message);
            }
        }

        private Serilog.Core.Logger GetSerilogLogger()
        {
            var configuration = new LoggerConfiguration();

            // Both configs are fetched from the config kernel on every build, so their current
            // values are the ones used.
            var pluginConfig = ConfigDIController.Kernel.Get<IPluginConfig>();
            var paymeConfig = ConfigDIController.Kernel.Get<IPayMeConfig>();
            // When extended logging is off nothing is added, so the returned logger has no sinks
            // and drops every event.
            if (pluginConfig.IsEnabledExtendedLogging)
            {
                configuration.Enrich.WithProperty(ProjectPropertyName, Ci.ProjectName)
                    .Enrich.WithProperty(SourcePropertyName, Ci.SourceName)
                    .Enrich.WithProperty(ReleasePropertyName, "1.1.0.613880498")
                    .Enrich.WithProperty(ReleaseTypePropertyName, Ci.ReleaseType)
                    .Enrich.WithProperty(ModuleNamePropertyName, ModuleName)
                    .Enrich.WithProperty(PaymeServerPropertyName, paymeConfig.Server)
                    .Enrich.WithProperty(PaymeCashRegisterId, paymeConfig.CashRegisterId)
                    .WriteTo.Http("https://logs.example", queueLimitBytes: null)
                    .WriteTo.Sentry(o =>
                    {
                        o.Dsn = "https://<sentry-public-key>@sentry.example/<project-id>";
                        o.SendDefaultPii = true;
                        o.StackTraceMode = StackTraceMode.Enhanced;
                        o.Environment = Ci.ReleaseType;
                        o.Release = "1.1.0.613880498";
                        // Only warnings and above reach Sentry, as events or breadcrumbs; Info
                        // messages go only to the HTTP sink.
                        o.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Warning;
                        o.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                        // Tags carry the same values as the enrichment properties above,
                        // ModuleName as it stands when this logger is built.
                        o.DefaultTags.Add(ProjectPropertyName, Ci.ProjectName);
                        o.DefaultTags.Add(SourcePropertyName, Ci.SourceName);
                        o.DefaultTags.Add(ReleasePropertyName, "1.1.0.613880498");
                        o.DefaultTags.Add(ReleaseTypePropertyName, Ci.ReleaseType);
                        o.DefaultTags.Add(ModuleNamePropertyName, ModuleName);
                        o.DefaultTags.Add(PaymeServerPropertyName, paymeConfig.Server);
                        o.DefaultTags.Add(PaymeCashRegisterId, paymeConfig.CashRegisterId);
                    });
            }
            
            return configuration.CreateLogger();
        }
    }
}

// Stand-in for the Sentry.Serilog package (not served here): a Serilog sink that hands events
// and breadcrumbs to the served Sentry SDK, configured through WriteTo.Sentry(options => ...).
using System;
using Sentry;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configureOptions)
        {
            var options = new SentrySerilogOptions();
            configureOptions?.Invoke(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }
}

namespace Sentry
{
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; } = LogEventLevel.Information;

        public LogEventLevel MinimumEventLevel { get; set; } = LogEventLevel.Error;
    }

    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions _options;
        private readonly IDisposable _sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            _options = options;
            _sdk = SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                // The stub fills the event with only the rendered text, the level and the
                // exception. The real Sentry.Serilog sink also keeps the message template and adds
                // the log event's properties to the event, and this stub drops both.
                var sentryEvent = new SentryEvent(logEvent.Exception)
                {
                    Message = message,
                    Level = ToSentryLevel(logEvent.Level)
                };
                SentrySdk.CaptureEvent(sentryEvent);
            }
            else if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message, level: ToBreadcrumbLevel(logEvent.Level));
            }
        }

        public void Dispose() => _sdk.Dispose();

        private static SentryLevel ToSentryLevel(LogEventLevel level) =>
            level >= LogEventLevel.Fatal ? SentryLevel.Fatal
            : level >= LogEventLevel.Error ? SentryLevel.Error
            : level >= LogEventLevel.Warning ? SentryLevel.Warning
            : level >= LogEventLevel.Information ? SentryLevel.Info
            : SentryLevel.Debug;

        private static BreadcrumbLevel ToBreadcrumbLevel(LogEventLevel level) =>
            level >= LogEventLevel.Error ? BreadcrumbLevel.Error
            : level >= LogEventLevel.Warning ? BreadcrumbLevel.Warning
            : level >= LogEventLevel.Information ? BreadcrumbLevel.Info
            : BreadcrumbLevel.Debug;
    }
}

// Small replacement for the Sentry.Serilog package, which no registry here serves: a Serilog sink
// that hands events on to the Sentry SDK (the served Sentry package).
using System;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }
        public LogEventLevel MinimumEventLevel { get; set; }
    }

    /// <summary>
    /// Events at or above MinimumEventLevel become Sentry events, those at or above
    /// MinimumBreadcrumbLevel breadcrumbs; disposing it closes the SDK, flushing what is queued.
    /// </summary>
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
            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
                {
                    Message = logEvent.RenderMessage(),
                    Level = ToSentry<SentryLevel>(logEvent.Level)
                });
            }
            else if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(logEvent.RenderMessage(), level: ToSentry<BreadcrumbLevel>(logEvent.Level));
            }
        }

        /// <summary>
        /// SentryLevel and BreadcrumbLevel share their names: Debug, Info, Warning, Error, Fatal.
        /// </summary>
        private static T ToSentry<T>(LogEventLevel level) where T : struct, Enum
        {
            var name = level == LogEventLevel.Verbose ? "Debug"
                : level == LogEventLevel.Information ? "Info"
                : level.ToString();
            return (T)Enum.Parse(typeof(T), name);
        }

        public void Dispose()
        {
            _sdk.Dispose();
        }
    }
}

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration,
            Action<SentrySerilogOptions> configureOptions)
        {
            var options = new SentrySerilogOptions();
            configureOptions(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }
}

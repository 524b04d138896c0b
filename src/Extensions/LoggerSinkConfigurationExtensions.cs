/*
 * Adds IikoSink to Serilog's WriteTo chain, so a configuration can route rendered events into the
 * host plugin log, with an optional format provider.
 */
using System;
using Serilog;
using Serilog.Configuration;
using Plugin.LogEventSinks;

namespace Plugin.Extensions
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null)
        {
            return loggerConfiguration.Sink(new IikoSink(formatProvider));
        }
    }
}

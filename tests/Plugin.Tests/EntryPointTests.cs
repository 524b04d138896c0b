using System;
using System.IO;
using FrontHost;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    /// <summary>
    /// One class, so its tests never run in parallel: they share the register's PluginContext and
    /// Serilog's Log.Logger.
    /// </summary>
    public class EntryPointTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with an empty buffer.
        /// </summary>
        private readonly StringWriter _output = new StringWriter();

        private string[] Load(params string[] args)
        {
            PluginContext.Log = new HostLog(_output);
            PluginContext.Operations = new HostOperations(args);
            // The empty block is deliberate: constructing runs the load and disposing runs the
            // unload, and the expected lines come from both.
            using (new EntryPoint())
            {
            }
            return Lines();
        }

        /// <summary>
        /// RemoveEmptyEntries drops the empty piece after the final newline.
        /// </summary>
        private string[] Lines() =>
            _output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

        [Fact]
        public void LoadAndUnloadWriteTheSailPlayLinesToTheRegistersLog()
        {
            Assert.Equal(new[]
            {
                "Info: SailPlay serves terminal Bar 1 of restaurant Cafe Central (CC-01)",
                "Info: iiko-sailplay 2.0.0.659251192 (dev) started",
                "Info: SailPlay plugin stopped",
                "Info: Plugin stopped."
            }, Load("Bar 1", "Cafe Central", "CC-01"));
        }

        [Fact]
        public void StartupFailureIsLoggedWithItsExceptionAndUnloadStillStops()
        {
            // With no arguments, GetHostTerminal sees a length of 0, below 3, and throws.
            Assert.Equal(new[]
            {
                "Error: The register has no host terminal. (InvalidOperationException: The register has no host terminal.)",
                "Info: Plugin stopped."
            }, Load());
        }

        [Fact]
        public void IikoSinkMapsEachLevelToTheRegistersLog()
        {
            PluginContext.Log = new HostLog(_output);
            // MinimumLevel.Verbose lets all seven events reach the sink; Serilog's default minimum
            // is Information, which would drop Debug and Verbose.
            using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
            {
                logger.Error(new InvalidOperationException("boom"), "failed");
                logger.Error("failed");
                logger.Information("info");
                logger.Warning("warning");
                logger.Debug("debug");
                logger.Verbose("verbose");
                logger.Fatal("fatal");
            }
            // The expected lines show Debug and Verbose reaching the register as Warn and Fatal as
            // Error.
            Assert.Equal(new[]
            {
                "Error: failed (InvalidOperationException: boom)",
                "Error: failed",
                "Info: info",
                "Warn: warning",
                "Warn: debug",
                "Warn: verbose",
                "Error: fatal"
            }, Lines());
        }
    }
}

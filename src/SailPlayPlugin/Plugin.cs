using System;
using System.Collections.Generic;
using Serilog;

namespace SailPlayPlugin
{
    public static class Plugin
    {
        /// <summary>
        /// What the plugin registers with the register goes onto subscriptions, which EntryPoint
        /// disposes on unload.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType,
            string releaseVersion)
        {
            Log.Information("{ProjectName:l} {ReleaseVersion:l} ({ReleaseType:l}) started", projectName, releaseVersion,
                releaseType);
        }

        public static void Stop()
        {
            Log.Information("SailPlay plugin stopped");
        }
    }
}

/*
 * Compile-time constants used by the entry point: the license module id for the plugin attribute,
 * the logging endpoints, and the project, source and release values that tag log events.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://PUBLIC_KEY@sentry.example/0";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "2.0.0.659251192";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sailplay";
        public const string SourceName = "plugin";
        public const string PluginName = "SailPlayPlugin";
    }
}

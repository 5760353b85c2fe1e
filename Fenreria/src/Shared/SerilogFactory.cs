using System.Diagnostics;
using System.IO;
using System.Threading;
using EvsaLix.Diagnostics;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Fenreria.Shared
{
    /// <summary>
    /// Builds loggers that write to their own rolling log file. "{LogName}" in the path is
    /// replaced by the log name; the output template may use ProcessId and ThreadId.
    /// </summary>
    public static class SerilogFactory
    {
        public const string DefaultOutputTemplate =
            "[{Timestamp:yyyyMMdd:HH:mm:ss.fff}][{Level}][{ProcessId:D5}][{ThreadId:D4}][{SourceContext}] {Message}{NewLine}{Exception}";

        public static SerilogAppLoggerFactory BuildLogger(string logName, string pathTemplate) =>
            BuildLogger(logName, pathTemplate, DefaultOutputTemplate, 10485760, 15, false, AppLogLevel.Information);

        /// <param name="fileSizeLimitBytes">A file that reaches this size is rolled to a new one.</param>
        /// <param name="retainedFileCountLimit">How many files are kept.</param>
        /// <param name="shared">Whether other processes may write the same file.</param>
        public static SerilogAppLoggerFactory BuildLogger(string logName, string pathTemplate, string outputTemplate,
            long fileSizeLimitBytes, int retainedFileCountLimit, bool shared, AppLogLevel logLevel)
        {
            var levelSwitch = new LoggingLevelSwitch((LogEventLevel)logLevel);
            var path = pathTemplate.Replace("{LogName}", logName).Replace('\\', Path.DirectorySeparatorChar);
            var logger = new LoggerConfiguration()
                .MinimumLevel.ControlledBy(levelSwitch)
                .Enrich.With(new ProcessThreadEnricher())
                .WriteTo.File(path, outputTemplate: outputTemplate, fileSizeLimitBytes: fileSizeLimitBytes,
                    rollOnFileSizeLimit: true, retainedFileCountLimit: retainedFileCountLimit, shared: shared)
                .CreateLogger();
            return new SerilogAppLoggerFactory(logger, levelSwitch);
        }

        private sealed class ProcessThreadEnricher : ILogEventEnricher
        {
            private static readonly int ProcessId = Process.GetCurrentProcess().Id;

            public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
            {
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ProcessId", ProcessId));
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ThreadId", Thread.CurrentThread.ManagedThreadId));
            }
        }
    }
}

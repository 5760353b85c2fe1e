/*
 * Adapts Serilog to the application's IAppLoggerFactory and IAppLogger interfaces. Every logger it
 * hands out, Logger included, wraps either the one Serilog logger given at construction or a
 * context-enriched child of it. They therefore all share its sinks and its level switch. Setting
 * LogLevel changes the switch's MinimumLevel, which affects every logger at once, provided the
 * Serilog logger was configured to follow that switch, as SerilogFactory configures it.
 */
using System;
using EvsaLix.Diagnostics;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Fenreria.Shared
{
    /// <summary>
    /// Application loggers over one Serilog logger; LogLevel moves the minimum level of every one
    /// of them.
    /// </summary>
    public sealed class SerilogAppLoggerFactory : IAppLoggerFactory
    {
        /// <summary>
        /// The root logger. CreateLogger derives children from it with ForContext rather than
        /// building new pipelines.
        /// </summary>
        private readonly ILogger _logger;
        private readonly LoggingLevelSwitch _levelSwitch;

        public SerilogAppLoggerFactory(ILogger logger, LoggingLevelSwitch levelSwitch)
        {
            _logger = logger;
            _levelSwitch = levelSwitch;
            // Logger has no source context of its own and writes through the root logger directly.
            Logger = new AppLogger(logger);
        }

        public AppLogLevel LogLevel
        {
            // The level is converted by a numeric cast, so AppLogLevel members must share
            // LogEventLevel's underlying values, which run from Verbose 0 to Fatal 5.
            get => (AppLogLevel)_levelSwitch.MinimumLevel;
            set => _levelSwitch.MinimumLevel = (LogEventLevel)value;
        }

        public IAppLogger Logger { get; }

        public IAppLogger CreateLogger(Type type) => new AppLogger(_logger.ForContext(type));

        public IAppLogger CreateLogger<T>() => new AppLogger(_logger.ForContext<T>());

        /// <summary>
        /// Sets SourceContext to any string, the same property that the Type overloads fill with
        /// the type's full name.
        /// </summary>
        public IAppLogger CreateLogger(string context) => new AppLogger(_logger.ForContext(Constants.SourceContextPropertyName, context));

        /// <summary>
        /// Forwards each call unchanged to the wrapped Serilog logger, and Serilog interprets the
        /// message templates and property values.
        /// </summary>
        private sealed class AppLogger : IAppLogger
        {
            private readonly ILogger _logger;

            public AppLogger(ILogger logger) => _logger = logger;

            public void Verbose(string messageTemplate, params object[] propertyValues) => _logger.Verbose(messageTemplate, propertyValues);

            public void Verbose(Exception exception, string messageTemplate, params object[] propertyValues) => _logger.Verbose(exception, messageTemplate, propertyValues);

            public void Debug(string messageTemplate, params object[] propertyValues) => _logger.Debug(messageTemplate, propertyValues);

            public void Debug(Exception exception, string messageTemplate, params object[] propertyValues) => _logger.Debug(exception, messageTemplate, propertyValues);

            public void Information(string messageTemplate, params object[] propertyValues) => _logger.Information(messageTemplate, propertyValues);

            public void Information(Exception exception, string messageTemplate, params object[] propertyValues) => _logger.Information(exception, messageTemplate, propertyValues);

            public void Warning(string messageTemplate, params object[] propertyValues) => _logger.Warning(messageTemplate, propertyValues);

            public void Warning(Exception exception, string messageTemplate, params object[] propertyValues) => _logger.Warning(exception, messageTemplate, propertyValues);

            public void Error(string messageTemplate, params object[] propertyValues) => _logger.Error(messageTemplate, propertyValues);

            public void Error(Exception exception, string messageTemplate, params object[] propertyValues) => _logger.Error(exception, messageTemplate, propertyValues);

            public void Fatal(string messageTemplate, params object[] propertyValues) => _logger.Fatal(messageTemplate, propertyValues);

            public void Fatal(Exception exception, string messageTemplate, params object[] propertyValues) => _logger.Fatal(exception, messageTemplate, propertyValues);
        }
    }
}

using System;
using EvsaLix.Diagnostics;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Application loggers that write to Serilog's static logger; LogLevel moves the minimum level
    /// of every one of them.
    /// </summary>
    internal sealed class AppLoggerFactory : IAppLoggerFactory
    {
        private readonly LoggingLevelSwitch _levelSwitch;

        public AppLoggerFactory(LoggingLevelSwitch levelSwitch)
        {
            _levelSwitch = levelSwitch ?? throw new ArgumentNullException(nameof(levelSwitch));
            Logger = new AppLogger(Log.Logger);
        }

        public AppLogLevel LogLevel
        {
            get => (AppLogLevel)_levelSwitch.MinimumLevel;
            set => _levelSwitch.MinimumLevel = (LogEventLevel)value;
        }

        public IAppLogger Logger { get; }

        public IAppLogger CreateLogger(Type type) => new AppLogger(Log.ForContext(type));

        public IAppLogger CreateLogger<T>() => new AppLogger(Log.ForContext<T>());

        public IAppLogger CreateLogger(string context) => new AppLogger(Log.ForContext(Constants.SourceContextPropertyName, context));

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

namespace EvsaLix.Logging
{
    using System;
    using System.IO;

#pragma warning disable SA1402 // File may only contain a single type
    /// <summary>
    /// Provides Rx observable wrappers for <see cref="IDataLoggerControl"/> events.
    /// </summary>
    public static class DataLoggerControlExtensions
{
        /// <summary>
        /// Observes <see cref="IDataLoggerControl.LoggingModeChanged"/> events and produces the current <see cref="DataLoggingMode"/>.
        /// </summary>
        /// <param name="dataLoggerControl">The target data logger control.</param>
        /// <returns>An <see cref="IObservable{T}"/> emitting the logging mode on each change.</returns>
    public static IObservable<DataLoggingMode> ObserveModeChanged(this IDataLoggerControl dataLoggerControl)
            => AsyncEventHandlerObservable.Create<DataLoggingModeChangedEventArgs, DataLoggingMode>(
                h => dataLoggerControl.LoggingModeChanged += h,
                h => dataLoggerControl.LoggingModeChanged -= h,
                args => args.Mode);

        /// <summary>
        /// Observes <see cref="IDataLoggerControl.LoggingFileChanged"/> events and produces the output <see cref="FilePath"/>.
        /// </summary>
        /// <param name="dataLoggerControl">The target data logger control.</param>
        /// <returns>An <see cref="IObservable{T}"/> emitting the new log file on each change.</returns>
    public static IObservable<FilePath> ObserveLogFileChanged(this IDataLoggerControl dataLoggerControl)
        => AsyncEventHandlerObservable.Create<DataLoggingOutputFileChangedArgs, FilePath>(
                h => dataLoggerControl.LoggingFileChanged += h,
                h => dataLoggerControl.LoggingFileChanged -= h,
                args => args.OutputFile);

        /// <summary>
        /// Observes <see cref="IDataLoggerControl.FileErrorHappened"/> events and produces the error message.
        /// </summary>
        /// <param name="dataLoggerControl">The target data logger control.</param>
        /// <returns>An <see cref="IObservable{T}"/> emitting error messages for file-system issues.</returns>
    public static IObservable<string> ObserveFileSystemErrors(this IDataLoggerControl dataLoggerControl)
        => AsyncEventHandlerObservable.Create<DataLoggingFileStatusChangedArgs, string>(
                h => dataLoggerControl.FileErrorHappened += h,
                h => dataLoggerControl.FileErrorHappened -= h,
                args => args.Messsage);
}
#pragma warning restore SA1402 // File may only contain a single type
}

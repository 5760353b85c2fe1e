/*
 * Opens an HDF5 file for writing and exposes SettingsWriter over the resulting state persister,
 * while FrameWriter defaults to a stub that always throws. OpenForWrite either creates the file or
 * opens it for appending, and must complete before either property is non-null. The persister and
 * both wrappers are registered for disposal with this object, and the virtual factory methods let
 * subclasses substitute their own pieces.
 */
using System;
using System.IO;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using EvsaLix.Diagnostics;
using EvsaLix.Extensions;
using EvsaLix.Profiling;

namespace EvsaLix.Configuration.HDF5;

public class HDF5PersistedFileWriter : AsyncDisposableBase, IPersistedFileWriter
{
    private readonly IAppLogger _appLogger;
    private readonly FilePath _filePath;

    public HDF5PersistedFileWriter(FilePath filePath, IAppLogger appLogger)
    {
        _filePath = filePath ?? throw new System.ArgumentNullException(nameof(filePath));
        _appLogger = appLogger ?? throw new System.ArgumentNullException(nameof(appLogger));
    }

    public IFrameWriter? FrameWriter { get; private set; }

    public ISettingsWriter? SettingsWriter { get; private set; }

    public async Task OpenForWrite(bool truncate)
    {
        // The serializer is built on the calling thread and handed to the background open.
        var serializer = CreateSerializer();
        // true routes to HDF5Persister.Create and false to HDF5Persister.OpenForWrite; both run on
        // the thread pool.
        var writer = truncate
            ? await Task.Run(() => HDF5Persister.Create(_filePath, _appLogger, serializer)).ConfigureAwait(false)
            : await Task.Run(() => HDF5Persister.OpenForWrite(_filePath, _appLogger, serializer)).ConfigureAwait(false);

        FrameWriter = CreateFrameWriter(writer);
        SettingsWriter = CreateSettingsWriter(writer);

        // The lambdas read the properties at disposal time, then the persister itself is
        // registered.
        _ = Disposable.Create(() => FrameWriter?.TryDispose())
            .DisposeWith(this);
        _ = Disposable.Create(() => SettingsWriter?.TryDispose())
            .DisposeWith(this);
        _ = writer.DisposeWith(this);
    }

    protected virtual IHDF5Serializer CreateSerializer()
    {
        return new FoundationHDF5Serializer(_appLogger, new HDF5SerializationBinder());
    }

    protected virtual IFrameWriter CreateFrameWriter(HDF5StatePersister writer)
    {
        return new NoOpFrameWriter();
    }

    protected virtual ISettingsWriter CreateSettingsWriter(HDF5StatePersister writer)
    {
        return new HDF5DataSettingsWriter(writer);
    }

    /// <summary>
    /// PersistFrame always throws NotSupportedException.
    /// </summary>
    private sealed class NoOpFrameWriter : IFrameWriter
    {
        public Task PersistFrame(FrameNumber frameNumber, IProcessedData processData)
        {
            throw new NotSupportedException("This reader does not support writing frame data");
        }
    }
}

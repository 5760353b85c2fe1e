/*
 * Opens an HDF5 file for reading and exposes its persisted state through SettingsReader, while
 * FrameReader defaults to a stub that always throws. OpenForRead must complete before either
 * property is non-null. It builds a state reader with the serializer from CreateSerializer and
 * ties that reader and both wrappers to this object's disposal. Subclasses override the virtual
 * factories to change the serializer or the readers.
 */
using System;
using System.IO;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using EvsaLix.Diagnostics;
using EvsaLix.Extensions;
using EvsaLix.Profiling;

namespace EvsaLix.Configuration.HDF5;

public class HDF5PersistedFileReader : DisposableBase, IPersistedFileReader
{
    private readonly IAppLogger _appLogger;
    private readonly FilePath _filePath;

    public HDF5PersistedFileReader(FilePath filePath, IAppLogger appLogger)
    {
        _filePath = filePath ?? throw new System.ArgumentNullException(nameof(filePath));
        _appLogger = appLogger ?? throw new System.ArgumentNullException(nameof(appLogger));
    }

    public IFrameReader? FrameReader { get; private set; }

    public ISettingsReader? SettingsReader { get; private set; }

    public async Task OpenForRead()
    {
        // Repeats the format check independently of the factory, throwing
        // InvalidOperationException instead of HDF5Exception.
        if (!HDF5Persister.IsHDF5File(_filePath))
        {
            throw new InvalidOperationException("The specified file is not supported");
        }

        // Opening the file runs on the thread pool, so the caller's thread is not blocked by file
        // I/O.
        var persister = await Task.Run(() =>
        {
            return HDF5Persister.OpenForRead(_filePath, _appLogger, CreateSerializer());
        }).ConfigureAwait(false);

        FrameReader = CreateFrameReader(persister);
        SettingsReader = CreateSettingsReader(persister);

        // The lambdas read the properties when disposal happens, so they dispose whatever values
        // are current then.
        _ = Disposable.Create(() => FrameReader?.TryDispose())
            .DisposeWith(this);
        _ = Disposable.Create(() => SettingsReader?.TryDispose())
            .DisposeWith(this);
        _ = persister.DisposeWith(this);
    }

    /// <summary>
    /// Both reader and writer default to the same serializer and binder, keeping the type mapping
    /// used for reading in line with the one used for writing.
    /// </summary>
    protected virtual IHDF5Serializer CreateSerializer()
    {
        return new FoundationHDF5Serializer(_appLogger, new HDF5SerializationBinder());
    }

    protected virtual IFrameReader CreateFrameReader(HDF5PersistedStateReader reader)
    {
        return new NoOpFrameReader();
    }

    protected virtual ISettingsReader CreateSettingsReader(HDF5PersistedStateReader reader)
    {
        return new HDF5DataSettingsReader(reader);
    }

    /// <summary>
    /// Every frame call throws NotSupportedException.
    /// </summary>
    private sealed class NoOpFrameReader : IFrameReader
    {
        public Task<FrameCount> GetTotalFrameCount()
        {
            throw new NotSupportedException("This reader does not support reading frame data");
        }

        public Task<IRawData> ReadFrame(FrameNumber frameNumber)
        {
            throw new NotSupportedException("This reader does not support reading frame data");
        }
    }
}

/*
 * Produces HDF5-backed persisted file readers and writers. Create starts a new file, Append opens
 * an existing file or accepts a missing one, and Open needs an existing valid HDF5 file. Path
 * checks run before anything is constructed. Each reader or writer is opened asynchronously before
 * it is returned, and the virtual CreateWriter and CreateReader methods let subclasses supply
 * derived types.
 */
using System.Threading.Tasks;
using EvsaLix.Diagnostics;

namespace EvsaLix.Configuration.HDF5;

public class HDF5PersistedFileFactory : IPersistedFileFactory
{
    private readonly IAppLogger _appLogger;

    public HDF5PersistedFileFactory(IAppLogger appLogger)
    {
        _appLogger = appLogger ?? throw new System.ArgumentNullException(nameof(appLogger));
    }

    public async Task<IPersistedFileWriter> Create(System.IO.FilePath filePath)
    {
        var writer = CreateWriter(filePath);

        // Create does no format check: truncate: true sends the writer to HDF5Persister.Create,
        // whatever file is already at the path.
        await writer.OpenForWrite(truncate: true).ConfigureAwait(false);

        return writer;
    }

    public async Task<IPersistedFileWriter> Append(System.IO.FilePath filePath)
    {
        // Unlike Create, an existing non-HDF5 file makes Append throw instead of being opened.
        VerifyWriteable(filePath);

        var writer = CreateWriter(filePath);

        await writer.OpenForWrite(truncate: false).ConfigureAwait(false);

        return writer;
    }

    public async Task<IPersistedFileReader> Open(System.IO.FilePath filePath)
    {
        VerifyReadable(filePath);

        var reader = CreateReader(filePath);

        await reader.OpenForRead().ConfigureAwait(false);

        return reader;
    }

    protected virtual HDF5PersistedFileWriter CreateWriter(System.IO.FilePath filePath)
    {
        return new HDF5PersistedFileWriter(filePath, _appLogger);
    }

    protected virtual HDF5PersistedFileReader CreateReader(System.IO.FilePath filePath)
    {
        return new HDF5PersistedFileReader(filePath, _appLogger);
    }

    private static void VerifyReadable(System.IO.FilePath filePath)
    {
        // A missing file gives FileNotFoundException; an existing file that is not HDF5 gives
        // HDF5Exception.
        if (!filePath.Exists)
        {
            throw new System.IO.FileNotFoundException(
                "The setup file could not be found", filePath.FullPath);
        }

        if (!HDF5Persister.IsHDF5File(filePath))
        {
            throw new HDF5Exception("The path does not point to a valid HDF5 file.");
        }
    }

    private static void VerifyWriteable(System.IO.FilePath filePath)
    {
        // We're fine if the file doesn't already exist
        if (!filePath.Exists)
        {
            // A missing file passes, since opening without truncation is left to handle a new
            // path.
            return;
        }

        if (!HDF5Persister.IsHDF5File(filePath))
        {
            throw new HDF5Exception("The path does not point to a valid HDF5 file.");
        }
    }
}

/*
 * Opens HDF5 files for reading or writing through static factories. The static constructor points
 * the native library search at the assembly's native directory before any factory or P/Invoke call
 * runs. Each factory checks the path, opens an HDFFile under a retry policy, and hands it to a
 * persister or reader that then owns and disposes it. Failures that outlast the retries surface as
 * PersistedStateException.
 */
namespace EvsaLix.Configuration.HDF5
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    using EvsaLix.Diagnostics;

    using Polly;

    public static class HDF5Persister
    {
        static HDF5Persister()
        {
            // Runs once, before the first use of any member of this class, so the native HDF5
            // library is found when the first file is opened or probed.
            NativeMethods.SetDllDirectory(typeof(HDF5Persister).Assembly.GetNativeDirectory());
        }

        public static HDF5StatePersister Truncate(FilePath filePath, IAppLogger appLogger = null, IHDF5Serializer hdf5Serializer = null)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // The read-only check comes before opening, so a read-only file fails at once without
            // spending the retry delays.
            if (filePath.IsReadOnly)
            {
                throw new PersistedStateException(
                    $"Cannot write to the file at {filePath.FullPath} because it is readonly.");
            }

            // Passes FileMode.Truncate to HDFFile, so how an existing or missing file is handled
            // depends on HDFFile.
            var fileId = OpenFileWithRetry(filePath.FullPath, FileMode.Truncate, FileAccess.Write);

            return new HDF5StatePersister(fileId, appLogger, hdf5Serializer);
        }

        public static HDF5StatePersister Create(FilePath filePath, IAppLogger appLogger = null, IHDF5Serializer hdf5Serializer = null)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (filePath.IsReadOnly)
            {
                throw new PersistedStateException(
                    $"Cannot write to the file at {filePath.FullPath} because it is readonly.");
            }

            // Create, Truncate and OpenForWrite differ only in the FileMode passed here.
            var fileId = OpenFileWithRetry(filePath.FullPath, FileMode.Create, FileAccess.Write);

            return new HDF5StatePersister(fileId, appLogger, hdf5Serializer);
        }

        public static HDF5StatePersister OpenForWrite(FilePath filePath, IAppLogger appLogger = null, IHDF5Serializer hdf5Serializer = null)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (filePath.IsReadOnly)
            {
                throw new PersistedStateException(
                    $"Cannot write to the file at {filePath.FullPath} because it is readonly.");
            }

            var fileId = OpenFileWithRetry(filePath.FullPath, FileMode.Open, FileAccess.Write);

            return new HDF5StatePersister(fileId, appLogger, hdf5Serializer);
        }

        public static HDF5PersistedStateReader OpenForRead(FilePath filePath, IAppLogger appLogger =null, IHDF5Serializer hdf5Serializer = null)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // Only the read path checks that the file exists, and it allows read-only files.
            if (!filePath.Exists)
            {
                throw new FileNotFoundException(
                    "The hdf file does not exist",
                    filePath.FullPath);
            }

            var fileId = OpenFileWithRetry(filePath.FullPath, FileMode.Open, FileAccess.Read);

            return new HDF5PersistedStateReader(fileId, appLogger, hdf5Serializer);
        }

        /// <summary>
        /// Retries only HDF5Exception, four times after waits of 100, 100, 200 and 200 ms: five
        /// attempts and up to 600 ms of waiting in total. Any other exception fails on the first
        /// attempt.
        /// </summary>
        private static readonly Policy OpenRetryPolicy =
            Policy.Handle<HDF5Exception>()
                .WaitAndRetry(
                new List<TimeSpan>
                {
                    TimeSpan.FromMilliseconds(100),
                    TimeSpan.FromMilliseconds(100),
                    TimeSpan.FromMilliseconds(200),
                    TimeSpan.FromMilliseconds(200),
                });

        private static HDFFile OpenFileWithRetry(string fileName, FileMode mode, FileAccess access)
        {
            try
            {
                // Whatever escapes the policy, an HDF5Exception after the last retry or any other
                // exception, is wrapped with the original kept as inner exception.
                return OpenRetryPolicy.Execute(() => new HDFFile(fileName, mode, access));
            }
            catch (Exception openException)
            {
                throw new PersistedStateException(
                    "The HDF5 file could not be opened.",
                    openException);
            }
        }

        public static bool IsHDF5File(FilePath filePath)
        {
            // Asks the native library directly without opening the file; the static constructor
            // has already set the library directory because this is a member of the same class.
            return H5Helper.AsBoolean(HDF.PInvoke.H5F.is_hdf5(filePath.FullPath));
        }
    }
}

/*
 * Holds the file, logger and serializer shared by the HDF5 reader and writer, and disposes the
 * file when the persister is disposed.
 */
namespace EvsaLix.Configuration.HDF5
{
    using System;

    using EvsaLix.Diagnostics;

    public abstract class HDF5PersisterBase : IDisposable
    {
        protected HDF5PersisterBase(HDFFile hdfFile, IAppLogger logger, IHDF5Serializer hdf5Serializer)
        {
            // All three are required; derived constructors fill in a default serializer before
            // calling this one.
            HdfFile = hdfFile ?? throw new ArgumentNullException(nameof(hdfFile));
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            Hdf5Serializer = hdf5Serializer ?? throw new ArgumentNullException(nameof(hdf5Serializer));
        }

        private protected IAppLogger Logger { get; }

        protected IHDF5Serializer Hdf5Serializer { get; }

        private protected HDFFile HdfFile { get; }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // There is no finalizer here, so the file is released only through Dispose().
            if (disposing)
            {
                this.HdfFile?.Dispose();
            }
        }

        protected static string GetHdf5GroupName(SettingPath settingPath)
        {
            // Nodes "Root" and "Window" give "Root/Window", with no leading slash.
            return string.Join("/", settingPath.Nodes);
        }
    }
}

/*
 * Reads a whole string dataset back as text. Read opens the named dataset at the stored location
 * and allocates a buffer of the dataset's storage size. It reads every byte using the dataset's
 * own type, then decodes by that type's character set.
 */
using System.Text;
using EvsaLix.Buffers;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5
{
    public sealed class StringDataSetReader
    {
        private readonly SafeLocationHandle _locationHandle;

        public StringDataSetReader(string dataSetName, SafeLocationHandle locationHandle)
        {
            DataSetName = dataSetName;
            _locationHandle = locationHandle;
        }

        public string DataSetName { get; }

        public unsafe string Read()
        {
            using (var dataSet = SafeHDF.OpenDataSet(DataSetName, _locationHandle))
            {
                using (var dataType = dataSet.GetDataType())
                {
                    // Storage size is the byte count allocated for the dataset; it is narrowed to
                    // int for the buffer, so it must fit in Int32.
                    var storageSize = H5D.get_storage_size(dataSet.Id);
                    using (var buffer = new SafeByteBuffer((int)storageSize))
                    {
                        fixed (byte* buf = buffer.Buffer)
                        {
                            var ptr = new System.IntPtr(buf);
                            H5Helper.ThrowOnError(H5D.read(dataSet.Id, dataType.Id, 0L, 0L, 0L, ptr));
                        }

                        // A single zero byte is how StringDataSetWriter stores a null or empty
                        // string, so it maps back to string.Empty here.
                        if (storageSize == 1 && buffer.Buffer[0] == 0)
                        {
                            return string.Empty;
                        }
                        // ASCII-tagged data decodes as ASCII; any other character set, including
                        // the UTF-8 that StringDataSetWriter sets, decodes as UTF-8.
                        return dataType.GetEncoding() == H5T.cset_t.ASCII ? Encoding.ASCII.GetString(buffer.Buffer, 0, (int)storageSize) : Encoding.UTF8.GetString(buffer.Buffer, 0, (int)storageSize);
                    }
                }
            }
        }
    }
}

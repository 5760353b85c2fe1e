/*
 * Writes a string as a new fixed-length UTF-8 string dataset at a stored location. An optional
 * callback can add attributes while the dataset is still open. The string type is sized to the
 * exact encoded byte count, so StringDataSetReader can read the text back using the storage size.
 */
using System;
using System.Text;

using EvsaLix.Buffers;

using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5
{
    public sealed class StringDataSetWriter
    {
        private readonly SafeLocationHandle _locationHandle;

        public StringDataSetWriter(string dataSetName, SafeLocationHandle locationHandle)
        {
            DataSetName = dataSetName;
            _locationHandle = locationHandle;
        }

        public string DataSetName { get; }

        #region Writing

        public unsafe void Write(string data, Action<DataSetStringAttributeWriter> attributeWrite = null)
        {
            using (var dataType = SafeHDF.NewType(H5T.C_S1))
            {
                H5Helper.ThrowOnError(H5T.set_cset(dataType.Id, H5T.cset_t.UTF8));

                // Null or empty input becomes a single NUL so the type size is never zero; the
                // reader turns that one zero byte back into an empty string.
                if (string.IsNullOrEmpty(data))
                {
                    data = "\0";
                }

                // GetMaxByteCount reserves the worst case and encoded holds the real count; for
                // example, "héllo" gets an 18-byte buffer but encodes to 6 bytes.
                using (var buffer = new SafeByteBuffer(Encoding.UTF8.GetMaxByteCount(data.Length)))
                {
                    var encoded = Encoding.UTF8.GetBytes(data, 0, data.Length, buffer.Buffer, 0);
                    dataType.SetSize((ulong)encoded);

                    using (var space = SafeHDF.NewDataSpace())
                    using (var dataSet = SafeHDF.NewDataSet(DataSetName, _locationHandle, space, dataType))
                    {
                        fixed (byte* buf = buffer.Buffer)
                        {
                            var ptr = new System.IntPtr(buf);
                            H5Helper.ThrowOnError(H5D.write(dataSet.Id, dataType.Id, 0L, 0L, 0L, ptr));
                        }

                        // The callback runs before dataSet is disposed, so the attribute writer it
                        // receives is usable only inside the callback.
                        attributeWrite?.Invoke(new DataSetStringAttributeWriter(dataSet));
                    }
                }
            }
        }

        #endregion Writing
    }
}

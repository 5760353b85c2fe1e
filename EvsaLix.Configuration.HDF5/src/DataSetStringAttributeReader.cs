/*
 * Reads a string-valued attribute of a named dataset at a stored location. Each Read opens the
 * dataset, the attribute and the attribute's type, then sizes a managed buffer from that type. It
 * reads the raw bytes through a pinned pointer and decodes them as ASCII or UTF-8 according to the
 * type's character set. The nested using blocks release the handles in reverse order of opening.
 */
using System;
using System.Text;

using EvsaLix.Buffers;

using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5
{
    public sealed class DataSetStringAttributeReader
    {
        private readonly string _dataSetName;
        private readonly SafeLocationHandle _location;

        public DataSetStringAttributeReader(string dataSetName, SafeLocationHandle location)
        {
            _location = location;
            _dataSetName = dataSetName;
        }

        public unsafe string Read(string attribute)
        {
            using (var dataSet = SafeHDF.OpenDataSet(_dataSetName, _location))
            {
                using (var attr = SafeHDF.OpenAttribute(attribute, dataSet))
                {
                    using (var type = new SafeDataTypeHandle(H5Helper.ThrowOnError(H5A.get_type(attr.Id))))
                    {
                        // Byte size of one element of the attribute's type; it is narrowed to int
                        // for the buffer, so it must fit in Int32.
                        var attrSizePtr = H5T.get_size(type.Id);
                        var attrSizeBytes = attrSizePtr.ToInt64();

                        using (var buffer = new SafeByteBuffer((int)attrSizeBytes))
                        {
                            // The native type is a separate handle from the using-managed type, so
                            // the finally block closes it even when the read throws.
                            var realType = H5T.get_native_type(type.Id, H5T.direction_t.ASCEND);

                            try
                            {
                                fixed (byte* buf = buffer.Buffer)
                                {
                                    var ptr = new IntPtr(buf);
                                    H5Helper.ThrowOnError(H5A.read(attr.Id, realType, ptr));
                                }
                            }
                            finally
                            {
                                H5T.close(realType);
                            }

                            // All attrSizeBytes bytes are decoded, so any terminator or padding
                            // bytes within that size remain in the returned string.
                            return type.GetEncoding() == H5T.cset_t.ASCII ? Encoding.ASCII.GetString(buffer.Buffer, 0, (int)attrSizeBytes) : Encoding.UTF8.GetString(buffer.Buffer, 0, (int)attrSizeBytes);
                        }
                    }
                }
            }
        }
    }
}

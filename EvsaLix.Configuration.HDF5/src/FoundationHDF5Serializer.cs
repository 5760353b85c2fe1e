/*
 * Extends the base HDF5 serializer with handling for IPooledMemory values; every other type goes
 * to the base class. Serialize writes int or byte pooled memory as a dataset with standard
 * attributes tagged as IPooledMemory. Deserialize, when asked for IPooledMemory, reads the raw
 * bytes into a buffer borrowed from the shared NamedMappedMemoryPool. Both element types carry the
 * same tag, so either one comes back through the byte path.
 */
using System;
using System.Collections.Generic;
using EvsaLix.Buffers;
using EvsaLix.Diagnostics;
using EvsaLix.Extensions;
using EvsaLix.Profiling;

namespace EvsaLix.Configuration.HDF5;

public class FoundationHDF5Serializer : HDF5Serializer
{
    public FoundationHDF5Serializer(IAppLogger logger, ISerializationBinder binder) : base(logger, binder)
    {
    }

    public override void Serialize(Type type, HDFDataSet dataSet, object? value)
    {
        if (!(value is IPooledMemory))
        {
            base.Serialize(type, dataSet, value);
            return;
        }

        if (value is IPooledMemory<int> intMemory)
        {
            dataSet.Write(intMemory.Memory, attributeWriter =>
            {
                WriteStandardAttributes(typeof(IPooledMemory), attributeWriter);
            });
        }
        else if (value is IPooledMemory<byte> byteMemory)
        {
            dataSet.Write(byteMemory.Memory, attributeWriter =>
            {
                WriteStandardAttributes(typeof(IPooledMemory), attributeWriter);
            });
        }
        else
        {
            // Pooled memory with any element type other than int or byte is rejected.
            throw new NotImplementedException($"Serializing object of type {type} is not implemented");
        }
    }

    public override object? Deserialize(Type type, HDFDataSet dataSet, IReadOnlyDictionary<string, string>? attributes)
    {
        if (type != typeof(IPooledMemory))
        {
            return base.Deserialize(type, dataSet, attributes);
        }

        MappedMemoryManager<byte>? memoryManager = null;
        NamedMappedMemory? memory = null;

        // The callback receives the stored byte count. It borrows a buffer of that size and
        // returns a view of it for the read to fill.
        dataSet.ReadMemoryRaw(bytesCount =>
        {
            memory = NamedMappedMemoryPool.Shared.BorrowBuffer(bytesCount);
            memoryManager = new MappedMemoryManager<byte>(memory);
            return memoryManager.Memory;
        });

        // Only the manager wrapper is disposed; the borrowed memory is returned to the caller. It
        // stays null if the callback never ran.
        memoryManager?.TryDispose();

        return memory;
    }
}

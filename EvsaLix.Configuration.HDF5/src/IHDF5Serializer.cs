/*
 * Contract for writing a typed value into an HDF5 dataset and rebuilding it from the dataset and
 * its string attributes.
 */
using System;
using System.Collections.Generic;

namespace EvsaLix.Configuration.HDF5
{
    public interface IHDF5Serializer
    {
        ISerializationBinder Binder { get; }

        void Serialize(Type type, HDFDataSet dataSet, object value);

        object Deserialize(Type type, HDFDataSet dataSet, IReadOnlyDictionary<string, string> attributes);
    }
}

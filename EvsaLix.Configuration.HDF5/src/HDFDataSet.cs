/*
 * Wraps one named data set under an open location handle and sends each typed read or write to a
 * dedicated reader or writer, made for that single call from the data set's name and location.
 * Strings, scalars, arrays, spans and blobs each have their own reader and writer, and the
 * optional attribute callback lets a writer attach string attributes. ReadAttributes supplies
 * HDFDataReader with the recorded type and assembly names before it deserializes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// A named data set under an open group; each read or write opens it for that call only.
/// </summary>
public sealed class HDFDataSet
{
    /// <summary>
    /// The handle of the parent location: the data set is addressed by Name relative to it, while
    /// _path serves only ToString.
    /// </summary>
    private readonly SafeLocationHandle _location;
    private readonly string _path;

    internal HDFDataSet(string name, SafeLocationHandle location, string path)
    {
        Name = name;
        _location = location;
        _path = path;
    }

    public string Name { get; }

    public void Write(string data, Action<DataSetStringAttributeWriter> attributeWrite = null) =>
        new StringDataSetWriter(Name, _location).Write(data, attributeWrite);

    public void Write<T>(T data, Action<DataSetStringAttributeWriter> attributeWrite = null) where T : struct =>
        new ScalarDataSetWriter<T>(Name, _location).Write(data, attributeWrite);

    public void Write<T>(T[] data, Action<DataSetStringAttributeWriter> attributeWrite = null) where T : struct =>
        new ArrayDataSetWriter<T>(Name, _location).Write(data, attributeWrite);

    /// <summary>
    /// Memory and ReadOnlyMemory both go through the span writer by way of their Span.
    /// </summary>
    public void Write<T>(Memory<T> data, Action<DataSetStringAttributeWriter> attributeWrite = null) where T : unmanaged =>
        new SpanDataSetWriter<T>(Name, _location).Write(data.Span, attributeWrite);

    public void Write<T>(ReadOnlyMemory<T> data, Action<DataSetStringAttributeWriter> attributeWrite = null) where T : unmanaged =>
        new SpanDataSetWriter<T>(Name, _location).Write(data.Span, attributeWrite);

    public void WriteBlob(byte[] data, Action<DataSetStringAttributeWriter> attributeWrite = null) =>
        new BlobDataSetWriter(Name, _location).Write(data, attributeWrite);

    public string ReadString() => new StringDataSetReader(Name, _location).Read();

    public T ReadScalar<T>() where T : struct => new ScalarDataSetReader<T>(Name, _location).Read();

    public T[] ReadArray<T>() where T : struct => new ArrayDataSetReader<T>(Name, _location).Read();

    public Memory<T> ReadMemory<T>() where T : unmanaged => new SpanDataSetReader<T>(Name, _location).Read();

    public Memory<byte> ReadMemoryRaw(Func<int, Memory<byte>> allocate) =>
        new SpanDataSetReader<byte>(Name, _location).ReadBytes(allocate);

    public byte[] ReadBlob(Func<int, byte[]> allocate) => new BlobDataSetReader(Name, _location).Read(allocate);

    /// <summary>
    /// The reserved text attributes the data set carries, by name.
    /// </summary>
    internal IReadOnlyDictionary<string, string> ReadAttributes()
    {
        DataSetStringAttributeReader reader = new(Name, _location);
        // Only attributes that exist are read, so a missing one is simply absent from the
        // dictionary instead of failing the read; H5A.exists_by_name checks for it on the object
        // named Name below the location.
        return new[]
            {
                ReservedHDFAttributes.TYPE_ATTRIBUTE,
                ReservedHDFAttributes.ASSEMBLY_ATTRIBUTE,
                ReservedHDFAttributes.SERIALIZED_AS_ATTRIBUTE
            }
            .Where(name => H5Helper.AsBoolean(H5A.exists_by_name(_location.Id, Name, name, H5P.DEFAULT)))
            .ToDictionary(name => name, reader.Read);
    }

    public override string ToString() => _path;
}

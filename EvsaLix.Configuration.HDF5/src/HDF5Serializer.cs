/*
 * Maps one .NET value onto one HDF5 data set and back again. Serialize tries the writers in a
 * fixed order: helper-preferred int or string forms, then plain scalars and strings, then Memory
 * or ReadOnlyMemory of ten primitive element types, then arrays of the same element types, and
 * finally XML or binary output from SerializationHelper. Each writer passes a callback that tags
 * the data set. Deserialize gets those tags as a dictionary from its caller, picks a decoder from
 * the "SerializedAs" value, and falls back to guessing by the requested type. One
 * SerializationHelper, built from the constructor's binder, serves both directions.
 */
namespace EvsaLix.Configuration.HDF5
{
    using System;
    using System.Collections.Generic;
    using Buffers;
    using Diagnostics;

    /// <summary>
    /// Writes and reads one value per data set, recording the "Type", "Assembly" and "SerializedAs"
    /// attributes so that reading can choose the matching decoder.
    /// </summary>
    public class HDF5Serializer : IHDF5Serializer
    {
        /// <summary>
        /// Set once in the constructor, which rejects null. Only the binary fallback in
        /// WriteSerialized logs through it.
        /// </summary>
        private readonly IAppLogger _logger;
        /// <summary>
        /// Decides the int and string preferences on the write side, and decodes the STRING,
        /// INTEGER, BLOB and untagged complex data on the read side. XML reading goes through a
        /// static helper method instead and does not use this instance.
        /// </summary>
        private readonly SerializationHelper _serializationHelper;

        /// <summary>
        /// Only the logger is checked for null. The binder is handed unchanged both to the helper
        /// and to Binder.
        /// </summary>
        public HDF5Serializer(
            IAppLogger logger,
            ISerializationBinder binder)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _serializationHelper = new SerializationHelper(binder);
            Binder = binder;
        }

        /// <summary>
        /// Exposes the same binder instance the helper was built with, so callers see the binder
        /// that drives type handling here.
        /// </summary>
        public ISerializationBinder Binder { get; }

        /// <summary>
        /// Order matters: a type with a preferred int or string form is written that way even if it
        /// is also a scalar, and complex serialization is only the last resort. Throws
        /// ArgumentException when no writer accepts the type.
        /// </summary>
        public virtual void Serialize(Type type, HDFDataSet dataSet, object value)
        {
            // Must run first so that types the helper wants stored as int or string never reach
            // the plain scalar, span or array writers.
            if (WriteSerializedAs(dataSet, type, value))
            {
                return;
            }

            // Matches eleven exact types: string and ten primitives. Any other type returns false
            // before the data set is touched.
            if (WriteScalar(dataSet, type, value))
            {
                return;
            }

            // Spans are tried before arrays. The two sets of types are disjoint, so only the
            // recorded "SerializedAs" tag differs.
            if (WriteSpan(dataSet, type, value))
            {
                return;
            }

            // Covers the same ten element types as WriteSpan, but as plain arrays such as int[].
            if (WriteArray(dataSet, type, value))
            {
                return;
            }

            // Falls back to XML text or a binary blob, whichever the helper produces; any other
            // result ends in the exception below.
            if (WriteSerialized(dataSet, type, value))
            {
                return;
            }

            throw new ArgumentException($"The object with type {type.FullName} could not be saved", nameof(value));
        }

        /// <summary>
        /// Dispatches on the "SerializedAs" attribute. A missing or unparsable tag becomes UNKNOWN
        /// and falls through to type-based guessing. Returns null when a decoder rejects the stored
        /// data instead of throwing.
        /// </summary>
        public virtual object Deserialize(Type type, HDFDataSet dataSet, IReadOnlyDictionary<string, string> attributes)
        {
            // attributes must not be null, because the lookup calls TryGetValue on it directly.
            var serializedAs = GetSerializedAsTypeFromAttributes(attributes);
            // The first four tags are decoded in place. If their decoder fails they return null at
            // once, without trying any other route.
            switch (serializedAs)
            {
                case HDFSerializedAs.STRING:
                {
                    // The text is read as stored, and the helper turns it into a value of the
                    // requested type.
                    var stringValue = dataSet.ReadString();
                    if (!_serializationHelper.TryDeserializeFromString(type, stringValue, out var result))
                    {
                        return null;
                    }

                    return result;
                }
                case HDFSerializedAs.INTEGER:
                {
                    // The stored value is always read as a 32-bit int, whatever type is requested.
                    // TryDeserializeFromInt then maps it to type.
                    var intValue = dataSet.ReadScalar<int>();
                    if (!_serializationHelper.TryDeserializeFromInt(type, intValue, out var result))
                    {
                        return null;
                    }

                    return result;
                }
                case HDFSerializedAs.XML:
                {
                    // Unlike the other tagged cases, this uses the static TryDeserializeXml, so
                    // only the text and the requested type decide the result.
                    if (!SerializationHelper.TryDeserializeXml(dataSet.ReadString(), type, out var result))
                    {
                        return null;
                    }

                    return result;
                }
                case HDFSerializedAs.BLOB:
                {
                    // The blob buffer is created inside the read callback, so it exists only if
                    // ReadBlob asked for one; the finally block must therefore tolerate null.
                    SafeByteBuffer blobBuffer = null;
                    try
                    {
                        // The closure assigns blobBuffer in the enclosing scope. That is how the
                        // finally block learns about the buffer ReadBlob asked for.
                        Func<int, byte[]> bufferFactory = size =>
                        {
                            blobBuffer = new SafeByteBuffer(size);
                            return blobBuffer.Buffer;
                        };

                        // The requested type is not passed here, so the blob content alone decides
                        // what object comes back.
                        if (!_serializationHelper.TryDeserializeBinary(dataSet.ReadBlob(bufferFactory), out var result))
                        {
                            return null;
                        }

                        return result;
                    }
                    finally
                    {
                        // Disposed only after TryDeserializeBinary has returned, because the
                        // result is built from the buffer while it is still alive.
                        blobBuffer?.Dispose();
                    }
                }
                // Reached for UNKNOWN and for every tag without its own case above, such as ARRAY,
                // SPAN, SCALAR or SURROGATE.
                default:
                {
                    // Each tagged branch also requires a matching requested type. A tag whose type
                    // check fails falls through to the untagged guesses below rather than
                    // returning null.
                    if (serializedAs == HDFSerializedAs.ARRAY && TryExtractArray(type, dataSet, out var typedArray))
                    {
                        return typedArray;
                    }

                    if (serializedAs == HDFSerializedAs.SPAN && TryExtractSpan(type, dataSet, out var span))
                    {
                        return span;
                    }

                    if (serializedAs == HDFSerializedAs.SCALAR && TryExtractScalar(type, dataSet, out var typedScalar))
                    {
                        return typedScalar;
                    }

                    // Handles strings written by WriteScalar, whose tag is SCALAR but which
                    // TryExtractScalar does not cover.
                    if (type == typeof(string))
                    {
                        // A string tagged STRING, XML or BLOB has already returned from its own
                        // case. Only untagged or other-tagged data requested as string reaches
                        // this read.
                        return dataSet.ReadString();
                    }

                    // Untagged data is tried first as a scalar, then as a complex blob, and last
                    // as an array.
                    if (TryExtractScalar(type, dataSet, out var scalar))
                    {
                        // Types that are not among the ten scalars continue to the complex read.
                        // That includes arrays and Memory types whose tag was missing or did not
                        // match.
                        return scalar;
                    }

                    // Uses the same deferred-buffer pattern as the BLOB case, so complexBuffer
                    // stays null if ReadBlob never asks for a buffer.
                    SafeByteBuffer complexBuffer = null;
                    try
                    {
                        Func<int, byte[]> bufferFactory = size =>
                        {
                            complexBuffer = new SafeByteBuffer(size);
                            return complexBuffer.Buffer;
                        };

                        // If the blob does not deserialize, the same data set is read again as a
                        // typed array.
                        if (_serializationHelper.TryDeserializeComplex(dataSet.ReadBlob(bufferFactory), type, out var result))
                        {
                            // Unlike TryDeserializeBinary, TryDeserializeComplex receives the
                            // requested type as well as the bytes.
                            return result;
                        }

                        // Example: data tagged ARRAY but requested as Memory<int>. The array check
                        // fails, the SPAN and SCALAR checks are skipped because the tag differs,
                        // string and scalar fail, and the blob read is tried. Only if that fails
                        // is the array read attempted, which then also fails and yields null. An
                        // untagged int[] takes the same path and is returned here.
                        if (TryExtractArray(type, dataSet, out var array))
                        {
                            return array;
                        }

                        // An unrecognised type yields null rather than an exception, so callers
                        // must treat null as "could not read".
                        return null;
                    }
                    finally
                    {
                        // The array read above does not use this buffer, so disposing it after
                        // both attempts releases nothing that is still needed.
                        complexBuffer?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Matching is case-insensitive, so "array" and "ARRAY" both map to ARRAY.
        /// </summary>
        private static HDFSerializedAs GetSerializedAsTypeFromAttributes(IReadOnlyDictionary<string, string> attributes)
        {
            // Data written without any tag, or tags from another writer, take this path and are
            // handled by type guessing.
            if (!attributes.TryGetValue("SerializedAs", out var serializedAsString))
            {
                return HDFSerializedAs.UNKNOWN;
            }

            // Enum.TryParse also accepts numeric text, so a string such as "7" parses even if no
            // member has that value. That value then lands in the default branch of Deserialize.
            return Enum.TryParse<HDFSerializedAs>(serializedAsString, true, out var serializedAs) ? serializedAs : HDFSerializedAs.UNKNOWN;
        }

        /// <summary>
        /// Supports Memory&lt;T&gt; and ReadOnlyMemory&lt;T&gt;, matching the types that WriteSpan
        /// stores.
        /// </summary>
        private static bool TryExtractSpan(Type type, HDFDataSet dataSet, out object array)
        {
            // Matching uses exact Type equality, so order is irrelevant. Element types outside the
            // ten listed, such as char, fall through to false.
            if (type == typeof(Memory<int>))
            {
                array = dataSet.ReadMemory<int>();
                return true;
            }

            if (type == typeof(Memory<uint>))
            {
                array = dataSet.ReadMemory<uint>();
                return true;
            }

            if (type == typeof(Memory<long>))
            {
                array = dataSet.ReadMemory<long>();
                return true;
            }

            if (type == typeof(Memory<ulong>))
            {
                array = dataSet.ReadMemory<ulong>();
                return true;
            }

            if (type == typeof(Memory<short>))
            {
                array = dataSet.ReadMemory<short>();
                return true;
            }

            if (type == typeof(Memory<ushort>))
            {
                array = dataSet.ReadMemory<ushort>();
                return true;
            }

            if (type == typeof(Memory<bool>))
            {
                array = dataSet.ReadMemory<bool>();
                return true;
            }

            if (type == typeof(Memory<double>))
            {
                array = dataSet.ReadMemory<double>();
                return true;
            }

            if (type == typeof(Memory<byte>))
            {
                array = dataSet.ReadMemory<byte>();
                return true;
            }

            if (type == typeof(Memory<float>))
            {
                array = dataSet.ReadMemory<float>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<int>))
            {
                // The cast wraps the same memory as ReadOnlyMemory<int>, so the boxed result has
                // exactly the requested type and the caller's cast succeeds.
                array = (ReadOnlyMemory<int>)dataSet.ReadMemory<int>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<uint>))
            {
                array = (ReadOnlyMemory<uint>)dataSet.ReadMemory<uint>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<long>))
            {
                array = (ReadOnlyMemory<long>)dataSet.ReadMemory<long>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<ulong>))
            {
                array = (ReadOnlyMemory<ulong>)dataSet.ReadMemory<ulong>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<short>))
            {
                array = (ReadOnlyMemory<short>)dataSet.ReadMemory<short>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<ushort>))
            {
                array = (ReadOnlyMemory<ushort>)dataSet.ReadMemory<ushort>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<bool>))
            {
                array = (ReadOnlyMemory<bool>)dataSet.ReadMemory<bool>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<double>))
            {
                array = (ReadOnlyMemory<double>)dataSet.ReadMemory<double>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<byte>))
            {
                array = (ReadOnlyMemory<byte>)dataSet.ReadMemory<byte>();
                return true;
            }

            if (type == typeof(ReadOnlyMemory<float>))
            {
                array = (ReadOnlyMemory<float>)dataSet.ReadMemory<float>();
                return true;
            }

            // An out parameter must be assigned on every path, so the miss case sets null before
            // returning false.
            array = null;

            return false;
        }

        /// <summary>
        /// The element types here must match those in WriteArray so that every array written can be
        /// read back.
        /// </summary>
        private static bool TryExtractArray(Type type, HDFDataSet dataSet, out object array)
        {
            // Only these exact array types match. An element type not listed, such as char[] or
            // string[], returns false and the caller falls back or yields null.
            if (type == typeof(int[]))
            {
                array = dataSet.ReadArray<int>();
                return true;
            }

            if (type == typeof(uint[]))
            {
                array = dataSet.ReadArray<uint>();
                return true;
            }

            if (type == typeof(long[]))
            {
                array = dataSet.ReadArray<long>();
                return true;
            }

            if (type == typeof(ulong[]))
            {
                array = dataSet.ReadArray<ulong>();
                return true;
            }

            if (type == typeof(short[]))
            {
                array = dataSet.ReadArray<short>();
                return true;
            }

            if (type == typeof(ushort[]))
            {
                array = dataSet.ReadArray<ushort>();
                return true;
            }

            if (type == typeof(bool[]))
            {
                array = dataSet.ReadArray<bool>();
                return true;
            }

            if (type == typeof(double[]))
            {
                array = dataSet.ReadArray<double>();
                return true;
            }

            if (type == typeof(byte[]))
            {
                array = dataSet.ReadArray<byte>();
                return true;
            }

            if (type == typeof(float[]))
            {
                array = dataSet.ReadArray<float>();
                return true;
            }

            array = null;

            return false;
        }

        /// <summary>
        /// Strings are not handled here; Deserialize checks for them separately before calling
        /// this.
        /// </summary>
        private static bool TryExtractScalar(Type type, HDFDataSet dataSet, out object scalar)
        {
            // Each hit returns the value boxed as its own type, so an int read for typeof(long) is
            // never produced. Each type reads with its own width.
            if (type == typeof(short))
            {
                scalar = dataSet.ReadScalar<short>();
                return true;
            }

            if (type == typeof(ushort))
            {
                scalar = dataSet.ReadScalar<ushort>();
                return true;
            }

            if (type == typeof(int))
            {
                scalar = dataSet.ReadScalar<int>();
                return true;
            }

            if (type == typeof(uint))
            {
                scalar = dataSet.ReadScalar<uint>();
                return true;
            }

            if (type == typeof(long))
            {
                scalar = dataSet.ReadScalar<long>();
                return true;
            }

            if (type == typeof(ulong))
            {
                scalar = dataSet.ReadScalar<ulong>();
                return true;
            }

            if (type == typeof(bool))
            {
                scalar = dataSet.ReadScalar<bool>();
                return true;
            }

            if (type == typeof(double))
            {
                scalar = dataSet.ReadScalar<double>();
                return true;
            }

            if (type == typeof(float))
            {
                scalar = dataSet.ReadScalar<float>();
                return true;
            }

            if (type == typeof(byte))
            {
                scalar = dataSet.ReadScalar<byte>();
                return true;
            }

            // Strings, enums and all other types land here and are left to the complex or string
            // paths in Deserialize.
            scalar = null;

            return false;
        }

        /// <summary>
        /// The branch is chosen by type, and the value is then cast to match. A value whose runtime
        /// type differs from type throws InvalidCastException instead of returning false.
        /// </summary>
        private static bool WriteArray(HDFDataSet dataSet, Type type, object o)
        {
            if (type == typeof(int[]))
            {
                // The lambda supplies the attributes for the data set. It is handed to Write
                // together with the data, so both are recorded by one call.
                dataSet.Write((int[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            if (type == typeof(uint[]))
            {
                dataSet.Write((uint[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            if (type == typeof(long[]))
            {
                dataSet.Write((long[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            if (type == typeof(ulong[]))
            {
                dataSet.Write((ulong[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            if (type == typeof(short[]))
            {
                dataSet.Write((short[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            if (type == typeof(ushort[]))
            {
                dataSet.Write((ushort[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            if (type == typeof(bool[]))
            {
                dataSet.Write((bool[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            if (type == typeof(double[]))
            {
                dataSet.Write((double[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            if (type == typeof(float[]))
            {
                dataSet.Write((float[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            if (type == typeof(byte[]))
            {
                dataSet.Write((byte[])o, w => WriteArrayAttributes(type, w));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Memory&lt;T&gt; and ReadOnlyMemory&lt;T&gt; are structs, so any reference type can skip
        /// all the comparisons below.
        /// </summary>
        private static bool WriteSpan(HDFDataSet dataSet, Type type, object o)
        {
            if (!type.IsValueType)
            {
                return false;
            }

            // This is an unboxing cast. A boxed value of any other type throws
            // InvalidCastException, and a null value throws NullReferenceException.
            if (type == typeof(Memory<int>))
            {
                dataSet.Write((Memory<int>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(Memory<uint>))
            {
                dataSet.Write((Memory<uint>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(Memory<long>))
            {
                dataSet.Write((Memory<long>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(Memory<ulong>))
            {
                dataSet.Write((Memory<ulong>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(Memory<short>))
            {
                dataSet.Write((Memory<short>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(Memory<ushort>))
            {
                dataSet.Write((Memory<ushort>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(Memory<bool>))
            {
                dataSet.Write((Memory<bool>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(Memory<double>))
            {
                dataSet.Write((Memory<double>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(Memory<float>))
            {
                dataSet.Write((Memory<float>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(Memory<byte>))
            {
                dataSet.Write((Memory<byte>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<int>))
            {
                dataSet.Write((ReadOnlyMemory<int>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<uint>))
            {
                dataSet.Write((ReadOnlyMemory<uint>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<long>))
            {
                dataSet.Write((ReadOnlyMemory<long>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<ulong>))
            {
                dataSet.Write((ReadOnlyMemory<ulong>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<short>))
            {
                dataSet.Write((ReadOnlyMemory<short>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<ushort>))
            {
                dataSet.Write((ReadOnlyMemory<ushort>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<bool>))
            {
                dataSet.Write((ReadOnlyMemory<bool>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<double>))
            {
                dataSet.Write((ReadOnlyMemory<double>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<float>))
            {
                dataSet.Write((ReadOnlyMemory<float>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            if (type == typeof(ReadOnlyMemory<byte>))
            {
                dataSet.Write((ReadOnlyMemory<byte>)o, w => WriteSpanAttributes(type, w));
                return true;
            }

            return false;
        }

        /// <summary>
        /// A string goes through ToString, so a null string value throws NullReferenceException
        /// here.
        /// </summary>
        private static bool WriteScalar(HDFDataSet dataSet, Type type, object o)
        {
            if (type == typeof(string))
            {
                // Stored with the SCALAR tag even though it is text.
                dataSet.Write(o.ToString(), w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(byte))
            {
                // Unboxing needs the exact type. For example, a boxed int passed with typeof(byte)
                // throws InvalidCastException rather than being narrowed.
                dataSet.Write((byte)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(short))
            {
                dataSet.Write((short)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(ushort))
            {
                dataSet.Write((ushort)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(int))
            {
                dataSet.Write((int)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(uint))
            {
                dataSet.Write((uint)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(long))
            {
                dataSet.Write((long)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(ulong))
            {
                dataSet.Write((ulong)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(bool))
            {
                dataSet.Write((bool)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(double))
            {
                dataSet.Write((double)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            if (type == typeof(float))
            {
                dataSet.Write((float)o, w => WriteScalarAttributes(type, w));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false when the helper yields neither a string nor a byte array, which makes
        /// Serialize throw.
        /// </summary>
        private bool WriteSerialized(HDFDataSet dataSet, Type type, object o)
        {
            // The helper's result is matched by its runtime type. A string selects the XML route
            // and a byte array selects the blob route.
            switch (_serializationHelper.SerializeComplex(o))
            {
                case string sValue:
                    dataSet.Write(sValue, w =>
                    {
                        // Only the standard attributes plus the XML tag are written. On reading,
                        // the XML case in Deserialize turns the text back into a value of type.
                        WriteStandardAttributes(type, w);
                        w.Write("SerializedAs", HDFSerializedAs.XML.ToString());
                    });

                    return true;
                case byte[] bValue:
                    // The binary form is logged as a warning, while the XML form is written
                    // without one.
                    _logger?.Warning($"Item of type {type} in data set {dataSet} was serialized as binary data");
                    // The bytes are stored with WriteBlob, not Write, because the BLOB case in
                    // Deserialize reads them back through ReadBlob.
                    dataSet.WriteBlob(bValue, w =>
                    {
                        WriteStandardAttributes(type, w);
                        w.Write("SerializedAs", HDFSerializedAs.BLOB.ToString());
                    });

                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The int preference is checked before the string preference, so a type that qualifies for
        /// both is stored as INTEGER.
        /// </summary>
        private bool WriteSerializedAs(HDFDataSet dataSet, Type type, object o)
        {
            // Consulted before any type check, so its answer overrides the scalar, span and array
            // writers for every type, primitives included.
            if (_serializationHelper.PreferSerializeAsInt(type))
            {
                // On reading, the INTEGER case reads this back with ReadScalar<int>, so this
                // result must fit that form.
                dataSet.Write(
                    _serializationHelper.SerializeAsInt(type, o), w =>
                    {
                        WriteStandardAttributes(type, w);
                        w.Write("SerializedAs", HDFSerializedAs.INTEGER.ToString());
                    });

                return true;
            }

            if (_serializationHelper.PreferSerializeAsString(type))
            {
                // On reading, the STRING case reads this back with ReadString and passes it to
                // TryDeserializeFromString.
                dataSet.Write(
                    _serializationHelper.SerializeAsString(type, o), w =>
                    {
                        WriteStandardAttributes(type, w);
                        w.Write("SerializedAs", HDFSerializedAs.STRING.ToString());
                    });

                return true;
            }

            return false;
        }

        /// <summary>
        /// Every writer tags the data set with the standard attributes plus exactly one
        /// "SerializedAs" value, which Deserialize then parses.
        /// </summary>
        protected static void WriteArrayAttributes(Type type, DataSetStringAttributeWriter writer)
        {
            // Kept protected and static so that derived serializers can tag their own data sets
            // the same way Deserialize expects.
            WriteStandardAttributes(type, writer);
            writer.Write("SerializedAs", HDFSerializedAs.ARRAY.ToString());
        }

        protected static void WriteSpanAttributes(Type type, DataSetStringAttributeWriter writer)
        {
            WriteStandardAttributes(type, writer);
            writer.Write("SerializedAs", HDFSerializedAs.SPAN.ToString());
        }

        protected static void WriteScalarAttributes(Type type, DataSetStringAttributeWriter writer)
        {
            WriteStandardAttributes(type, writer);
            writer.Write("SerializedAs", HDFSerializedAs.SCALAR.ToString());
        }

        /// <summary>
        /// Both attributes are written before any "SerializedAs" tag. The tag value itself is the
        /// enum member name, which GetSerializedAsTypeFromAttributes parses.
        /// </summary>
        protected static void WriteStandardAttributes(Type type, DataSetStringAttributeWriter writer)
        {
            // "Type" holds Type.ToString(), which for generic types includes the argument types.
            // "Assembly" holds only the simple assembly name, without version.
            writer.Write("Type", type.ToString());
            writer.Write("Assembly", type.Assembly.GetName().Name);
        }
    }
}

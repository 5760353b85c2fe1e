using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace EvsaLix.Configuration
{
    public class SerializationHelper
    {
        #region Fields

        private readonly ISerializationBinder? _binder;

        #endregion

        #region Constructor

        /// <summary>
        /// The Serialization Helper provides a set of helper methods to un-/serialize objects.
        /// 
        /// The optional binder is a helper for custom serialization on a per class basis.
        /// </summary>
        /// <param name="binder"></param>
        public SerializationHelper(ISerializationBinder? binder = null)
        {
            _binder = binder;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the <paramref name="type"/> should be serialized as integer.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool PreferSerializeAsInt(Type type)
        {
            return _binder?.PreferSerializeAsInt(type) ?? false;
        }

        /// <summary>
        /// Determines if the specified <paramref name="type"/> can be serialized to string format.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool PreferSerializeAsString(Type type)
        {
            if (type.IsEnum)
                return true;

            if (type == typeof(Version))
                return true;

            if (type == typeof(DateTime))
                return true;

            if (type == typeof(TimeSpan))
                return true;

            return _binder?.PreferSerializeAsString(type) ?? false;
        }

        /// <summary>
        /// Serializes the value object of the given <paramref name="type"/> as integer object.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns>The integer representation of the value object or 0.</returns>
        public int SerializeAsInt(Type type, object value)
        {
            return _binder?.SerializeAsInt(type, value) ?? (int)value; // invalid case(type) -> InvalidCast Exception
        }

        /// <summary>
        /// Serializes the value object of the given <paramref name="type"/> to string format.
        /// </summary>
        /// <param name="type">Object type. Not used.</param>
        /// <param name="value">The value.</param>
        /// <returns>The string representation of the value object or null if it can not be converted.</returns>
        public string? SerializeAsString(Type type, object value)
        {
            if (value is DateTime dt)
                return dt.ToString("O", CultureInfo.InvariantCulture);

            if (value is TimeSpan ts)
                return ts.ToString("c", CultureInfo.InvariantCulture);

            var res = _binder?.SerializeAsString(type, value);
            if (res == null)
            {
                if (value == null)
                    return null;
                res = value.ToString();
            }
            return res;
        }

        public object? SerializeComplex(object value)
        {
            if (value == null)
                return null;

            var type = value.GetType();

            if (CanBinarySerializeType(type))
            {
                using var ms = new MemoryStream();
                try
                {
                    var f = new BinaryFormatter();
                    f.Serialize(ms, value);
                    return ms.ToArray();
                }
                catch (System.Runtime.Serialization.SerializationException )
                {
                    //continue with xml
                }
            }
            //Version, string, Guid, or other simple types, and their arrays:
            using (var ms = new MemoryStream())
            {
                var s = new XmlSerializer(type);
                s.Serialize(ms, value);
                var b = ms.ToArray();
                var res = Encoding.ASCII.GetString(b);
                var first = res.Split(new[] { '<' }, 2);
                first[1] = "<" + first[1];
                return first[1];
            }
        }

        /// <summary>
        /// Tries to restore an object instance from its binary data stream.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="value">[out] A object instance.</param>
        /// <returns>true if Deserialization was successful; false otherwise.</returns>
        public bool TryDeserializeBinary(byte[] data, out object? value)
        {
            using var stream = new MemoryStream(data);
            value = DeserializeBinary(stream);
            return value != null;
        }

        /// <summary>
        /// Tries to restore a instance of <paramref name="type"/> from its data stream.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="type"></param>
        /// <param name="value">[out] A object instance.</param>
        /// <returns>true if Deserialization was successful; false otherwise.</returns>
        public bool TryDeserializeComplex(byte[] data, Type type, out object? value)
        {
            if (data == null || data.Length == 0)
            {
                value = null;
                return false;
            }

            using (var stream = new MemoryStream(data))
            {
                // We must decide which serialization method we used to store the data,
                // as we can't easily check whether we can serialize the actual object again,
                // we use a simple string and also store this information. See function above.
                var decided = false;
                using (var reader = new StreamReader(stream, Encoding.ASCII, true, 1024, true))
                {
                    var line = reader.ReadLine();
                    if (!string.IsNullOrEmpty(line) && line.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase))
                    {
                        decided = true;
                    }
                }

                stream.Seek(0, SeekOrigin.Begin);

                if (decided)
                {
                    value = DeserializeXml(stream, type);
                    return true;
                }
                
                //test for binary:
                value = DeserializeBinary(stream);
                if (value != null)
                    return true;

                //maybe xml?
                stream.Seek(0, SeekOrigin.Begin);

                value = DeserializeXml(stream, type);
                return value != null;
            }
        }

        /// <summary>
        /// Tries to restore a instance of <paramref name="type"/> from an integer representation.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="intValue"></param>
        /// <param name="value"></param>
        /// <returns>true if Deserialization was successful; false otherwise.</returns>
        public bool TryDeserializeFromInt(Type type, int intValue, out object? value)
        {
            if (type.IsEnum && Enum.IsDefined(type, intValue))
            {
                value = Enum.ToObject(type, intValue);
                return true;
            }
            value = _binder?.TryDeserializeFromInt(type, intValue);
            return value != null;
        }

        /// <summary>
        /// Tries to restore a instance of <paramref name="type"/> from a string representation.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="stringValue"></param>
        /// <param name="value"></param>
        /// <returns>true if Deserialization was successful; false otherwise.</returns>
        public bool TryDeserializeFromString(Type type, string stringValue, out object? value)
        {
            if (type.IsEnum && Enum.IsDefined(type, stringValue))
            {
                value = Enum.Parse(type, stringValue);
                return true;
            }

            if (type == typeof(Version) && Version.TryParse(stringValue, out var o))
            {
                value = o;
                return true;
            }

            if (type == typeof(DateTime) && DateTime.TryParseExact(stringValue, "O", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var dt))
            {
                value = dt;
                return true;
            }

            if (type == typeof(TimeSpan) && TimeSpan.TryParseExact(stringValue, "c", CultureInfo.InvariantCulture, out var ts))
            {
                value = ts;
                return true;
            }

            value = _binder?.TryDeserializeFromString(type, stringValue);
            return value != null;
        }

        /// <summary>
        /// Try to create a new instance of the given <paramref name="type"/>, based on a xml string.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryDeserializeXml(string data, Type type, out object? value)
        {
            using TextReader reader = new StringReader(data);
            value = DeserializeXml(reader, type);
            return value != null;
        }

        #endregion

        #region Private Methods
        private bool CanBinarySerializeType(Type type)
        {
            try
            {
                if (type == null)
                    return false;

                if (type.HasElementType) //arrays
                    return CanBinarySerializeType(type.GetElementType()!);

                //https://stackoverflow.com/questions/879317/is-there-a-way-to-determine-if-a-type-is-serializable/23012185
                if (type.IsGenericType) //List and such
                {
                    foreach (var t in type.GetGenericArguments())
                    {
                        if (!CanBinarySerializeType(t))
                            return false;
                    }
                }
                return type.IsSerializable;
            }
            catch
            {
                return false;
            }
        }

        private object? DeserializeBinary(Stream stream)
        {
            try
            {
                var formatter = new BinaryFormatter
                {
                    AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple,
                    Binder = new PersistedTypeBinder(_binder as System.Runtime.Serialization.SerializationBinder)
                };

                return formatter.Deserialize(stream);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Deserialize a new instance of the given <paramref name="type"/> from the given <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static object? DeserializeXml(TextReader reader, Type type)
        {
            try
            {
                if (type == null)
                    return null;

                var s = new XmlSerializer(type);

                using var xtr = new XmlTextReader(reader) { DtdProcessing = DtdProcessing.Prohibit };
                return s.Deserialize(xtr);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Deserialize a new instance of the given <paramref name="type"/> from the given <paramref name="stream"/>.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static object? DeserializeXml(Stream stream, Type type)
        {
            try
            {
                if (type == null)
                    return null;

                var s = new XmlSerializer(type);

                using var xtr = new XmlTextReader(stream) { DtdProcessing = DtdProcessing.Prohibit };
                return s.Deserialize(xtr);
            }
            catch
            {
                return null;
            }
        }


        #endregion
    }
}

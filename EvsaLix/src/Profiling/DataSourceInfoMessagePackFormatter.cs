/*
 * Provides a generic base for MessagePack formatters of DataSourceInfo and its subclasses, and a
 * static helper that reads and writes DataSourceInfo through MessagePack. The base implements
 * IMessagePackFormatter<DataSourceInfo> explicitly and forwards to typed Serialize and Deserialize
 * methods, which call the abstract SerializeValue and DeserializeValue that subclasses supply.
 * Every helper method uses one shared options instance built on
 * DiscriminatedTypesMessagePackFormatterResolver.
 */
using System;
using System.Buffers;
using System.IO;
using EvsaLix.Configuration;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Profiling
{
    public abstract class DataSourceInfoMessagePackFormatterBase<T> : IMessagePackFormatter<DataSourceInfo>
        where T : DataSourceInfo
    {
        void IMessagePackFormatter<DataSourceInfo>.Serialize(ref MessagePackWriter writer, DataSourceInfo value, MessagePackSerializerOptions options)
        {
            // The as-cast turns any value that is not a T into null, so SerializeValue receives
            // null for it.
            Serialize(ref writer, value as T, options);
        }

        DataSourceInfo IMessagePackFormatter<DataSourceInfo>.Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return Deserialize(ref reader, options);
        }
        
        public void Serialize(ref MessagePackWriter writer, T value, MessagePackSerializerOptions options)
        {
            SerializeValue(ref writer, value, options);
        }

        public T Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return DeserializeValue(ref reader, options);
        }

        protected abstract void SerializeValue(ref MessagePackWriter writer, T value, MessagePackSerializerOptions options);
        protected abstract T DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options);
    }

    public static class DataSourceInfoSerializer
    {
        /// <summary>
        /// Built once and shared by all four helper methods, so every read and write uses the same
        /// resolver.
        /// </summary>
        private static readonly MessagePackSerializerOptions SerializerOptions = MessagePackSerializerOptions.Standard
                                                                                                             .WithResolver(DiscriminatedTypesMessagePackFormatterResolver.Instance);
        
        public static DataSourceInfo Deserialize(Stream stream)
        {
            return MessagePackSerializer.Deserialize<DataSourceInfo>(stream, SerializerOptions);
        }
        
        public static DataSourceInfo Deserialize(ReadOnlyMemory<byte> bytes)
        {
            return MessagePackSerializer.Deserialize<DataSourceInfo>(bytes, SerializerOptions);
        }

        public static DataSourceInfo Deserialize(byte[] bytes)
        {
            // Wraps the array in a ReadOnlySequence so the ref-sequence overload of Deserialize
            // can be used.
            var readOnlyBytes = new ReadOnlySequence<byte>(bytes);
            return MessagePackSerializer.Deserialize<DataSourceInfo>(ref readOnlyBytes, SerializerOptions);
        }
        
        /// <summary>
        /// Extension method that writes the instance into the given stream using the shared
        /// options.
        /// </summary>
        public static void Serialize(this DataSourceInfo dataSourceInfo, Stream stream)
        {
            MessagePackSerializer.Serialize(stream, dataSourceInfo, SerializerOptions);
        }
    }
}

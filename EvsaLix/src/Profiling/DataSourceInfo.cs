/*
 * Identifies a data source by a model string and a SerialNumber, and lets it be stored in two
 * ways. A persistence surrogate reads and writes a state dictionary with Model and SerialNumber
 * keys, and a MessagePack formatter writes a two-element array. Equality rests on SerialNumber
 * alone. The display name is built lazily through a virtual method that subclasses may override.
 * TypeDiscriminator records the full name of the runtime type at construction.
 */
using System;
using EvsaLix.Configuration;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Profiling
{
    [PersistenceSurrogate(typeof(DataSourceInfoPersistenceSurrogate))]
    [MessagePackFormatter(typeof(DataSourceInfoMessagePackFormatter))]
    public class DataSourceInfo : IEquatable<DataSourceInfo>, IDiscriminatedType
    {
        private readonly Lazy<string> _displayName;
        
        public DataSourceInfo(string model, SerialNumber serialNumber)
        {
            Model = model;
            SerialNumber = serialNumber;
            // Lazy defers the virtual CreateDisplayName call until DisplayName is first read. A
            // subclass override therefore runs after the subclass constructor has set its own
            // fields, not during this base constructor.
            _displayName = new Lazy<string>(CreateDisplayName);
            // GetType returns the most derived type, so a subclass instance records the subclass
            // name here, not DataSourceInfo.
            TypeDiscriminator = GetType().FullName;
        }

        public string Model { get; }
        public SerialNumber SerialNumber { get; }
        public string DisplayName => _displayName.Value;

        public bool Equals(DataSourceInfo other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Model is ignored here. Two instances with the same serial number but different
            // models compare equal.
            return Equals(SerialNumber, other.SerialNumber);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is DataSourceInfo info && Equals(info);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Model, SerialNumber);
        }

        public static bool operator ==(DataSourceInfo left, DataSourceInfo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(DataSourceInfo left, DataSourceInfo right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Override to change DisplayName. The result is computed once per instance and cached by
        /// the Lazy field.
        /// </summary>
        protected virtual string CreateDisplayName()
        {
            return $"{Model} {SerialNumber}";
        }
        public string TypeDiscriminator { get; }
    }

    public sealed class DataSourceInfoPersistenceSurrogate : PersistenceSurrogate<DataSourceInfo>
    {
        protected override DataSourceInfo CreateFromState(IPersistentStateDictionary state)
        {
            // A missing Model key becomes an empty string and a missing SerialNumber key becomes
            // SerialNumber.Empty, so even an empty state dictionary still yields an instance.
            if (!state.TryGetValue("Model", out string model))
                model = String.Empty;

            if (!state.TryGetValue("SerialNumber", out SerialNumber serialNumber))
                serialNumber = SerialNumber.Empty;

            return new DataSourceInfo(model, serialNumber);
        }

        protected override IPersistentStateDictionary GetState(DataSourceInfo persistable)
        {
            return new PersistentStateDictionary
            {
                { "Model", persistable.Model },
                { "SerialNumber", persistable.SerialNumber }
            };
        }
    }

    internal sealed class DataSourceInfoMessagePackFormatter : DataSourceInfoMessagePackFormatterBase<DataSourceInfo>
    {
        protected override void SerializeValue(ref MessagePackWriter writer, DataSourceInfo value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            // Element 0 is the model and element 1 is the serial number, written by the resolver's
            // SerialNumber formatter. DeserializeValue reads by these same positions, so the order
            // must stay in step.
            writer.WriteArrayHeader(2);
            writer.Write(value.Model);
            options.Resolver.GetFormatter<SerialNumber>().Serialize(ref writer, value.SerialNumber, options);
        }

        protected override DataSourceInfo DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
                return null;
            
            // DepthStep raises the reader's nesting depth and checks it against the security
            // limit. The Depth decrement before returning undoes it.
            options.Security.DepthStep(ref reader);
            var count = reader.ReadArrayHeader();
            string model = null;
            SerialNumber serialNumber = null;
            // Fields are read by position. With fewer than two elements the missing ones stay
            // null, and any elements past index 1 are skipped rather than rejected.
            for (var c = 0; c < count; ++c)
            {
                switch (c)
                {
                    case 0:
                        model = reader.ReadString();
                        break;
                    
                    case 1:
                        serialNumber =  options.Resolver.GetFormatter<SerialNumber>().Deserialize(ref reader, options);
                        break;
                    
                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.Depth--;
            // This always builds a base DataSourceInfo, whatever subclass was written.
            return new DataSourceInfo(model, serialNumber);
        }
    }
}

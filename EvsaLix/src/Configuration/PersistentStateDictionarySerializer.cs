using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace EvsaLix.Configuration {
    public static class PersistentStateDictionarySerializer {
        private static readonly BinaryFormatter BinaryFormatter = new BinaryFormatter { Binder = new PersistedTypeBinder() };

        /// <summary>
        ///     Deserializes the binary.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public static IPersistentStateDictionary DeserializeBinary(Stream stream)
        {
            return BinaryFormatter.Deserialize(stream) as IPersistentStateDictionary;
        }

        /// <summary>
        ///     Serializes the binary.
        /// </summary>
        /// <param name="persistentStateDictionary">The persistent state dictionary.</param>
        /// <param name="stream">The stream.</param>
        public static void SerializeBinary(this IPersistentStateDictionary persistentStateDictionary, Stream stream)
        {
            BinaryFormatter.Serialize(stream, persistentStateDictionary);
        }
    }
}

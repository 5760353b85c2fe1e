/*
 * Converts exceptions to and from JSON text or files with Newtonsoft.Json. Writing records type
 * names where needed, rewritten so that core-library types are named from mscorlib. Reading
 * accepts only exception-related and primitive types and maps unknown exception names to
 * ServiceException. Some foreign exception types are serialized through the contract of a local
 * exception type. Reading never throws: bad input, unreadable files and rejected types all yield
 * null, while writing falls back to a plain Exception that holds the original's text.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;

namespace EvsaLix.Composition
{
    internal static class ExceptionSerializer
    {
        /// <summary>
        /// Auto type names let derived exception types round-trip. The binder limits which types a
        /// payload may name, and ignoring reference loops keeps cyclic object graphs from failing.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
                                                                            {
                                                                                TypeNameHandling = TypeNameHandling.Auto,
                                                                                SerializationBinder = new ExceptionSerializationBinder(),
                                                                                ContractResolver = new ExceptionContractResolver(),
                                                                                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                                                                            };

        /// <summary>
        /// Any failure, whether reading or parsing, yields null instead of an exception.
        /// </summary>
        public static Exception DeserializeFromFile(FilePath file, Type type)
        {
            try
            {
                string serializedException = File.ReadAllText(file);
                return DeserializeFromString(serializedException, type);
            }
            catch
            {
                return null;
            }
        }

        public static Exception DeserializeFromString(string serializedException, Type type)
        {
            if (string.IsNullOrEmpty(serializedException))
                return null;

            // A null type falls back to the base Exception contract, while concrete types still
            // come from the type names in the payload.
            if (type == null)
                type = typeof(Exception);

            try
            {
                var exception = (Exception)JsonConvert.DeserializeObject(serializedException, type, SerializerSettings);
                return exception;
            }
            catch
            {
                return null;
            }
        }

        public static void SerializeToFile(FilePath file, Exception exception)
        {
            string serializedException = SerializeToString(exception);
            File.WriteAllText(file, serializedException);
        }

        public static string SerializeToString(Exception exception)
        {
            try
            {
                string serializedException = JsonConvert.SerializeObject(exception, exception.GetType(), SerializerSettings);
                return serializedException;
            }
            catch //serialize failed
            {
                // If serializing the real type fails, the text of exception.ToString() is wrapped
                // in a plain Exception and written without these settings, so no type names are
                // emitted.
                return JsonConvert.SerializeObject(new Exception(exception.ToString()));
            }
        }

        /// <summary>
        /// When type names are written, names of types from System.Private.CoreLib are rewritten to
        /// mscorlib, and the result is cached per type.
        /// </summary>
        private class NetCoreSerializationBinder : DefaultSerializationBinder
        {
            private static readonly Regex Regex = new Regex(@"System\.Private\.CoreLib(, Version=[\d\.]+)?(, Culture=[\w-]+)(, PublicKeyToken=[\w\d]+)?");
            private static readonly ConcurrentDictionary<Type, (string assembly, string type)> Cache = new ConcurrentDictionary<Type, (string assembly, string type)>();

            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                base.BindToName(serializedType, out assemblyName, out typeName);

                // The base names are computed first even on a cache hit, and then overwritten by
                // the cached pair.
                if (Cache.TryGetValue(serializedType, out var val))
                {
                    (assemblyName, typeName) = val;
                    return;
                }
                
                if (assemblyName.AsSpan().Contains("System.Private.CoreLib".AsSpan(), StringComparison.OrdinalIgnoreCase))
                {
                    // The pattern matches System.Private.CoreLib together with the version,
                    // culture and token parts that follow it, and replaces the whole match with
                    // mscorlib.
                    assemblyName = Regex.Replace(assemblyName, "mscorlib");
                }

                if (typeName.AsSpan().Contains("System.Private.CoreLib".AsSpan(), StringComparison.OrdinalIgnoreCase))
                {
                    typeName = Regex.Replace(typeName, "mscorlib");
                }

                Cache.TryAdd(serializedType, (assemblyName, typeName));
            }
        }

        private class ExceptionSerializationBinder : NetCoreSerializationBinder
        {
            /// <summary>
            /// The concrete type behind Exception.Data, taken from a fresh instance so that
            /// payloads naming it are accepted.
            /// </summary>
            private static readonly Type ExceptionDataType = new Exception().Data.GetType();

            public override Type BindToType(string assemblyName, string typeName)
            {
                // A name that fails to resolve is treated as unknown. A resolved exception, Data
                // dictionary, primitive or primitive-array type is allowed. Any other name
                // containing "exception" maps to ServiceException. Anything else throws, and the
                // Deserialize methods turn that into null.
                Type type;
                try
                {
                    type = base.BindToType(assemblyName, typeName);
                }
                catch
                {
                    type = null;
                }

                if (type != null && IsExceptionContentType(type))
                    return type;

                if (typeName.CaseInsensitiveContains("exception"))
                    return typeof(ServiceException);

                throw new JsonSerializationException($"Type '{typeName}' is not supported in serialized exception data.");
            }

            private static bool IsExceptionContentType(Type type)
            {
                return typeof(Exception).IsAssignableFrom(type)
                       || type == ExceptionDataType
                       || type.IsPrimitive
                       || (type.IsArray && type.GetElementType().IsPrimitive);
            }
        }

        private class ExceptionContractResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type objectType)
            {
                // Types from a namespace containing simpleinjector are serialized with
                // CompositionException's ISerializable contract, and types named RpcException with
                // IpcException's.
                if (objectType.Namespace.CaseInsensitiveContains("simpleinjector"))
                {
                    return CreateISerializableContract(typeof(CompositionException));
                }
                else if (objectType.Name == "RpcException")
                {
                    return CreateISerializableContract(typeof(IpcException));
                }
                else
                    return base.CreateContract(objectType);
            }
        }
    }
}

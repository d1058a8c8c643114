/*
 * Turns an object into Deflate-compressed BinaryFormatter bytes and back. Serialize writes through
 * a DeflateStream into a MemoryStream. Deserialize inflates the bytes and reads them with a binder
 * that admits only types derived from the requested result type T, the types in this assembly, and
 * a fixed list of core runtime types. Any other type named in the data makes deserialization fail
 * with SerializationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace WeddingFun.Contracts.Utils
{
    public class BinarySerializer
    {
        public static byte[] Serialize(object item)
        {
            var returnValue = default(byte[]);
            var serializer = new BinaryFormatter();
            using (var outputStream = new MemoryStream())
            {
                // leaveOpen is true, so disposing the DeflateStream, which flushes the last
                // compressed bytes, leaves outputStream open for its buffer to be read.
                using (var deflateStream = new DeflateStream(outputStream, CompressionMode.Compress, true))
                {
                    serializer.Serialize(deflateStream, item);
                }
                outputStream.Position = 0;
                returnValue = outputStream.GetBuffer();
            }
            return returnValue;
        }

        public static T Deserialize<T>(byte[] content)
        {
            var returnValue = default(T);

            // An empty array yields default(T), which is null for model classes and arrays.
            if (content.Length == 0)
            {
                return returnValue;
            }

            var serializer = new BinaryFormatter();
            // The binder is built on each call from T, so the set of allowed types depends on the
            // type the caller asks for.
            serializer.Binder = new ModelTypeBinder(typeof(T));
            using (var inputStream = new MemoryStream(content))
            {
                using (var deflateStream = new DeflateStream(inputStream, CompressionMode.Decompress, true))
                {
                    returnValue = (T)serializer.Deserialize(deflateStream);
                }
            }
            return returnValue;
        }

        private sealed class ModelTypeBinder : SerializationBinder
        {
            private readonly HashSet<Type> allowedTypes = new HashSet<Type>();
            private readonly HashSet<Assembly> allowedAssemblies = new HashSet<Assembly> { typeof(BinarySerializer).Assembly };

            public ModelTypeBinder(Type rootType)
            {
                AddRoot(rootType);
            }

            /// <summary>
            /// Adds the root type recursively: an array adds its element type, and a generic type
            /// adds each of its arguments and then its open definition. E.g. Dictionary&lt;string,
            /// string&gt; adds string and Dictionary&lt;,&gt;. Core-library types add no assembly;
            /// any other type also admits its whole assembly.
            /// </summary>
            private void AddRoot(Type type)
            {
                if (type.IsArray)
                {
                    AddRoot(type.GetElementType());
                    return;
                }
                if (type.IsGenericType)
                {
                    foreach (var argument in type.GetGenericArguments())
                    {
                        AddRoot(argument);
                    }
                    type = type.GetGenericTypeDefinition();
                }
                allowedTypes.Add(type);
                if (type.Assembly != typeof(object).Assembly)
                {
                    allowedAssemblies.Add(type.Assembly);
                }
            }

            private bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    foreach (var argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                        {
                            return false;
                        }
                    }
                    type = type.GetGenericTypeDefinition();
                }
                if (allowedTypes.Contains(type) || allowedAssemblies.Contains(type.Assembly))
                {
                    return true;
                }
                // Types not in the allowed sets pass only if they are one of these core-library
                // kinds; Nullable<> can match because generic types were reduced to their open
                // definition above.
                return type.Assembly == typeof(object).Assembly
                    && (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                        || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                        || type == typeof(Nullable<>) || type.Namespace == "System.Collections.Generic");
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // throwOnError is false, so a name that cannot be resolved returns null and is
                // reported with the same exception as a disallowed type.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Unexpected type in serialized data: " + typeName);
                }
                return type;
            }
        }
    }
}

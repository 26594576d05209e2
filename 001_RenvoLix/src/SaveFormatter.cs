using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    /// <summary>
    /// Makes the formatter that levels, worlds and profiles are saved and read with. MonoGame's
    /// Vector2 is not serializable, so it is written as its two components. A file may name only
    /// the types saves are made of, so reading one can't make the formatter build any other.
    /// </summary>
    public static class SaveFormatter
    {
        public static BinaryFormatter create()
        {
            SurrogateSelector selector = new SurrogateSelector();
            selector.AddSurrogate(typeof(Vector2), new StreamingContext(StreamingContextStates.All), new Vector2Surrogate());
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.SurrogateSelector = selector;
            formatter.Binder = new SaveBinder();
            return formatter;
        }

        /// <summary>
        /// Reads one save from the stream; a stream that holds no save it can read gives null.
        /// </summary>
        public static object read(System.IO.Stream stream)
        {
            try
            {
                return create().Deserialize(stream);
            }
            catch (SerializationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Lets through the engine's, the game's and MonoGame's own types, and the framework's
        /// primitives, strings, objects, arrays and the generic lists and dictionaries that hold
        /// them; any other type named in a file is refused.
        /// </summary>
        class SaveBinder : SerializationBinder
        {
            static readonly Type[] collections = { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>),
                EqualityComparer<int>.Default.GetType().GetGenericTypeDefinition() };

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !allowed(type))
                    throw new SerializationException("A save can't hold " + typeName);
                return type;
            }

            static bool allowed(Type type)
            {
                if (type.IsArray)
                    return allowed(type.GetElementType());
                if (type.IsConstructedGenericType)
                    return allowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(allowed);
                Assembly assembly = type.Assembly;
                return type.IsPrimitive || type == typeof(string) || type == typeof(object) || collections.Contains(type)
                    || assembly == typeof(SaveFormatter).Assembly || assembly == typeof(Vector2).Assembly || assembly == Assembly.GetEntryAssembly();
            }
        }

        class Vector2Surrogate : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                Vector2 vector = (Vector2)obj;
                info.AddValue("X", vector.X);
                info.AddValue("Y", vector.Y);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                return new Vector2(info.GetSingle("X"), info.GetSingle("Y"));
            }
        }
    }
}

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    /// <summary>
    /// Makes the formatter that levels, worlds and profiles are saved and read with. MonoGame's
    /// Vector2 is not serializable, so it is written as its two components.
    /// </summary>
    public static class SaveFormatter
    {
        public static BinaryFormatter create()
        {
            SurrogateSelector selector = new SurrogateSelector();
            selector.AddSurrogate(typeof(Vector2), new StreamingContext(StreamingContextStates.All), new Vector2Surrogate());
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.SurrogateSelector = selector;
            return formatter;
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

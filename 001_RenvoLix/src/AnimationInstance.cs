/*
 * Stores a playback speed and callback points parsed from a backslash-separated list of
 * invariant-culture numbers.
 */
using System;
using System.Globalization;

namespace RenvoLix
{
    public class AnimationInstance
    {
        public float speed;
        public float[] callbacks;

        public AnimationInstance(float speed, String callbackstring)
        {
            this.speed = speed;
            // An empty string is handled separately because splitting it gives one empty part,
            // which float.Parse rejects.
            if (callbackstring.Equals(""))
            {
                callbacks = new float[0];
            }
            else
            {
                string[] array = callbackstring.Split('\\');
                this.callbacks = new float[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    this.callbacks[i] = float.Parse(array[i], CultureInfo.InvariantCulture);
                }
            }
        }
    }
}

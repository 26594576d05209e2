/*
 * Static helpers: a lazily created Random, parsing and formatting of comma-separated vectors,
 * angle and rotation math, fit scaling, and mapping between Direction and ±1.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public static class Helper
    {
        private static Random rand;

        public static float getRandom()
        {
            if (rand == null)
            {
                rand = new Random();
            }
            return Convert.ToSingle(rand.NextDouble());
        }
        public static int getRandomIndex(int count)
        {
            if (rand == null)
            {
                rand = new Random();
            }
            return rand.Next(count);
        }

        /// <summary>
        /// Returns Vector2.Zero unless there are exactly two comma-separated parts; the numbers are
        /// read with dot decimals whatever the culture.
        /// </summary>
        public static Vector2 parseV2(string text)
        {
            string[] vector = text.Split(',');
            if (vector.Length != 2)
            {
                return Vector2.Zero;
            }
            return new Vector2(float.Parse(vector[0], CultureInfo.InvariantCulture), float.Parse(vector[1], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Four-part counterpart of parseV2; any other count of parts gives Vector4.Zero.
        /// </summary>
        public static Vector4 ParseV4(string text)
        {
            string[] vector = text.Split(',');
            if (vector.Length != 4)
            {
                return Vector4.Zero;
            }
            return new Vector4(float.Parse(vector[0], CultureInfo.InvariantCulture),float.Parse(vector[1], CultureInfo.InvariantCulture),float.Parse(vector[2], CultureInfo.InvariantCulture),float.Parse(vector[3], CultureInfo.InvariantCulture));
        }

        public static String v2toString(Vector2 v2)
        {
            // Formats with the current culture while parseV2 reads invariant numbers, so a round
            // trip works only where the culture uses a dot decimal separator.
            return v2.X + "," + v2.Y;
        }

        public static float vector2ToAngle(Vector2 one)
        {
            float angle=(float)Math.Atan2(one.Y, one.X);
            return MathHelper.WrapAngle(angle);
        }

        public static Vector2 angleToVector2(float angle)
        {
            return new Vector2(Convert.ToSingle(Math.Cos(angle)), Convert.ToSingle(Math.Sin(angle)));
        }

        /// <summary>
        /// Signed difference wrapped into [-π, π]; e.g. one (0,1) at π/2 and two (-1,0) at π give
        /// -π/2.
        /// </summary>
        public static float vector2ToAngle(Vector2 one, Vector2 two)
        {
            float onea = vector2ToAngle(one);
            float twoa = vector2ToAngle(two);
            return MathHelper.WrapAngle(onea - twoa);
        }

        public static Vector2 rotate(Vector2 point, float angle)
        {
            // Works through polar form; a zero vector has length 0 and stays zero.
            float length=point.Length();
            float pangle=vector2ToAngle(point);
            return new Vector2(
                Convert.ToSingle(length * Math.Cos(pangle + angle)), 
                Convert.ToSingle(length * Math.Sin(pangle + angle)));
        }

        /// <summary>
        /// Largest uniform factor that fits target inside scaleto; e.g. (100,100) into (1920,1080)
        /// gives min(19.2, 10.8) = 10.8. Only an all-zero target returns MaxValue.
        /// </summary>
        public static float scaleToFit(Vector2 target, Vector2 scaleto)
        {
            if (target.X == 0 && target.Y == 0)
            {
                return float.MaxValue;
            }
            return Math.Min(scaleto.X / target.X, scaleto.Y / target.Y);
        }

        /// <summary>
        /// Smallest uniform factor that makes target cover scaleto; a zero in either component
        /// returns MaxValue.
        /// </summary>
        public static float scaleToFitOut(Vector2 target, Vector2 scaleto)
        {
            if (target.X == 0 || target.Y == 0)
            {
                return float.MaxValue;
            }
            return Math.Max(scaleto.X / target.X, scaleto.Y / target.Y);
        }

        /// <summary>
        /// Zero counts as Right.
        /// </summary>
        public static Direction factorflip(int factor)
        {
            if (factor >= 0)
            {
                return Direction.Right;
            }
            return Direction.Left;
        }

        /// <summary>
        /// Every direction other than Right gives -1.
        /// </summary>
        public static int flipfactor(Direction direction)
        {
            if (direction == Direction.Right)
            {
                return 1;
            }
            return -1;
        }

        public static int boolToPosNeg(Boolean check)
        {
            if (check)
            {
                return 1;
            }
            return -1;
        }

        public static Vector2 safeNormalize(Vector2 vector)
        {
            // Skips normalizing the zero vector, whose zero length would otherwise give NaN
            // components.
            if (vector == Vector2.Zero)
            {
                return vector;
            }
            return Vector2.Normalize(vector);
        }
    }
}

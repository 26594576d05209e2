using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    /// <summary>
    /// Hit points of an actor per animation and facing, from one .par entry:
    /// "id:animation:R|L:frame;frame...[:animation:R|L:frame...]", each frame a '|' list of
    /// "x,y" points in units of the actor's size. The animation "*" stands for any other.
    /// </summary>
    public class VertexSheet
    {
        public int id;
        Dictionary<string, Vector2[][]> frames;

        public VertexSheet(string[] data)
        {
            id = int.Parse(data[0]);
            frames = new Dictionary<string, Vector2[][]>();
            for (int i = 1; i + 2 < data.Length; i += 3)
            {
                string[] framestrings = data[i + 2].Split(';');
                Vector2[][] poses = new Vector2[framestrings.Length][];
                for (int f = 0; f < framestrings.Length; f++)
                {
                    string[] points = framestrings[f].Split('|');
                    poses[f] = new Vector2[points.Length];
                    for (int p = 0; p < points.Length; p++)
                        poses[f][p] = Helper.parseV2(points[p]);
                }
                frames[key(data[i], data[i + 1].Trim())] = poses;
            }
        }

        static string key(string animation, string direction)
        {
            return animation + "/" + direction;
        }

        /// <summary>
        /// The points of the animation at frame 0..1 for the facing; an animation that the sheet
        /// lacks uses its "*" entry.
        /// </summary>
        public Vector2[] getVertexFrame(string animation, float frame, Direction direction)
        {
            string facing = direction == Direction.Left ? "L" : "R";
            Vector2[][] poses;
            if (!frames.TryGetValue(key(animation, facing), out poses))
                poses = frames[key("*", facing)];

            int index = (int)Math.Floor(MathHelper.Clamp(frame, 0, 1) * poses.Length);
            return poses[Math.Min(index, poses.Length - 1)];
        }
    }
}

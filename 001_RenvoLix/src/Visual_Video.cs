using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix {
    /// <summary>
    /// Starts the design's video when it is created and draws the current frame stretched over the
    /// entity's size. update sends "Vid" to the screen once the player has stopped, and delete
    /// stops and disposes the player.
    /// </summary>
    public class Visual_Video : Visual {
        VideoPlayer videoplayer;

        public Visual_Video(Screen screen, int prefab, Entity entity, Design_Video video)
            : base(screen, prefab, entity) {
            videoplayer = new VideoPlayer();
            videoplayer.Play(video.getVideo());
        }

        public override void delete() {
            videoplayer.Stop();
            videoplayer.Dispose();
            base.delete();
        }

        public override void update(long ms) {
            // This repeats on every update for as long as the player stays stopped, not just once.
            if(videoplayer.State == MediaState.Stopped) {
                screen.message("Vid", null);
            }

            base.update(ms);
        }

        public override void draw(SpriteBatch s, Viewport viewport, Vector2 s_position) {
            Vector2 actualsize = entity.size;
            if (shoulddraw && actualsize.X > 0 && actualsize.Y > 0) {
                Vector2 position = Vector2.Zero;
                Vector2 size = Vector2.Zero;

                // From distance 3 the entity is fixed to the screen: its position and size are
                // normalised window values offset by s_position. Nearer entities are projected
                // through the viewport's camera at their distance.
                if (entity.distance >= 3) {
                    position = WindowNormalize.unnormalizeWindowPoint(entity.position) - s_position;
                    size = WindowNormalize.unnormalizeWindowSize(actualsize) * resize;
                }
                else {
                    position = viewport.worldToCamera(entity.position, entity.distance);
                    size = viewport.getDrawSize(entity.distance) * actualsize * resize;
                }

                // Layer depth is distance divided by 4, so distances 0 to 4 fill 0 to 1.
                float depth = entity.distance / 4f;

                float cosr = (float)Math.Abs(Math.Cos(entity.rotation));
                float sinr = (float)Math.Abs(Math.Sin(entity.rotation));
                // This is the bounding box of the rotated rectangle. For example, 100x50 turned 90
                // degrees gives 50x100.
                Vector2 screenarea = new Vector2(cosr * size.X + sinr * size.Y, sinr * size.X + cosr * size.Y);

                // Moves from the anchor to the rectangle's centre, turned by the rotation. An
                // origin of (0,0) shifts the point by half the size.
                Vector2 screenorigin = position + Helper.rotate((new Vector2(0.5f, 0.5f) - origin) * size, entity.rotation);

                RectangleF bounds = new RectangleF(screenorigin, screenarea);

                if (viewport.inView(bounds)) {
                    Texture2D texture = videoplayer.GetTexture();
                    SpriteEffects effects = SpriteEffects.None;
                    
                    // The scale is size divided by the frame dimensions, so the frame fills size
                    // exactly whatever its aspect ratio.
                    s.Draw(texture, position, null, color, entity.rotation, origin * new Vector2(texture.Width, texture.Height), size / new Vector2(texture.Width, texture.Height), effects, depth);
                }
            }
        }
    }
}

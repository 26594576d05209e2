/*
 * Design is the shared base for prefab looks, each able to create a Visual for an entity.
 * Design_Sprite loads up to two textures, one per facing, from the sprite directory. It draws the
 * texture matching the entity's direction, and mirrors the other one when that facing has no file
 * of its own.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    public abstract class Design
    {
        public abstract Visual createInstance(Entity entity);
    }

    public class Design_Sprite:Design
    {
        protected Vector2 spritesize;
        protected Texture2D spriteleft;
        protected Texture2D spriteright;

        /// <summary>
        /// data[2] and data[3] name the left and right texture files; an empty name skips that
        /// side. When both are given, spritesize keeps the right texture's size.
        /// </summary>
        public Design_Sprite(string[] data)
        {
            if (!data[2].Equals(""))
            {
                using (System.IO.Stream stream = TitleContainer.OpenStream(SpriteManager.getSpriteDirectory() + data[2]))
                    spriteleft = Texture2D.FromStream(Base.graphics.GraphicsDevice, stream);
                spritesize = new Vector2(spriteleft.Width, spriteleft.Height);
            }

            if (!data[3].Equals(""))
            {
                using (System.IO.Stream stream = TitleContainer.OpenStream(SpriteManager.getSpriteDirectory() + data[3]))
                    spriteright = Texture2D.FromStream(Base.graphics.GraphicsDevice, stream);
                spritesize = new Vector2(spriteright.Width, spriteright.Height);
            }
        }

        public override Visual createInstance(Entity entity)
        {
            return new Visual_Sprite(entity.screen, entity.id, entity, this);
        }

        /// <summary>
        /// Only Left and Right select a texture. Origin is a fraction of the sprite, turned into
        /// pixels, and size/spritesize scales the sprite to the requested size.
        /// </summary>
        public virtual void draw(SpriteBatch s, string subimage, Vector2 position, Vector2 size, Vector2 origin, float rotation, float distance, Direction direction, Color color)
        {
            Texture2D texture = null;
            SpriteEffects effect = SpriteEffects.None;
            if (direction == Direction.Left)
            {
                texture = spriteleft;
                if (texture == null)
                {
                    texture = spriteright;
                    effect = SpriteEffects.FlipHorizontally;
                }
            }

            if (direction == Direction.Right)
            {
                texture = spriteright;
                if (texture == null)
                {
                    texture = spriteleft;
                    effect = SpriteEffects.FlipHorizontally;
                }
            }

            s.Draw(texture, position, null, color, rotation, origin * spritesize, size / spritesize, effect, distance);
        }
    }
}

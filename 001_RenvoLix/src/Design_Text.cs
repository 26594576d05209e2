/*
 * Draws the subimage string as text in a SpriteFont loaded from prefab field 2, with origin taken
 * as a fraction of the measured text and the text scaled by Helper.scaleToFit from its measured
 * bounds into size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix {
    public class Design_Text : Design {
        SpriteFont font;

        public Design_Text(string[] data) {
            font = Base.content.Load<SpriteFont>(SpriteManager.getSpriteDirectory() + data[2]);
        }

        public override Visual createInstance(Entity entity) {
            return new Visual_Text(entity.screen, entity.id, entity, this);
        }

        public void draw(SpriteBatch s, string subimage, Vector2 position, Vector2 size, Vector2 origin, float rotation, float distance, Direction direction, Color color) {
            Vector2 bounds = font.MeasureString(subimage);
            s.DrawString(font, subimage, position, color, rotation, origin * bounds, Helper.scaleToFit(bounds, size), SpriteEffects.None, distance);
        }
    }
}

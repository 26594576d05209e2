/*
 * Loads a Video through the content manager from the path in data[2] under the sprite directory,
 * and creates Visual_Video instances bound to this design.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace RenvoLix
{
    public class Design_Video:Design
    {
        Video video;

        public Design_Video(string[] data)
        {
            video = Base.content.Load<Video>(SpriteManager.getSpriteDirectory() + data[2]);
        }

        public override Visual createInstance(Entity entity)
        {
            return new Visual_Video(entity.screen, entity.id, entity, this);
        }

        public Video getVideo()
        {
            return video;
        }
    }
}

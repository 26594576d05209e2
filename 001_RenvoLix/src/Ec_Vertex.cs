/*
 * Builds an entity's hitbox polygon for one animation frame. The constructor reads the prefab's
 * VERTEX record and uses its first field as the id of a vertex sheet, and getVertexes turns that
 * sheet's frame points into placed points.
 */
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    /* Direction */
    public enum Direction
    {
        Right,
        Left
    }

    /// <summary>
    /// A 'vertex' component. A wrapper for actor hitboxes and all its poly states.
    /// </summary>
    public class Ec_Vertex : Ec
    {
        private Entity entity;
        private VertexSheet vertexsheet;

        public Ec_Vertex(Screen screen, int prefab, Entity entity)
            : base(screen)
        {
            this.entity = entity;
            string[] data = PrefabManager.getPrefab(prefab, "VERTEX");
            // int.Parse throws if the first VERTEX field is not an integer.
            this.vertexsheet = VertexManager.getVertex(int.Parse(data[0]));
        }

        public override void delete()
        {
        }

        public Vector2[] getVertexes(string id, float frame, Direction direction, Vector2 offset, Vector2 size, float rotation)
        {
            Vector2[] vertexes = vertexsheet.getVertexFrame(id, frame, direction);

            Vector2[] vertexesR = new Vector2[vertexes.Length];

            for (int i = 0; i < vertexesR.Length; i++)
            {
                // Each point is scaled, then rotated, then shifted, so offset is neither scaled
                // nor rotated; with size (2,2) and offset (5,5), point (1,0) becomes (2,0)
                // rotated, plus (5,5).
                vertexesR[i] = Helper.rotate(vertexes[i] * size, rotation) + offset;
            }

            return vertexesR;
        }

        public override void update(long ms)
        {
        }
    }
}

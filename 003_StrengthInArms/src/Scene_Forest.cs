/*
 * A scene that, besides the backgrounds from Entity_Scene, scatters the cloud prefabs listed in
 * EXTRA[1] at random positions.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class Scene_Forest : Entity_Scene
    {
        public Scene_Forest(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");



            string[] clouds = extra[1].Split('|');
            foreach (string cloud in clouds)
            {
                // x is random × width − width/2 and y is random × height/4 − height/2; with bounds
                // (800, 600) and a random value of 0.5 this gives (0, −225).
                subentities.addSubentity<Cloud>(int.Parse(cloud), new Vector2(Helper.getRandom() * screen.bounds.X - screen.bounds.X / 2, Helper.getRandom() * screen.bounds.Y / 4 - screen.bounds.Y / 2));
            }
        }
    }
}

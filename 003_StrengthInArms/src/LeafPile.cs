/*
 * Static sensor that fills its area with 35 leaf subentities and scatters them when a fast body
 * passes through. The leaf prefab ids come from a '|'-separated list in EXTRA, one picked at
 * random for each leaf. On a qualifying collision every leaf is blown with the intruder's
 * velocity, a sound plays, the pile's own image is hidden and the destroy timer starts;
 * timerCallback then kills the pile.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
    public class LeafPile : Entity_Physic, IEcTimer, IEditable
    {
        private const float BLOWSPEED = 0.2f;
		private const int LEAFCOUNT = 35;

        private enum Sounds
        {
            Blow = 0
        };
        private enum Timers
        {
            Destroy = 0
        };

        private Ec_Sound sound;
        private Ec_Subentities subentities;
        private Ec_Timer timer;
        private Ec_Visual visual;

        private int[] idleaves;

        public LeafPile(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
			body.IsStatic = true;
            IsSensor = true;
            this.category = CollisionCategory.Cat4;
            // Only bodies in categories 5 and 6 can set off the pile.
            this.collideswith = CollisionCategory.Cat5 | CollisionCategory.Cat6;
            foreach (Geom geom in geoms)
            {
                geom.OnCollision += col;
            }

            this.sound = base.addComponent(new Ec_Sound(screen, prefab, this));
            this.subentities = base.addComponent(new Ec_Subentities(screen, prefab, this));
            this.timer = base.addComponent(new Ec_Timer(screen, prefab, this));
            this.visual = base.addComponent(new Ec_Visual(screen, prefab, this));

            string[] data = PrefabManager.getPrefab(prefab, "EXTRA");

            // A value such as "12|13|14" gives three ids, each equally likely for every leaf.
            string[] split = data[0].Split('|');
            idleaves = new int[split.Length];
            for (int i = 0; i < split.Length; i++)
            {
                idleaves[i] = int.Parse(split[i]);
            }
            for (int i = 0; i < LEAFCOUNT; i++)
            {
                // Each leaf's offset is a random pair shifted by the visual's origin and scaled by
                // the pile's size, so leaves spread over the pile's drawn area.
                subentities.addSubentity<LeafPileLeaf>(idleaves[Helper.getRandomIndex(idleaves.Length)], position + (new Vector2(Helper.getRandom(), Helper.getRandom()) - this.visual.visual.origin) * this.size);
            }
        }

        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            // hasEnded(Destroy) keeps the blow from firing again while the destroy timer runs.
            if (g2.Body.LinearVelocity.Length() > BLOWSPEED && timer.hasEnded((int)Timers.Destroy))
            {
                // Each LeafPileLeaf is blown with the intruder's velocity; other subentity types
                // are skipped.
                foreach (Entity ent in subentities)
                {
                    if (ent is LeafPileLeaf)
                    {
                        ((LeafPileLeaf)ent).blow(g2.Body.LinearVelocity);
                    }

                }
                sound.play((int)Sounds.Blow);
                timer.start((int)Timers.Destroy);
                visual.hide();
            }
            // Returns true for every contact, whether or not the leaves were blown.
            return true;
        }

        /// <summary>
        /// Destroy is the only timer, so any callback kills the pile.
        /// </summary>
        public void timerCallback(int idtimer)
        {
            base.kill();
        }

        void IEditable.kill()
        {
            base.kill();
        }
        float IEditable.distance
        {
            get
            {
                return base.distance;
            }
        }
    }
}

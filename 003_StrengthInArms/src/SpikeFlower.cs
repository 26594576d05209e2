/*
 * Stationary AI hazard that bursts into eight spikes when a target scent comes close. Each flower
 * decides once, at construction, whether it is aggressive. think() sets Mod2 for an aggressive
 * flower within 300 of the target, and update() plays the Explode animation on that press. The
 * animation callbacks then spawn the spikes and finally remove the flower.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Pheremone_Engine;

namespace Strength_In_Arms
{
    class SpikeFlower : Entity, IEcControlled_AI, IEditable, IEcAnimation
    {
        const float AGROCHANCE = 0.7f;
        const float AGRORANGE = 300;

        const int SPIKES = 8;

        bool agro;

        /// <summary>
        /// Prefab id of the spike entity, read from EXTRA[0].
        /// </summary>
        int idprojectile;

        Ec_Animation animation;
        EcControlled_AI controlled;

        Ec_Visual visual;

        public SpikeFlower(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, this));
            controlled = addComponent<EcControlled_AI>(new EcControlled_AI(screen, prefab, this, screen.hive));
            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            visual.syncAnimation(animation);

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            idprojectile = int.Parse(extra[0]);

            // Rolled once: a value up to 0.7 makes the flower aggressive, and a flower that is not
            // aggressive never sets Mod2 in think().
            agro = Helper.getRandom() <= AGROCHANCE;
        }

        #region IEcAnimation Members

        public void animationCallback(string id, float frame)
        {
            // Frame -1 removes the flower. The id is not checked, so every other callback spawns a
            // full ring of spikes.
            if (frame == -1)
            {
                kill();
                return;
            }
            for (int c = 0; c < SPIKES; ++c)
            {
                SpikeFlowerSpike s = (screen as ScreenPhysic_Game).addEntity<SpikeFlowerSpike>(idprojectile, position);
                s.setOwner(this);
                // Angles step by TwoPi/8, so the eight spikes leave at 0, 45, 90 and so on up to
                // 315 degrees, each owned by this flower.
                s.init(c * MathHelper.TwoPi / SPIKES);
            }
        }

        #endregion

        public override bool update(long ms)
        {
            InputState state = controlled.getState();
            //Update actions

            if (state.getDigitalState(Input_Digital.Mod2) == Input_Digital_State.press)
            {
                animation.playSingle("Explode");
            }
            return base.update(ms);
        }

        #region IEcControlled_AI Members

        public Ec_Controlled getControl()
        {
            return controlled;
        }

        public void owned(User user)
        {
        }

        public void disowned()
        {
        }

        public InputState syphonInput(ref InputState input)
        {
            return new InputState();
        }


        public void think(AILord hive, InputState state)
        {
            Vector2? attract = hive.directionToScent(position, new Scent(position, Scent.Smells.TARG, 1.0f));
            if (attract.HasValue)
            {
                // The length of the scent offset is compared with AGRORANGE, so a target 250 away
                // triggers an aggressive flower and one 350 away does not.
                state.setDigitalState(Input_Digital.Mod2, attract.Value.Length() < AGRORANGE && agro);
            }
        }

        #endregion

        #region IEditable Members

        void IEditable.kill()
        {
            kill();
        }

        float IEditable.distance
        {
            get { return distance; }
        }

        #endregion
    }
}

/*
 * A grabbable slingshot pad hung from three SlingshotBase subentities by linear springs. base1 and
 * base2 sit 100 units left and right and base3 100 units below, and wires are drawn from base1 and
 * base2 to the pad. Grabbing starts a drawback: spring3's rest length shrinks each update, then
 * snaps back to 200. Editor handles move the pad and the two side bases, after which the pad is
 * centred again and the rest lengths are recalculated. Saving and loading keep only the handle
 * positions.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;
using System.Xml.Serialization;
using RenvoLix;
using FarseerGames.FarseerPhysics.Dynamics.Springs;

namespace Strength_In_Arms
{
    class Slingshot : Entity_Grabbable, IEcGrabbable, IEcHandles
    {
        private Ec_Grabbable grabbable;
        private Ec_Handle handle;
        private Ec_Subentities subentities;
        private bool drawback = false;

        // child entities
        private SlingshotBase base1;
        private SlingshotBase base2;
        private SlingshotBase base3;

        //springs
        private LinearSpring spring1;
        private LinearSpring spring2;
        private LinearSpring spring3;

        //wires
        private Link wire1;
        private Link wire2;

        public Slingshot(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // The pad collides with nothing, so only the springs and grabbing move it.
            category = CollisionCategory.None;
            collideswith = CollisionCategory.None;
            grabbable = addComponent<Ec_Grabbable>(new Ec_Grabbable(screen, prefab, this));
            handle = addComponent<Ec_Handle>(new Ec_Handle(screen, prefab, this));
            subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));

            string[] segment_extra = PrefabManager.getPrefab(prefab, "EXTRA");
            int idbase = int.Parse(segment_extra[0]);
            int idwire = int.Parse(segment_extra[1]);

            //create bases
            base1 = subentities.addSubentity<SlingshotBase>(idbase, this.position - new Vector2(100, 0));
            base2 = subentities.addSubentity<SlingshotBase>(idbase, this.position + new Vector2(100, 0));
            base3 = subentities.addSubentity<SlingshotBase>(idbase, this.position + new Vector2(0, 100));

            //create springs
            spring1 = SpringFactory.Instance.CreateLinearSpring(physics, base1.body, Vector2.Zero, this.body, Vector2.Zero, 0.001f, 0.0001f);
            spring2 = SpringFactory.Instance.CreateLinearSpring(physics, this.body, Vector2.Zero, base2.body, Vector2.Zero, 0.001f, 0.0001f);
            spring3 = SpringFactory.Instance.CreateLinearSpring(physics, base3.body, Vector2.Zero, this.body, Vector2.Zero, 0.001f, 0.0001f);

            //create wires
            wire1 = subentities.addSubentity<Link>(idwire, this.position);
            // Each wire links one side base to the pad.
            wire1.setAutoLink(base1, this);
            wire2 = subentities.addSubentity<Link>(idwire, this.position);
            wire2.setAutoLink(base2, this);
        }

        public override void load(EntityState state)
        {
            // state.extra[0] must hold the Vector2[] that save writes; handles load before the
            // base state.
            handle.load(state.extra[0] as Vector2[]);
            base.load(state);
        }

        public override Vector2 getGrabPos(Vector2 player, Vector2 aim, float maxdist)
        {
            // The grab point is always the pad's own position, whatever the player and aim are.
            return position;
        }

        public override bool grab(Entity grabber)
        {
            // Grabbing starts the drawback that update plays out.
            drawback = true;
            return base.grab(grabber);
        }

        public override bool update(long ms)
        {
            if (drawback)
            {
                // It shrinks by one unit per update, whatever ms is; from 100 it reaches 0 after
                // 100 updates, then resets to 200, letting the pad spring back.
                spring3.RestLength -= 1f;
                if (spring3.RestLength <= 0f)
                {
                    spring3.RestLength = 200;
                    drawback = false;
                }
            }
            // The base update passes the pad's physics move on to its subentities and handles;
            // the posts and their handles are moved back first so that only the pad moves.
            Vector2 moved = body.Position - position;
            base1.position -= moved; base2.position -= moved; base3.position -= moved;
            // Handles 2 and 3 belong to base1 and base2, matching handleCallback.
            handle.setHandlePosition(2, handle.getHandlePosition(2) - moved);
            handle.setHandlePosition(3, handle.getHandlePosition(3) - moved);
            return base.update(ms);
        }

        public override EntityState save()
        {
            // Only the handle positions go into extra, which is what load expects.
            return new EntityState(id, position, new object[] { handle.save() });
        }

        public void handleCallback(int index, ref Vector2 point)
        {
            switch(index) {
                case 1:
                    this.position = point;
                    break;
                case 2:
                    this.base1.position = point;
                    break;
                case 3:
                    this.base2.position = point;
                    break;
            }

            // The pad is always centred between the side bases, so a position set through handle 1
            // is overridden. For example, bases at (0,0) and (200,0) put the pad at (100,0) with
            // spring1 and spring2 rest lengths of 100, and base3 at (100,100) gives spring3 a rest
            // length of 100.
            this.position = (base1.position + base2.position) / 2;
            spring1.RestLength = Vector2.Distance(base1.position, base2.position) / 2f;
            spring2.RestLength = Vector2.Distance(base1.position, base2.position) / 2f;

            spring3.RestLength = Vector2.Distance(base3.position, (base1.position + base2.position) / 2);
        }
        #region IEcHandles Members

        /// <summary>
        /// Explicit IEcHandles kill forwards to the base entity.
        /// </summary>
        void IEcHandles.kill()
        {
            base.kill();
        }

        #endregion
    }
}

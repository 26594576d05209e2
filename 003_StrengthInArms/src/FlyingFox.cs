using System;
using System.Linq;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

using Microsoft.Xna.Framework;

using RenvoLix;


namespace Strength_In_Arms
{
    /// <summary>
    /// Manages the movements of the Flying Fox
    /// </summary>
    class FlyingFox : Entity_Physic, IEcHandles, IEditable
    {
        /// <summary>
        /// Kept off the handle's slide range so the handle stops short of the far base. With bases
        /// 200 apart, the handle may slide at most 180.
        /// </summary>
        private const float handleindent = 20;      //distance kept between the handle and the far base

        /// <summary>
        /// base1 is handle 1 of the Ec_Handle. handleCallback and update rely on that index.
        /// </summary>
        private FlyingFoxBase base1;                 //the fixed part that attaches to the world
        /// <summary>
        /// base2 is handle 2 of the Ec_Handle. update treats it as the bottom end of the line.
        /// </summary>
        private FlyingFoxBase base2;                 //the fixed part that attaches to the world
        private FlyingFoxHandle ffhandle;            //the primary part that sven attaches to

        private SliderJoint joint1;                 //joint1 connecting base1 and handle
        private SliderJoint joint2;                 //joint2 connecting handle and base2

        private HingeSpring spring1;            //spring controlling the angle from base1 to handle
        private HingeSpring spring2;            //spring controlling the angle from handle to base2

        private Link wire1;                       //the visual wire between base1 and handle
        private Link wire2;                       //the visual wire between handle and base2

        /// <summary>
        /// The editor moves the bases through this. Each move calls handleCallback with index 1 or
        /// 2.
        /// </summary>
        private Ec_Handle handle;                   //interface the Editor can use to move the bases around

        private Ec_Subentities subentities;
        private Ec_Visual visual;

        /// <summary>
        /// Create the FlyingFox
        /// </summary>
        /// <param name="screen">Screen the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab</param>
        public FlyingFox(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // The owner is a static, non-colliding anchor. Only the subentities take part in
            // physics.
            body.IsStatic = true;
            category = CollisionCategory.None;
            collideswith = CollisionCategory.None;

            handle = addComponent(new Ec_Handle(screen, prefab, this));
            subentities = addComponent(new Ec_Subentities(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");

            // Bases start 100 either side of the owner, 200 apart. The slider limits below are
            // sized from this spacing.
            base1 = subentities.addSubentity<FlyingFoxBase>(int.Parse(extra[1]), -new Vector2(100, 0));
            base2 = subentities.addSubentity<FlyingFoxBase>(int.Parse(extra[1]), new Vector2(100, 0));

            // The handle starts at the owner's centre, between the bases.
            ffhandle = subentities.addSubentity<FlyingFoxHandle>(int.Parse(extra[0]), Vector2.Zero);

            // The wires only draw the links between the handle and each base. The physical
            // constraint comes from the joints and springs.
            wire1 = subentities.addSubentity<Link>(int.Parse(extra[2]), Vector2.Zero);
            wire1.setAutoLink(base1, ffhandle);
            wire2 = subentities.addSubentity<Link>(int.Parse(extra[2]), Vector2.Zero);
            wire2.setAutoLink(base2, ffhandle);

            // Both sliders share the same range, 0 to (base distance - handleindent). This keeps
            // the handle on the line between the bases. handleCallback must recompute the range
            // whenever a base moves.
            joint1 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateSliderJoint(physics, base1.body, Vector2.Zero, ffhandle.body, Vector2.Zero, 0, Vector2.Distance(base1.position, base2.position) - handleindent);
            joint2 = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateSliderJoint(physics, ffhandle.body, Vector2.Zero, base2.body, Vector2.Zero, 0, Vector2.Distance(base1.position, base2.position) - handleindent);

            // Hinge springs keep the handle aligned with the line. Their target angle is reset in
            // handleCallback whenever the bases move.
            spring1 = FarseerGames.FarseerPhysics.Factories.SpringFactory.Instance.CreateHingeSpring(physics, base1.body, ffhandle.body, 0.1f, 0.01f);
            spring2 = FarseerGames.FarseerPhysics.Factories.SpringFactory.Instance.CreateHingeSpring(physics, ffhandle.body, base2.body, 0.1f, 0.01f);

            visual.hide();
        }

        /// <summary>
        /// Load the Entity from an EntityState
        /// </summary>
        /// <param name="state">State to load from</param>
        public override void load(EntityState state)
        {
            // Loads the owner first. The saved handle positions are then applied, which moves the
            // bases through the handle callbacks.
            base.load(state);
            // Element 0 of extra must be the Vector2[] that save writes.
            Vector2[] data = state.extra[0] as Vector2[];
            handle.load(data);
        }

        /// <summary>
        /// Callback from the handle for when one of the bases is moved
        /// </summary>
        /// <param name="index">The index of the handle that was moved (1 - base1, 2 - base2)</param>
        /// <param name="point">The new position of the handle</param>
        public void handleCallback(int index, ref Vector2 point)
        {
            // Any index other than 1 or 2 moves nothing but still recomputes the layout below.
            switch (index)
            {
                case 1:
                    base1.position = point;
                    break;
                case 2:
                    base2.position = point;
                    break;
            }

            // The positions are captured before the owner moves. Moving the owner may shift its
            // subentities.
            Vector2 p1 = base1.position;
            Vector2 p2 = base2.position;

            // The owner sits at the midpoint of the bases, e.g. bases at (0,0) and (200,0) put it
            // at (100,0).
            position = (p1 + p2) / 2;

            // The range is recomputed from the new spacing, e.g. bases 300 apart give a Max of
            // 280.
            joint1.Max = Vector2.Distance(p1, p2) - handleindent;
            joint2.Max = Vector2.Distance(p1, p2) - handleindent;

            // Both springs aim along the base1-to-base2 direction.
            spring1.TargetAngle = Helper.vector2ToAngle(p1 - p2);
            spring2.TargetAngle = Helper.vector2ToAngle(p1 - p2);

            // The handles are set without a callback, so this method does not re-enter itself.
            handle.setHandlePosition(1, p1);
            handle.setHandlePosition(2, p2);

            // The bases are restored after the owner moved, so they end exactly at the handle
            // points.
            base1.position = p1;
            base2.position = p2;
        }

        /// <summary>
        /// Update the flying fox
        /// </summary>
        /// <param name="ms">Time since the last update, in milliseconds</param>
        /// <returns>true if the Entity is still valid</returns>
        public override bool update(long ms)
        {
            Vector2 p1 = handle.getHandlePosition(1);
            Vector2 p2 = handle.getHandlePosition(2);

            // While returning, the handle is pushed back towards base1 until it gets within 30
            // units of it.
            if (Vector2.Distance(p1, ffhandle.position) > 30 && ffhandle.returntotop)
            {
                Vector2 dir = Vector2.Normalize(p1 - p2);
                // The push adds velocity only while the speed towards base1 is below 0.1. At speed
                // 0 with ms = 16, it adds 0.016. At 0.1 or more, Max clamps the push to 0.
                ffhandle.body.LinearVelocity += dir * Math.Max(0, (0.1f - Vector2.Dot(ffhandle.body.LinearVelocity, dir)) * ms * 0.01f);
            }

            // Reaching within 30 units of base2 (the bottom end) starts the return trip.
            if (Vector2.Distance(p2, ffhandle.position) < 30)
            {
                ffhandle.returntotop = true;
            }

            return base.update(ms);
        }


        /// <summary>
        /// Save the Entity to an EntityState
        /// </summary>
        /// <returns>EntityState describing the current state of the Entity</returns>
        public override EntityState save()
        {
            // The handle positions are the only extra state. load reads them back as element 0.
            return new EntityState(id, position, new object[] { handle.save() });
        }


        void IEcHandles.kill()
        {
            kill();
        }

        void IEditable.kill()
        {
            kill();
        }

        float IEditable.distance
        {
            get { return distance; }
        }
    }
}

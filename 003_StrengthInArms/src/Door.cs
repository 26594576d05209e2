/*
 * A door that opens when the first controller's entity comes near and closes when it moves away,
 * playing matching sounds. Grabbing it as that entity calls activate, which by default sends the
 * door's message string to the screen. The label text and message come from the prefab's EXTRA
 * values, and init can replace both. Subclasses change the behaviour by overriding isLocked and
 * activate; while locked, the door neither opens, closes nor can be grabbed.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
    public class Door : Entity_Grabbable, IEcAnimation, IEcGrabbable
    {
        protected SIATextBox label;
        protected Ec_Animation animation;
        private Ec_Grabbable grabbable;
        protected Ec_Sound sound;
        private Ec_Subentities subentities;
        private Ec_Visual visual;
        private enum Sounds { Open, Close };
        protected String message;
        protected bool open = false;

        public Door(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // Static and colliding with nothing: the door only acts as a grab target and a
            // proximity trigger.
            this.body.IsStatic = true;
            this.category = CollisionCategory.None;
            this.collideswith = CollisionCategory.None;
            this.IsSensor = true;

            this.animation = addComponent(new Ec_Animation(screen, prefab, this));
            this.grabbable = addComponent(new Ec_Grabbable(screen, prefab, this));
            this.sound = addComponent(new Ec_Sound(screen, prefab, this));
            this.subentities = addComponent(new Ec_Subentities(screen, prefab, this));
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));

            String[] pre = PrefabManager.getPrefab(prefab,"EXTRA");
            // The label's prefab id is EXTRA[0], and it sits one door height above the door's
            // position; EXTRA[1] is its text and EXTRA[2] the message.
            this.label = this.subentities.addSubentity<SIATextBox>(int.Parse(pre[0]), - new Vector2(0, this.size.Y));
            this.label.setText(pre[1]);
            this.message = pre[2];

            this.visual.syncAnimation(this.animation);
        }

        public void init(String text, String callback)
        {
            this.label.setText(text);
            this.message = callback;
        }

        public virtual Boolean isLocked()
        {
            return false;
        }
        public virtual void activate()
        {
            screen.message(this.message, null);
        }

        public override bool update(long ms)
        {
            if (!isLocked())
            {
                // Centre-to-centre distance is compared with the full width. For example, a door
                // 64 wide opens once the player's centre is within 64 units of the door's centre.
                if (Vector2.Distance(position, screen.getController(0).getEntity().position) < size.X)
                {
                    if (!open)
                    {
                        this.animation.play("Opened", "", true);
                        // The open sound plays here, but the close sound waits for the
                        // "Opened-Closed" animation callback.
                        this.sound.play((int)Sounds.Open);
                        this.open = true;
                    }
                }
                else {
                    // Nothing here runs while the door is locked, so a door that is open when it
                    // becomes locked stays open.
                    if (open)
                    {
                        this.animation.play("Closed", "", true);
                        this.open = false;
                    }
                }
            }
            return base.update(ms);
        }
        public void animationCallback(String id, float frame)
        {
            switch (id)
            {
                case "Opened-Closed":
                    {
                        // The close sound plays only on the callback with frame -1, not on every
                        // frame of the transition.
                        if (frame == -1)
                        {
                            this.sound.play((int)Sounds.Close);
                        }
                        return;
                    }
            }
        }
        public override bool canGrab()
        {
            return !isLocked();
        }
        public override bool grab(Entity grabber)
        {
            // Only the first controller's entity can use the door; any other grabber gets false
            // and activate is not called.
            if (grabber == screen.getController(0).getEntity())
            {
                this.activate();
                return true;
            }
            return false;
        }
    }
}

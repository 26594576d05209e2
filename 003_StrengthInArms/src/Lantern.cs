/*
 * A held lantern item whose light is toggled on each press of its input. While lit it plays its
 * defense animation and cannot be unequipped; unequipping forces it off first. orient runs after
 * the base placement: it sets the lantern's draw order and facing from the holding arm, then
 * positions it at the holder with the HOLDPOS offset.
 */
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    using RenvoLix;

    public class Lantern : Entity_Item
    {
        const string IDDEFAULT = "Default";
        const string IDDEFENSE = "ADefense";

        /// <summary>
        /// The grip point in the sprite's own units; subtracting it from the origin gives the
        /// lantern's offset from the hand.
        /// </summary>
        private static readonly Vector2 HOLDPOS = new Vector2(0.5f, 0);

        private Ec_Light light;
        private bool on = false;

        public Lantern(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            light = addComponent(new Ec_Light(screen, prefab, this));
            light.turnOff();
        }

        /// <summary>
        /// A lit lantern blocks unequipping; the holder has to switch it off first.
        /// </summary>
        public override bool canUnequip()
        {
            return !on;
        }

        /// <summary>
        /// Resets to the unlit state so the light and animation never stay on after the lantern
        /// leaves the hand.
        /// </summary>
        public override void unequip()
        {
            light.turnOff();
            on = false;
            animation.play(IDDEFAULT);

            base.unequip();
        }

        public override void activate(Input_Digital_State type)
        {
            // The base handling runs before the toggle, for every input state; only a press
            // changes the light.
            base.activate(type);

            if (type == Input_Digital_State.press)
            {
                if (on)
                {
                    light.turnOff();
                    on = false;
                    animation.play(IDDEFAULT);
                }
                else
                {
                    light.turnOn();
                    on = true;
                    animation.play(IDDEFENSE);
                }
            }
        }

        public override void orient(Arm holder)
        {
            base.orient(holder);

            if (on)
            {
                // The DISTANCESTEP nudge puts the lantern just behind its holder in draw distance, so
                // the arm sorts consistently.
                distance = holder.distance + DISTANCESTEP;
            }
            else
            {
                // Unlit, the lantern hangs straight down, whatever the arm's angle.
                rotation = 0;

                if (player != null)
                {
                    // An arm drawn further back than the player counts as the far arm: the lantern
                    // faces left and sorts behind it; otherwise it faces right.
                    if (holder.distance > player.distance)
                    {
                        direction = Direction.Left;
                        distance = holder.distance + DISTANCESTEP;
                    }
                    else
                    {
                        direction = Direction.Right;
                    }
                }
            }

            // With size 1 and rotation 0, an origin of (1, 0.5) puts the lantern (0.5, 0.5) away
            // from the holder's position.
            position = holder.position + Helper.rotate((visual.visual.origin - HOLDPOS) * size, rotation);
        }
    }
}

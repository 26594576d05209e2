/*
 * A toggle form. Its EXTRA segment gives the message name, the prefab id of a child label entity
 * and the starting state. Each possession flips the state, plays the activate sound, sends the
 * message with the new bool to the screen, switches the animation between "True" and "False", and
 * then lets go of the controller.
 */
using Microsoft.Xna.Framework;

namespace RenvoLix {
    public class Tickbox : Entity_Form {
        string message;
        bool ticked;

        Ec_Animation animation;
        Ec_Subentities subentities;

        public Tickbox(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab) {

            animation = addComponent<Ec_Animation>(
                new Ec_Animation(screen, prefab, null));
            subentities = addComponent<Ec_Subentities>(
                new Ec_Subentities(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            message = extra[0];
            Entity ent = subentities.addSubentity<Entity>(int.Parse(extra[1]), Vector2.Zero);
            // Places the child at the right edge. With origin 0.5 and width 40 it sits 20 to the
            // right of the box's position.
            ent.position = new Vector2(size.X * (1 - visual.visual.origin.X), 0);
            ticked = bool.Parse(extra[2]);
            if(ticked) {
                animation.play("True", null, true);
            }
            else {
                animation.play("False", null, true);
            }
            visual.syncAnimation(animation);
        }

        /// <summary>
        /// Sets the state and animation without sound or message.
        /// </summary>
        public void init(bool state) {
            ticked = state;
            if(ticked) {
                animation.play("True", null, true);
            }
            else {
                animation.play("False", null, true);
            }
        }

        public override void owned(User user) {
            base.owned(user);
            sound.play((int)Sounds.Activate);
            ticked = !ticked;

            screen.message(message, ticked);
            if (ticked) {
                animation.play("True", null, true);
            }
            else {
                animation.play("False", null, true);
            }
            // Disconnecting straight away makes each possession a single toggle and calls
            // disowned, which clears active.
            controlled.disconnect();
        }

        /// <summary>
        /// Select stays at index 0 to match the form's select sound, and Activate is sound 1.
        /// </summary>
        enum Sounds { Select, Activate }
    }
}

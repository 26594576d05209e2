/*
 * A selectable form that combines a controllable part, sounds and a visual, all built from the
 * same prefab. It is active while a controller owns it. Selecting plays the select sound and
 * starts the visual's flux, and deselecting stops the flux. It keeps no input for itself, so in a
 * possession chain all input passes through it.
 */
using System.Linq;

using Microsoft.Xna.Framework;

namespace RenvoLix {
    /// <summary>
    /// A form that can be possessed by 1 or more players and represents a single acceptable answer to an input.
    /// </summary>
    public class Entity_Form : Entity, IEcControlled {
        public Ec_Controlled controlled;
        protected Ec_Sound sound;
        protected Ec_Visual visual;

        /// <summary>
        /// Set by owned and cleared by disowned, which Ec_Controlled calls as possession changes.
        /// </summary>
        protected bool active = false;

        /// <summary>
        /// Constructor for the form entity.
        /// </summary>
        /// <param name="screen">Containing screen</param>
        /// <param name="parent">Containing entity</param>
        public Entity_Form(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab) {
            controlled = addComponent<Ec_Controlled>(new Ec_Controlled(screen, prefab, this));
            sound = addComponent<Ec_Sound>(new Ec_Sound(screen, prefab, this));
            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
        }

        // Sound methods
        public void select() {
            sound.play((int)Sounds.Select);
            visual.visual.flux();
        }

        public void deselect() {
            visual.visual.endFlux();
        }

        // IControlled
        public Ec_Controlled getControl() {
            return controlled;
        }

        public virtual void owned(User user) {
            active = true;
        }

        public virtual void disowned() {
            active = false;
        }

        public InputState syphonInput(ref InputState input) {
            return new InputState();
        }

        /// <summary>
        /// The enum order is the index into the prefab's sound list, so Select is sound 0.
        /// </summary>
        enum Sounds { Select }
    }
}

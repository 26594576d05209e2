/*
 * Links a controllable object into a possession chain. A controller may own this component, and
 * this component may possess a puppet further down. Input sent in at the top moves down the chain:
 * each link with a puppet keeps what its possessable syphons off and forwards the rest, and the
 * last link keeps the whole state. update clears the stored state, so input has to be sent again
 * after each update before it is read.
 */
using System.Linq;

using Microsoft.Xna.Framework;

namespace RenvoLix {
    public class Ec_Controlled : Ec, IController {
        protected IEcControlled possessable;

        protected IController possessor;
        protected Ec_Controlled puppet;

        protected InputState state;
        public User user;

        public Ec_Controlled(Screen screen, int prefab, IEcControlled possessable) : base(screen) {
            
            this.possessable = possessable;
            state = new InputState();
        }

        /// <summary>
        /// Detaches both ends: the owner drops this as its puppet, then this releases its own
        /// puppet.
        /// </summary>
        public override void delete() {
            if (possessor != null) {
                possessor.removePuppet(this);
            }

            unpossess();
        }

        public Entity getEntity() {
            return possessable as Entity;
        }

        /// <summary>
        /// Follows the puppet chain, so the result is the position of the last controlled link.
        /// </summary>
        public Vector2 getPosition() {
            if(puppet == null) {
                return possessable.position;
            }
            else {
                return puppet.getPosition();
            }
        }

        public Ec_Controlled getPuppet() {
            return puppet;
        }

        public InputState getState() {
            return state;
        }

        /// <summary>
        /// Sends input to the puppet. Should only occur in an action or movement method.
        /// </summary>
        /// <param name="state">Input state to send</param>
        public void sendInput(InputState state) {
            if (puppet != null) {
                // The state is passed by ref, so the possessable can change what is forwarded.
                // Entity_Form returns an empty state and leaves the input as it is, so a form
                // keeps nothing and passes everything on.
                this.state = possessable.syphonInput(ref state);
                puppet.sendInput(state);
            }
            else {
                this.state = state;
            }
        }

        public override void update(long ms) {
            // After each update the state holds only input sent since that update.
            state = new InputState();
        }

        /// <summary>
        /// Disconnects the controlled ec from the world, and disables controlling behaviour.
        /// </summary>
        public void disconnect() {
            // Does nothing when unowned. The user field is left unchanged here.
            if (possessor != null) {
                possessor.removePuppet(this);
                possessor = null;
                possessable.disowned();
            }
        }

        #region IController
        public void possess(Ec_Controlled puppet) {
            possess(puppet, user);
        }

        public void possess(Ec_Controlled puppet, User user) {
            // The previous puppet is released first, which clears its possessor and user.
            if (this.puppet != null) {
                this.puppet.disowned();
            }
            this.puppet = puppet;
            puppet.owned(user, this);
        }

        public void unpossess() {
            if (puppet != null) {
                puppet.disowned();
                puppet = null;
            }
        }

        /// <summary>
        /// Clears the current puppet whatever argument is given.
        /// </summary>
        public void removePuppet(Ec_Controlled puppet) {
            this.puppet = null;
        }

        /// <summary>
        /// The first possessor wins. Later calls return false and change nothing until disowned.
        /// </summary>
        public bool owned(User user, IController possessor) {
            if (this.possessor == null) {
                this.user = user;
                this.possessor = possessor;
                possessable.owned(user);
                return true;
            }
            else {
                return false;
            }
        }

        public void disowned() {
            user = null;
            possessor = null;
            possessable.disowned();
        }

        /// <summary>
        /// Hands a different puppet to this link's owner under the same user. Through possess, this
        /// replaces and disowns this link.
        /// </summary>
        public void bestow(Ec_Controlled puppet) {
            if(possessor != null) {
                possessor.possess(puppet, user);
            }
        }
        #endregion
    }
}

/*
 * A player's death marker that plays its death animation and sound once, then removes itself. It
 * also takes part in user control: it accepts ownership without doing anything, dies as soon as it
 * is disowned, and swallows input by returning an empty state. Its life ends either when the
 * "Death" animation calls back or when its user disowns it, whichever comes first.
 */
namespace Strength_In_Arms
{
    using RenvoLix;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input;

    public class PlayerCorpse : Entity, IEcAnimation, IEcControlled
    {
        private enum Sounds
        {
            Death
        }

        private Ec_Animation animation;
        private Ec_Controlled controlled;
        private Ec_Sound sound;
        private Ec_Visual visual;

        public float lives;

        public PlayerCorpse(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            animation = addComponent(new Ec_Animation(screen, prefab, this));
            controlled = addComponent(new Ec_Controlled(screen, prefab, this));
            sound = addComponent(new Ec_Sound(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));
            
            animation.playSingle("Death");
            sound.play((int)Sounds.Death);
            visual.syncAnimation(animation);
        }

        /// <summary>
        /// Any callback for "Death" kills the corpse, whatever the frame.
        /// </summary>
        public void animationCallback(string id, float frame)
        {
            switch (id)
            {
                case "Death":
                    kill();
                    return;
            }
        }
        
        public Ec_Controlled getControl() { return controlled; }
        
        public void owned(User user) { }
        
        public void disowned()
        {
            kill();           
        }
        
        /// <summary>
        /// Returns a new default state and leaves the passed input untouched.
        /// </summary>
        public InputState syphonInput(ref InputState input)
        {
            return new InputState();
        }
    }
}

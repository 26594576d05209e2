using Microsoft.Xna.Framework;

namespace RenvoLix
{
    /// <summary>
    /// A form that, when chosen, sends its message (EXTRA field 0) to the screen and lets go.
    /// </summary>
    public class Button : Entity_Form
    {
        string message;

        public Button(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            message = PrefabManager.getPrefab(prefab, "EXTRA")[0];
        }

        public override void owned(User user)
        {
            base.owned(user);
            sound.play((int)Sounds.Activate);
            screen.message(message, null);
            controlled.disconnect();
        }

        enum Sounds { Select, Activate }
    }
}

/*
 * A connected player: an id, the Input device that feeds it, free-form userdata and a colour
 * picked by id.
 */
using Microsoft.Xna.Framework;
namespace RenvoLix
{
    public class User
    {
        public int id;
        public Input input;
        public object userdata;
        public Color color;

        public User(int id, Input input)
        {
            this.id = id;
            this.input = input;
            // Ids 0 to 5 get red values in steps of one sixth with green at 0.5; any other id
            // keeps the default colour, with every channel at 0.
            switch (id)
            {
                case 0: this.color = new Color(0, 0.5f, 0, 1); break;
                case 1: this.color = new Color(1f / 3, 0.5f, 0, 1); break;
                case 2: this.color = new Color(2f / 3, 0.5f, 0, 1); break;
                case 3: this.color = new Color(1f / 6, 0.5f, 0, 1); break;
                case 4: this.color = new Color(0.5f, 0.5f, 0, 1); break;
                case 5: this.color = new Color(5f / 6, 0.5f, 0, 1); break;
            }
        }

        public void disconnect()
        {
            // Removing the user is left to Base.
            Base.removeUser(this);
        }

        public InputState getInput()
        {
            return this.input.input;
        }

        public void update()
        {
            this.input.update();
        }
    }
}

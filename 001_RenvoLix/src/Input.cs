/*
 * Base for input sources: an update override writes into the InputState created here, and a
 * subclass such as Input_Gamepad sets pointmode and hasinputchar.
 */
using Microsoft.Xna.Framework.Input;

namespace RenvoLix
{
    public abstract class Input
    {
        public enum PointMode { Point, Scroll };
        public PointMode pointmode;

        public abstract void update();
        public Input()
        {
            input = new InputState();
        }
        
        public InputState input;
        public bool hasinputchar;
    }
}

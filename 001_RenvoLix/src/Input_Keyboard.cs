/*
 * Samples the keyboard and mouse once per update and writes the result into the shared input
 * state: buttons, stick axes, the pointer and the character typed this frame. The KeyboardState
 * kept from the previous update is what lets typed report only keys newly pressed. update must
 * therefore run once per frame, and typed must read that state before it is overwritten.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace RenvoLix
{
    /// <summary>
    /// Keyboard and mouse input: the mouse points and clicks, keys stand in for the pad's buttons
    /// and stick, and typed keys are passed on as characters for text entry.
    /// </summary>
    class Input_Keyboard : Input
    {
        /// <summary>
        /// Starts as the default state with no keys down, so keys already held at the first update
        /// count as newly pressed.
        /// </summary>
        KeyboardState previous;

        public Input_Keyboard()
        {
            pointmode = PointMode.Point;
            hasinputchar = true;
            input.inputchar = "";
        }

        public override void update()
        {
            KeyboardState keys = Microsoft.Xna.Framework.Input.Keyboard.GetState();
            MouseState mouse = Mouse.GetState();

            // Arrow keys and WASD are merged, so either set drives the directions, the stick axes
            // and Act1 below.
            bool left = keys.IsKeyDown(Keys.A) || keys.IsKeyDown(Keys.Left);
            bool right = keys.IsKeyDown(Keys.D) || keys.IsKeyDown(Keys.Right);
            bool up = keys.IsKeyDown(Keys.W) || keys.IsKeyDown(Keys.Up);
            bool down = keys.IsKeyDown(Keys.S) || keys.IsKeyDown(Keys.Down);

            // Several inputs feed more than one control. The left mouse button sets both Primary
            // and Mod2, the right button both Secondary and Act2, and Space both Jump and Act1,
            // all in the same update.
            input.setDigitalState(Input_Digital.Primary, mouse.LeftButton == ButtonState.Pressed || keys.IsKeyDown(Keys.Enter));
            input.setDigitalState(Input_Digital.Secondary, mouse.RightButton == ButtonState.Pressed);

            input.setDigitalState(Input_Digital.Up, up);
            input.setDigitalState(Input_Digital.Down, down);
            input.setDigitalState(Input_Digital.Left, left);
            input.setDigitalState(Input_Digital.Right, right);

            input.setDigitalState(Input_Digital.D_Up, keys.IsKeyDown(Keys.I));
            input.setDigitalState(Input_Digital.D_Down, keys.IsKeyDown(Keys.K));
            input.setDigitalState(Input_Digital.D_Left, keys.IsKeyDown(Keys.J));
            input.setDigitalState(Input_Digital.D_Right, keys.IsKeyDown(Keys.L));

            input.setDigitalState(Input_Digital.Start, keys.IsKeyDown(Keys.Escape));
            input.setDigitalState(Input_Digital.Select, keys.IsKeyDown(Keys.Tab));

            input.setDigitalState(Input_Digital.Jump, keys.IsKeyDown(Keys.Space));
            input.setDigitalState(Input_Digital.Duck, keys.IsKeyDown(Keys.Back));
            // Holding up (W or the up arrow) also triggers Act1.
            input.setDigitalState(Input_Digital.Act1, keys.IsKeyDown(Keys.Space) || up);
            input.setDigitalState(Input_Digital.Act2, mouse.RightButton == ButtonState.Pressed || keys.IsKeyDown(Keys.E));
            input.setDigitalState(Input_Digital.Mod1, keys.IsKeyDown(Keys.Q));
            input.setDigitalState(Input_Digital.Mod2, mouse.LeftButton == ButtonState.Pressed || keys.IsKeyDown(Keys.LeftShift) || keys.IsKeyDown(Keys.RightShift));

            // The keys give the stick full deflection, with positive Y downward as on the pad.
            input.setAnalogState(Input_Analog.PrimaryX, (right ? 1 : 0) - (left ? 1 : 0));
            // Opposite keys cancel out: up and down held together give 0, and up alone gives -1.
            input.setAnalogState(Input_Analog.PrimaryY, (down ? 1 : 0) - (up ? 1 : 0));
            // No keys drive the second stick, so it is always reported at rest.
            input.setAnalogState(Input_Analog.SecondaryX, 0);
            input.setAnalogState(Input_Analog.SecondaryY, 0);

            input.setPoint(new Vector2(mouse.X, mouse.Y));

            // typed must run before previous is replaced; reversed, it would compare the state
            // with itself and never report a key.
            input.inputchar = typed(keys);
            previous = keys;
        }

        /// <summary>
        /// The first key pressed since the last update, as InputBox takes it: a letter, digit, '.',
        /// '-' or ' ', or the commands "Back" and "Ok". Empty when nothing was typed.
        /// </summary>
        string typed(KeyboardState keys)
        {
            bool shift = keys.IsKeyDown(Keys.LeftShift) || keys.IsKeyDown(Keys.RightShift);
            // Only one key is returned, so when several go down in the same frame, the order of
            // GetPressedKeys decides which one wins.
            foreach (Keys key in keys.GetPressedKeys())
            {
                if (previous.IsKeyDown(key))
                    continue;
                // Keys.A.ToString() is "A", so letters stay upper-case only while Shift is held
                // and are lowered otherwise.
                if (key >= Keys.A && key <= Keys.Z)
                    return shift ? key.ToString() : key.ToString().ToLowerInvariant();
                // The digit row maps by its offset from D0, so D7 gives "7"; numeric keypad keys
                // fall through unhandled.
                if (key >= Keys.D0 && key <= Keys.D9)
                    return ((int)(key - Keys.D0)).ToString();
                switch (key)
                {
                    case Keys.Space: return " ";
                    case Keys.OemPeriod: return ".";
                    case Keys.OemMinus: return "-";
                    // Backspace thus both sets Duck in update and types "Back". Unlisted keys fall
                    // through and the loop goes on, so an unmapped key pressed in the same frame
                    // does not hide a mapped one.
                    case Keys.Back: return "Back";
                    case Keys.Enter: return "Ok";
                }
            }
            return "";
        }
    }
}

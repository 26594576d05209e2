/*
 * Reads one controller's state on each update call and copies its buttons and sticks into the
 * inherited InputState as digital and analog values. The constructor fixes which player's pad is
 * read and marks the source as scroll-pointing with no character input.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace RenvoLix
{
    class Input_Gamepad : Input
    {
        PlayerIndex index;

        public Input_Gamepad(PlayerIndex index)
        {
            this.index = index;
            pointmode = PointMode.Scroll;
            hasinputchar = false;
        }

        public override void update()
        {
            // The pad is polled once per call, so the stored states change only when update runs.
            GamePadState pad = GamePad.GetState(index);

            // Button A feeds both Primary here and Jump below, and X feeds both Secondary and
            // Act1, so one press sets two logical inputs.
            input.setDigitalState(Input_Digital.Primary, pad.IsButtonDown(Buttons.A));
            input.setDigitalState(Input_Digital.Secondary, pad.IsButtonDown(Buttons.X));

            input.setDigitalState(Input_Digital.Up, pad.IsButtonDown(Buttons.LeftThumbstickUp));
            input.setDigitalState(Input_Digital.Down, pad.IsButtonDown(Buttons.LeftThumbstickDown));
            input.setDigitalState(Input_Digital.Left, pad.IsButtonDown(Buttons.LeftThumbstickLeft));
            input.setDigitalState(Input_Digital.Right, pad.IsButtonDown(Buttons.LeftThumbstickRight));

            input.setDigitalState(Input_Digital.D_Up, pad.IsButtonDown(Buttons.DPadUp));
            input.setDigitalState(Input_Digital.D_Down, pad.IsButtonDown(Buttons.DPadDown));
            input.setDigitalState(Input_Digital.D_Left, pad.IsButtonDown(Buttons.DPadLeft));
            input.setDigitalState(Input_Digital.D_Right, pad.IsButtonDown(Buttons.DPadRight));

            input.setDigitalState(Input_Digital.Start, pad.IsButtonDown(Buttons.Start));
            input.setDigitalState(Input_Digital.Select, pad.IsButtonDown(Buttons.Back));

            input.setDigitalState(Input_Digital.Jump, pad.IsButtonDown(Buttons.A));
            // Either button sets the flag, so releasing one while still holding the other keeps
            // Duck down.
            input.setDigitalState(Input_Digital.Duck, pad.IsButtonDown(Buttons.B) || pad.IsButtonDown(Buttons.LeftShoulder));
            input.setDigitalState(Input_Digital.Act1, pad.IsButtonDown(Buttons.X) || pad.IsButtonDown(Buttons.RightShoulder));
            input.setDigitalState(Input_Digital.Act2, pad.IsButtonDown(Buttons.Y));
            input.setDigitalState(Input_Digital.Mod1, pad.IsButtonDown(Buttons.LeftTrigger));
            input.setDigitalState(Input_Digital.Mod2, pad.IsButtonDown(Buttons.RightTrigger));

            input.setAnalogState(Input_Analog.PrimaryX, pad.ThumbSticks.Left.X);
            // Y is negated so pushing a stick up stores a negative value, e.g. fully up reads 1.0
            // and is stored as -1.0.
            input.setAnalogState(Input_Analog.PrimaryY, -pad.ThumbSticks.Left.Y);
            input.setAnalogState(Input_Analog.SecondaryX, pad.ThumbSticks.Right.X);
            input.setAnalogState(Input_Analog.SecondaryY, -pad.ThumbSticks.Right.Y);
        }
    }
}

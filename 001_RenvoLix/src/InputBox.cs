/*
 * A form entity for typing a text value, either from a real keyboard's characters or by steering
 * an on-screen Keyboard subentity. Taking ownership picks the mode from the user's input and shows
 * a caret. Each update then feeds typed characters, or the keyboard's selected key, into
 * appendText, where Back, Ok and Space act as commands. Giving up ownership hides the keyboard and
 * sends the text to the screen under the message set by init.
 */
using System;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public class InputBox : Entity_Form
    {
        enum KeyboardMode { Real, Virtual }

        KeyboardMode keyboardmode;
        string message;
        string text;
        Text vistext;
        Ec_Subentities subentities;
        Keyboard keyboard;

        public InputBox(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            this.text = "";

            this.subentities = this.addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            // EXTRA holds the prefab id of the Text display first and the Keyboard second.
            string[] data = PrefabManager.getPrefab(prefab, "EXTRA");
            this.vistext = subentities.addSubentity<Text>(int.Parse(data[0]), this.position);
            this.vistext.size = this.size;
            vistext.distance = this.distance + DISTANCESTEP;
            // The keyboard is offset by half the box's height on Y and stays hidden until a user
            // without character input takes the box.
            this.keyboard = subentities.addSubentity<Keyboard>(int.Parse(data[1]), position + new Vector2(0,this.size.Y / 2));
            this.keyboard.hide();
        }

        public void init(string message)
        {
            this.message = message;
        }

        public void appendText(string input)
        {
            // The labels Back, Ok and Space are commands; any other string, including an empty or
            // null one, is appended as is, so a frame with no typed character changes nothing.
            switch (input)
            {
                case "Back":
                    if (this.text.Length > 0)
                        this.text = this.text.Remove(this.text.Length - 1);
                    break;
                case "Ok":
                    // Ok ends the user's control here without changing the text.
                    this.controlled.disconnect();
                    break;
                case "Space":
                    this.text = this.text + " ";
                    break;
                default:
                    this.text = this.text + input;
                    break;
            }

            // The trailing | caret is shown only while the box is active.
            if (this.active)
                this.vistext.setText(this.text + "|");
            else
                this.vistext.setText(this.text);
        }

        public string getText()
        {
            // An empty value is replaced by a timestamp in dd-MM-yy-hh-mm-ss form and stored, so
            // later calls return the same string.
            if (this.text.Equals(""))
                this.text = DateTime.Now.ToString("dd-MM-yy-hh-mm-ss");
            return this.text;
        }

        public void setText(string text)
        {
            this.text = text;
            if (this.active)
                this.vistext.setText(this.text + "|");
            else
                this.vistext.setText(this.text);
        }

        public override void owned(User user)
        {
            base.owned(user);
            // Devices that report typed characters are used directly; all others get the on-screen
            // keyboard.
            if (user.input.hasinputchar)
                this.keyboardmode = KeyboardMode.Real;
            else
            {
                this.keyboardmode = KeyboardMode.Virtual;
                this.keyboard.show();
            }
            this.vistext.setText(this.text + "|");
        }

        public override void disowned()
        {
            base.disowned();
            this.keyboard.hide();
            // Sends the text as stored, without the timestamp that getText would put in place of
            // an empty value.
            screen.message(this.message, this.text);
            this.vistext.setText(this.text);
        }

        public override bool update(long ms)
        {
            InputState input = this.controlled.getState();
            if (this.active)
            {
                if (keyboardmode == KeyboardMode.Real)
                {
                    // Real mode appends the character typed this frame.
                    appendText(input.inputchar);
                }
                else
                {
                    if (input.getDigitalState(Input_Digital.Primary) == Input_Digital_State.press)
                    {
                        // The primary button types whichever key the on-screen keyboard currently
                        // selects.
                        this.appendText(this.keyboard.getText());
                    }
                    if (input.getDigitalState(Input_Digital.Up) == Input_Digital_State.press)
                    {
                        // Each arrow scrolls the keyboard by an angle: Up -π/2, Down π/2, Left π
                        // and Right 0.
                        this.keyboard.scroll(-MathHelper.PiOver2);
                    }
                    if (input.getDigitalState(Input_Digital.Down) == Input_Digital_State.press)
                    {
                        this.keyboard.scroll(MathHelper.PiOver2);
                    }
                    if (input.getDigitalState(Input_Digital.Left) == Input_Digital_State.press)
                    {
                        this.keyboard.scroll(MathHelper.Pi);
                    }
                    if (input.getDigitalState(Input_Digital.Right) == Input_Digital_State.press)
                    {
                        this.keyboard.scroll(0);
                    }
                }
            }

            return base.update(ms);
        }
    }
}

/*
 * A form entity that maps a Slider subentity's position between two points onto a value between a
 * minimum and a maximum. Setting val clamps it, moves the slider, optionally rotates it and
 * broadcasts the value to the screen under the message name. While a user controls the bar, update
 * changes the value either from the pointer's horizontal position or by holding Left and Right.
 * Control ends on release or on a button press.
 */
using Microsoft.Xna.Framework;
using System.Globalization;
namespace RenvoLix
{
    public class SliderBar : Entity_Form
    {
        /// <summary>
        /// The scroll step per millisecond, as a fraction of the range.
        /// </summary>
        const float STEPDEN = 0.001f;
        Vector2 maxpos;
        float maxval;
        string message;
        Vector2 minpos;
        float minval;
        Input.PointMode pointmode;
        bool rotate;
        Slider slider;
        float step;
        float _val;
        public float val
        {
            get
            {
                return _val;
            }
            set
            {
                _val = MathHelper.Clamp(value, this.minval, this.maxval);
                // The value's fraction of the range picks the slider's place: a range of 0 to 10
                // with val 2.5 puts it a quarter of the way from minpos to maxpos.
                float sliderpos = (_val - this.minval) / (this.maxval - this.minval);
                this.slider.position = Vector2.Lerp(this.minpos, this.maxpos, sliderpos);

                if (this.rotate)
                    this.slider.rotation = _val * MathHelper.Pi * 2;
                // Every assignment broadcasts, including each small step while scrolling.
                screen.message(this.message, this.val);
            }
        }
        Ec_Subentities subentities;

        public SliderBar(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            subentities = this.addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            string[] data = PrefabManager.getPrefab(prefab, "EXTRA");
            this.message = data[0]; //Message to broadcast

            this.slider = subentities.addSubentity<Slider>(int.Parse(data[1]), Vector2.Zero); //Slider sprite
            
            this.minval = float.Parse(data[2], CultureInfo.InvariantCulture); //Minimum value
            this.maxval = float.Parse(data[3], CultureInfo.InvariantCulture); //Maximum value

            this.minpos = Helper.parseV2(data[4]); //Slider position from this entity's position
            this.maxpos = Helper.parseV2(data[5]);

            this.rotate = bool.Parse(data[6]); //Rotate slider
            // With a range of 0 to 1 the step is 0.001 per ms, so holding a direction for one
            // second covers the whole range.
            this.step = (this.maxval - this.minval) * STEPDEN;

            // Places the slider for the starting val of 0 without going through the setter, so
            // nothing is broadcast before init.
            float sliderpos = (this.val - this.minval) / (this.maxval - this.minval);
            this.slider.position = Vector2.Lerp(this.minpos, this.maxpos, sliderpos);
        }

        public void init(string message, float value)
        {
            this.message = message;
            this.val = value;
        }

        public override Vector2 getNearestPoint(Vector2 point)
        {
            // Checks the slider as well as the bar and returns whichever nearest point lies
            // closest to the given point.
            Vector2 nearest_point = base.getNearestPoint(point);
            float nearest_distance = Vector2.Distance(nearest_point, point);

            foreach (Entity subentity in subentities)
            {
                Vector2 check_point = subentity.getNearestPoint(point);
                float check_distance = Vector2.Distance(check_point, point);
                if (check_distance < nearest_distance)
                {
                    nearest_point = check_point;
                    nearest_distance = check_distance;
                }
            }
            return nearest_point;
        }

        public override void owned(User user)
        {
            // Taken with the pointer off the bar (by keys), the slider steps with Left/Right.
            Vector2 point = user.getInput().getPoint(this.distance);
            this.pointmode = getNearestPoint(point) == point ? user.input.pointmode : Input.PointMode.Scroll;
            base.owned(user);
        }

        public override Vector2 position
        {
            get
            {
                return base.position;
            }
            set
            {
                // Moving the bar moves minpos and maxpos by the same offset, keeping them relative
                // to it: a shift from (10, 0) to (15, 0) moves minpos (0, 0) to (5, 0).
                this.minpos = this.minpos - this.position + value;
                this.maxpos = this.maxpos - this.position + value;
                base.position = value;
            }
        }

        public override bool update(long ms)
        {
            InputState input = this.controlled.getState();
            if (this.active)
            {
                if (this.pointmode == Input.PointMode.Point)
                {
                    // In Point mode the value follows the pointer's X while Primary is held,
                    // clamped between minpos.X and maxpos.X; a pointer halfway between them gives
                    // the middle of the value range.
                    if (input.getDigitalState(Input_Digital.Primary) == Input_Digital_State.down)
                    {
                        Vector2 point = input.getPoint(this.distance);

                        point.X = MathHelper.Clamp(point.X, this.minpos.X, this.maxpos.X);
                        point.Y = this.position.Y;

                        float sliderpos = (point.X - this.minpos.X) / (this.maxpos.X - this.minpos.X);
                        this.val = MathHelper.Lerp(this.minval, this.maxval, sliderpos);
                    }

                    // Letting go of Primary ends control.
                    if (input.getDigitalState(Input_Digital.Primary) == Input_Digital_State.release)
                    {
                        this.controlled.disconnect();
                    }
                }
                else //Input.PointMode.Scroll
                {
                    if (input.getDigitalState(Input_Digital.Left) == Input_Digital_State.down)
                    {
                        // The change scales with frame time, so the rate per second is the same at
                        // any frame rate.
                        this.val -= this.step*ms;
                    }
                    if (input.getDigitalState(Input_Digital.Right) == Input_Digital_State.down)
                    {
                        this.val += this.step*ms;
                    }
                    // In Scroll mode, a fresh Primary press ends control.
                    if (input.getDigitalState(Input_Digital.Primary) == Input_Digital_State.press)
                        this.controlled.disconnect();
                }
            }

            return base.update(ms);
        }
    }
}

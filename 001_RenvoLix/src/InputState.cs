/*
 * A per-user input snapshot: button states indexed by Input_Digital, axis values indexed by
 * Input_Analog, a pointer kept in window coordinates and the character typed. It also holds the
 * Viewport used to move the pointer between window coordinates and world coordinates at a given
 * distance.
 */
using Microsoft.Xna.Framework;
using System;

namespace RenvoLix
{
    public class InputState
    {
        Input_Digital_State[] digital;
        float[] analog;

        public bool pointupdated = false;
        Vector2 pointer;

        Viewport viewport;

        public string inputchar;

        public InputState()
        {
            // The arrays are sized by each enum's member count and indexed by the cast value, so
            // the enum values must run from 0 upward without gaps.
            digital = new Input_Digital_State[Enum.GetValues(typeof(Input_Digital)).Length];
            analog = new float[Enum.GetValues(typeof(Input_Analog)).Length];

            // Until setViewport is called, conversions use a one-unit viewport.
            viewport = new Viewport(Vector2.One);
        }

        public void setDigitalStateManual(Input_Digital key, Input_Digital_State state)
        {
            this.digital[(int)key] = state;
        }

        public void setDigitalState(Input_Digital key, bool down)
        {
            // Relies on the enum's numeric order, where any state above zero counts as held. A
            // true call gives down when the key is held and press otherwise; a false call gives up
            // when the state is below one and release otherwise.
            if (down)
            {
                if ((int)this.digital[(int)key] > 0) { this.digital[(int)key] = Input_Digital_State.down; }
                else { this.digital[(int)key] = Input_Digital_State.press; }
            }
            else
            {
                if ((int)this.digital[(int)key] < 1) { this.digital[(int)key] = Input_Digital_State.up; }
                else { this.digital[(int)key] = Input_Digital_State.release; }
            }
        }
        public Input_Digital_State getDigitalState(Input_Digital key)
        {
            return this.digital[(int)key];
        }

        public void setAnalogState(Input_Analog axis, float value)
        {
            this.analog[(int)axis] = value;
        }

        public float getAnalogState(Input_Analog axis)
        {
            return this.analog[(int)axis];
        }

        public void setViewport(Viewport viewport)
        {
            this.viewport = viewport;
        }

        public Viewport getViewport()
        {
            return this.viewport;
        }

        public void setPoint(Vector2 point)
        {
            // pointupdated is true only when the new point differs from the stored one.
            if (pointer == point)
                this.pointupdated = false;
            else
            {
                pointer = point;
                this.pointupdated = true;
            }
        }

        public void setPoint(Vector2 point, float distance)
        {
            // At a distance of 3 or more the point is taken as normalized window coordinates; at
            // nearer distances it is a world point projected through the viewport to the window.
            // Both branches mark the pointer as updated, even when it is unchanged.
            if (distance >= 3)
            {
                pointer = WindowNormalize.unnormalizeWindowPoint(point);
                this.pointupdated = true;
            }
            else
            {
                pointer = this.viewport.cameraToWindow(this.viewport.worldToCamera(point, distance));
                this.pointupdated = true;
            }
        }

        public Vector2 getPoint()
        {
            return pointer;
        }

        public Vector2 getPoint(float distance)
        {
            // Reverses setPoint(point, distance), using the same threshold of 3.
            if (distance >= 3)
            {
                return WindowNormalize.normalizeWindowPoint(pointer);
            }
            else
                return this.viewport.cameraToWorld(this.viewport.windowToCamera(pointer), distance);
        }
    }
}

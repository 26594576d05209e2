/*
 * Lays out MenuElements as a horizontal carousel around position. index is the selected element
 * and indexgrad trails it smoothly. Each update places every element size.X apart relative to
 * indexgrad and shrinks it with distance according to falloff. When wrap is set, scrolling past
 * either end jumps to the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public class MenuRow
    {
        public const float MENUSPEED = 100f;

        List<MenuElement> elements;
        public float falloff;
        float indexgrad = 0;
        int index = 0;
        public Vector2 position;
        public Vector2 size;
        public bool wrap;

        public int count
        {
            get
            {
                return elements.Count;
            }
        }
        
        public MenuRow()
        {
            this.elements = new List<MenuElement>();
            this.position = Vector2.Zero;
            // The default spacing and element size is 100 by 100.
            this.size = new Vector2(MENUSPEED,MENUSPEED);
        }

        public void addElement(MenuElement element)
        {
            this.elements.Add(element);
        }

        public MenuElement getCurrentItem()
        {
            // Throws when the row is empty.
            return this.elements[this.index];
        }

        public void scrollLeft()
        {
            // Rows of zero or one element never scroll.
            if (this.elements.Count > 1)
            {
                if (this.index > 0 || this.wrap)
                    this.index--;

                if (this.index < 0)
                {
                    this.index = this.elements.Count - 1;
                    // Shifting indexgrad by the count keeps it one step from the new index: with 5
                    // elements, index 0 and indexgrad 0 become index 4 and indexgrad 5, which then
                    // eases down to 4.
                    this.indexgrad += this.elements.Count;
                }
            }
        }

        public void scrollRight()
        {
            if (this.elements.Count > 1)
            {
                if (this.index < this.elements.Count - 1 || this.wrap)
                    this.index++;
                if (this.index > this.elements.Count - 1)
                {
                    this.index = 0;
                    this.indexgrad -= this.elements.Count;
                }
            }
        }

        public void update(long ms)
        {
            // Eases ms/100 of the remaining gap on each call, so a 16 ms frame covers 16% of it.
            this.indexgrad += (this.index - this.indexgrad) * ms / MENUSPEED;
            float indexgauge = this.indexgrad;
            while(indexgauge < -1)
            {
                indexgauge += this.elements.Count;
            }
            while(indexgauge > this.elements.Count)
            {
                indexgauge -= this.elements.Count;
            }
            for(int i = 0; i < this.elements.Count;i++)
            {
                float xcurr = i - indexgauge;
                this.elements[i].position = this.position + new Vector2(this.size.X * xcurr, 0);

                // Size falls linearly with distance from the centre slot: a falloff of 0.25 halves
                // an element two slots away and shrinks anything four or more slots away to zero.
                this.elements[i].size = this.size * Math.Max(0,1.0f - Math.Abs(xcurr * falloff));
            }
        }
    }
}

/*
 * Builds an on-screen letter keyboard and moves a single highlighted key around it by direction.
 * The constructor reads two key prefab ids and places 30 KeyboardKey subentities on a grid
 * measured in key sizes, and keys with multi-character labels use the long prefab. scroll picks
 * the nearest key within a 60-degree cone around the requested direction, select moves the
 * highlight, and getText reports the label of the highlighted key.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public class Keyboard : Entity
    {
        int idkeylong;
        int idkeyshort;

        KeyboardKey keyselected;

        Ec_Subentities subentities;
        Ec_Visual visual;

        public Keyboard(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");

            // The EXTRA entry holds the short key prefab id first and the long one second, and
            // int.Parse throws if either is not a number.
            idkeyshort = int.Parse(extra[0]);
            idkeylong = int.Parse(extra[1]);

            // Offsets are in units of key size from the keyboard position: columns run from -4 to
            // 4 and rows step by 1 from 0.5, so the letter rows are nine keys wide and the
            // Ok/Space/Back row sits centred below them.
            addKey("A", new Vector2(-4, 0.5f));
            addKey("B", new Vector2(-3, 0.5f));
            addKey("C", new Vector2(-2, 0.5f));
            addKey("D", new Vector2(-1, 0.5f));
            addKey("E", new Vector2(0, 0.5f));
            addKey("F", new Vector2(1, 0.5f));
            addKey("G", new Vector2(2, 0.5f));
            addKey("H", new Vector2(3, 0.5f));
            addKey("I", new Vector2(4, 0.5f));

            addKey("J", new Vector2(-4, 1.5f));
            addKey("K", new Vector2(-3, 1.5f));
            addKey("L", new Vector2(-2, 1.5f));
            addKey("M", new Vector2(-1, 1.5f));
            addKey("N", new Vector2(0, 1.5f));
            addKey("O", new Vector2(1, 1.5f));
            addKey("P", new Vector2(2, 1.5f));
            addKey("Q", new Vector2(3, 1.5f));
            addKey("R", new Vector2(4, 1.5f));

            addKey("S", new Vector2(-4, 2.5f));
            addKey("T", new Vector2(-3, 2.5f));
            addKey("U", new Vector2(-2, 2.5f));
            addKey("V", new Vector2(-1, 2.5f));
            addKey("W", new Vector2(0, 2.5f));
            addKey("X", new Vector2(1, 2.5f));
            addKey("Y", new Vector2(2, 2.5f));
            addKey("Z", new Vector2(3, 2.5f));
            addKey(".", new Vector2(4, 2.5f));

            addKey("Ok", new Vector2(-1, 3.5f));
            addKey("Space", new Vector2(0, 3.5f));
            addKey("Back", new Vector2(1, 3.5f));
        }

        void addKey(string text, Vector2 position)
        {
            int prefab = idkeyshort;
            if (text.Length > 1)
            {
                prefab = idkeylong;
            }
            // The offset is multiplied by the new key's own size, so the key is created first and
            // then moved. For example, "A" at (-4, 0.5) with a size of (40, 30) lands at position
            // + (-160, 15).
            KeyboardKey key = subentities.addSubentity<KeyboardKey>(prefab, this.position);
            key.position = this.position + position * key.size;

            key.setText(text);
        }

        public string getText()
        {
            if (keyselected == null)
                return "";
            return keyselected.getText();
        }

        public void show()
        {
            visual.show();
            foreach (Entity e in subentities)
            {
                if (e is KeyboardKey)
                    (e as KeyboardKey).show();
            }
        }

        public void hide()
        {
            visual.hide();
            foreach (Entity e in subentities)
            {
                if (e is KeyboardKey)
                    (e as KeyboardKey).hide();
            }
        }

        /// <summary>
        /// Returns the nearest subentity of type T that is not in the not list and whose bearing
        /// from point lies within bufferang/2 of direction. WrapAngle folds the difference into
        /// -pi..pi, so bearings on either side of the wrap point compare correctly. It returns null
        /// when nothing qualifies.
        /// </summary>
        public T getSingleDirection<T>(Vector2 point, float? maxdist, List<Object> not, float direction, float bufferang) where T : class
        {
            T toret = default(T);

            float? dist = maxdist;

            foreach (Entity e in subentities)
            {
                if (e is T && !not.Contains(e) && Math.Abs(MathHelper.WrapAngle(Helper.vector2ToAngle(e.position - point) - direction)) < bufferang / 2)
                {
                    // While dist is null the lifted comparison is false, so the null check lets
                    // the first match through. After that, only strictly closer entities replace
                    // it.
                    if (Vector2.Distance(e.position, point) < dist || dist == null)
                    {
                        toret = e as T;
                        dist = Vector2.Distance(e.position, point);
                    }
                }

            }


            return toret;
        }

        public void select(KeyboardKey key)
        {
            if (key != keyselected)
            {
                if (keyselected != null)
                {
                    keyselected.deselect();
                }
                keyselected = key;
                keyselected.selected();
            }
        }

        public void scroll(float direction)
        {
            List<object> notlist = new List<object>();

            Vector2 startposition = position;

            if (keyselected != null)
            {
                notlist.Add(keyselected);
                startposition = keyselected.position;
            }

            // PiOver4 * 4 / 3 is pi/3, so keys within 30 degrees on either side of direction
            // qualify. If none do, the selection stays as it is.
            KeyboardKey newkey = getSingleDirection<KeyboardKey>(startposition, null, notlist, direction, MathHelper.PiOver4 * 4 / 3);

            if (newkey != null)
            {
                select(newkey);
            }
        }
    }
}

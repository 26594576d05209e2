/*
 * Plays named animations for one component: a looping animation in currentloop and, on top of it,
 * an optional one-shot in current. frame runs from 0 toward 1 at each animation's speed per
 * millisecond. update fires the animator's callbacks as frame crosses marks, and reports a
 * one-shot's end with -1 before returning to the loop. play switches the loop, possibly through a
 * transition, playSingle starts a one-shot, and sync copies another component's state.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace RenvoLix
{
    public class Ec_Animation : Ec
    {
        private IEcAnimation animator;

        protected Dictionary<String, AnimationInstance> animations;
        /// <summary>
        /// current equals currentloop while the loop itself plays. Otherwise current is a one-shot
        /// that hands back to currentloop when it ends.
        /// </summary>
        protected String current, currentloop;
        protected float frame = 0;

        public Ec_Animation(Screen screen, int prefab, IEcAnimation animator)
            : base(screen)
        {
            this.animator = animator;
            String[] data = PrefabManager.getPrefab(prefab, "ANIMATION");

            animations = new Dictionary<string, AnimationInstance>();
            // Entries are separated by '|' and each is name;speed;callback data. speed is parsed
            // with the invariant culture, so a '.' decimal separator works in any locale.
            foreach (String sdata in data[0].Split('|'))
            {
                String[] adata = sdata.Split(';');
                animations.Add(adata[0], new AnimationInstance(float.Parse(adata[1], CultureInfo.InvariantCulture), adata[2]));
            }

            // Starts on the first enumerated entry, as a loop.
            current = animations.Keys.ElementAt(0);
            currentloop = current;
        }

        public override void delete()
        {

        }

        public String getCurrent()
        {
            return current;
        }

        public float getFrame()
        {
            return frame;
        }

        public String getLoop()
        {
            return currentloop;
        }

        private bool inLoop()
        {
            return current.Equals(currentloop);
        }

        public bool isPlaying(String visualid)
        {
            return current.Equals(visualid);
        }

        public void play(String visualid, String transitionid = null, bool interrupt = false)
        {
            // Asking for the loop that is already set does nothing, even while a one-shot plays
            // over it.
            if (currentloop.Equals(visualid))
                return;

            if (interrupt && !inLoop())
            {
                if (animator != null)
                    animator.animationCallback(current, -1);
            }

            // Without interrupt, a request made during a one-shot is dropped, not queued.
            if (interrupt ||
                 inLoop())
            {
                String newanim = visualid;

                if (transitionid != null)
                {

                    // The transition is looked up from most specific to least. With loop idle,
                    // target walk and transition T, it tries idle-walkT, then -walkT, then T, and
                    // otherwise plays walk directly.
                    if (animations.ContainsKey(currentloop + "-" + visualid + transitionid))
                        newanim = currentloop + "-" + visualid + transitionid;
                    else
                        if (animations.ContainsKey("-" + visualid + transitionid))
                            newanim = "-" + visualid + transitionid;
                        else
                            if (animations.ContainsKey(transitionid))
                                newanim = transitionid;

                }

                current = newanim;
                frame = 0;
                currentloop = visualid;

            }
        }

        public void playSingle(String singleid)
        {
            if (current.Equals(singleid))
                return;

            if (!inLoop())
            {
                if (animator != null)
                    animator.animationCallback(current, -1);
            }

            // currentloop is left unchanged, so update returns to it once the one-shot reaches
            // frame 1.
            current = singleid;
            frame = 0;
        }

        public bool sync(Ec_Animation syncto)
        {
            String synccurrentloop = syncto.getLoop();
            String synccurrent = syncto.getCurrent();

            // State is copied only when this component has the other's current animation, and the
            // loop name only if it is known too. A false result leaves everything unchanged.
            if (animations.ContainsKey(synccurrent))
            {
                if (animations.ContainsKey(synccurrentloop))
                    currentloop = synccurrentloop;

                current = synccurrent;
                frame = syncto.getFrame();
                return true;

            }

            return false;
        }

        public override void update(long ms)
        {
            float oldframe = frame;
            frame += animations[current].speed * ms;
            float nframe = frame;
            foreach (float callback in animations[current].callbacks)
            {
                if ((oldframe < callback) && (nframe >= callback))
                    if (animator != null)
                        animator.animationCallback(current, (int)Math.Floor(callback));
            }

            if (frame >= 1)
            {
                if (current.Equals(currentloop))
                {
                    // Looping keeps the overshoot, so 1.3 becomes 0.3.
                    while (frame >= 1)
                        frame--;
                }
                else
                {
                    if (animator != null)
                        animator.animationCallback(current, -1);
                    // A finished one-shot restarts the loop at frame 0 and drops any overshoot.
                    current = currentloop;
                    frame = 0;
                }
            }
        }
    }
}

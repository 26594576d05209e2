/*
 * Holds a fixed array of timers whose lengths come from the prefab's TIMER data. Each timer is
 * addressed by its position in that list. Every update advances the timers and calls the owner
 * back with the index of any timer that ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvoLix
{
    public class Ec_Timer : Ec
    {
        private IEcTimer iectimer;

        private Timer[] timers;
        
        public Ec_Timer(Screen screen, int prefab, IEcTimer iectimer = null)
            : base(screen)
        {
            this.iectimer = iectimer;

            List<Timer> temptimers = new List<Timer>();

            String[] data = PrefabManager.getPrefab(prefab, "TIMER");
            // Lengths are separated by '|'. The position of each length is the timer id used by
            // every other method.
            foreach (String timer in data[0].Split('|'))
                temptimers.Add(new Timer(long.Parse(timer)));

            timers = temptimers.ToArray();
        }

        public override void delete()
        {

        }

        public long getLength(int idtimer)
        {
            return timers[idtimer].getLength();
        }

        public bool hasEnded(int idtimer)
        {
            return timers[idtimer].ended();
        }

        public void start(int idtimer)
        {
            timers[idtimer].start();
        }

        public void start(int idtimer, long ms)
        {
            timers[idtimer].start(ms);
        }

        public void stop(int idtimer)
        {
            timers[idtimer].stop();
        }

        public override void update(long ms)
        {
            for (int i = 0; i < timers.Length; i++)
            {
                Timer timer = timers[i];
                // Timers that already report ended are skipped, so the callback fires only on the
                // update in which ended turns true.
                if (!timer.ended())
                {
                    timer.update(ms);
                    if (timer.ended() && (iectimer != null))
                        iectimer.timerCallback(i);
                }
            }
        }
    }
}

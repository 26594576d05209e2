/*
 * Countdown timer in milliseconds driven by update calls. start loads either the full length or a
 * given time, update subtracts elapsed time while the timer runs, and reaching zero stops it and
 * resets the time to 0.
 */
namespace RenvoLix
{
    public class Timer
    {
        bool run = false;
        long length = 0;
        long time = 0;

        public Timer(long length)
        {
            this.length = length;
        }

        public bool ended()
        {
            // This is true whenever no time remains, including before the first start and after
            // stop.
            if (time > 0)
                return false;
            return true;
        }

        public long getLength()
        {
            return length;
        }

        public long remaining()
        {
            return time;
        }

        public void start()
        {
            time = length;
            run = true;
        }

        public void start(long ms)
        {
            time = ms;
            run = true;
        }

        public void stop()
        {
            time = 0;
            run = false;
        }

        public void update(long ms)
        {
            if (run)
            {
                time -= ms;
                if (time <= 0)
                {
                    stop();
                }
            }
        }
    }
}

using System.Collections;
using System.Diagnostics;

namespace BlindShark
{
    /// <summary>
    /// A static class that keeps the time and calls the time events
    /// </summary>
    public sealed class ClockManager
    {
        //the time since the program started
        private static Stopwatch clock = Stopwatch.StartNew();

        //the waiting events
        private static ArrayList events = new ArrayList();

        /// <summary>
        /// Milliseconds since the program started
        /// </summary>
        public static float GetTime()
        {
            return (float)clock.Elapsed.TotalMilliseconds;
        }

        public static void AddTimeEvent(TimeEvent t)
        {
            events.Add(t);
        }

        /// <summary>
        /// Call each event whose delay has passed since it was made or last called
        /// </summary>
        public static void Tick()
        {
            // A call may add events or change states: it works on a copy, and new events wait
            // for the next tick.
            foreach (TimeEvent t in events.ToArray())
            {
                if (t.kill)
                {
                    events.Remove(t);
                    continue;
                }
                float now = GetTime();
                if (now - t.birthTime < t.timeLeft)
                    continue;
                t.birthTime = now;
                t.call();
                // An event made with a repeat number is dropped after its last call.
                if (!t.immortal && --t.lifeLeft <= 0)
                    events.Remove(t);
            }
        }
    }
}

/*
 * Timed callback record for ClockManager. It holds the method to call, its delay and its creation
 * time, plus either a remaining repeat count or an immortal flag. CompareTo orders events by
 * timeLeft.
 */
using System;
namespace BlindShark
{
    /// <summary>
    /// A time event
    /// </summary>
    public class TimeEvent : IComparable
    {
        //local variables
        public float timeLeft;
        public float birthTime;
        public bool kill;
        public bool immortal;

        public int lifeLeft;

        //call delegate
        public delegate void Call();
        public TimeEvent.Call call;

        //constructors
        public TimeEvent(int repeatNumber, float delayToCall, TimeEvent.Call c)
        {
            call = new TimeEvent.Call(c.Invoke);
            birthTime = ClockManager.GetTime();
            lifeLeft = repeatNumber;
            timeLeft = delayToCall;
            kill = false;
            immortal = false;
        }

        /// <summary>
        /// Leaves lifeLeft at 0 and marks the event immortal instead of counting repeats.
        /// </summary>
        public TimeEvent(float delayToCall, TimeEvent.Call c)
        {
            call = new TimeEvent.Call(c.Invoke);
            birthTime = ClockManager.GetTime();
            timeLeft = delayToCall;
            kill = false;
            immortal = true;
        }

        public int CompareTo(object rhs)
        {
            // Passing anything other than a TimeEvent throws InvalidCastException. A smaller
            // timeLeft sorts first.
            TimeEvent r = (TimeEvent)rhs;
            return timeLeft.CompareTo(r.timeLeft);
        }
    }
}

/*
 * Pairs the state left with the state entered for one state change, and wraps that pair as event
 * arguments.
 */
using System;

namespace TordeTix.IO
{
    /// <summary>
    /// From and To are public fields set by the constructor.
    /// </summary>
    public class Transition
    {
        // Fields
        public IDeviceManagerState From;
        public IDeviceManagerState To;
        // Constructors
        public Transition(IDeviceManagerState from, IDeviceManagerState to)
        {
            From = from;
            To   = to;
        }
    }
    public class TransitionEventArgs : EventArgs
    {
        public Transition Transition { get; }
        public TransitionEventArgs(Transition transition)
        {
            Transition = transition;
        }
    }
}

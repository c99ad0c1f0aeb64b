/*
 * Carries the on/off connection state raised by StateConnectionChange.
 */
using System;

namespace Dravonex
{
    public class EventSwitchArgs : EventArgs
    {
        public bool Switch { get; private set; }
        public EventSwitchArgs(bool _switch) { Switch = _switch; }
    }

}

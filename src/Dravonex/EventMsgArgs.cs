/*
 * Carries an error message text and an optional serial, zero when not given.
 */
using System;

namespace Dravonex
{
    public class EventMsgArgs : EventArgs
    {
        public string Message { get; private set; }

        public UInt32 Serial { get; private set; }

        public EventMsgArgs(string message, UInt32 serial=0) { Message = message; Serial = serial; }
    }
}

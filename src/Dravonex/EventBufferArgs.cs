/*
 * Carries a byte block with a repeat flag and serial number for IOStream's Writed and Readed
 * events.
 */
using System;

namespace Dravonex
{
    public class EventBufferArgs : EventArgs
    {
        public byte[] Buffer { get; private set; }

        public bool isRepeat { get; private set; }

        public UInt32 Serial { get; private set; }

        public EventBufferArgs(byte[] buffer, bool repeat, UInt32 serial) { Buffer = buffer; isRepeat = repeat; Serial = serial; }
    }
}

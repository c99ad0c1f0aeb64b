using System;
using DevicesConfig.GSMRegistrar;

namespace DevicesConfig.GSM_ASUNO
{
    /// <summary>
    /// Bits 13-15 of the dispatch mode: dispatch is stopped until the current period ends.
    /// </summary>
    public enum StoppedPeriods : byte
    {
        Disabled = 0,
        Year = 1,
        Month = 2,
        Day = 3,
        Hour = 4
    }

    /// <summary>
    /// Flags of the dispatch mode word (see the comment on Dispatch._mode).
    /// </summary>
    [Flags]
    public enum DispatchModes : ushort
    {
        DispatchInPause = 0x0001,
        NoDispatchOnError = 0x0002,
        AddinDataBlock = 0x0004,
        DataInASCII = 0x0008,
        DispachAfterNewRec = 0x0010,
        OnTable = 0x0080
    }

    /// <summary>
    /// Work mode the device reports to the status command.
    /// </summary>
    public enum WorkModes : byte
    {
        Auto = 0,
        Remote = 1,
        Engeniring = 2,
        Crash = 3
    }

    /// <summary>
    /// 4-bit port speed code (the same codes as DeviceWork.GetBaudRate).
    /// </summary>
    public enum PortSpeed : byte
    {
        s300, s600, s1200, s2400, s4800, s9600, s19200, s28800, s57600, s115200
    }

    /// <summary>
    /// 3-bit port format code, in the order of the main window's port format list.
    /// </summary>
    public enum PortFormat : byte
    {
        f8N1, f8O1, f8E1, f8N2, f7N1, f7O1, f7E1, f7N2
    }

    /// <summary>
    /// Entry of a variant in the init image: index of its last frame and the SIM it uses.
    /// </summary>
    internal struct LastFrameSim
    {
        public byte LastFrameIndex;
        public byte UseSim;

        public LastFrameSim(byte lastFrameIndex, byte useSim)
        {
            LastFrameIndex = lastFrameIndex;
            UseSim = useSim;
        }
    }

    /// <summary>
    /// Frame of the init image with its absolute address.
    /// </summary>
    internal struct FrameItem
    {
        public Frame Frame;
        public ushort Adress;

        public FrameItem(Frame frame, ushort adress)
        {
            Frame = frame;
            Adress = adress;
        }
    }
}

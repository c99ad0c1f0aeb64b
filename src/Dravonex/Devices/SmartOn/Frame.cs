using System;

namespace Dravonex.Devices.SmartOn
{
    /// <summary>
    /// A frame of block F (Map.Decompil_Block_F): a 13-byte header, then two variable parts kept
    /// as upper-case hex. Header fields are named by their byte offset, like Block_C's fields.
    /// </summary>
    public class Frame
    {
        /// <summary>Offset of the frame from the start of block F.</summary>
        public UInt16 Offset { get; set; }
        public UInt16 Hx00 { get; set; }
        public UInt16 Hx02 { get; set; }
        public UInt16 Hx04 { get; set; }
        public UInt16 Hx06 { get; set; }
        public byte Hx08 { get; set; }
        public byte Hx09 { get; set; }
        public byte Hx0a { get; set; }
        /// <summary>Header byte 11: length of the first variable part.</summary>
        public byte LenFi { get; set; }
        /// <summary>Header byte 12: length of the second variable part.</summary>
        public byte LenFp { get; set; }
        /// <summary>First variable part, hex.</summary>
        public string Fi { get; set; }
        /// <summary>Second variable part, hex.</summary>
        public string Fp { get; set; }
        /// <summary>Flags that Map sets false for every frame read from an image.</summary>
        public bool Flag1 { get; set; }
        public bool Flag2 { get; set; }
        public bool Flag3 { get; set; }

        public Frame(UInt16 offset, UInt16 hx00, UInt16 hx02, UInt16 hx04, UInt16 hx06, byte hx08, byte hx09, byte hx0a,
            byte lenFi, byte lenFp, string fi, string fp, bool flag1, bool flag2, bool flag3)
        {
            Offset = offset;
            Hx00 = hx00;
            Hx02 = hx02;
            Hx04 = hx04;
            Hx06 = hx06;
            Hx08 = hx08;
            Hx09 = hx09;
            Hx0a = hx0a;
            LenFi = lenFi;
            LenFp = lenFp;
            Fi = fi;
            Fp = fp;
            Flag1 = flag1;
            Flag2 = flag2;
            Flag3 = flag3;
        }
    }
}

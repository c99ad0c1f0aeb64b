/*
 * Converts a BitArray to bytes or to a long, with bit 0 as the least significant bit of the first
 * byte.
 */
using System;
using System.Linq;

namespace DevicesConfig.GSM_ASUNO
{
    public class Extantion
    {
        public static byte[] ToBytes(System.Collections.BitArray values)
        {
            // Rounds up, so 10 bits give two bytes, the second holding bits 8 and 9 in its two low
            // places.
            int numBytes = (int)Math.Ceiling((float)values.Count / 8);
            byte[] res = new byte[numBytes];
            for (int i = 0; i < numBytes; i++)
            {
                int cVal = 0;
                int cbitWeight = 1;
                // The inner bound is the bits left in the current byte, capped at 8.
                for (int t = 0; t < (values.Count - i * 8 < 8 ? values.Count - i * 8 : 8); t++)
                {
                    if ((values[i * 8 + t] ? 1 : 0) == 1)
                    {
                        cVal += cbitWeight;
                    }
                    cbitWeight *= 2;
                }
                res[i] = (byte)cVal;
            }
            return res;
        }
        public static long ToInteger(System.Collections.BitArray values)
        {
            long v = 0;

            for (int t = 0; t <= values.Count - 1; t++)
            {
                if ((values[t] ? 1 : 0) == 1)
                {
                    // Bit t adds 2^t through a double, so true, false, true gives 1 + 4 = 5.
                    v = v + (long)(Math.Pow(2, t));
                }
            }
            return v;
        }
    }
}

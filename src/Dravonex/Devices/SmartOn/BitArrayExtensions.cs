using System.Collections;

namespace Dravonex.Devices.SmartOn
{
    public static class BitArrayExtensions
    {
        /// <summary>
        /// Packs the bits, bit 0 into the lowest bit of byte 0; the last byte is zero-padded.
        /// </summary>
        public static byte[] ToByteArray(this BitArray bits)
        {
            byte[] result = new byte[(bits.Length + 7) / 8];
            bits.CopyTo(result, 0);
            return result;
        }
    }
}

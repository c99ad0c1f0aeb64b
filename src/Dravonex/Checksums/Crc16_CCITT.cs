/*
 * Bitwise MSB-first CRC-16 with polynomial 0x1021 and seed 0xFFFF: each byte is XORed into the
 * high half, then eight shifts fold in the polynomial whenever bit 15 was set.
 */
namespace Dravonex.Checksums
{
    using System;

    public class Crc16_CCITT : Checksum<ushort>
    {
        public Crc16_CCITT(byte[] array) : base(array)
        {
        }

        public override ushort getDefaultInitial()
        {
            return 0xffff;
        }

        public override byte[] getResultBytes()
        {
            // Byte order follows the host through BitConverter.
            return BitConverter.GetBytes(this.crc);
        }

        public override void putByte(byte value)
        {
            this.crc = (ushort) (this.crc ^ ((ushort) (value << 8)));
            for (int i = 0; i < 8; i++)
            {
                this.crc = ((this.crc & 0x8000) <= 0) ? ((ushort) (this.crc << 1)) : ((ushort) ((this.crc << 1) ^ 0x1021));
            }
        }
    }
}

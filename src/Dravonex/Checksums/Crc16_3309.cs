/*
 * 16-bit CRC updated a byte at a time with shifts and XORs instead of a table, seeded with 0xFFFF
 * and serialized by BitConverter in host byte order.
 */
namespace Dravonex.Checksums
{
    using System;
    using System.Runtime.CompilerServices;

    public class Crc16_3309 : Checksum<ushort>
    {
        public Crc16_3309()
        {
        }

        public Crc16_3309(byte[] array) : base(array)
        {
            // Only this constructor complements the final value; the parameterless one leaves crc
            // at the seed.
            this.crc = (ushort) (this.crc ^ 0xffff);
        }

        public override ushort getDefaultInitial()
        {
            return 0xffff;
        }

        public override void putByte(byte value)
        {
            byte num = (byte) (value ^ ((byte) (this.crc & 0xff)));
            num = (byte) (num ^ (num << 4));
            this.crc = (ushort) ((((ushort) (num << 3)) ^ (num << 8)) ^ ((ushort) (this.crc >> 8)) ^ ((ushort) (num >> 4)));
        }

        public override byte[] getResultBytes()
        {
            return BitConverter.GetBytes(this.crc);
        }
    }

}

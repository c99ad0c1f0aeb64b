/*
 * Dallas 8-bit CRC computed bit by bit, least significant bit first, with a default seed of 0;
 * DravonexCRC8 reuses this update and changes only the seed.
 */
namespace Dravonex.Checksums
{
    using System.Runtime.CompilerServices;

    public class DallasCRC8 : Checksum<byte>
    {
        public DallasCRC8()
        {
        }

        public DallasCRC8(byte initval) : base(initval)
        {
        }

        public DallasCRC8(byte[] array) : base(array)
        {
        }

        public DallasCRC8(byte initval, byte[] array) : base(initval, array)
        {
        }

        public override byte getDefaultInitial()
        {
            return 0;
        }

        public override void putByte(byte value)
        {
            for (int i = 0; i < 8; i++)
            {
                // Bit 0 of crc XOR value is the bit about to be shifted out; when it is 1, the
                // reflected polynomial 0x8C (140) is folded in after the shift. value is a local
                // copy, so shifting it leaves the caller's byte alone.
                byte num2 = (byte) (this.crc ^ ((byte) value));
                this.crc = (byte) (this.crc >> 1);
                value = (byte) (value >> 1);
                if ((num2 & 1) != 0)
                {
                    this.crc = (byte) (this.crc ^ 140);
                }
            }
        }

        public override byte[] getResultBytes()
        {
            return new byte[] { this.crc };
        }
    }

}

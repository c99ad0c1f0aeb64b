/*
 * Single-byte additive checksum that sums the bytes from 0 with wraparound modulo 256, so 0xF0
 * plus 0x20 gives 0x10; its only constructor takes the whole input at once.
 */
namespace Dravonex.Checksums
{
    public class CS1 : Checksum<byte>
    {
        public CS1(byte[] data) : base(data)
        {
        }

        public override byte[] getResultBytes()
        {
            return new byte[] { this.crc };
        }

        public override void putByte(byte value)
        {
            this.crc = (byte) (this.crc + value);
        }

        public override byte getDefaultInitial()
        {
            return 0;
        }
    }

}

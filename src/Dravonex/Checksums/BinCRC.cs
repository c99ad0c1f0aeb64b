/*
 * Single-byte checksum that XORs every input byte into a running value seeded with 0xFF by
 * default, so 0xFF followed by byte 0x0F gives 0xF0, and returns that one byte.
 */
namespace Dravonex.Checksums
{
    public class BinCRC : Checksum<byte>
    {
        public BinCRC(byte initval) : base(initval)
        {
        }

        public BinCRC(byte[] data) : base(data)
        {
        }

        public BinCRC(byte initval, byte[] data) : base(initval, data)
        {
        }

        public override byte getDefaultInitial()
        {
            return 0xff;
        }

        public override void putByte(byte value)
        {
            this.crc = (byte) (this.crc ^ value);
        }

        public override byte[] getResultBytes()
        {
            return new byte[] { this.crc };
        }
    }

}

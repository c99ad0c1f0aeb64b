namespace Dravonex.Checksums
{
    using System;

    /// <summary>
    /// CRC-16/MODBUS: reflected polynomial 0xA001, initial value 0xFFFF, no final XOR.
    /// Result bytes are little-endian, as sent on the wire.
    /// </summary>
    public class ModbusCRC16 : Checksum<ushort>
    {
        public ModbusCRC16()
        {
        }

        public ModbusCRC16(byte[] array) : base(array)
        {
        }

        public override ushort getDefaultInitial()
        {
            return 0xffff;
        }

        public override void putByte(byte value)
        {
            this.crc = (ushort) (this.crc ^ value);
            for (int i = 0; i < 8; i++)
            {
                this.crc = ((this.crc & 1) != 0) ? ((ushort) ((this.crc >> 1) ^ 0xa001)) : ((ushort) (this.crc >> 1));
            }
        }

        public override byte[] getResultBytes()
        {
            return BitConverter.GetBytes(this.crc);
        }
    }
}

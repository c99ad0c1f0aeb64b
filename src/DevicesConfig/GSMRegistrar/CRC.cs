using System.Linq;
using Dravonex.Checksums;

namespace DevicesConfig.GSMRegistrar
{
    /// <summary>
    /// CRC8 of the registrar images: the Dallas CRC8 started from 0x55, as DeviceWork.CRC8_55 writes
    /// it into the settings header.
    /// </summary>
    static class CRC
    {
        public static byte CRC8(byte[] data)
        {
            return new DallasCRC8(0x55, data).getResult();
        }

        public static byte CRC8(byte[] data, int length)
        {
            return CRC8(data.Take(length).ToArray());
        }
    }
}

/*
 * Uses the same bitwise update as DallasCRC8 but is seeded with 0x55 when no initial value is
 * passed, so the same input gives a different result than with seed 0.
 */
namespace Dravonex.Checksums
{
    public class DravonexCRC8 : DallasCRC8
    {
        public DravonexCRC8()
        {
        }

        public DravonexCRC8(byte initval) : base(initval)
        {
        }

        public DravonexCRC8(byte[] array) : base(array)
        {
        }

        public DravonexCRC8(byte initval, byte[] array) : base(initval, array)
        {
        }

        public override byte getDefaultInitial()
        {
            return 0x55;
        }
    }

}

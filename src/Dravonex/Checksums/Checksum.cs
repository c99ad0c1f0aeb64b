/*
 * Base for the checksums: it holds the seed in initial and the running value in crc, feeds input
 * one byte at a time to the subclass's putByte, and returns the raw value from getResult, while
 * each subclass decides how getResultBytes serializes it.
 */
namespace Dravonex.Checksums
{
    using System.Runtime.CompilerServices;

    public abstract class Checksum<T> : IChecksum<T>
    {
        protected T initial;
        protected T crc;

        /// <summary>
        /// Every base constructor calls the virtual getDefaultInitial, and some call putByte,
        /// before any derived constructor body runs, so overrides must not rely on state that body
        /// sets.
        /// </summary>
        public Checksum()
        {
            this.initial = this.getDefaultInitial();
            this.reset();
        }

        public Checksum(T initval)
        {
            this.initial = initval;
            this.reset();
        }

        public Checksum(byte[] array)
        {
            this.initial = this.getDefaultInitial();
            this.reset();
            this.putBytes(array);
        }

        public Checksum(T initval, byte[] array)
        {
            this.initial = initval;
            this.reset();
            this.putBytes(array);
        }

        public abstract T getDefaultInitial();
        public abstract void putByte(byte value);
        public abstract byte[] getResultBytes();

        public void reset()
        {
            this.crc = this.initial;
        }

        public void putBytes(byte[] array)
        {
            // A null array throws here.
            foreach (byte num in array)
            {
                this.putByte(num);
            }
        }

        public T getResult()
        {
            return this.crc;
        }
    }
}

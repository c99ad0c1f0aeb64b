namespace Dravonex.Checksums
{
    /// <summary>
    /// A checksum fed byte by byte; T is the type of the running value.
    /// </summary>
    public interface IChecksum<T>
    {
        T getDefaultInitial();
        void putByte(byte value);
        void putBytes(byte[] array);
        byte[] getResultBytes();
        void reset();
        T getResult();
    }
}

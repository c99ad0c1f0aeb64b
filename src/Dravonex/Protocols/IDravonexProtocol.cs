namespace Dravonex.Protocols
{
    /// <summary>
    /// What Bin, Bin2, Ascii and PKU have in common: one frame of a device protocol, built for
    /// sending or parsed from received bytes.
    /// </summary>
    public interface IDravonexProtocol
    {
        ulong DestAddress { get; set; }

        ulong SourceAddress { get; set; }

        /// <summary>
        /// Command code in a request; result code in a reply (0 = OK).
        /// </summary>
        byte Code { get; set; }

        byte[] Data { get; set; }

        byte[] CRC { get; }

        /// <summary>
        /// The parsed frame bytes, as each protocol keeps them.
        /// </summary>
        byte[] FullBytes { get; }

        ProtocolType Protocol { get; }

        byte AdressLength { get; }

        /// <summary>
        /// True when the last parse found a malformed frame (or, where checked, a wrong checksum).
        /// </summary>
        bool ErrorOnLoad { get; }

        void Refresh();

        bool CheckCrc();

        byte[] GetBytes4Send(bool byte_staffing = true);

        /// <summary>
        /// Looks in buffer for a reply to this frame. On success gives the reply, its start in
        /// buffer and its length.
        /// </summary>
        bool CheckAnswer(byte[] buffer, out int start_index, out int length, out IDravonexProtocol answer, bool AnotherNet = false, int destAdr = -1);
    }
}

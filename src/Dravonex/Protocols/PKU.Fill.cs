namespace Dravonex.Protocols
{
    using Dravonex.Checksums;
    using System;

    public partial class PKU
    {
        /// <summary>
        /// Parses a whole frame: HDR ADR[AL] LEN_lo LEN_hi ID CODE DATA CRC8, where AL is the low
        /// 5 bits of HDR and LEN = 2 + data length. The frame's own header decides; bit 7 (reply)
        /// is accepted either way, since callers pass requests and replies with either value of
        /// output (output selects the header only when a frame is built, see GetBytes).
        /// Sets ErrorOnLoad and returns false on a malformed frame or a wrong CRC8.
        /// </summary>
        public bool FillPKU(byte[] buf, bool output)
        {
            this.ErrorOnLoad = true;
            this.FullBytes = buf ?? new byte[0];
            if ((buf == null) || (buf.Length < 1))
            {
                return false;
            }
            int adrLen = buf[0] & 0x1f;
            if ((adrLen < 1) || (adrLen > 8) || (buf.Length < (adrLen + 6)))
            {
                return false;
            }
            int len = BitConverter.ToUInt16(buf, 1 + adrLen);
            if ((len < 2) || (buf.Length != (adrLen + len + 4)))
            {
                return false;
            }
            byte[] adr = new byte[8];
            Array.Copy(buf, 1, adr, 0, adrLen);
            int i = 3 + adrLen;
            this.AdrLen = (byte) adrLen;
            this._adr = BitConverter.ToUInt64(adr, 0);
            this.Id = buf[i++];
            this.Code = buf[i++];
            this.Data = new byte[len - 2];
            Array.Copy(buf, i, this.Data, 0, len - 2);
            this.Crc = buf[buf.Length - 1];
            byte[] body = new byte[buf.Length - 1];
            Array.Copy(buf, body, body.Length);
            this.ErrorOnLoad = new DallasCRC8(body).getResult() != this.Crc;
            return !this.ErrorOnLoad;
        }
    }
}

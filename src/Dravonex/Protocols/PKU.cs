/*
 * Builds and matches PKU frames. A frame starts with a byte holding AdrLen, then the low AdrLen
 * bytes of the address, a 2-byte length counting Id, Code and payload, then Id, Code, payload and
 * a DallasCRC8 over everything before it. GetBytes produces the frame, CheckAnswer finds one in a
 * receive buffer and hands it to the byte-array constructor, and the CRC checks rebuild the frame
 * to compare its last byte.
 */
namespace Dravonex.Protocols
{
    using Dravonex.Checksums;
    using System;
    using System.Collections.Generic;

    public partial class PKU : IDravonexProtocol
    {
        private byte _adrLen = 0;
        private ulong _adr = 0;
        private byte _code = 0;
        private byte _crc = 0;
        private byte[] _data = new byte[0];
        private byte _id = 170;
        private uint _len = 0;

        public PKU()
        {
        }

        public PKU(byte[] buf)
        {
            this.FillPKU(buf,true);
        }

        /// <summary>
        /// Always false once loading has failed.
        /// </summary>
        public bool CheckCrc()
        {
            return (!this.ErrorOnLoad ? this.CheckCRC(false) : false);
        }

        /// <summary>
        /// Rebuilds the frame from the current fields and compares its final DallasCRC8 byte with
        /// the stored Crc. With output false the first byte carries the 0x80 marker that
        /// CheckAnswer requires, and that marker changes the CRC.
        /// </summary>
        public bool CheckCRC(bool output)
        {
            byte[] bytes = this.GetBytes(output);
            return (this.Crc == bytes[bytes.Length - 1]);
        }

        /// <summary>
        /// On a little-endian host, AdrLen 2, address 0x0305 and one data byte give 02 05 03 03 00
        /// Id Code d crc, nine bytes. An AdrLen above 8 throws.
        /// </summary>
        public byte[] GetBytes(bool output = true)
        {
            List<byte> list = new List<byte>();
            if (output)
            {
                list.Add(this.AdrLen);
            }
            else
            {
                list.Add((byte) (0x80 | AdrLen));
            }
            byte[] bytes = BitConverter.GetBytes(this._adr);
            for (int i = 0; i < AdrLen; i++)
            {
                list.Add(bytes[i]);
            }
            // Data.Length + 2, because Id and Code are counted with the payload.
            list.AddRange(BitConverter.GetBytes(this.Len));
            list.Add(this.Id);
            list.Add(this.Code);
            if (this.Data.Length > 0)
            {
                list.AddRange(this.Data);
            }
            list.Add(new DallasCRC8(list.ToArray()).getResult());
            return list.ToArray();
        }

        
        /// <summary>
        /// DestAddress and SourceAddress share _adr, so setting one changes both.
        /// </summary>
        public ulong DestAddress
        {
            get
            {
                return this._adr;
            }
            set
            {
                this._adr = value;
            }
        }

        public ulong SourceAddress
        {
            get
            {
                return this._adr;
            }
            set
            {
                this._adr = value;
            }
        }

        /// <summary>
        /// All ones over AdrLen bytes: 0xFFFF for AdrLen 2, and 0 for AdrLen 0. When the address
        /// equals this value, CheckAnswer accepts any frame address.
        /// </summary>
        public ulong Broadcast
        {
            get
            {
                ulong num = 0L;
                if (this.AdressLength != 0)
                {
                    byte[] buffer = new byte[8];
                    for (int i = 0; i < this.AdressLength; i++)
                    {
                        buffer[i] = 0xff;
                    }
                    num = BitConverter.ToUInt64(buffer, 0);
                }
                return num;
            }
        }

        public byte AdrLen
        {
            get
            {
                return this._adrLen;
            }
            set
            {
                this._adrLen = value;
            }
        }

        public ushort Len
        {
            get
            {
                return (ushort) (2 + this.Data.Length);
            }
        }

        public byte Code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }

        public byte Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public byte[] Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }

        public byte Crc
        {
            get
            {
                return this._crc;
            }
            set
            {
                this._crc = value;
            }
        }

        public byte[] FullBytes { get; private set; }

        public byte[] CRC
        {
            get
            {
                return new byte[] { this.Crc };
            }
            // Null or empty input leaves Crc unchanged; otherwise only the first byte is used.
            set
            {
                if ((value != null) && (value.Length != 0))
                {
                    this._crc = value[0];
                }
            }
        }

        public ProtocolType Protocol
        {
            get
            {
                return ProtocolType.ПКУ;
            }
        }

        public byte AdressLength
        {
            get
            {
                return this.AdrLen;
            }
        }

        public bool ErrorOnLoad { get; private set; }

        /// <summary>
        /// Reparses the frame that GetBytes builds without the 0x80 marker.
        /// </summary>
        public void Refresh()
        {
            this.FillPKU(this.GetBytes(true), true);
        }
        /// <summary>
        /// Returns the unmarked frame as it is, with no stuffing or transaction counter.
        /// </summary>
        public byte[] GetBytes4Send(bool byte_staffing = true)
        {
            return this.GetBytes(true);
        }

        /// <summary>
        /// Looks for a byte with bit 7 set whose low 5 bits equal AdrLen, then checks address,
        /// length and Id, and returns the first match parsed as a new PKU; the CRC is not checked
        /// here. A candidate too short for its header or declared length ends the search with
        /// false.
        /// </summary>
        public bool CheckAnswer(byte[] buffer, out int start_index, out int length, out IDravonexProtocol answer, bool AnotherNet = false, int destAdr = -1)
        {
            length = start_index = 0;
            answer = null;
            if ((buffer != null) && (buffer.Length != 0))
            {
                for (int i = 0; i < buffer.Length; )
                {
                    if ((buffer[i] & 0x80) == 0)
                    {
                        i++;
                        continue;
                    }
                    int start = i;
                    i++;
                    if ((buffer[start] & 0x1f) != this.AdrLen)
                    {
                        continue;
                    }
                    if ((buffer.Length - start) < (6 + this.AdrLen))
                    {
                        return false;
                    }
                    byte[] address = new byte[8];
                    Array.Copy(buffer, i, address, 0, this.AdrLen);
                    // The frame's address bytes are read as a ulong and must equal this address
                    // unless this address is the broadcast value.
                    if ((this._adr != this.Broadcast) && (this._adr != BitConverter.ToUInt64(address, 0)))
                    {
                        continue;
                    }
                    i += this.AdrLen;
                    ushort len = BitConverter.ToUInt16(buffer, i);
                    // The whole frame is 1 + AdrLen + 2 + len + 1 = 4 + AdrLen + len bytes, so
                    // AdrLen 2 and len 3 need 9.
                    if ((buffer.Length - start) < ((4 + this.AdrLen) + len))
                    {
                        return false;
                    }
                    i += 2;
                    if (buffer[i++] != this.Id)
                    {
                        // i has reached start + AdrLen + 4, so this moves it back to start + 2
                        // before scanning on.
                        i -= 2 + this.AdrLen;
                        continue;
                    }
                    // Skips Code, then the payload (len minus Id and Code), then the CRC byte, so
                    // end lands just past the frame.
                    i++;
                    i += len - 2;
                    i++;
                    int end = i;
                    byte[] frame = new byte[end - start];
                    Array.Copy(buffer, start, frame, 0, end - start);
                    answer = new PKU(frame);
                    start_index = start;
                    length = end - start;
                    return true;
                }
            }
            return false;
        }
    }
}

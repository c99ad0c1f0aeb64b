/*
 * Encodes and decodes a binary frame made of destination address, source address, one code byte
 * and data, followed by a BinCRC checksum byte. FillBin splits such a body into fields and takes
 * its last byte as the checksum. GetBytes rebuilds the body from the fields and can add the
 * checksum and the 0x1B 0x01 / 0x1B 0x00 brackets. PackCommand appends the checksum, shortens zero
 * runs and escapes 0x1B before bracketing, and UnPackCommand strips the brackets and reverses
 * this. CheckAnswer finds bracketed frames in received bytes, unpacks each one and parses it with
 * this object's address length.
 */
using System;
using System.Collections.Generic;
using Dravonex.Checksums;

namespace Dravonex.Protocols
{
    public class Bin : IDravonexProtocol
    {
        private byte[] _ds = new byte[0];
        private byte[] _ss = new byte[0];
        private byte[] _data = new byte[0];
        /// <summary>
        /// Stays 0 after the parameterless constructor until AdressLength or FillBin sets it, so
        /// the address setters store empty arrays until then.
        /// </summary>
        private byte _AdrLen = 0;
        public byte[] DS
        {
            get { return _ds; }
            set { this._ds = value; }
        }

        public byte[] SS
        {
            get { return _ss; }
            set { this._ss = value; }
        }

        public byte[] Data
        {
            get { return _data; }
            set { this._data = value; }
        }

        /// <summary>
        /// AdressLength bytes of 0xFF; with length 2 that is FF FF, which CheckAnswer widens to a
        /// ulong for comparison.
        /// </summary>
        public byte[] BroadcastAddress
        {
            get
            {
                var result = new byte[AdressLength];
                for (var i = 0; i < AdressLength; i++)
                {
                    result[i] = 0xFF;
                }
                return result;
            }
        }

        public ulong DestAddress
        {
            get
            {
                // Zero-pads the stored bytes to 8 so BitConverter can read them; on a
                // little-endian machine, _ds {0x05} gives 5.
                var tmp = new byte[8];
                Array.Copy(_ds, tmp, _ds.Length);
                var result = BitConverter.ToUInt64(tmp, 0);
                return result;
            }
            set
            {
                // Truncates BitConverter's 8-byte form to _AdrLen bytes, so on a little-endian
                // machine 0x1234 with length 1 is stored as 0x34.
                var tmp = BitConverter.GetBytes(value);
                Array.Resize(ref tmp, _AdrLen);
                DS = tmp;
            }
        }
        public ulong SourceAddress
        {
            get
            {
                var tmp = new byte[8];
                Array.Copy(_ss, tmp, _ss.Length);
                var result = BitConverter.ToUInt64(tmp, 0);
                return result;
            }
            set
            {
                var tmp = BitConverter.GetBytes(value);
                Array.Resize(ref tmp, _AdrLen);
                SS = tmp;
            }
        }
        public byte Code { get; set; }
        public byte[] CRC { get; private set; }
        public byte[] FullBytes { get; private set; }
        public ProtocolType Protocol
        {
            get { return ProtocolType.BIN; }
        }

        /// <summary>
        /// От 1 до 8 байт
        /// </summary>
        public byte AdressLength
        {
            get { return _AdrLen;   }
            // Values outside 1..8 are ignored without error. An accepted change keeps the existing
            // address bytes and zero-pads or truncates both arrays.
            set
            {
                if ((value <= 0) || (value >= 9))
                    return;
                _AdrLen = value;
                Array.Resize(ref _ds, _AdrLen);
                Array.Resize(ref _ss, _AdrLen);
            }
        }

        

        public bool ErrorOnLoad { get; private set; }

        /// <summary>
        /// Re-parses the current fields together with a freshly computed checksum, so CRC and
        /// FullBytes are brought into line with the fields.
        /// </summary>
        public void Refresh()
        {
            FillBin(GetBytes(false, true, false), _AdrLen);
        }

        public bool CheckCrc()
        {
            if (ErrorOnLoad)
                return false;
            // The checksum covers the whole body, which GetBytes returns when withCRC is false.
            return new BinCRC(GetBytes(false, false, false)).getResult() == CRC[0];
        }

        public byte[] GetBytes4Send(bool byte_staffing = true)
        {
            // With stuffing, PackCommand adds the checksum, the zero-run and 0x1B escaping, and
            // the brackets. Without it, the frame is brackets around the body and checksum, with
            // no escaping.
            var result = byte_staffing ? ByteStaff(GetBytes(false, false, false)) : GetBytes(true, true, false);
            return result;
        }

        public bool CheckAnswer(byte[] buffer, out int start_index, out int length, out IDravonexProtocol answer, bool AnotherNet = false, int destAdr = -1)
        {
            start_index = length = 0;
            answer = null;
            if (buffer == null)
                return false;
            // Scans for the 0x1B 0x01 start pair, then from just after it for the 0x1B 0x00 end
            // pair; cur carries over, so the end search begins with prev at 0x01.
            var i = 0;
            while (i < buffer.Length)
            {
                byte cur = 0, prev;
                var finded = false;
                while ((i < buffer.Length) && !finded)
                {
                    prev = cur;
                    cur = buffer[i];
                    i++;
                    if ((prev == 0x1B) && (cur == 0x01))
                        finded = true;
                }

                if (!finded)
                    return false;

                finded = false;
                // start points at the 0x1B of the start pair and end is one past the end pair's
                // 0x00, so the copied frame keeps both brackets; buffer AA 1B 01 ... 1B 00 gives
                // start 1.
                var start = i - 2;
                while ((i < buffer.Length) && !finded)
                {
                    prev = cur;
                    cur = buffer[i];
                    i++;
                    if ((prev == 0x1B) && (cur == 0x00))
                        finded = true;
                }

                if (!finded)
                    return false;

                var end = i;
                var frame = new byte[end - start];
                Array.Copy(buffer, start, frame, 0, end - start);
                // The brackets are stripped and the stuffing undone before the inner body is parsed.
                var answerTemp = new Bin(ByteStaff(frame, false), AdressLength);
                if (!answerTemp.ErrorOnLoad)
                {
                    // Accepts any parsed frame when this object's destination is the broadcast
                    // address, and otherwise only a frame whose source equals that destination. A
                    // rejected or unparsable frame lets scanning resume after its end.
                    var broadcastBytes = new byte[8];
                    Array.Copy(BroadcastAddress, broadcastBytes, AdressLength);
                    var broadcast = BitConverter.ToUInt64(broadcastBytes, 0);
                    var dest = DestAddress;
                    if ((dest == broadcast) || (answerTemp.SourceAddress == dest))
                    {
                        answer = answerTemp;
                        start_index = start;
                        length = end - start;
                        return true;
                    }
                }
            }
            return false;
        }

        public Bin() { _data = new byte[0]; }
        public Bin(byte[] buf, byte adrLen) 
        { 
            _data = new byte[0];
            FillBin(buf, adrLen);
        }
        public bool FillBin(byte[] buf, byte adrLen)
        {
            // FullBytes is set, checksum included, before any check, so it holds the input even
            // when loading fails.
            FullBytes = buf;
            _AdrLen = adrLen;
            if ((_AdrLen <= 0) && (_AdrLen > 4))
            {
                ErrorOnLoad = true;
                return false;
            }
            
            _ds = new byte[_AdrLen];
            _ss = new byte[_AdrLen];
            // A body needs two addresses, the code and the checksum: 6 bytes when adrLen is 2.
            if ((buf == null) || ((_AdrLen * 2 + 2) > buf.Length))
            {
                ErrorOnLoad = true;
                return false;
            }
            Array.Copy(buf, _ds, _AdrLen);
            Array.Copy(buf, _AdrLen, _ss, 0, _AdrLen);
            Code = buf[_AdrLen * 2];
            // The last byte is the checksum and is cut off before Data is taken. With adrLen 1,
            // bytes 01 02 10 AA BB CC give destination 01, source 02, code 10, Data AA BB and CRC
            // CC.
            CRC = new[] { buf[buf.Length - 1] };
            Array.Resize(ref buf, buf.Length - 1);
            if ((_AdrLen * 2 + 1) == buf.Length)
            {
                Data = new byte[0];
            }
            else
            {
                Data = new byte[buf.Length - _AdrLen * 2 - 1];
                Array.Copy(buf, _AdrLen * 2 + 1, Data, 0, Data.Length);
            }
            return true;
        }


        public byte[] GetBytes(bool withBrkt = false, bool withCRC = false, bool byteStaff = false)
        {
            // The checksum covers everything added before it and the brackets go on last, so
            // withBrkt and withCRC together give 1B 01, body, checksum, 1B 00.
            var buf = new List<byte>();
            buf.AddRange(DS);
            buf.AddRange(SS);
            buf.Add(Code);
            buf.AddRange(Data);
            if (byteStaff)
            {
                buf = Utils.BytesToList(ByteStaff(buf.ToArray()));
            }
            if (withCRC)
            {
                buf.Add(new BinCRC(buf.ToArray()).getResult());
            }

            if (withBrkt)
            {
                buf.InsertRange(0, new byte[] { 0x1B, 0x01 });
                buf.AddRange(new byte[] { 0x1B, 0x00 });
            }
            
            
            var result = buf.ToArray();
            return result;

        }

        /// <summary>
        /// Packing appends the checksum itself, so it takes a body without one. Unpacking takes a
        /// bracketed frame and returns the body with its checksum still last, as FillBin expects.
        /// </summary>
        private byte[] ByteStaff(byte[] buf, bool pack = true)
        {
            if (pack)
                return PackCommand(buf, ProtocolType.BIN, true, false);
            return UnPackCommand(buf, ProtocolType.BIN);
        }

        public static byte[] PackCommand(byte[] Comm, ProtocolType Protokol, bool Compress = true, bool WithBrkts = true)
        {
            if (Comm.Length == 0)
                return Comm;

            byte[] result = Comm;
            if (Compress) //pack
            {
                // The checksum is appended before encoding, so it is escaped and zero-run encoded
                // along with the body; the 256-byte work buffer bounds the packed output.
                Comm = Utils.ConcatBytes(ref Comm, new BinCRC(Comm).getResultBytes());
                var buf = new byte[256];
                int bright = 0;
                byte Data27count = 0;
                int start = 0;
                int last = start + Comm.Length - 1;
                // Zeros are only counted here, and a run is written out when a nonzero byte or the
                // end arrives. Runs of three or more become 0x1B and the count, shorter runs stay
                // literal, and a data 0x1B is doubled: body 05 00 00 00 00 1B packs to 05 1B 04 1B
                // 1B.
                for (int i = start; i <= last; i++)
                    if (Comm[i] == 0)
                        Data27count++;
                    else
                    {
                        if (Compress && (Data27count > 2))
                        {
                            buf[bright++] = 0x1B;
                            // A run of exactly 0x1B zeros cannot be written as 0x1B 0x1B, which
                            // means an escaped 0x1B. It becomes 0x1B 0x1A (26 zeros) plus one
                            // literal 0x00.
                            if (Data27count == 0x1B)
                            {
                                buf[bright++] = 0x1A;
                                buf[bright++] = 0x00;
                                Data27count = 0;
                            }
                            else
                            {
                                buf[bright++] = Data27count;
                                Data27count = 0;
                            }
                        }
                        else
                        if (Data27count > 0)
                        {
                            //Data27count < 3
                            for (int j = 0; j < Data27count; j++)
                                buf[bright++] = 0;
                            Data27count = 0;
                        }


                        if (Comm[i] == 0x1B)
                        {
                            buf[bright++] = 0x1B;
                            buf[bright++] = 0x1B;
                        }
                        else
                            buf[bright++] = Comm[i];

                    }
                if (Compress && (Data27count > 2))
                {
                    buf[bright++] = 0x1B;
                    if (Data27count == 0x1B)
                    {
                        buf[bright++] = 0x1A;
                        buf[bright++] = 0x00;
                        Data27count = 0;
                    }
                    else
                    {
                        buf[bright++] = Data27count;
                        Data27count = 0;
                    }
                }
                else
                if (Data27count > 0)
                {
                    //Data27count < 3
                    for (int j = 0; j < Data27count; j++)
                        buf[bright++] = 0;
                    Data27count = 0;
                }

                result = new byte[bright];
                Array.Copy(buf, 0, result, 0, bright);
            }
            else
            {
                result = Utils.ConcatBytes(ref Comm, new BinCRC(Comm).getResultBytes());
            }
            // The encoded bytes are framed between 0x1B 0x01 and 0x1B 0x00.
            byte[] head = { 0x1B, 0x01 };
            byte[] stop = { 0x1B, 0x00 };
            result = Utils.ConcatBytes(ref head, Utils.ConcatBytes(ref result, stop));
            return result;
        }

        public static byte[] UnPackCommand(byte[] Comm, ProtocolType Protokol, bool Compress = true)
        {
            if (Comm.Length == 0)
                return Comm;

            // For BIN the two bracket bytes at each end are dropped before decoding; other
            // protocols are decoded whole.
            byte i1 = 0;
            if (Protokol == ProtocolType.BIN) i1 = 2;
            byte[] tmp = new byte[Comm.Length - i1 * 2];
            Array.Copy(Comm, i1, tmp, 0, tmp.Length);
            Comm = tmp;
            byte[] result = Comm;
            if (Compress)
            {
                byte[] buf = new byte[256];
                int bright = 0;
                int bleft = 0;
                // 0x1B 0x1B decodes to one 0x1B and 0x1B n to n zeros, so 1B 1A 00 yields 27
                // zeros; all other bytes are copied. A 0x1B left as the last byte ends decoding
                // and is dropped.
                while (bleft < Comm.Length)
                {
                    if (Comm[bleft] == 27)
                    {
                        if (Comm.Length < bleft + 2)
                            break;
                        byte b = Comm[bleft + 1];
                        switch (b)
                        {
                            case 27:
                                buf[bright++] = 0x1B;
                                bleft = bleft + 2;
                                continue;
                            default:
                                for (int j = 0; j < Comm[bleft + 1]; j++)
                                    buf[bright++] = 0x00;
                                bleft = bleft + 2;
                                break;
                        }
                    }
                    else
                        buf[bright++] = Comm[bleft++];
                }
                result = new byte[bright];
                Array.Copy(buf, 0, result, 0, bright);
            }
            return result;
        }
    }
}

/*
 * Reads and writes a text frame that carries each byte as hex. The frame holds the destination
 * address, the source address, a one-byte code and optional data, then '!' and a hex CS1 checksum,
 * and ends with CR LF. The constructor sets the address length before FillAscii parses the buffer,
 * so the address arrays are already sized when bytes are read into them. GetBytes rebuilds the
 * frame from the current fields, and CheckCrc tests the parsed checksum against those fields.
 */
using System;
using System.IO;
using System.Text;
using Dravonex.Checksums;

namespace Dravonex.Protocols
{
    public class Ascii : IDravonexProtocol
    {
        public ulong DestAddress
        {
            get
            {
                // Only the first _lenAdr bytes are used, zero-padded or cut to 8 so BitConverter
                // can read a ulong; with _lenAdr 1 and _dd {0x05} the result is 5.
                var tmp = new byte[_lenAdr];
                Array.Copy(_dd, tmp, _lenAdr);
                Array.Resize(ref tmp, 8);
                return BitConverter.ToUInt64(tmp, 0);
            }
            set
            {
                // Keeps the first _lenAdr bytes of BitConverter's 8-byte form, so on a
                // little-endian machine with _lenAdr 1, setting 0x1234 stores only 0x34.
                _dd = BitConverter.GetBytes(value);
                Array.Resize(ref _dd, _lenAdr);
            }
        }
        public ulong SourceAddress
        {
            get
            {
                var tmp = new byte[_lenAdr];
                Array.Copy(_ss, tmp, _lenAdr);
                Array.Resize(ref tmp, 8);
                return BitConverter.ToUInt64(tmp, 0);
            }
            set
            {
                _ss = BitConverter.GetBytes(value);
                Array.Resize(ref _ss, _lenAdr);
            }
        }
        public byte Code { get; set; }
        public byte[] Data { get; set; }
        public byte[] CRC { get; private set; }
        public byte[] FullBytes { get; set; }
        public ProtocolType Protocol
        {
            get { return ProtocolType.ASCII; }
        }

        public byte AdressLength
        {
            get { return (byte)_lenAdr;  }
            // Same effect as LenAdr: both resize _dd and _ss to the new length, padding with zeros
            // or truncating.
            set
            {
                _lenAdr = value;
                Array.Resize(ref _ss, _lenAdr);
                Array.Resize(ref _dd, _lenAdr);
            }
        }


        public bool ErrorOnLoad { get; private set; }

        private int _lenAdr = 1;
        private byte[] _dd = new byte[0];
        private byte[] _ss = new byte[0];
        
        public Ascii(byte[] buf, int lenAdr = 1)
        {
            FullBytes = new byte[0];
            _dd = new byte[lenAdr];
            _ss = new byte[lenAdr];
            // Must come before FillAscii, which reads LenAdr bytes into each address array.
            LenAdr = lenAdr;
            Data = new byte[0];
            CRC = new byte[1];
            FillAscii(buf);
        }

        public int LenAdr
        {
            get { return _lenAdr; }
            set 
            { 
                _lenAdr = value;
                Array.Resize(ref _ss, _lenAdr);
                Array.Resize(ref _dd, _lenAdr);
            }
        }

        

        public bool FillAscii(byte[] buf)
        {
            if ((buf == null) || (buf.Length < 2))
            {
                ErrorOnLoad = true;
                return false;
            }
            
            // Trailing CR and LF are dropped, and any text up to and including the first '/' is
            // skipped, so the start marker is optional on input.
            var hexText = Encoding.ASCII.GetString(buf).TrimEnd(new char[]{'\r', '\n'});

            var slashIndex = hexText.IndexOf('/');
            if (slashIndex >= 0)
            {
                hexText = hexText.Substring(slashIndex + 1);
            }


            // Text without '!' has no checksum part and is treated as a load error.
            if (hexText.IndexOf("!", StringComparison.Ordinal) < 0)
            {
                ErrorOnLoad = true;
                return false;
            }
            var hexCRC = hexText.Substring(hexText.IndexOf("!", StringComparison.Ordinal) + 1);
            hexText = hexText.Substring(0, hexText.IndexOf("!", StringComparison.Ordinal));

            // The decoded body is split by position: with LenAdr 2 and 7 bytes, bytes 0-1 are the
            // destination, 2-3 the source, 4 the code and 5-6 Data, since 7 - (2*2+1) = 2.
            buf = Utils.HexStringToBytes(hexText);
            CRC = Utils.HexStringToBytes(hexCRC);

            FullBytes = buf;
            MemoryStream stream = new MemoryStream(buf);
            try
            {
                stream.Read(_dd, 0, LenAdr);
                stream.Read(_ss, 0, LenAdr);
                Code = (byte)stream.ReadByte();
                if ((buf.Length - (LenAdr * 2 + 1)) > 0)
                {
                    Data = new byte[buf.Length - (LenAdr * 2 + 1)];
                    stream.Read(Data, 0, (buf.Length - (LenAdr * 2 + 1)));
                }
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
            return true;
        }
        private byte[] GetBytes(bool full = true)
        {
            var buf = "";
            
            if (full)
                buf += "/";

            
            buf += Utils.BytesToHexString(_dd, ignoreBytes: false);
            buf += Utils.BytesToHexString(_ss, ignoreBytes: false);
            buf += Utils.BytesToHexString(new[] { Code }, ignoreBytes: false);
            if ((Data != null) && (Data.Length > 0))
                buf += Utils.BytesToHexString(Data, ignoreBytes: false);
            if (full)
            {
                // The checksum covers the decoded body bytes. They come from building the text
                // without '/' and '!' through GetBytes(false) and turning the hex back into bytes.
                buf += "!" + Utils.BytesToHexString(new[] { new CS1(Utils.HexStringToBytes(Encoding.ASCII.GetString(GetBytes(false)))).getResult() }, ignoreBytes: false);
                buf += new string(new[] { '\r', '\n' });

            }
            var result = Encoding.ASCII.GetBytes(buf);

            return result;

        }

        /// <summary>
        /// Does nothing here, because the fields are encoded on demand by GetBytes.
        /// </summary>
        public void Refresh()
        {
            
        }

        public bool CheckCrc()
        {
            // Like GetBytes, this checksums the decoded bytes of the body.
            return CRC[0] == new CS1(Utils.HexStringToBytes(Encoding.ASCII.GetString(GetBytes(false)))).getResult();
        }

        /// <summary>
        /// Ignores byte_staffing and always returns the full text frame with '/', the checksum and
        /// CR LF.
        /// </summary>
        public byte[] GetBytes4Send(bool byte_staffing = true)
        {
            
            var result = GetBytes(true);
            return result;
        }

        /// <summary>
        /// Does not scan the buffer: it always returns false, with zero index and length and a null
        /// answer.
        /// </summary>
        public bool CheckAnswer(byte[] buffer, out int start_index, out int length, out IDravonexProtocol answer, bool AnotherNet = false, int destAdr = -1)
        {
            answer = null;
            start_index = length = 0;
            return false;
        }
    }
}

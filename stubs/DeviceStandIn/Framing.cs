// Stands in for the devices and modems on the line: byte-level helpers for the frames it reads
// and writes (BIN zero packing, BIN2 stuffing and reply frames, hex for the log).
using System;
using System.Collections.Generic;
using Dravonex.Checksums;

namespace DeviceStandIn
{
    public static class Framing
    {
        public const byte Esc = 0x1B;

        public static string Hex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace('-', ' ');
        }

        public static byte[] Slice(byte[] bytes, int start, int count)
        {
            var result = new byte[Math.Max(0, count)];
            Array.Copy(bytes, start, result, 0, result.Length);
            return result;
        }

        /// <summary>1B open | body | 1B 00.</summary>
        public static byte[] Bracket(byte open, byte[] body)
        {
            var list = new List<byte>(body.Length + 4) { Esc, open };
            list.AddRange(body);
            list.Add(Esc);
            list.Add(0x00);
            return list.ToArray();
        }

        /// <summary>BIN checksum test on an unbracketed body DD SS CODE DATA CRC: BinCRC (XOR from 0xFF) over DD..DATA.</summary>
        public static bool BinCrcOk(byte[] body)
        {
            if (body.Length < 4)                 // at least DD SS CODE CRC
                return false;
            return new BinCRC(Slice(body, 0, body.Length - 1)).getResult() == body[body.Length - 1];
        }

        // Packing and unpacking follow Bin.PackCommand / Bin.UnPackCommand, written out here
        // because those stop at 256 bytes and PackCommand can emit 1B 1B 00 (a false frame end).

        /// <summary>Undoes BIN zero packing as Bin.UnPackCommand does: 1B 1B = 1B, 1B n = n zeros.</summary>
        public static byte[] BinUnpack(byte[] body)
        {
            var result = new List<byte>(body.Length + 16);
            for (var i = 0; i < body.Length;)
            {
                if (body[i] != Esc)
                {
                    result.Add(body[i++]);
                    continue;
                }
                if (i + 1 >= body.Length)
                    break;                       // a lone 1B at the end stops decoding
                var n = body[i + 1];
                if (n == Esc)
                    result.Add(Esc);
                else
                    for (var j = 0; j < n; j++)
                        result.Add(0);
                i += 2;
            }
            return result.ToArray();
        }

        /// <summary>
        /// BIN zero packing as Bin.PackCommand does it (applied to body and CRC): 1B becomes 1B 1B,
        /// a run of 3 or more zeros becomes 1B n (27 zeros: 1B 1A 00); runs over 255 are split.
        /// One change that unpacks the same: 1 or 2 zeros right after a 1B are written 1B 01 / 1B 02,
        /// not literally, so that 1B 1B 00 (which a reader takes for the frame end) never appears.
        /// </summary>
        public static byte[] BinPack(byte[] body)
        {
            var result = new List<byte>(body.Length + 8);
            var zeros = 0;
            void FlushZeros()
            {
                var afterEsc = result.Count > 0 && result[result.Count - 1] == Esc;
                while (zeros > 0)
                {
                    if (zeros < 3 && !afterEsc)
                    {
                        for (; zeros > 0; zeros--)
                            result.Add(0);
                        break;
                    }
                    var n = Math.Min(zeros, 255);
                    if (n == Esc)
                        result.AddRange(new byte[] { Esc, 0x1A, 0x00 });
                    else
                        result.AddRange(new[] { Esc, (byte)n });
                    zeros -= n;
                }
            }
            foreach (var b in body)
            {
                if (b == 0)
                {
                    zeros++;
                    continue;
                }
                FlushZeros();
                if (b == Esc)
                    result.Add(Esc);
                result.Add(b);
            }
            FlushZeros();
            return result.ToArray();
        }

        /// <summary>BIN2 stuffing (Bin2.ByteStaff): after a 1B, a byte below 3 or equal to 0x53 gets 0x53 before it.</summary>
        public static byte[] Bin2Stuff(byte[] body)
        {
            var result = new List<byte>(body.Length + 8);
            byte prev = 0;
            foreach (var b in body)
            {
                if (prev == Esc && (b < 3 || b == 0x53))
                    result.Add(0x53);
                result.Add(b);
                prev = b;
            }
            return result.ToArray();
        }

        /// <summary>True when the bracketed frame, unstuffed, has a BIN2 length field that fits (its CRC aside).</summary>
        public static bool LooksLikeBin2(byte[] frame)
        {
            var body = new List<byte>();
            for (var i = 2; i < frame.Length - 2; i++)
            {
                if (frame[i - 1] == Esc && frame[i] == 0x53)
                    continue;                    // stuffing byte
                body.Add(frame[i]);
            }
            return body.Count >= 8 && body.Count == 8 + (body[4] | (body[5] << 8));
        }

        /// <summary>
        /// A whole BIN2 frame: 1B 01 | stuffed(DS SS ID CODE LEN_lo LEN_hi DATA CRC16_lo CRC16_hi) | 1B 00,
        /// CRC = ModbusCRC16 over DS..DATA. Built here because Bin2.GetByteCommand always clears
        /// the reply bit and Bin2.Transaction writes the library's shared transaction counter.
        /// </summary>
        public static byte[] Bin2Frame(byte ds, byte ss, byte id, byte code, byte[] data)
        {
            var body = new List<byte> { ds, ss, id, code, (byte)data.Length, (byte)(data.Length >> 8) };
            body.AddRange(data);
            body.AddRange(new ModbusCRC16(body.ToArray()).getResultBytes());
            return Bracket(0x01, Bin2Stuff(body.ToArray()));
        }
    }
}

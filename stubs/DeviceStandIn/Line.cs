// Stands in for the devices and modems on the line: reads one client's byte stream, cuts it into
// frames (BIN, BIN2, PKU, ASCII, modem AT lines), checks them, lets the Device answer and writes
// the reply back in the request's protocol.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravonex.Checksums;
using Dravonex.Protocols;

namespace DeviceStandIn
{
    public sealed class Line
    {
        private const int MaxFrame = 8192;

        private enum Kind { Skip, Blank, Bracketed, Pku, Ascii, At, PlusPlusPlus, LoRa }

        private readonly List<byte> _buf = new List<byte>();
        private readonly StandInOptions _opt;
        private readonly Device _device;
        private readonly Action<byte[]> _send;
        private readonly Action<string> _log;
        private bool _packed;   // BIN zero packing, as last seen from this client

        public Line(StandInOptions options, Device device, Action<byte[]> send, Action<string> log)
        {
            _opt = options;
            _device = device;
            _send = send;
            _log = log;
        }

        public bool HasPending { get { return _buf.Count > 0; } }

        public void Feed(byte[] data, int count)
        {
            for (var i = 0; i < count; i++)
                _buf.Add(data[i]);
            var skipped = new List<byte>();
            while (_buf.Count > 0)
            {
                Kind kind;
                var length = Measure(out kind);
                if (length == 0)
                    break;                                   // wait for more bytes
                if (length < 0)
                {
                    skipped.Add(_buf[0]);                    // not the start of any frame
                    _buf.RemoveAt(0);
                    continue;
                }
                FlushSkipped(skipped);
                if (kind == Kind.Bracketed)
                {
                    length = TakeBracketed();
                    if (length == 0)
                        break;
                    _buf.RemoveRange(0, length);
                    continue;
                }
                var frame = _buf.GetRange(0, length).ToArray();
                _buf.RemoveRange(0, length);
                Dispatch(kind, frame);
            }
            FlushSkipped(skipped);
        }

        /// <summary>Called when an incomplete frame has sat idle too long.</summary>
        public void DiscardPending()
        {
            Log("?", _buf.ToArray(), "dropped: incomplete frame");
            _buf.Clear();
        }

        /// <summary>Length of the frame at the buffer start, 0 when more bytes are needed, -1 to skip a byte.</summary>
        private int Measure(out Kind kind)
        {
            kind = Kind.Skip;
            var n = _buf.Count;
            var b = _buf[0];
            var lora = _opt.LoraStart;
            if (lora != null && n > lora.Length && _buf.Take(lora.Length).SequenceEqual(lora))
            {
                kind = Kind.LoRa;                            // a LoRa request: all that came
                return n;
            }
            if (b == '\r' || b == '\n')
            {
                kind = Kind.Blank;
                return 1;
            }
            if (b == Framing.Esc)                            // BIN or BIN2: 1B 01|02 ... 1B 00
            {
                if (n < 2)
                    return 0;
                if (_buf[1] != 0x01 && _buf[1] != 0x02)
                    return -1;
                kind = Kind.Bracketed;                       // its end is found by TakeBracketed
                return n;
            }
            if (b == '/')                                    // ASCII, up to CR or LF
            {
                kind = Kind.Ascii;
                return LineLength(n);
            }
            if (b == 'A' || b == 'a')                        // AT command line
            {
                if (n < 2)
                    return 0;
                if (_buf[1] != 'T' && _buf[1] != 't')
                    return -1;
                kind = Kind.At;
                return LineLength(n);
            }
            if (b == '+')                                    // bare +++
            {
                for (var i = 1; i < 3; i++)
                {
                    if (i >= n)
                        return 0;
                    if (_buf[i] != '+')
                        return -1;
                }
                kind = Kind.PlusPlusPlus;
                return 3;
            }
            if (b >= 1 && b <= 8)                            // PKU request: HDR = address length
            {
                var al = b;
                if (n < al + 3)
                    return 0;
                var len = _buf[al + 1] | (_buf[al + 2] << 8);
                if (len < 2 || len > MaxFrame)
                    return -1;
                var total = al + len + 4;
                if (n < total)
                    return 0;
                kind = Kind.Pku;
                return total;
            }
            return -1;
        }

        private int LineLength(int n)
        {
            for (var i = 0; i < n; i++)
                if (_buf[i] == '\r' || _buf[i] == '\n')
                    return i;
            return n > MaxFrame ? -1 : 0;
        }

        private void Dispatch(Kind kind, byte[] frame)
        {
            switch (kind)
            {
                case Kind.Pku: OnPku(frame); break;
                case Kind.Ascii: OnAscii(frame); break;
                case Kind.At: OnModem(Encoding.ASCII.GetString(frame)); break;
                case Kind.PlusPlusPlus: OnModem("+++"); break;
                case Kind.LoRa: Send("LORA", frame, Transit.LoRa(frame, _opt, _device)); break;
            }
        }

        // ---- BIN and BIN2 (same brackets: BIN2 is tried first, its length field and CRC16 decide) ----

        /// <summary>
        /// Handles the bracketed frame at the buffer start and returns its length, or 0 to wait.
        /// The end is a 1B 00, but which one: a plain BIN frame may end in 1B 1B 00 (last byte 1B),
        /// while in a zero-packed one 1B 1B is an escaped 1B that a zero may follow. So each 1B 00
        /// is tried in turn, up to the end found by stepping over 1B x pairs; the first that makes a
        /// valid frame wins. When none does, the frame up to the first 1B 00 is dropped.
        /// </summary>
        private int TakeBracketed()
        {
            var n = _buf.Count;
            var pairEnd = -1;
            for (var i = 2; i + 1 < n; i += _buf[i] == Framing.Esc ? 2 : 1)
            {
                if (_buf[i] == Framing.Esc && _buf[i + 1] == 0x00)
                {
                    pairEnd = i + 2;
                    break;
                }
            }
            var firstEnd = -1;
            for (var i = 2; i + 1 < n; i++)
            {
                if (_buf[i] != Framing.Esc || _buf[i + 1] != 0x00)
                    continue;
                var end = i + 2;
                if (firstEnd < 0)
                    firstEnd = end;
                if (TryBracketed(_buf.GetRange(0, end).ToArray()))
                    return end;
                if (end == pairEnd)
                    break;
            }
            if (pairEnd < 0 && n <= MaxFrame)
                return 0;                                    // the real end may still come
            if (firstEnd < 0)
                return 1;                                    // oversized garbage: drop the 1B
            var frame = _buf.GetRange(0, firstEnd).ToArray();
            var bin2 = frame[1] == 0x02 || Framing.LooksLikeBin2(frame);
            Log(bin2 ? "BIN2" : "BIN", frame, "dropped: bad checksum");
            return firstEnd;
        }

        /// <summary>BIN2 first (its length field and CRC16 decide), then BIN; false when neither checks out.</summary>
        private bool TryBracketed(byte[] frame)
        {
            var wantsReply = frame[1] == 0x01;
            var bin2 = new Bin2();
            bool isBin2;
            try { isBin2 = bin2.LoadCommand(frame) && !bin2.ErrorOnLoad; }
            catch (Exception) { isBin2 = false; }
            if (isBin2)
            {
                OnBin2(frame, bin2, wantsReply);
                return true;
            }
            return wantsReply && TryBin(frame);
        }

        private void OnBin2(byte[] frame, Bin2 request, bool wantsReply)
        {
            if (request.IsReply)
            {
                Log("BIN2", frame, "ignored: a reply, not a request");
                return;
            }
            var reply = _device.Memory.Handle(request.Code, request.Data) ?? _device.Handle(request.Code, request.Data);
            if (!wantsReply)
            {
                Log("BIN2", frame, "no reply (1B 02)");
                return;
            }
            var own = request.DS == 0xFF ? (byte)_opt.Address : request.DS;
            var id = (byte)(request.Transaction | 0x40);     // IsReply set, Encrypt clear
            Send("BIN2", frame, Framing.Bin2Frame(request.SS, own, id, reply.Result, reply.Data));
        }

        private bool TryBin(byte[] frame)
        {
            var body = Framing.Slice(frame, 2, frame.Length - 4);
            var hasEsc = Array.IndexOf(body, Framing.Esc) >= 0;
            var unpacked = hasEsc ? Framing.BinUnpack(body) : null;
            var rawOk = Framing.BinCrcOk(body);
            var unpackedOk = unpacked != null && Framing.BinCrcOk(unpacked);
            byte[] request;
            if (unpackedOk && (!rawOk || _packed))
            {
                request = unpacked;
                _packed = true;
            }
            else if (rawOk)
            {
                request = body;
                if (hasEsc || HasZeroRun(body))
                    _packed = false;                         // a packing client would have escaped these
            }
            else
            {
                return false;
            }

            // The registrar's own address is one byte; its frames come zero-packed.
            var wrapped = new Bin(unpackedOk ? unpacked : request, 1);
            if (Transit.IsRegistrar(wrapped.Code, wrapped.Data))
            {
                Send("TRANS", frame, Transit.Registrar(wrapped.DS[0], wrapped.Data, _opt, _device));
                return true;
            }
            var al = ChooseAddressLength(request);
            var bin = new Bin(request, (byte)al);
            var reply = _device.Handle(bin.Code, bin.Data);
            var answer = new Bin { AdressLength = (byte)al };
            answer.DS = bin.SS;
            answer.SS = IsBroadcast(bin.DS) ? AddressBytes(al) : bin.DS;
            answer.Code = reply.Result;
            answer.Data = reply.Data;
            var bodyOut = answer.GetBytes(false, true, false);   // DD SS CODE DATA CRC
            Send(_packed ? "BIN*" : "BIN", frame, Framing.Bracket(0x01, _packed ? Framing.BinPack(bodyOut) : bodyOut));
            return true;
        }

        /// <summary>
        /// The configured address length when the frame is long enough and addressed to all or to
        /// this address with it; else 1 when that fits better; else whichever the length allows.
        /// </summary>
        private int ChooseAddressLength(byte[] body)
        {
            var al = _opt.AddressLength;
            var fits = body.Length >= 2 * al + 2;
            if (al == 1 || (fits && IsMine(body, al)))
                return al;
            if (IsMine(body, 1) || !fits)
                return 1;
            return al;
        }

        private bool IsMine(byte[] body, int al)
        {
            var dd = Framing.Slice(body, 0, al);
            return IsBroadcast(dd) || BitConverter.ToString(dd) == BitConverter.ToString(AddressBytes(al));
        }

        private static bool IsBroadcast(byte[] address)
        {
            return address.Length > 0 && Array.TrueForAll(address, x => x == 0xFF);
        }

        private byte[] AddressBytes(int al)
        {
            var bytes = BitConverter.GetBytes(_opt.Address);   // little-endian
            Array.Resize(ref bytes, al);
            return bytes;
        }

        private static bool HasZeroRun(byte[] body)
        {
            for (var i = 0; i + 2 < body.Length; i++)
                if (body[i] == 0 && body[i + 1] == 0 && body[i + 2] == 0)
                    return true;
            return false;
        }

        // ---- PKU ----

        private void OnPku(byte[] frame)
        {
            var request = new PKU();
            if (!request.FillPKU(frame, true))
            {
                Log("PKU", frame, "dropped: bad checksum");
                return;
            }
            var reply = _device.Handle(request.Code, request.Data);
            var answer = new PKU
            {
                AdrLen = request.AdrLen,
                DestAddress = request.DestAddress,
                Id = request.Id,
                Code = reply.Result,
                Data = reply.Data
            };
            Send("PKU", frame, answer.GetBytes(false));      // HDR 0x80|AL ... CRC8
        }

        // ---- ASCII ----

        private void OnAscii(byte[] frame)
        {
            var text = Encoding.ASCII.GetString(frame);
            var bang = text.IndexOf('!');
            if (bang < 7 || (bang - 1) % 2 != 0 || !IsHex(text.Substring(1, bang - 1))
                || text.Length != bang + 3 || !IsHex(text.Substring(bang + 1)))
            {
                Log("ASCII", frame, "dropped: malformed");
                return;
            }
            var request = new Ascii(frame, 1);
            if (request.ErrorOnLoad || new CS1(request.FullBytes).getResult() != request.CRC[0])
            {
                Log("ASCII", frame, "dropped: bad checksum");
                return;
            }
            var reply = _device.Handle(request.Code, request.Data);
            var answer = new Ascii(new byte[0], 1);
            answer.DestAddress = request.SourceAddress;
            answer.SourceAddress = request.DestAddress == 0xFF ? (byte)_opt.Address : request.DestAddress;
            answer.Code = reply.Result;
            answer.Data = reply.Data;
            Send("ASCII", frame, answer.GetBytes4Send());   // "/" DD SS CODE DATA "!" CS "\r\n"
        }

        private static bool IsHex(string s)
        {
            foreach (var c in s)
                if (!Uri.IsHexDigit(c))
                    return false;
            return s.Length > 0;
        }

        // ---- modem AT dialogue ----

        private void OnModem(string command)
        {
            var cmd = command.Trim().ToUpperInvariant();
            var answer = cmd.StartsWith("ATD", StringComparison.Ordinal) ? "CONNECT 9600" : "OK";
            var bytes = Encoding.ASCII.GetBytes(answer + "\r\n");
            _send(bytes);
            _log?.Invoke(string.Format("{0,-5} rx \"{1}\" | tx \"{2}\\r\\n\"", "AT", command, answer));
        }

        // ---- output ----

        private void Send(string protocol, byte[] request, byte[] reply)
        {
            _send(reply);
            _log?.Invoke(string.Format("{0,-5} rx {1} | tx {2}", protocol, Framing.Hex(request), Framing.Hex(reply)));
        }

        private void Log(string protocol, byte[] request, string what)
        {
            _log?.Invoke(string.Format("{0,-5} rx {1} | {2}", protocol, Framing.Hex(request), what));
        }

        private void FlushSkipped(List<byte> skipped)
        {
            if (skipped.Count == 0)
                return;
            Log("?", skipped.ToArray(), "skipped: no frame starts here");
            skipped.Clear();
        }
    }
}

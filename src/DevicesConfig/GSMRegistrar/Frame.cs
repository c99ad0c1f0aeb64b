/*
 * Reads, edits and writes one frame record with a fixed binary layout: two pause bytes, two ushort
 * timings, a packed control byte, the end-limiter byte, the error-frame index, a response count,
 * the query length and query bytes, then, for each response, its success-frame index, length and
 * body. LoadBytes and GetData walk that layout in the same order, so a field added to one must be
 * added to the other at the same position. The query and the response bodies are edited as text
 * through PrepareString and PrepareBytes, which escape bytes as "$XX". SendFrame copies a Frame by
 * writing it with GetData and reading it back.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System;

namespace DevicesConfig.GSMRegistrar
{
    class Frame
    {
        private byte _powerOffPause;
        public byte PowerOffPause 
        { 
            get { return _powerOffPause; } 
            set { _powerOffPause = value; } 
        }

        private byte _powerOnPause;
        public byte PowerOnPause 
        { 
            get { return _powerOnPause; } 
            set { _powerOnPause = value; } 
        }

        private ushort _timeout4Answer;
        public ushort Timeout4Answer 
        { 
            get { return _timeout4Answer; } 
            set { _timeout4Answer = value; } 
        }
        
        private ushort _afterAnswerPause;
        public ushort AfterAnswerPause 
        { 
            get { return _afterAnswerPause; } 
            set { _afterAnswerPause = value; } 
        }

        /// <summary>
        /// Packs three values: bits 0-4 hold RepeatCount (0 to 31), bit 5 holds UseEndLimiter and
        /// bits 6-7 hold ICTimeout. Each setter keeps the other bits.
        /// </summary>
        private byte _control;
        public byte RepeatCount
        {
            get { return (byte)(_control & 0x1f); }
            set
            {
                // Only the low five bits of the value are kept, so setting 40 (0x28) stores 8.
                _control &= 0xe0;
                _control |= (byte)(value & 0x1f);
            }
        }
        public bool UseEndLimiter 
        {
            get { return ((_control & 0x20) > 0) ? true : false; }
            set
            {
                if (value) _control |= 0x20;
                else _control &= 0xdf;

            }
        }
        public ICTimeouts ICTimeout
        {
            // For example, _control 0xA5 gives (0xA5 & 0xC0) >> 6 = 2.
            get { return (ICTimeouts)((_control & 0xc0) >> 6 & 3); }
            set 
            {
                byte c = (byte)(_control & 0x3F);
                // The value is shifted into bits 6-7 and the cast to byte drops anything above bit
                // 7.
                _control = (byte)(c | (byte)value << 6);
            }
        }

        private byte _endLimiter;

        public byte Number { get; set; }
        
        public string EndLimiter 
        { 
            get 
            {
                // When the flag is clear this returns empty, but _endLimiter is still stored and
                // GetData still writes it.
                if (UseEndLimiter) return _endLimiter.ToString("X2");
                else return string.Empty;
            }
            // If parsing fails, TryParse sets _endLimiter to 0.
            set { byte.TryParse(value, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out _endLimiter); }
        }

        private byte _errorFrame;
        public byte ErrorFrame 
        { 
            get { return _errorFrame; } 
            set 
            {
                // The error-frame index must be greater than this frame's Number, so a value equal
                // to or below it throws.
                if (value <= Number) throw new Exception("Неправильный индекс");
                else _errorFrame = value;
            }
        }
        private byte _lenQuery;
        public byte LenQuery
        { 
            get { return _lenQuery; } 
            set { _lenQuery = value; } 
        }

        private byte[] _query;

        public byte[] Query 
        { 
            get { return _query; } 
            set 
            { 
                _query = value;
                // Keeps the stored length in step with the query. The cast wraps above 255, so a
                // 256-byte query records length 0.
                _lenQuery = (byte)_query.Length;
            } 
        }

        public string QueryString
        {
            get { return PrepareString(_query); }
            set
            {
                _query = PrepareBytes(value);
                _lenQuery = (byte)_query.Length;
            }
        }

        private byte _responseCount;
        public byte ResponseCount 
        { 
            get { return _responseCount; } 
            set { _responseCount = value; } 
        }

        private List<Response> _responses;
        public List<Response> Responses
        { 
            get { return _responses; } 
            set 
            { 
                _responses = value; 
                // GetData writes _responses.Count, not this field, so only LoadBytes and this
                // setter make use of it.
                _responseCount = (byte)_responses.Count;
            } 
        }

        public ushort Length 
        { 
            get 
            { 
                // 11 header bytes plus the query, plus two bytes and a body per response. For
                // example, a 4-byte query and one 3-byte response give 11 + 4 + 5 = 20, the size
                // GetData produces.
                ushort result = (ushort)(3 + 5 + 3 + _query.Length);
                foreach (Response i in _responses)
                {
                    result += (ushort)(i.Length + 2);
                }
                return result;
            } 
        }

        public string ErrorMessage { get; set; }
        public Frame(BinaryReader read)
        {
            // The bool result is dropped. After a failed read, the query and the responses are
            // still non-null, but other fields keep whatever was read before the failure.
            LoadBytes(read);
        }

        public Frame()
        {
            _responses = new List<Response>();
            _query = new byte[0];
            _errorFrame = 255;
        }

        /// <summary>
        /// Returns false when reading throws, such as at the end of the stream.
        /// BinaryReader.ReadBytes returns fewer bytes at the end of the stream without throwing, so
        /// a short query keeps the longer length from the header.
        /// </summary>
        public bool LoadBytes(BinaryReader read)
        {
            try
            {
                _powerOffPause = (byte)read.ReadByte();
                _powerOnPause = (byte)read.ReadByte();
                _timeout4Answer = (ushort)read.ReadUInt16();
                _afterAnswerPause = (ushort)read.ReadUInt16();
                _control = (byte)read.ReadByte();
                _endLimiter = (byte)read.ReadByte();
                _errorFrame = (byte)read.ReadByte();
                _responseCount = (byte)read.ReadByte();
                _lenQuery = (byte)read.ReadByte();
                _query = read.ReadBytes(_lenQuery);
                _responses = new List<Response>();
                for (int i = 0; i < _responseCount; i++)
                {
                    Response qr = new Response();
                    qr.SuccessFrame = read.ReadByte();
                    qr.Length = read.ReadByte();
                    qr.Body = read.ReadBytes(qr.Length);
                    _responses.Add(qr);
                }
            }
            catch
            {
                // When constructed from a reader, these fields are still null until read, so they
                // are replaced with empty values.
                if (_query == null) _query = new byte[0];
                if (_responses == null) _responses = new List<Response>();
                return false;
            }
            return true;
        }

        internal static string PrepareString(byte[] value)
        {
            List<char> bytes = new List<char>();
            // A null input gives an empty string.
            if (value == null) value = new byte[0];
            for (int i = 0; i < value.Length; i++)
            {
                // Bytes outside printable ASCII become '$' plus two hex digits, e.g. 0x0D gives
                // "$0D". A literal '$' byte is escaped too, as "$24".
                if (value[i] < 0x20 || value[i] > 0x7e || value[i] == 0x24)
                {
                    bytes.Add('$');
                    bytes.AddRange(value[i].ToString("X2"));
                }
                else
                {
                    bytes.Add(Encoding.ASCII.GetChars(value, i, 1)[0]);
                }
            }
            return new string(bytes.ToArray());
        }

        internal static byte[] PrepareBytes(string value)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '$')
                {
                    i++;
                    // "$" must be followed by two hex digits. "$0D" adds 0x0D, and "A$24" gives
                    // 0x41, 0x24. Anything shorter or not hex throws.
                    byte num = byte.Parse(value[i].ToString() + value[i + 1].ToString(), NumberStyles.HexNumber);
                    bytes.Add(num);
                    i++;
                }
                else
                {
                    // Other characters are cast straight to byte, so a character above 0xFF keeps
                    // only its low byte.
                    bytes.Add((byte)value[i]);
                }
            }
            return bytes.ToArray();
        }

        internal byte[] GetData()
        {
            // The writer is disposed before ToArray, so all data is flushed. The ushort fields go
            // out little-endian, as BinaryWriter writes them.
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter write = new BinaryWriter(stream))
                {
                    write.Write(_powerOffPause);
                    write.Write(_powerOnPause);
                    write.Write(_timeout4Answer);
                    write.Write(_afterAnswerPause);
                    write.Write(_control);
                    write.Write(_endLimiter);
                    write.Write(_errorFrame);
                    write.Write((byte)_responses.Count);
                    write.Write(_lenQuery);
                    write.Write(_query);
                    foreach (Response i in _responses)
                    {
                        write.Write(i.SuccessFrame);
                        write.Write(i.Length);
                        write.Write(i.Body);
                    }
                }
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// Frame of the send group of a dispatch, marked as the cycle's begin, end or data frame.
    /// </summary>
    class SendFrame : Frame
    {
        /// <summary>
        /// Mode is not part of the byte image, so a copy made from a Frame starts with the default
        /// Mode.
        /// </summary>
        public ModeSendFrame Mode { get; set; }

        public SendFrame()
        {
        }

        /// <summary>
        /// Copies the frame through its byte image, so every stored field is kept.
        /// </summary>
        public SendFrame(Frame frame) : base(new BinaryReader(new MemoryStream(frame.GetData())))
        {
            // Number is not in the byte image, so it is copied separately. ErrorMessage is not
            // copied.
            Number = frame.Number;
        }
    }

    /// <summary>
    /// Holds one expected response: the index of the frame to go to on success, and the body bytes.
    /// Length is derived from Body rather than stored.
    /// </summary>
    class Response
    {
        public byte SuccessFrame { get; set; }

        public byte[] Body;

        public byte Length
        {
            get
            {
                if (Body != null)
                    return (byte)Body.Length;
                return 0;
            }
            set
            {
                // Setting Length on a null body creates zeroed bytes. On an existing body,
                // Array.Resize cuts the end off or pads with zeros, so LoadBytes sizes the body
                // before replacing it.
                if (Body == null)
                    Body = new byte[value];
                else
                    Array.Resize(ref Body, value);
            }
        }

        public string BodyString
        {
            get
            {
                if (Length != 0)
                    return Frame.PrepareString(Body);
                else
                    return "";
            }
            // A null or empty string gives an empty body, so Length reads 0.
            set { Body = string.IsNullOrEmpty(value) ? new byte[0] : Frame.PrepareBytes(value); }

        }

        public Response()
        {
            // 0xff is also the error-frame default in the parameterless Frame constructor.
            SuccessFrame = 0xff;
            Length = 0;
        }
    }
}

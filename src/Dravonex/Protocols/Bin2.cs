/*
 * Builds and parses BIN2 frames. Each frame has destination, source, an id byte and a command
 * code, then a 2-byte length, an optional payload and a 2-byte ModbusCRC16, all byte-stuffed and
 * enclosed in 1B 01 or 1B 02 ... 1B 00. GetBytes4Send advances the transaction and serializes
 * through GetByteCommand; CheckAnswer scans received bytes for a bracketed frame, parses it with
 * LoadCommand and matches it to this request. The id byte packs a 6-bit transaction number with
 * reply and encryption flags, and a static counter carries the last transaction across all
 * instances. When the encryption flag is set, the payload goes through a salted keystream derived
 * from CryptoKey.
 */
namespace Dravonex.Protocols
{
    using Dravonex.Checksums;
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;

    public class Bin2 : IDravonexProtocol
    {
        /// <summary>
        /// Number of consecutive transaction numbers CheckAnswer accepts, counted from this
        /// request's number.
        /// </summary>
        private byte _AnswerCount = 1;
        private byte[] _bytes;
        private byte _code;
        /// <summary>
        /// Last transaction number written through Transaction, shared by every instance; new
        /// instances and Clear start from it, so numbering continues across objects.
        /// </summary>
        private static byte transact;
        private ushort _crc;
        private string _cryptokey;
        private byte[] _data = new byte[0];
        private byte _ds;
        /// <summary>
        /// Bits 0-5 hold the transaction, bit 6 the reply flag and bit 7 the encryption flag.
        /// </summary>
        private byte _id;
        /// <summary>
        /// Set from the received length while loading; serialization and GetCrc take the length
        /// from _data instead.
        /// </summary>
        private ushort _len;
        private byte _ss;

        public Bin2()
        {
            // Takes the shared transaction number with both flag bits clear.
            this._id = transact;
        }

        /// <summary>
        /// With escape true, inserts 0x53 after a 0x1B that precedes 0x00, 0x01, 0x02 or 0x53, so
        /// bracket pairs cannot occur inside a frame: 1B 01 becomes 1B 53 01. With escape false, a
        /// 0x53 that follows 0x1B is dropped.
        /// </summary>
        private byte[] ByteStaff(byte[] buffer, bool escape = false)
        {
            byte previous;
            List<byte> list = new List<byte>();
            if (escape)
            {
                byte cur = 0;
                byte prev = 0;
                for (int i = 0; i < buffer.Length; i++)
                {
                    prev = cur;
                    cur = buffer[i];
                    // prev tracks input bytes, not output, so an inserted 0x53 never triggers a
                    // second insertion; 1B 53 becomes 1B 53 53.
                    if ((prev == 0x1b) && ((cur < 3) || (cur == 0x53)))
                    {
                        list.Add(0x53);
                    }
                    list.Add(cur);
                }
            }
            else
            {
                previous = 0;
                byte cur = 0;
                for (int j = 0; j < buffer.Length; j++)
                {
                    previous = cur;
                    cur = buffer[j];
                    // The 0x53 is skipped and the byte after it is kept as data, so 1B 53 53
                    // yields 1B 53.
                    if ((previous == 0x1b) && (cur == 0x53))
                    {
                        j++;
                        cur = buffer[j];
                    }
                    list.Add(cur);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Resets the header, payload and answer window for reuse; CryptoKey and FullBytes are left
        /// as they are, so LoadCommand can still decrypt after calling this.
        /// </summary>
        public void Clear()
        {
            this._code = 0;
            this._ss = 0;
            this._ds = 0;
            this._len = 0;
            this._crc = 0;
            this._data = new byte[0];
            this._id = transact;
            this._AnswerCount = 1;
        }

        /// <summary>
        /// Returns the first reply in buffer that matches this request. Each candidate runs from 1B
        /// 01 or 1B 02 to the next 1B 00 and is parsed into a new Bin2 that shares this CryptoKey.
        /// start_index and length locate the match in buffer, brackets included. Frames that fail
        /// to parse or do not match are skipped, and the scan resumes after their closing bracket.
        /// </summary>
        public bool CheckAnswer(byte[] buffer, out int start_index, out int length, out IDravonexProtocol answer, bool AnotherNet = false, int destAdr = -1)
        {
            bool found = false;
            length = start_index = 0;
            answer = null;
            if (buffer != null)
            {
                for (int i = 0; i < buffer.Length; )
                {
                    byte prev;
                    bool bracketFound = false;
                    byte cur = 0;
                    while (i < buffer.Length)
                    {
                        byte before = cur;
                        cur = buffer[i];
                        i++;
                        if ((before == 0x1b) && ((cur == 1) || (cur == 2)))
                        {
                            bracketFound = true;
                            break;
                        }
                    }
                    if (bracketFound)
                    {
                        bracketFound = false;
                        // i is already past the 01/02 byte, so start moves back two bytes to the
                        // 0x1B of the opening bracket.
                        int start = i - 2;
                        while (i < buffer.Length)
                        {
                            prev = cur;
                            cur = buffer[i];
                            // GetByteCommand's stuffing keeps 1B 00 out of the body, so the first
                            // one found closes the frame.
                            if ((prev == 0x1b) && (cur == 0))
                            {
                                bracketFound = true;
                                i++;
                                break;
                            }
                            i++;
                        }
                        if (bracketFound)
                        {
                            int end = i;
                            byte[] frame = new byte[end - start];
                            Array.Copy(buffer, start, frame, 0, end - start);
                            Bin2 reply = new Bin2
                            {
                                CryptoKey = this.CryptoKey
                            };
                            reply.LoadCommand(frame);
                            // A frame is accepted when it loaded cleanly, carries the reply flag
                            // and has a transaction in [Transaction, Transaction + _AnswerCount);
                            // with 10 and 3, replies 10, 11 and 12 match. Its source must also
                            // equal this DS, or DS must be 0xFF to accept any source, or
                            // AnotherNet must be set with destAdr negative or equal to the reply's
                            // source.
                            if ((!reply.ErrorOnLoad && (reply.IsReply && ((reply.Transaction >= this.Transaction) && (reply.Transaction < (this.Transaction + this._AnswerCount))))) && ((this.DS == 0xff) || ((reply.SS == this.DS) || (AnotherNet && ((destAdr < 0) || (destAdr == reply.SS))))))
                            {
                                answer = reply;
                                start_index = start;
                                length = end - start;
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Compares the Crc that LoadCommand stored with one recomputed from the current fields;
        /// once an encrypted payload has been decoded, the two cover different bytes.
        /// </summary>
        public bool CheckCrc()
        {
            return (this.Crc == this.GetCrc());
        }

        /// <summary>
        /// Encrypts dat in place with an RC4-style keystream and returns four random salt bytes
        /// followed by the ciphertext, so the result is four bytes longer than the input. The key
        /// schedule is seeded from pjw_32 over the salt and CryptoKey, so each call gets a fresh
        /// keystream.
        /// </summary>
        private byte[] coder(byte[] dat)
        {
            byte[] salt = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            byte[] seed = this.pjw_32(salt);
            byte[] state = new byte[0x100];
            int seedIndex = 0;
            int mix = 0;
            for (int i = 0; i < state.Length; i++)
            {
                state[i] = (byte) i;
            }
            // Key schedule: starting from the identity permutation, each position is swapped with
            // one picked by the running sum of seed and state bytes, cycling through the four seed
            // bytes.
            for (int j = 0; j < 0x100; j++)
            {
                mix = (seed[seedIndex] + state[j] + mix) % 0x100;
                byte[] swapped = swap_byte(state[j], state[mix]);
                state[mix] = swapped[1];
                state[j] = swapped[0];
                seedIndex = (seedIndex + 1) % seed.Length;
            }
            int index = 0;
            int x = 0;
            int y = 0;
            // Each byte is XORed with the next keystream byte; running the same keystream again
            // restores it, which deCoder relies on.
            for (int k = 0; k < dat.Length; k++)
            {
                x = (x + 1) % 0x100;
                y = (state[x] + y) % 0x100;
                byte[] swapped = swap_byte(state[x], state[y]);
                state[x] = swapped[0];
                state[y] = swapped[1];
                index = (state[x] + state[y]) % 0x100;
                dat[k] = (byte) (dat[k] ^ state[index]);
            }
            byte[] result = new byte[salt.Length + dat.Length];
            for (int m = 0; m < result.Length; m++)
            {
                if (m < 4)
                {
                    result[m] = salt[m];
                }
                else
                {
                    result[m] = dat[m - 4];
                }
            }
            return result;
        }

        /// <summary>
        /// Inverse of coder: it splits off the 4-byte salt, rebuilds the same keystream from the
        /// salt and CryptoKey, and XORs the rest. Input shorter than four bytes throws, which
        /// LoadCommand turns into ErrorOnLoad.
        /// </summary>
        private byte[] deCoder(byte[] fullDat)
        {
            byte[] salt = new byte[] { fullDat[0], fullDat[1], fullDat[2], fullDat[3] };
            byte[] payload = new byte[fullDat.Length - 4];
            for (int i = 4; i < fullDat.Length; i++)
            {
                payload[i - 4] = fullDat[i];
            }
            byte[] seed = this.pjw_32(salt);
            byte[] state = new byte[0x100];
            int seedIndex = 0;
            int mix = 0;
            for (int j = 0; j < 0x100; j++)
            {
                state[j] = (byte) j;
            }
            for (int k = 0; k < 0x100; k++)
            {
                mix = (seed[seedIndex] + state[k] + mix) % 0x100;
                byte[] swapped = swap_byte(state[k], state[mix]);
                state[mix] = swapped[1];
                state[k] = swapped[0];
                seedIndex = (seedIndex + 1) % seed.Length;
            }
            int index = 0;
            int x = 0;
            int y = 0;
            for (int m = 0; m < payload.Length; m++)
            {
                x = (x + 1) % 0x100;
                y = (state[x] + y) % 0x100;
                byte[] swapped = swap_byte(state[x], state[y]);
                state[x] = swapped[0];
                state[y] = swapped[1];
                index = (state[x] + state[y]) % 0x100;
                payload[m] = (byte) (payload[m] ^ state[index]);
            }
            return payload;
        }

        public byte[] Get2(byte[] k)
        {
            return this.pjw_32(k);
        }

        /// <summary>
        /// Checksums the unstuffed fields with ModbusCRC16: DS, SS, id, code, the 2-byte length
        /// from Len, then the payload; brackets and stuffing bytes are not covered.
        /// </summary>
        public ushort GetCrc()
        {
            ModbusCRC16 rc = new ModbusCRC16();
            rc.putByte(this._ds);
            rc.putByte(this._ss);
            rc.putByte(this._id);
            rc.putByte(this._code);
            // Len reads _data.Length, so when _data holds ciphertext the length includes the four
            // salt bytes, matching what GetByteCommand writes.
            rc.putBytes(BitConverter.GetBytes(this.Len));
            if (this._data != null)
            {
                rc.putBytes(this._data);
            }
            return rc.getResult();
        }

        /// <summary>
        /// Serializes in this order: header, length, payload, CRC, byte stuffing, then the brackets
        /// 1B 01 (1B 02 when withoutAnswer) and 1B 00, which are added after stuffing so they stay
        /// unescaped. For DS 01, SS 02, id 05, code 03 and no data, the body is 01 02 05 03 00 00
        /// plus two CRC bytes.
        /// </summary>
        public byte[] GetByteCommand(bool withBrkt = true, bool withCRC = true, bool withoutAnswer = false)
        {
            List<byte> list = new List<byte>();
            // The reply flag is always cleared, so serializing a loaded reply turns it into a
            // request.
            this.IsReply = false;
            list.Add(this._ds);
            list.Add(this._ss);
            list.Add(this._id);
            list.Add(this._code);
            if ((this._data != null) && (this._data.Length > 0))
            {
                // Encryption works on a clone, so _data keeps the plaintext and each call gets a
                // new salt; the written length counts the four salt bytes.
                byte[] payload = this.Encrypt ? this.coder((byte[]) this._data.Clone()) : this._data;
                list.AddRange(BitConverter.GetBytes((ushort) payload.Length));
                list.AddRange(payload);
            }
            else
            {
                // A null or empty payload makes Len 0, so only 00 00 is written.
                list.AddRange(BitConverter.GetBytes(this.Len));
            }
            if (withCRC)
            {
                // The CRC covers exactly the unstuffed bytes listed so far and is appended in
                // BitConverter byte order.
                list.AddRange(BitConverter.GetBytes(new ModbusCRC16(list.ToArray()).getResult()));
            }
            list = new List<byte>(this.ByteStaff(list.ToArray(), true));
            if (withBrkt)
            {
                if (withoutAnswer)
                {
                    list.InsertRange(0, new byte[] { 0x1b, 2 });
                }
                else
                {
                    list.InsertRange(0, new byte[] { 0x1b, 1 });
                }
                list.AddRange(new byte[] { 0x1b, 0 });
            }
            return list.ToArray();
        }

        /// <summary>Frame with the opening (1B 01) and closing (1B 00) brackets and byte stuffing each on demand.</summary>
        public byte[] GetByteCommand(bool start, bool stop, bool escaped, bool withCRC = true)
        {
            // With two arguments only the first overload applies, giving an unbracketed frame;
            // when escaped is false, the stuffing it applied is undone.
            List<byte> list = new List<byte>(escaped ? this.GetByteCommand(false, withCRC) : this.ByteStaff(this.GetByteCommand(false, withCRC), false));
            if (start) list.InsertRange(0, new byte[] { 0x1b, 1 });
            if (stop) list.AddRange(new byte[] { 0x1b, 0 });
            return list.ToArray();
        }

        /// <summary>
        /// Stores the answer window for CheckAnswer (answer_count is cast to byte), advances the
        /// 6-bit transaction so that 63 wraps to 0 through the setter's mask and the shared counter
        /// follows, and returns the bracketed, stuffed frame with CRC.
        /// </summary>
        public byte[] GetBytes4Send(bool byte_staffing = true, int answer_count = 1, bool withoutAnswer = false)
        {
            this._AnswerCount = (byte) answer_count;
            this.Transaction++;
            // Both overloads accept three bools; C# picks the first because it needs no default
            // argument, so these are withBrkt, withCRC and withoutAnswer.
            return this.GetByteCommand(true, true, withoutAnswer);
        }

        public byte[] GetBytes4Send(bool byte_staffing = true)
        {
            return this.GetBytes4Send(byte_staffing, 1, false);
        }
        public byte[] GetBytes4Send()
        {
            return this.GetBytes4Send(true, 1, false);
        }
        private bool NeedCryptoCom(byte def_command)
        {
            byte[] array = new byte[] { 0xa1, 3, 4, 10, 0x44 };
            return (Array.IndexOf<byte>(array, def_command) == -1);
        }

        /// <summary>
        /// Parses a frame, bracketed or bare, into this instance: unstuffs it, keeps that in
        /// FullBytes, strips brackets, checks length and CRC, then decrypts when the loaded id byte
        /// has the encryption flag. Any failure, including a thrown exception, sets ErrorOnLoad and
        /// returns false.
        /// </summary>
        public bool LoadCommand(byte[] buffer)
        {
            this.Clear();
            try
            {
                if (buffer == null)
                {
                    this.ErrorOnLoad = true;
                    return false;
                }
                byte[] frame = this.ByteStaff(buffer, false);
                this.FullBytes = frame;
                int pos = 0;
                if (((frame.Length > 4) && (frame[0] == 0x1b)) && ((frame[1] == 1) || (frame[1] == 2)))
                {
                    pos = 2;
                    byte[] body = new byte[frame.Length - 4];
                    // The last two bytes are dropped as the closing bracket, then the bytes
                    // between the brackets are copied, so a 12-byte frame leaves 8.
                    Array.Resize<byte>(ref frame, frame.Length - 2);
                    Array.Copy(frame, pos, body, 0, frame.Length - 2);
                    frame = body;
                    pos = 0;
                }
                // Eight bytes is the minimum: 4 header bytes, 2 length bytes and 2 CRC bytes with
                // no payload.
                if (frame.Length < 8)
                {
                    this.ErrorOnLoad = true;
                    return false;
                }
                this._ds = frame[pos++];
                this._ss = frame[pos++];
                this._id = frame[pos++];
                this._code = frame[pos++];
                if (frame.Length < (pos + 2))
                {
                    this.ErrorOnLoad = true;
                    return false;
                }
                this._len = BitConverter.ToUInt16(frame, pos);
                pos += 2;
                // The declared length must account for every remaining byte exactly: with _len 3
                // the frame must be 6 + 3 + 2 = 11 bytes.
                if (frame.Length != ((pos + this._len) + 2))
                {
                    this.ErrorOnLoad = true;
                    return false;
                }
                this._data = new byte[this._len];
                if (this._len > 0)
                {
                    System.Array.Copy(frame, pos, this._data, 0, _len);
                }
                pos += this._len;
                // Computed before decryption because the sender's CRC covers the encrypted payload
                // and its length.
                ushort crc = this.GetCrc();
                if (frame.Length < (pos + 2))
                {
                    this._crc = 0;
                    this.ErrorOnLoad = true;
                    return false;
                }
                this._crc = BitConverter.ToUInt16(frame, pos);
                if (this._crc != crc)
                {
                    this.ErrorOnLoad = true;
                    return false;
                }
                if (this.Encrypt && this._data.Length > 0)
                {
                    this._data = this.deCoder(this._data);
                }
                // After decoding, this is the plaintext length, four less than the length on the
                // wire.
                this._len = (ushort)_data.Length;
                return true;
            }
            catch
            {
                this.ErrorOnLoad = true;
                return false;
            }
        }

        /// <summary>
        /// Derives four seed bytes. CryptoKey is read as hex pairs, then the four input bytes and
        /// the first four key bytes in reverse order are folded into a 32-bit hash, which is
        /// rotated left 9 bits before each byte is added. Inputs 01 02 give 1, then 512 + 2 = 514.
        /// A null CryptoKey or one shorter than 8 hex digits throws.
        /// </summary>
        private byte[] pjw_32(byte[] key)
        {
            byte[] cryptoKey = new byte[this.CryptoKey.Length / 2];
            for (int j = 0; j < cryptoKey.Length; j++)
            {
                cryptoKey[j] = Convert.ToByte(this.CryptoKey.Substring(j * 2, 2), 0x10);
            }
            byte[] input = new byte[] { key[0], key[1], key[2], key[3], cryptoKey[3], cryptoKey[2], cryptoKey[1], cryptoKey[0] };
            uint hash = 0;
            int bits = 0x20;
            for (int i = 0; i < input.Length; i++)
            {
                hash = input[i] + ((hash << 9) | (hash >> (bits - 9)));
            }
            return BitConverter.GetBytes(hash);
        }
        /// <summary>
        /// Returns the pair reversed; callers write element 0 to the first slot and element 1 to
        /// the second, which exchanges two state entries.
        /// </summary>
        internal static byte[] swap_byte(byte a, byte b)
        {
            byte num = a;
            a = b;
            b = num;
            return new byte[] { a, b };
        }

        public byte DS
        {
            get
            {
                return this._ds;
            }
            set
            {
                this._ds = value;
            }
        }

        public byte SS
        {
            get
            {
                return this._ss;
            }
            set
            {
                this._ss = value;
            }
        }

        public string CryptoKey
        {
            get
            {
                return this._cryptokey;
            }
            set
            {
                this._cryptokey = value;
            }
        }

        /// <summary>
        /// The setter keeps both flag bits, masks the value to 6 bits (70 becomes 6) and also
        /// stores it in the shared counter.
        /// </summary>
        public byte Transaction
        {
            get
            {
                return (byte) (this._id & 0x3f);
            }
            set
            {
                this._id = (byte) (this._id & 0xc0);
                byte num = (byte) (value & 0x3f);
                transact = num;
                this._id = (byte) (this._id | num);
            }
        }

        /// <summary>
        /// CheckAnswer accepts only frames with this bit set, while GetByteCommand always clears
        /// it.
        /// </summary>
        public bool IsReply
        {
            get
            {
                return (this._id & 0x40) > 0;
            }
            set
            {
                if (value)
                {
                    this._id = (byte) (this._id | 0x40);
                }
                else
                {
                    this._id = (byte) (this._id & 0xbf);
                }
            }
        }

        /// <summary>
        /// This bit travels in the id byte, so LoadCommand decides whether to decrypt from the
        /// received frame, and GetByteCommand encrypts non-empty payloads when it is set.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                return (this._id & 0x80) > 0;
            }
            set
            {
                if (value)
                {
                    this._id = (byte) (this._id | 0x80);
                }
                else
                {
                    this._id = (byte) (this._id & 0x7f);
                }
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

        /// <summary>
        /// The getter returns the payload length, or 0 when _data is null. The setter truncates or
        /// zero-pads _data, and replaces it with a zeroed array when _data is null or the new
        /// length is 0.
        /// </summary>
        public ushort Len
        {
            get
            {
                return (this._data != null) ? ((ushort) this._data.Length) : ((ushort) 0);
            }
            set
            {
                this._len = value;
                if ((this._data == null) || (this._len == 0))
                {
                    this._data = new byte[this._len];
                }
                else
                {
                    Array.Resize<byte>(ref this._data, this._len);
                }
            }
        }

        /// <summary>
        /// May be null; Len, GetCrc and GetByteCommand then treat the payload as empty.
        /// </summary>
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

        /// <summary>
        /// The CRC read by LoadCommand; 0 for a command that was built rather than loaded.
        /// </summary>
        public ushort Crc
        {
            get
            {
                return this._crc;
            }
        }

        public ProtocolType Protocol
        {
            get
            {
                return ProtocolType.BIN2;
            }
        }
        /// <summary>
        /// Addresses are one byte, so only the low byte of value is kept: 0x1234 becomes 0x34.
        /// </summary>
        public ulong DestAddress
        {
            get
            {
                return this.DS;
            }
            set
            {
                this.DS = (byte) value;
            }
        }

        public ulong SourceAddress
        {
            get
            {
                return this.SS;
            }
            set
            {
                this.SS = (byte) value;
            }
        }

        public byte[] CRC
        {
            get
            {
                return BitConverter.GetBytes(this.Crc);
            }
        }

        /// <summary>
        /// The received frame after unstuffing, brackets still present; set only by LoadCommand.
        /// </summary>
        public byte[] FullBytes
        {
            get
            {
                return this._bytes;
            }
            private set
            {
                this._bytes = value;
            }
        }

        public bool ErrorOnLoad { get; private set; }

        public byte AdressLength
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Serializes and reparses this instance. Because GetByteCommand clears the reply flag and
        /// encrypts with a new salt, the result is a request whose payload round-trips; CryptoKey
        /// survives because Clear leaves it.
        /// </summary>
        public void Refresh()
        {
            this.LoadCommand(this.GetByteCommand(true, true, false));
        }
    }
}

namespace Dravonex.Protocols
{
    using Dravonex.Checksums;
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;

    public class Bin2 : IDravonexProtocol
    {
        private byte _AnswerCount = 1;
        private byte[] _bytes;
        private byte _code;
        private static byte transact;
        private ushort _crc;
        private string _cryptokey;
        private byte[] _data = new byte[0];
        private byte _ds;
        private byte _id;
        private ushort _len;
        private byte _ss;

        public Bin2()
        {
            this._id = transact;
        }

        private byte[] ByteStaff(byte[] buffer, bool On = false)
        {
            byte num3;
            List<byte> list = new List<byte>();
            if (On)
            {
                byte num = 0;
                byte num2 = 0;
                for (int i = 0; i < buffer.Length; i++)
                {
                    num2 = num;
                    num = buffer[i];
                    if ((num2 == 0x1b) && ((num < 3) || (num == 0x53)))
                    {
                        list.Add(0x53);
                    }
                    list.Add(num);
                }
            }
            else
            {
                num3 = 0;
                byte item = 0;
                for (int j = 0; j < buffer.Length; j++)
                {
                    num3 = item;
                    item = buffer[j];
                    if ((num3 == 0x1b) && (item == 0x53))
                    {
                        j++;
                        item = buffer[j];
                    }
                    list.Add(item);
                }
            }
            return list.ToArray();
        }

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

        public bool CheckAnswer(byte[] buffer, out int start_index, out int length, out IDravonexProtocol answer, bool AnotherNet = false, int destAdr = -1)
        {
            bool flag = false;
            length = start_index = 0;
            answer = null;
            if (buffer != null)
            {
                for (int i = 0; i < buffer.Length; )
                {
                    byte num4;
                    bool flag2 = false;
                    byte num2 = 0;
                    while (i < buffer.Length)
                    {
                        byte num3 = num2;
                        num2 = buffer[i];
                        i++;
                        if ((num3 == 0x1b) && ((num2 == 1) || (num2 == 2)))
                        {
                            flag2 = true;
                            break;
                        }
                    }
                    if (flag2)
                    {
                        flag2 = false;
                        int index = i - 2;
                        while (i < buffer.Length)
                        {
                            num4 = num2;
                            num2 = buffer[i];
                            if ((num4 == 0x1b) && (num2 == 0))
                            {
                                flag2 = true;
                                i++;
                                break;
                            }
                            i++;
                        }
                        if (flag2)
                        {
                            int num5 = i;
                            byte[] buffer2 = new byte[num5 - index];
                            Array.Copy(buffer, index, buffer2, 0, num5 - index);
                            Bin2 bin = new Bin2
                            {
                                CryptoKey = this.CryptoKey
                            };
                            bin.LoadCommand(buffer2);
                            if ((!bin.ErrorOnLoad && (bin.IsReply && ((bin.Transaction >= this.Transaction) && (bin.Transaction < (this.Transaction + this._AnswerCount))))) && ((this.DS == 0xff) || ((bin.SS == this.DS) || (AnotherNet && ((destAdr < 0) || (destAdr == bin.SS))))))
                            {
                                answer = bin;
                                start_index = index;
                                length = num5 - index;
                                flag = true;
                                break;
                            }
                        }
                    }
                }
            }
            return flag;
        }

        public bool CheckCrc()
        {
            return (this.Crc == this.GetCrc());
        }

        private byte[] coder(byte[] dat)
        {
            byte[] array = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(array);
            }
            byte[] buffer9 = this.pjw_32(array);
            byte[] key = new byte[0x100];
            int num2 = 0;
            int num = 0;
            for (int i = 0; i < key.Length; i++)
            {
                key[i] = (byte) i;
            }
            for (int j = 0; j < 0x100; j++)
            {
                num = (buffer9[num2] + key[j] + num) % 0x100;
                byte[] swapped = swap_byte(key[j], key[num]);
                key[num] = swapped[1];
                key[j] = swapped[0];
                num2 = (num2 + 1) % buffer9.Length;
            }
            int index = 0;
            int num3 = 0;
            int num4 = 0;
            int num5 = 0;
            for (int k = 0; k < dat.Length; k++)
            {
                num3 = (num3 + 1) % 0x100;
                num4 = (key[num3] + num4) % 0x100;
                byte[] swapped = swap_byte(key[num3], key[num4]);
                key[num3] = swapped[0];
                key[num4] = swapped[1];
                index = (key[num3] + key[num4]) % 0x100;
                int num11 = num5;
                dat[num11] = (byte) (dat[num11] ^ key[index]);
                num5++;
            }
            byte[] buffer2 = new byte[array.Length + dat.Length];
            for (int m = 0; m < buffer2.Length; m++)
            {
                if (m < 4)
                {
                    buffer2[m] = array[m];
                }
                else
                {
                    buffer2[m] = dat[m - 4];
                }
            }
            return buffer2;
        }

        private byte[] deCoder(byte[] fullDat)
        {
            byte[] a = new byte[] { fullDat[0], fullDat[1], fullDat[2], fullDat[3] };
            byte[] buffer2 = new byte[fullDat.Length - 4];
            for (int i = 4; i < fullDat.Length; i++)
            {
                buffer2[i - 4] = fullDat[i];
            }
            byte[] buffer6 = this.pjw_32(a);
            byte[] buffer = new byte[0x100];
            int num2 = 0;
            int num = 0;
            for (int j = 0; j < 0x100; j++)
            {
                buffer[j] = (byte) j;
            }
            for (int k = 0; k < 0x100; k++)
            {
                num = (buffer6[num2] + buffer[k] + num) % 0x100;
                byte[] swapped = swap_byte(buffer[k], buffer[num]);
                buffer[num] = swapped[1];
                buffer[k] = swapped[0];
                num2 = (num2 + 1) % buffer6.Length;
            }
            int index = 0;
            int num3 = 0;
            int num4 = 0;
            int num5 = 0;
            for (int m = 0; m < buffer2.Length; m++)
            {
                num3 = (num3 + 1) % 0x100;
                num4 = (buffer[num3] + num4) % 0x100;
                byte[] swapped = swap_byte(buffer[num3], buffer[num4]);
                buffer[num3] = swapped[0];
                buffer[num4] = swapped[1];
                index = (buffer[num3] + buffer[num4]) % 0x100;
                int num11 = num5;
                buffer2[num11] = (byte) (buffer2[num11] ^ buffer[index]);
                num5++;
            }
            return buffer2;
        }

        public byte[] Get2(byte[] k)
        {
            return this.pjw_32(k);
        }

        public ushort GetCrc()
        {
            ModbusCRC16 rc = new ModbusCRC16();
            rc.putByte(this._ds);
            rc.putByte(this._ss);
            rc.putByte(this._id);
            rc.putByte(this._code);
            rc.putBytes(BitConverter.GetBytes(this.Len));
            if (this._data != null)
            {
                rc.putBytes(this._data);
            }
            return rc.getResult();
        }

        public byte[] GetByteCommand(bool withBrkt = true, bool withCRC = true, bool withoutAnswer = false)
        {
            List<byte> list = new List<byte>();
            this.IsReply = false;
            list.Add(this._ds);
            list.Add(this._ss);
            list.Add(this._id);
            list.Add(this._code);
            if ((this._data != null) && (this._data.Length > 0))
            {
                byte[] payload = this.Encrypt ? this.coder((byte[]) this._data.Clone()) : this._data;
                list.AddRange(BitConverter.GetBytes((ushort) payload.Length));
                list.AddRange(payload);
            }
            else
            {
                list.AddRange(BitConverter.GetBytes(this.Len));
            }
            if (withCRC)
            {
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
            List<byte> list = new List<byte>(escaped ? this.GetByteCommand(false, withCRC) : this.ByteStaff(this.GetByteCommand(false, withCRC), false));
            if (start) list.InsertRange(0, new byte[] { 0x1b, 1 });
            if (stop) list.AddRange(new byte[] { 0x1b, 0 });
            return list.ToArray();
        }

        public byte[] GetBytes4Send(bool byte_staffing = true, int answer_count = 1, bool withoutAnswer = false)
        {
            this._AnswerCount = (byte) answer_count;
            this.Transaction++;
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
                byte[] destinationArray = this.ByteStaff(buffer, false);
                this.FullBytes = destinationArray;
                int sourceIndex = 0;
                if (((destinationArray.Length > 4) && (destinationArray[0] == 0x1b)) && ((destinationArray[1] == 1) || (destinationArray[1] == 2)))
                {
                    sourceIndex = 2;
                    byte[] sourceArray = new byte[destinationArray.Length - 4];
                    Array.Resize<byte>(ref destinationArray, destinationArray.Length - 2);
                    Array.Copy(destinationArray, sourceIndex, sourceArray, 0, destinationArray.Length - 2);
                    destinationArray = sourceArray;
                    sourceIndex = 0;
                }
                if (destinationArray.Length < 8)
                {
                    this.ErrorOnLoad = true;
                    return false;
                }
                this._ds = destinationArray[sourceIndex++];
                this._ss = destinationArray[sourceIndex++];
                this._id = destinationArray[sourceIndex++];
                this._code = destinationArray[sourceIndex++];
                if (destinationArray.Length < (sourceIndex + 2))
                {
                    this.ErrorOnLoad = true;
                    return false;
                }
                this._len = BitConverter.ToUInt16(destinationArray, sourceIndex);
                sourceIndex += 2;
                if (destinationArray.Length != ((sourceIndex + this._len) + 2))
                {
                    this.ErrorOnLoad = true;
                    return false;
                }
                this._data = new byte[this._len];
                if (this._len > 0)
                {
                    System.Array.Copy(destinationArray, sourceIndex, this._data, 0, _len);
                }
                sourceIndex += this._len;
                ushort crc = this.GetCrc();
                if (destinationArray.Length < (sourceIndex + 2))
                {
                    this._crc = 0;
                    this.ErrorOnLoad = true;
                    return false;
                }
                this._crc = BitConverter.ToUInt16(destinationArray, sourceIndex);
                if (this._crc != crc)
                {
                    this.ErrorOnLoad = true;
                    return false;
                }
                if (this.Encrypt && this._data.Length > 0)
                {
                    this._data = this.deCoder(this._data);
                }
                this._len = (ushort)_data.Length;
                return true;
            }
            catch
            {
                this.ErrorOnLoad = true;
                return false;
            }
        }

        private byte[] pjw_32(byte[] key)
        {
            byte[] buffer4 = new byte[0];
            byte[] buffer = new byte[0];
            int num2 = 0;
            byte[] a = new byte[this.CryptoKey.Length / 2];
            for (int j = 0; j < a.Length; j++)
            {
                a[num2] = Convert.ToByte(this.CryptoKey.Substring(j * 2, 2), 0x10);
                num2++;
            }
            buffer4 = a;
            buffer = new byte[] { key[0], key[1], key[2], key[3], buffer4[3], buffer4[2], buffer4[1], buffer4[0] };
            uint num3 = 0;
            int num = 0x20;
            for (int i = 0; i < buffer.Length; i++)
            {
                num3 = buffer[i] + ((num3 << 9) | (num3 >> (num - 9)));
            }
            return BitConverter.GetBytes(num3);
        }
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
                byte num = this._ds;
                return num;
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
                byte num = this._ss;
                return num;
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
                string num = this._cryptokey;
                return num;
            }
            set
            {
                this._cryptokey = value;
            }
        }

        public byte Transaction
        {
            get
            {
                byte num = (byte) (this._id & 0x3f);
                return num;
            }
            set
            {
                this._id = (byte) (this._id & 0xc0);
                byte num = (byte) (value & 0x3f);
                transact = num;
                this._id = (byte) (this._id | num);
            }
        }

        public bool IsReply
        {
            get
            {
                bool flag = (this._id & 0x40) > 0;
                return flag;
            }
            set
            {
                bool flag = value;
                if (flag)
                {
                    this._id = (byte) (this._id | 0x40);
                }
                else
                {
                    this._id = (byte) (this._id & 0xbf);
                }
            }
        }

        public bool Encrypt
        {
            get
            {
                bool flag = (this._id & 0x80) > 0;
                return flag;
            }
            set
            {
                bool flag = value;
                if (flag)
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
                byte num = this._code;
                return num;
            }
            set
            {
                this._code = value;
            }
        }

        public ushort Len
        {
            get
            {
                ushort num = (this._data != null) ? ((ushort) this._data.Length) : ((ushort) 0);
                return num;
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

        public byte[] Data
        {
            get
            {
                byte[] buffer = this._data;
                return buffer;
            }
            set
            {
                this._data = value;
            }
        }

        public ushort Crc
        {
            get
            {
                ushort num = this._crc;
                return num;
            }
        }

        public ProtocolType Protocol
        {
            get
            {
                ProtocolType bIN = ProtocolType.BIN2;
                return bIN;
            }
        }
        public ulong DestAddress
        {
            get
            {
                ulong num = (uint) this.DS;
                return num;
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
                ulong num = (uint) this.SS;
                return num;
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
                byte[] buffer = BitConverter.GetBytes(this.Crc);
                return buffer;
            }
        }

        public byte[] FullBytes
        {
            get
            {
                byte[] buffer = this._bytes;
                return buffer;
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
                byte num = 1;
                return num;
            }
        }

        public void Refresh()
        {
            this.LoadCommand(this.GetByteCommand(true, true, false));
        }
    }
}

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

        public bool CheckCrc()
        {
            return (!this.ErrorOnLoad ? this.CheckCRC(false) : false);
        }

        public bool CheckCRC(bool output)
        {
            byte[] bytes = this.GetBytes(output);
            return (this.Crc == bytes[bytes.Length - 1]);
        }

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

        
        public ulong DestAddress
        {
            get
            {
                ulong num = this._adr;
                return num;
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
                ulong num = this._adr;
                return num;
            }
            set
            {
                this._adr = value;
            }
        }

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
                byte num = this._adrLen;
                return num;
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
                ushort num = (ushort) (2 + this.Data.Length);
                return num;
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

        public byte Id
        {
            get
            {
                byte num = this._id;
                return num;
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
                byte[] buffer = this._data;
                return buffer;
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
                byte num = this._crc;
                return num;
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
                byte[] buffer = new byte[] { this.Crc };
                return buffer;
            }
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
                ProtocolType num = ProtocolType.ПКУ;
                return num;
            }
        }

        public byte AdressLength
        {
            get
            {
                byte num = this.AdrLen;
                return num;
            }
        }

        public bool ErrorOnLoad { get; private set; }

        public void Refresh()
        {
            this.FillPKU(this.GetBytes(true), true);
        }
        public byte[] GetBytes4Send(bool byte_staffing = true)
        {
            return this.GetBytes(true);
        }

        public bool CheckAnswer(byte[] buffer, out int start_index, out int length, out IDravonexProtocol answer, bool AnotherNet = false, int destAdr = -1)
        {
            bool flag = false;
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
                    int index = i;
                    i++;
                    if ((byte) (buffer[index] & 0x1f) != this.AdrLen)
                    {
                        continue;
                    }
                    if ((buffer.Length - index) < (6 + this.AdrLen))
                    {
                        return flag;
                    }
                    byte[] destinationArray = new byte[8];
                    Array.Copy(buffer, i, destinationArray, 0, this.AdrLen);
                    if ((this._adr != this.Broadcast) && (this._adr != BitConverter.ToUInt64(destinationArray, 0)))
                    {
                        continue;
                    }
                    i += this.AdrLen;
                    ushort num8 = BitConverter.ToUInt16(buffer, i);
                    if ((buffer.Length - index) < ((4 + this.AdrLen) + num8))
                    {
                        return flag;
                    }
                    i += 2;
                    if (buffer[i++] != this.Id)
                    {
                        i -= 2 + this.AdrLen;
                        continue;
                    }
                    i++;
                    i += num8 - 2;
                    i++;
                    int num3 = i;
                    destinationArray = new byte[num3 - index];
                    Array.Copy(buffer, index, destinationArray, 0, num3 - index);
                    PKU pku = new PKU(destinationArray);
                    answer = pku;
                    start_index = index;
                    length = num3 - index;
                    return true;
                }
            }
            return flag;
        }
    }
}

/*
 * Holds the device's 128-byte base parameter block in packed private fields, with properties that
 * split bit fields and map values for the UI. LoadData fills the fields from a received block and
 * checks the trailing CRC. GetData rebuilds the same layout with new addresses. After the block it
 * appends the initialisation command text with its own CRC and, when table mode is on, the cycle
 * table. DispatchTable and TablePoint convert table points to and from BCD time fields.
 * ModesOnStartStru pairs a start mode with its display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace DevicesConfig
{
namespace GSMRegistrar
{
    class MainParams
    {
        /// <summary>
        /// Size of the fixed block on the wire. The fields read and written below add up to exactly
        /// this: 87 bytes of parameters, 40 reserved bytes and 1 CRC byte.
        /// </summary>
        public static readonly byte BlockLength = 128;
        public string Serial { get; private set; }
        public string Version { get; private set; }

        #region Частоиспользуемые
        private UInt16 _startInitAdress;
        public UInt16 StartInitAdress { get { return _startInitAdress; } set { _startInitAdress = value; } }

        private UInt16 _startInitLength;
        public UInt16 StartInitLength
        {
            get
            {
                // Recomputed as the ASCII byte count plus one, for the CRC byte that GetData
                // writes after the text. This happens whenever commands are present or no length
                // is stored. For example, the stored text "E0\0+CMGF=1\0" is 11 bytes, so the
                // length is 12.
                if ((_startInitLength <= 0) || !String.IsNullOrEmpty(_startInit))
                    _startInitLength = (UInt16)(Encoding.ASCII.GetBytes(_startInit).Length + 1);
                return _startInitLength;
            }
            set { _startInitLength = value; }
        }

        private Byte _netAdress;
        /// <summary>
        /// Text view of the one-byte address. An empty string stores 255. Byte.Parse throws on text
        /// that is not a number from 0 to 255.
        /// </summary>
        public String NetAdress
        { 
            get{return _netAdress.ToString();}
            set { _netAdress = String.IsNullOrEmpty(value) ? (Byte)255 : Byte.Parse(value);}
        }
        /// <summary>
        /// Numeric view of the same byte, where 0 is stored as 255.
        /// </summary>
        public Byte Net { get{return _netAdress;} set{_netAdress = value == 0 ? (Byte)255 : value;} }

        private Byte _modeOnStart;
        public ModesOnStartStru ModeOnStart
        {
            // Only the low 5 bits of the stored byte are read as the mode.
            get { return new ModesOnStartStru((ModesOnStart)(_modeOnStart & 0x1F)); }
            // УСПД writes 0 and Технологический writes 4. The other three modes leave the stored
            // byte as it was.
            set
            {
                Byte mode = 0x00;
                switch (value.Value)
                {
                    case ModesOnStart.УСПД:
                        break;
                    case ModesOnStart.Master_модем:
                        mode = _modeOnStart;
                        break;
                    case ModesOnStart.Slave_модем:
                        mode = _modeOnStart;
                        break;
                    case ModesOnStart.Шлюз:
                        mode = _modeOnStart;
                        break;
                    case ModesOnStart.Технологический:
                        mode = 0x04;
                        break;
                }
                _modeOnStart = mode;
            }
        }

        private Byte _uart2;
        /// <summary>
        /// UART byte layout, the same for both ports: bits 0-3 speed, bits 4-6 format, bit 7 stop
        /// bits. Each setter masks its own bits so the others survive. The default 6 means speed 6,
        /// format 0 and one stop bit.
        /// </summary>
        public Byte Uart2Speed { get { return (Byte)(_uart2 & 0x0F); } set { _uart2 = (Byte)((_uart2 & 0xF0) | (value & 0x0F)); } }
        public Byte Uart2Format { get { return (Byte)((_uart2 & 0x70) >> 4); } set { _uart2 = (Byte)((_uart2 & 0x8F) | ((value & 0x07) << 4)); } }
        public Byte Uart2Stop
        { 
            // Bit 7 set reads as two stop bits. Any setter value other than 2 clears it, giving
            // one.
            get{return (Byte)((_uart2 & 0x80) > 0 ? 2 : 1);} 
            set
            {
                if (value == 2) _uart2 |= 0x80;
                else _uart2 &= 0x7f;
            } 
        }

        private Byte _uart1;
        public Byte Uart1Speed { get { return (Byte)(_uart1 & 0x0F); } set { _uart1 = (Byte)((_uart1 & 0xF0) | (value & 0x0F)); } }
        public Byte Uart1Format { get { return (Byte)((_uart1 & 0x70) >> 4); } set { _uart1 = (Byte)((_uart1 & 0x8F) | ((value & 0x07) << 4)); } }
        public Byte Uart1Stop
        {
            get { return (Byte)((_uart1 & 0x80) > 0 ? 2 : 1); }
            set
            {
                if (value == 2) _uart1 |= 0x80;
                else _uart1 &= 0x7f;
            }
        }

        private Byte _memVolume;
        public Byte MemVolume { get { return _memVolume; } set { _memVolume = value; } }
        public UInt32 FreeRAMAdress { get; set; }
        public UInt32 FreeRAMLength { get; set; }
        private Byte _RAMVolume;
        /// <summary>
        /// Only MemorySize fills this, from the device's reply.
        /// </summary>
        public Byte RAMVolume { get { return _RAMVolume; } }

        private UInt16 _dbRowCount;
        /// <summary>
        /// Bit 15 of the row-count word selects the memory kind, 0 for EEPROM and 1 for RAM. The
        /// setter changes only that bit, so the count in bits 0-14 is kept.
        /// </summary>
        public DBMemKinds DBMemKind
        {
            get { return (DBMemKinds)((_dbRowCount & 0x8000) >> 15); }
            set
            {
                switch (value)
                {
                    case DBMemKinds.EEPROM:
                        _dbRowCount &= 0x7FFF;
                        break;
                    case DBMemKinds.RAM:
                        _dbRowCount |= 0x8000;
                        break;
                }
            }
        }
        /// <summary>
        /// The getter returns the lower 15 bits and leaves bit 15 (the memory kind) in the field.
        /// </summary>
        public UInt16 DBRowCount { get { return (UInt16)(_dbRowCount & 0x7FFF); } set { _dbRowCount = (UInt16)((_dbRowCount & 0x8000) | (value & 0x7FFF)); } }
        /// <summary>
        /// Total table size in bytes, the row count times the row length computed from the
        /// included-parameter flags.
        /// </summary>
        public UInt16 DBLength { get { return (UInt16)(this.DBRowCount * this.DbRowLength); } }

        private UInt16 _dbAdress;
        public UInt16 DbAdress { get { return _dbAdress; } set { _dbAdress = value; } }

        private Byte _dbRowLength;
        public Byte DbRowLength
        {
            // Row length is the header length plus 5. Flag bit 0 adds 2 and each of bits 1-4 adds
            // 4. For example, a header of 4 with flags 0x03 gives 4+5+2+4 = 15. The result is also
            // stored in the field that GetData writes.
            get
            {
                Byte tmp = (Byte)(_dbRowHeaderLength + 5);
                if (((Byte)IncludeParams & 0x01) > 0)
                    tmp += 2;
                if (((Byte)IncludeParams & 0x02) > 0)
                    tmp += 4;
                if (((Byte)IncludeParams & 0x04) > 0)
                    tmp += 4;
                if (((Byte)IncludeParams & 0x08) > 0)
                    tmp += 4;
                if (((Byte)IncludeParams & 0x10) > 0)
                    tmp += 4;
                return (_dbRowLength = tmp);
            }
        }

        private Byte _dbRowHeaderLength;
        public Byte DbRowHeaderLength { get { return _dbRowHeaderLength; } set { _dbRowHeaderLength = value; } }

        private Byte _includeParameters;
        public IncludeParameters IncludeParams { get { return (IncludeParameters)_includeParameters; } set { _includeParameters = (Byte)value; } }

        private Byte _inputStatus;
        public InputStatus InputStatus { get { return (InputStatus)_inputStatus; } set { _inputStatus = (Byte)value; } }

        private UInt32 _status;
        public Status StatusNewRec { get { return (Status)this._status; } set { this._status = (UInt32)value; } }
        /// <summary>
        /// Sets or clears only the given flags with OR / AND-NOT, leaving the other status bits as
        /// they are.
        /// </summary>
        public void SetStatusNewRec(Status _new) { this._status = (UInt32)this.StatusNewRec | (UInt32)_new; }
        public void ResetStatusNewRec(Status _new) { this._status = (UInt32)this.StatusNewRec & ~(UInt32)_new; }

        private Double _koeff1;
        public Double Koeff1 { get { return _koeff1; } set { _koeff1 = value; } }
        private Double _koeff2;
        public Double Koeff2 { get { return _koeff2; } set { _koeff2 = value; } }
        private Double _koeff3;
        public Double Koeff3 { get { return _koeff3; } set { _koeff3 = value; } }
        private Double _koeff4;
        public Double Koeff4 { get { return _koeff4; } set { _koeff4 = value; } }

        private Byte _basePeriod;
        private Byte _cyclesOnPeriod;
        /// <summary>
        /// Bit 7 of the base-period byte is the stop flag, and bits 0-6 hold the period.
        /// </summary>
        public Boolean StopPeriods { get {return (_basePeriod & 0x80) > 0;} set {_basePeriod = (Byte)((_basePeriod & 0x7F) | (Byte)(value ? 0x80 : 0));} }
        public Periods BasePeriod
        {
            get { return (Periods)(_basePeriod & 0x7F); }

            // Setting Отключено only raises the stop bit and keeps the old period bits. Any other
            // value overwrites the whole byte, which clears the stop bit.
            set
            {
                if (value == Periods.Отключено)
                    _basePeriod |= 0x80;
                else
                    _basePeriod = (Byte)value;
            }
        }
        /// <summary>
        /// Bits 0-6 are the cycle count and bit 7 belongs to PeriodsOnTable. Assigning 128 or more
        /// stores the full byte, so it turns on table mode and also sets the stop bit in the
        /// base-period byte.
        /// </summary>
        public Byte CyclesOnPerid
        {
            get { return (Byte)(_cyclesOnPeriod & 0x7F); }
            set 
            { 
                _cyclesOnPeriod = value;
                if (_cyclesOnPeriod >= 128)
                    _basePeriod |= 0x80;
            }
        }
        /// <summary>
        /// When this bit is set, GetData places the cycle table after the init commands and appends
        /// its bytes.
        /// </summary>
        public Boolean PeriodsOnTable
        {
            get { return (Boolean)((_cyclesOnPeriod & 0x80) > 0); }
            set
            {
                if (value)
                    _cyclesOnPeriod |= (Byte)0x80;
                else
                    _cyclesOnPeriod &= 0x7f;
            }
        }

        private UInt16 _cycleTableAdress;
        public UInt16 CycleTableAdress { get { return _cycleTableAdress; } set { _cycleTableAdress = value; } }
        public DispatchTable CycleTable { get; set; }
        /// <summary>
        /// True when table mode is on but there is no table, or the table has no points.
        /// </summary>
        public Boolean TableProblem { get { return this.PeriodsOnTable && (this.CycleTable == null || this.CycleTable.PointsCount == 0); } }

        private UInt16 _dispatchTableAdress;
        public UInt16 DispatchTableAdress { get { return _dispatchTableAdress; } set { _dispatchTableAdress = value; } }
        /// <summary>
        /// An address of 0 means there is no dispatch table. Clearing the flag while the address is
        /// 0 stores 0xFFFF; a non-zero address is kept as it is.
        /// </summary>
        public Boolean NoDispatch { get { return _dispatchTableAdress == 0; } set { _dispatchTableAdress = (!value ? (UInt16)(_dispatchTableAdress == 0 ? 0xFFFF : _dispatchTableAdress) : (UInt16)0); } }
        private UInt16 _dispatchTableLength;
        public UInt16 DispatchTableLength { get { return _dispatchTableLength; } set { _dispatchTableLength = value; } }

        private UInt16 _dispathOffPause;
        public UInt16 DispathOffPause { get { return _dispathOffPause; } set { _dispathOffPause = value; } }

        private UInt16 _durationPower_Key;
        public UInt16 DurationPower_Key { get { return _durationPower_Key; } set { _durationPower_Key = value; } }

        private UInt16 _initGSMAdress;
        public UInt16 InitGSMAdress { get { return _initGSMAdress; } set { _initGSMAdress = value; } }
        /// <summary>
        /// Same rule as NoDispatch, applied to the GSM init address.
        /// </summary>
        public Boolean NoInit { get { return _initGSMAdress == 0; } set { _initGSMAdress = (!value ? (UInt16)(_initGSMAdress == 0 ? 0xFFFF : _initGSMAdress) : (UInt16)0); } }
        private UInt16 _initGSMLength;
        public UInt16 InitGSMLength { get { return _initGSMLength; } set { _initGSMLength = value; } }
        
        private SByte _Toff;
        public SByte Toff { get { return _Toff; } set { _Toff = value; } }

        private SByte _Ton;
        public SByte Ton { get { return _Ton; } set { _Ton = value; } }

        private UInt16 _controlSignal;
        public UInt16 ControlSignal { get { return _controlSignal; } set { _controlSignal = value; } }

        private UInt16 _controlTemp;
        public UInt16 ControlTemp { get { return _controlTemp; } set { _controlTemp = value; } }

        private UInt16 _maxControlTemp;
        public UInt16 MaxControlTemp { get { return _maxControlTemp; } set { _maxControlTemp = value; } }

        private Byte _RTC;
        public Byte RTC { get { return _RTC; } set { _RTC = value; } }

        private Byte _RTCControl;
        /// <summary>
        /// Bit 7 of the control byte is the on/off flag. The setter keeps bits 0-6.
        /// </summary>
        public Boolean RTCControlOn { get {return (_RTCControl & 0x80) > 0;} set{_RTCControl = value ? (Byte)(_RTCControl | 0x80) : (Byte)(_RTCControl & 0x7F);} }
        public Int16 CorrectValueRTC
        {
            get
            {
                // Sign-magnitude encoding: bits 0-3 hold the magnitude and bit 4 the sign. For
                // example, a byte of 0x13 reads as -3.
                return (Int16)((_RTCControl & 0x0F) * ((_RTCControl & 0x10) > 0 ? (-1) : 1));
            }
            set
            {
                // Bits 5-7, including the on flag, are kept. Magnitudes are masked to 4 bits, so
                // 17 is stored as 1 and -3 as 0x13.
                _RTCControl &= 0xE0;
                if (value >= 0)
                    _RTCControl |= (Byte)(value & 0x0F);
                else
                    _RTCControl |= (Byte)((-value & 0x0F) | 0x10);
            }
        }

        private UInt16 _contactsAdress;
        public UInt16 ContactsAdress { get { return _contactsAdress; } set { _contactsAdress = value; } }

        private UInt16 _contactsLength;
        public UInt16 ContactsLength { get { return _contactsLength; } set { _contactsLength = value; } }

        private UInt16 _RTCprescaler;
        public UInt16 RTCprescaler { get { return _RTCprescaler; } set { _RTCprescaler = value; } }

        private byte _BKP_RTCCR;
        public byte BKP_RTCCR { get { return _BKP_RTCCR; } set { _BKP_RTCCR = value; } }

        private byte _crc;
        public byte Crc { get { return _crc; } set { _crc = value; } }

        private String _startInit;
        public String StartInit 
        { 
            // Stored form is a list of commands with no "AT", each ending in NUL. The getter
            // rebuilds editable text by adding "AT" and CRLF to every non-empty command.
            get 
            {
                if (_startInit == null) _startInit = "";
                String[] sss = _startInit.Split((Char)0x00);
                String tmp = "";
                foreach (String st in sss)
                    if (!String.IsNullOrEmpty(st))
                        tmp += "AT" + st + "\r\n";
                return tmp;
            } 
            set
            {
                // Text that already contains NUL is taken as the stored form and kept unchanged.
                if (value.Contains((Char)0x00))
                {
                    _startInit = value;
                    return;
                }
                // Each line is trimmed and any leading A/T letters are stripped in either case.
                // For example, "ATE0\r\nAT+CMGF=1" becomes "E0\0+CMGF=1\0". Blank lines are
                // dropped.
                String[] sss = value.Replace("\r", "").Split('\n');
                List<String> commands = new List<string>();
                for (int i = 0; i < sss.Length; i++)
                {
                    String tmp = sss[i].Trim().TrimStart(new Char[] { 'A', 'T', 'a', 't' });
                    if (String.IsNullOrEmpty(tmp)) continue;
                    commands.Add(tmp + "\0");
                }
                _startInit = String.Join("", commands.ToArray());
            }
        }

        /// <summary>
        /// Total bytes GetData emits for the block plus the init text and its CRC byte. The cycle
        /// table is not counted.
        /// </summary>
        public Int32 Length { get { return MainParams.BlockLength + Encoding.ASCII.GetBytes(_startInit).Length + 1; } }

        #endregion

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        internal MainParams()
        {
            _startInitAdress = 0;
            _startInitLength = 0;
            // Default state: network address 100, start mode 0, both UARTs 6, memory 16 and
            // power-key duration 1000.
            _netAdress = 100;
            this.ModeOnStart = new ModesOnStartStru(ModesOnStart.УСПД);
            _uart1 = 6;
            _uart2 = 6;
            _memVolume = 16;
            _startInit = "";
            // Default prescaler 0x8000 - 4 = 32764. LoadData falls back to this value too.
            _RTCprescaler = unchecked((UInt16)(0x8000 -4));
            _durationPower_Key = 1000;
        }
        /// <summary>
        /// Конструктор с загрузкой
        /// </summary>
        /// <param name="data"></param>
        public MainParams(byte[] data) : this()
        {
            // Throws with the CRC message when loading fails. When the data is too short or an
            // exception was shown, the message is empty.
            String error;
            if (!this.LoadData(data, out error))
                throw new Exception(error);
        }

        public MainParams(String p1, String p2)
        {
            // Sets only the serial and version; the default field values are not applied here.
            this.Serial = p1;
            this.Version = p2;
        }

        public Boolean LoadData(byte[] data, out String error)
        {
            error = "";
            // Shorter input returns false with an empty error string.
            if (data.Length < MainParams.BlockLength) return false;
            try
            {
                // BinaryReader reads little-endian, in the same field order that GetData writes.
                using (BinaryReader br = new BinaryReader(new MemoryStream(data)))
                {
                    _startInitAdress = br.ReadUInt16();
                    _startInitLength = br.ReadUInt16();
                    _netAdress = br.ReadByte();
                    _modeOnStart = br.ReadByte();
                    _uart2 = br.ReadByte();
                    _uart1 = br.ReadByte();
                    _memVolume = br.ReadByte();
                    // Reserved byte after the memory volume, matching the zero that GetData
                    // writes.
                    br.ReadByte();
                    _dbRowCount = br.ReadUInt16();
                    _dbAdress = br.ReadUInt16();
                    _dbRowLength = br.ReadByte();
                    _dbRowHeaderLength = br.ReadByte();
                    _includeParameters = br.ReadByte();
                    _inputStatus = br.ReadByte();
                    _status = br.ReadUInt32();
                    _koeff1 = br.ReadDouble();
                    _koeff2 = br.ReadDouble();
                    _koeff3 = br.ReadDouble();
                    _koeff4 = br.ReadDouble();
                    _basePeriod = br.ReadByte();
                    _cyclesOnPeriod = br.ReadByte();
                    _cycleTableAdress = br.ReadUInt16();
                    _dispatchTableAdress = br.ReadUInt16();
                    _dispatchTableLength = br.ReadUInt16();
                    _dispathOffPause = br.ReadUInt16();
                    _durationPower_Key = br.ReadUInt16();
                    _initGSMAdress = br.ReadUInt16();
                    _initGSMLength = br.ReadUInt16();

                    _Toff = br.ReadSByte();
                    _Ton = br.ReadSByte();
                    _controlSignal = br.ReadUInt16();
                    _controlTemp = br.ReadUInt16();
                    _maxControlTemp = br.ReadUInt16();
                    _RTC = br.ReadByte();
                    _RTCControl = br.ReadByte();
                    _contactsAdress = br.ReadUInt16();
                    _contactsLength = br.ReadUInt16();
                    _RTCprescaler = br.ReadUInt16();
                    // Values outside 32764..32770 (0x8000-4..0x8000+2) are replaced with the
                    // default 32764.
                    if (_RTCprescaler < 0x8000 - 4 || _RTCprescaler > 0x8000 + 2)
                        _RTCprescaler = unchecked((UInt16)(0x8000 - 4));
                    _BKP_RTCCR = br.ReadByte();
                    // 40 reserved bytes, so the CRC lands at offset 127.
                    br.ReadBytes(40);
                    _crc = br.ReadByte();
                    // The CRC covers the first 127 bytes of the input, everything before the CRC
                    // byte.
                    Byte tmp = CRC.CRC8(data, MainParams.BlockLength - 1);
                    if (tmp != _crc)
                    {
                        error = "Неверный CRC базового блока. Принято - " + _crc.ToString("X2") + "  Рассчитано - " + tmp.ToString("X2");
                        return false;
                    }
                }
            }
            catch(Exception ex)
            {
                // Read errors are shown to the user and reported as a plain false.
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        public void setSerial(String str) { this.Serial = str; }
        public void setVersion(String str) { this.Version = str; }

        /// <summary>
        /// The offset is the device memory base added to every address computed here. With offset 0
        /// and a 12-byte init text, the init commands go to 128 and the cycle table to 140.
        /// </summary>
        public Byte[] GetData(Boolean noInit, Boolean noDisp, Byte offset)
        {
            PrepareDBs();
            if (!String.IsNullOrEmpty(_startInit))
            {
                // The init text is placed directly after the 128-byte block.
                _startInitAdress = (UInt16)(MainParams.BlockLength + offset);
                _startInitLength = this.StartInitLength;
            }
            else
            {
                _startInitAdress = 0;
                _startInitLength = 0;
            }
            if (PeriodsOnTable)
                _cycleTableAdress = (UInt16)(MainParams.BlockLength + offset + _startInitLength);

            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(_startInitAdress);
                    bw.Write(_startInitLength);
                    bw.Write(_netAdress);
                    bw.Write(_modeOnStart);
                    bw.Write(_uart2);
                    bw.Write(_uart1);
                    bw.Write(_memVolume);
                    bw.Write((byte)0x00);
                    bw.Write(_dbRowCount);
                    bw.Write(_dbAdress);
                    bw.Write(_dbRowLength);
                    bw.Write(_dbRowHeaderLength);
                    bw.Write(_includeParameters);
                    bw.Write(_inputStatus);
                    bw.Write(_status);
                    bw.Write(_koeff1);
                    bw.Write(_koeff2);
                    bw.Write(_koeff3);
                    bw.Write(_koeff4);
                    bw.Write(_basePeriod);
                    bw.Write(_cyclesOnPeriod);
                    bw.Write(_cycleTableAdress);
                    if (noDisp)
                    {
                        // This zeroes the stored fields as well as the written values, so later
                        // calls also see no dispatch table.
                        _dispatchTableLength = _dispatchTableAdress = 0;
                    }
                    bw.Write(_dispatchTableAdress);
                    bw.Write(_dispatchTableLength);
                    bw.Write(_dispathOffPause);
                    bw.Write(_durationPower_Key);
                    if (noInit)
                    {
                        // As with noDisp, the stored init address and length stay zero after this
                        // call.
                        _initGSMLength = _initGSMAdress = 0x0000;
                    }
                    bw.Write(_initGSMAdress);
                    bw.Write(_initGSMLength);

                    bw.Write(_Toff);
                    bw.Write(_Ton);
                    bw.Write(_controlSignal);
                    bw.Write(_controlTemp);
                    bw.Write(_maxControlTemp);
                    bw.Write(_RTC);
                    bw.Write(_RTCControl);
                    bw.Write(_contactsAdress);
                    bw.Write(_contactsLength);
                    bw.Write(_RTCprescaler);
                    bw.Write(_BKP_RTCCR);
                    Byte[] resBytes = new Byte[40];
                    bw.Write(resBytes);
                    // Header CRC over the 127 bytes written so far, appended as byte 128.
                    bw.Write(DeviceWork.CRC8_55(ms.ToArray()));
                    // The init text is written as ASCII followed by its own CRC byte. This matches
                    // the extra byte in StartInitLength.
                    if (_startInitAdress > 0)
                    {
                        resBytes = Encoding.ASCII.GetBytes(_startInit);
                        bw.Write(resBytes);
                        bw.Write(CRC.CRC8(resBytes, resBytes.Length));
                    }
                    if (PeriodsOnTable)
                    {
                        // Only the table's own bytes are written. Its CRC is part of
                        // DispatchTable.GetData.
                        resBytes = CycleTable.GetData();
                        bw.Write(resBytes);
                    }
                }
                return ms.ToArray();
            }
        }

        private void PrepareDBs()
        {
        }

        /// <summary>
        /// Byte 0 of the reply is the RAM size and byte 1 is the memory volume. A reply shorter
        /// than two bytes changes nothing.
        /// </summary>
        public void MemorySize(Byte[] buf)
        {
            if (buf.Length < 2) return;
            _memVolume = buf[1];
            _RAMVolume = buf[0];
        }

        public void SetFreeRAM(Byte[] buf)
        {
            // Zeroed first, so a reply shorter than eight bytes leaves both values at 0.
            FreeRAMAdress = FreeRAMLength = 0;
            if (buf.Length < 8) return;
            // BitConverter reads in the machine's byte order: address from bytes 0-3, length from
            // bytes 4-7.
            FreeRAMAdress = BitConverter.ToUInt32(buf, 0);
            FreeRAMLength = BitConverter.ToUInt32(buf, 4);
        }

    }

    /// <summary>
    /// Wire form: type byte, point count byte, the points at _L bytes each, then a CRC-8 over
    /// everything before it.
    /// </summary>
    public class DispatchTable
    {
        public TypeTable TypeTable
        {
            get { return _TypeTable; }
            set 
            { 
                _TypeTable = value;
                // Bytes per point are 4 minus the numeric type value. Before any type is assigned,
                // the size is 4.
                _L = (byte)(4 - (byte)_TypeTable);
            }
        }
        private TypeTable _TypeTable;
        private Byte _L = 4;

        public Byte PointsCount
        {
            get { return (Byte)Points.Count; }
            // Replaces the list with that many new points holding the default DateTime. Any
            // existing points are dropped.
            set 
            {
                _points = new List<TablePoint>(value);
                for (Int32 i = 0; i < value; i++)
                    _points.Add(new TablePoint());
            }
        }
        private List<TablePoint> _points = new List<TablePoint>();
        public List<TablePoint> Points { get { return _points; } set { _points = value; } }
        public Byte Crc { get; set; }
        /// <summary>
        /// Recomputes the CRC from the current type, count and encoded points. Both GetData and the
        /// LoadData check use it.
        /// </summary>
        public Byte GetRealCrc()
        {
            List<Byte> tmpList = new List<byte>();
            tmpList.Add((byte)this.TypeTable);
            tmpList.Add(this.PointsCount);
            for (int i = 0; i < this.PointsCount; i++)
                tmpList.AddRange(_points[i].GetData(this.TypeTable));
            return CRC.CRC8(tmpList.ToArray());
        }
        public Int32 Length 
        {
            // For example, 2 bytes per point and 5 points give 3 + 2*5 = 13 bytes.
            get { return 3+_L*this.PointsCount; }
        }

        public Boolean LoadData(byte[] data)
        {
            // The type is set first, so _L is correct for the length check and slicing below.
            // Input of fewer than two bytes throws here, before the check.
            this.TypeTable = (TypeTable)data[0];
            this.PointsCount = data[1];
            Int32 ind = 2;
            if (data.Length < 3 + this.PointsCount * _L)
                return false;
            for (int i = 0; i < this.PointsCount; i++)
            {
                // Takes _L bytes starting at ind for each point, then moves ind past them.
                Points[i].SetData(this.TypeTable, data.Where((b, k) => k >= ind && k < ind + _L).ToArray());
                ind += _L;
            }
            // After the loop, ind points at the CRC byte that follows the last point.
            this.Crc = data[ind];
            return this.Crc == this.GetRealCrc();
        }

        public Byte[] GetData()
        {
            List<Byte> tmpList = new List<byte>();
            tmpList.Add((byte)this.TypeTable);
            tmpList.Add(this.PointsCount);
            for (int i = 0; i < this.PointsCount; i++)
                tmpList.AddRange(_points[i].GetData(this.TypeTable));
            tmpList.Add(this.GetRealCrc());
            return tmpList.ToArray();
        }
    }

    /// <summary>
    /// A table point keeps a full DateTime, but only the fields its table type needs are encoded.
    /// </summary>
    public class TablePoint
    {
        public TablePoint()
        {
            this.Value = new DateTime();
        }
        public DateTime Value { get; set; }
        public String Month
        {
            get
            {
                return Value.ToString("MMMM");
            }
            // Parsed as a full month name in the current culture. An empty value uses "Январь".
            set
            {
                String newMonth = value;
                if (String.IsNullOrEmpty(newMonth)) newMonth = "Январь";
                DateTime newM = DateTime.ParseExact(newMonth, "MMMM", System.Globalization.CultureInfo.CurrentCulture);
                // Shifts by the month difference, so day and time are kept. AddMonths clamps the
                // day, so a 31st moved into February becomes the month's last day.
                Value = Value.AddMonths(newM.Month - Value.Month);
            }
        }
        public String Day
        {
            get
            {
                return Value.Day.ToString();
            }
            set
            {
                String newDay = value;
                if (String.IsNullOrEmpty(newDay)) newDay = "1";
                // Shifts by the difference. For example, day 1 set to "15" adds 14 days. A
                // non-number throws in Int32.Parse.
                Value = Value.AddDays(Int32.Parse(newDay) - Value.Day);
            }
        }
        public String Hour { get { return Value.Hour.ToString(); } set { String newHour = value; if (String.IsNullOrEmpty(newHour)) newHour = "0"; Value = Value.AddHours(Int32.Parse(newHour) - Value.Hour); } }
        public String Minute { get { return Value.Minute.ToString(); } set { String newMinute = value; if (String.IsNullOrEmpty(newMinute)) newMinute = "0"; Value = Value.AddMinutes(Int32.Parse(newMinute) - Value.Minute); } }
        byte[] buffer;

        internal void SetData(TypeTable type, byte[] data)
        {
            // Each input byte is BCD-decoded before use. The year is fixed at 2017 and seconds at
            // 0.
            byte[] tmp = DeviceWork.BCDToBytes(data);
            _type = type;
            switch (type)
            {
                case TypeTable.Годовая:
                    // A month or day of 0 becomes 1, because DateTime needs values of 1 or more.
                    this.Value = new DateTime(2017, tmp[0] == 0 ? 1 : tmp[0], tmp[1] == 0 ? 1 : tmp[1], tmp[2], tmp[3], 0);
                    break;
                case TypeTable.Месячная:
                    this.Value = new DateTime(2017, 1, tmp[0] == 0 ? 1 : tmp[0], tmp[1], tmp[2], 0);
                    break;
                case TypeTable.Суточная:
                    this.Value = new DateTime(2017, 1, 1, tmp[0], tmp[1], 0);
                    break;
                case TypeTable.Часовая:
                    this.Value = new DateTime(2017, 1, 1, 0, tmp[0], 0);
                    break;
                default:
                    this.Value = new DateTime();
                    break;
            }
        }
        private TypeTable _type;

        /// <summary>
        /// Encodes month/day/hour/minute down to just the minute, depending on the type: 4, 3, 2 or
        /// 1 BCD bytes. An unknown type gives an empty array.
        /// </summary>
        internal Byte[] GetData(TypeTable type)
        {
            switch (type)
            {
                case TypeTable.Годовая:
                    buffer = DeviceWork.BytesToBCD(new Byte[4] { (Byte)Value.Month, (Byte)Value.Day, (Byte)Value.Hour, (Byte)Value.Minute });
                    break;
                case TypeTable.Месячная:
                    buffer = DeviceWork.BytesToBCD(new Byte[3] { (Byte)Value.Day, (Byte)Value.Hour, (Byte)Value.Minute });
                    break;
                case TypeTable.Суточная:
                    buffer = DeviceWork.BytesToBCD(new Byte[2] { (Byte)Value.Hour, (Byte)Value.Minute });
                    break;
                case TypeTable.Часовая:
                    buffer = DeviceWork.BytesToBCD(new Byte[1] { (Byte)Value.Minute });
                    break;
                default:
                    buffer = new Byte[0];
                    break;
            }
            return buffer;
        }
    }

    /// <summary>
    /// Pairs a start mode with its Russian display text. ToString returns that text, so anything
    /// that formats the struct shows it, and an unlisted mode shows an empty string.
    /// </summary>
    public struct ModesOnStartStru
    {
        public ModesOnStart Value;
        public String Display;
        public ModesOnStartStru(ModesOnStart en)
        {
            Value = en;
            Display = "";
            switch (en)
            {
                case ModesOnStart.УСПД: Display = "Регистратор"; break;
                case ModesOnStart.Master_модем: Display = "Master-модем"; break;
                case ModesOnStart.Slave_модем: Display = "Slave-модем"; break;
                case ModesOnStart.Шлюз: Display = "Шлюз"; break;
                case ModesOnStart.Технологический: Display = "Технологический"; break;
            }
        }
        public override String ToString()
        {
            return Display;
        }
    }

    
}
}

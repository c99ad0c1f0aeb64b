/*
 * Holds one dispatch configuration as a binary image: a 20-byte header of mode and period words,
 * record sizes and frame-group indices, then a frame address table, the frames themselves and a
 * closing Dallas CRC8 byte. LoadBytes parses such an image, checks its CRC and then RepareFrames
 * splits the flat frame array into the Connect, Send, Disconnect and Break lists. Editing works on
 * those lists and on properties that pack flags and fields into the _mode and _periodic words.
 * GetBytes calls PrepareFrames to flatten the lists again, recompute group indices and absolute
 * frame addresses from Address, and then appends the CRC.
 */
using System;
using System.IO;
using DevicesConfig.GSMRegistrar;
using Dravonex.Checksums;
using System.Collections.Generic;

namespace DevicesConfig.GSM_ASUNO
{
    internal class Dispatch
    {
        /// <summary>
        /// Each accessor touches only its own bits: Mode rewrites bits 0-4, OnPeriodicTable bit 7,
        /// InitOptionOnBattery bits 8-12 and StopPeriodDispatch bits 13-15, so they can be set in
        /// any order.
        /// </summary>
        private ushort _mode;       // 16 бит: 
        // 0х0000 (0 биты) - основной режим, 
        // 0х0001 (0 бит) - в паузу, 
        // 0х0002 (бит 1) - не выдавать при ошибке
        // 0х0004 (бит 2) - добавить в блок данных
        // 0х0008 (бит 3) - данные в ASCII
        // 0х0010 (бит 4) - выдать после новой записи
        // 0х0080 (бит 7) - Режим рассылки по таблице
        // 8-12 бит - поле с индексом для менения режима при нет даты. По умолчанию 0
        // 13-15 бит - раз в сутки

        private ushort _periodic;
        /// <summary>
        /// These three header words are stored and serialized unchanged, with no range checks in
        /// this class.
        /// </summary>
        private ushort _sending_rec_length;
        private ushort _min_sending_rec_count = 0;
        private ushort _max_sending_rec_count = 0;
        /// <summary>
        /// Flat indices of the Send frames flagged Data, Begin and End, or 0xFF when none;
        /// PrepareFrames derives them from SendFrame flags and RepareFrames turns them back into
        /// flags.
        /// </summary>
        private byte _send_datarec_index;
        private byte _send_first_cicle_index;
        private byte _send_last_cicle_index;
        /// <summary>
        /// Last flat index of each frame group; 255 (0xFF) marks an empty group, which RepareFrames
        /// skips. Groups follow each other as Connect, Send, Disconnect, Break.
        /// </summary>
        private byte _connect_last_index = 255;
        private byte _send_last_index = 255;
        private byte _disconnect_last_index = 255;
        private byte _break_last_index = 255;
        private byte _frames_count;
        /// <summary>
        /// Absolute device address of each frame, parallel to _frames; both start empty, so a fresh
        /// object measures 21 bytes.
        /// </summary>
        private ushort[] _framesAdresses = new ushort[0];
        private Frame[] _frames = new Frame[0];
        private DispatchTable _periodicTable = new DispatchTable();

        public ushort Address { get; set; }
        public ushort Length
        {
            get
            {
                // 21 is the 20 header bytes plus the CRC byte. Example: two frames of 5 and 7
                // bytes give 21 + 4 + 12 = 37. It reflects the flat arrays, not the lists, until
                // PrepareFrames runs.
                ushort length = (ushort)(21 + (_framesAdresses.Length * 2));
                for (int i = 0; i < _frames.Length; i++)
                    length = (ushort)(length + _frames[i].Length);
                return length;
            }
        }
        public DispatchModes Mode
        {
            get { return (DispatchModes)_mode; }
            // Only the low five flag bits are cleared before the new value is ORed in; the table,
            // battery and stop-period fields above them survive.
            set { _mode = (ushort)(_mode & ~0x1F | (ushort)value); }
        }
        /// <summary>
        /// Each flag property below reads and writes through Mode, so changing one leaves bits 5-15
        /// untouched.
        /// </summary>
        public bool DispatchOnPause
        {
            get { return (Mode & DispatchModes.DispatchInPause) == DispatchModes.DispatchInPause; }
            set
            {
                if (value) Mode |= DispatchModes.DispatchInPause;
                else Mode &= ~DispatchModes.DispatchInPause;
            }
        }
        public bool NoDispatchOnError
        {
            get { return (Mode & DispatchModes.NoDispatchOnError) == DispatchModes.NoDispatchOnError; }
            set
            {
                if (value) Mode |= DispatchModes.NoDispatchOnError;
                else Mode &= ~DispatchModes.NoDispatchOnError;
            }
        }
        public bool AddinDataBlock
        {
            get { return (Mode & DispatchModes.AddinDataBlock) == DispatchModes.AddinDataBlock; }
            set
            {
                if (value) Mode |= DispatchModes.AddinDataBlock;
                else Mode &= ~DispatchModes.AddinDataBlock;
            }
        }
        public bool DataInASCII
        {
            get { return (Mode & DispatchModes.DataInASCII) == DispatchModes.DataInASCII; }
            set
            {
                if (value) Mode |= DispatchModes.DataInASCII;
                else Mode &= ~DispatchModes.DataInASCII;
            }
        }
        public bool DispachAfterNewRec
        {
            get { return (Mode & DispatchModes.DispachAfterNewRec) == DispatchModes.DispachAfterNewRec; }
            set
            {
                if (value) Mode |= DispatchModes.DispachAfterNewRec;
                else Mode &= ~DispatchModes.DispachAfterNewRec;
            }
        }
        /// <summary>
        /// Turning this on changes how _periodic is read: the whole word becomes
        /// PeriodicTableAdress and BasePeriod reports Отключено.
        /// </summary>
        public bool OnPeriodicTable
        {
            get { return (_mode & 0x80) > 0; }
            set
            {
                if (value) _mode |= 1 << 7;
                else _mode &= 0xFF7F;
            }
        }
        public byte InitOptionOnBattery
        {
            // The setter masks the value to five bits, so 33 is stored and read back as 1.
            get { return (byte)(_mode >> 8 & 0x1F); }
            set { _mode = (ushort)(_mode & ~(0x1F << 8) | (value << 8 & 0x1F << 8)); }
        }
        public StoppedPeriods StopPeriodDispatch
        {
            get { return (StoppedPeriods)(_mode >> 13 & 0x7); }
            // Only three bits are kept; higher bits of the value are dropped.
            set { _mode = (ushort)(_mode & ~(7 << 13) | ((ushort)value << 13 & 7 << 13)); }
        }
        public string StopPeriod
        {
            get { return StopPeriodDispatch.StoppedPeriodToString(); }
            set { StopPeriodDispatch = value.ToStoppedPeriods(); }
        }
        
        public bool PeriodicDispatchOn
        {
            get { return OnPeriodicTable || BasePeriod != Periods.Отключено; }
            set
            {
                // Acts only on a real change: enabling picks a daily period with one cycle;
                // disabling clears table mode and then sets Отключено, which zeroes all of
                // _periodic, including the cycle count and any table address.
                if (value != PeriodicDispatchOn)
                {
                    if (value)
                    {
                        BasePeriod = Periods.День;
                        CyclesOnPeriod = 1;
                    }
                    else
                    {
                        OnPeriodicTable = false;
                        BasePeriod = Periods.Отключено;
                    }
                }   // On change
            }
        }
        /// <summary>
        /// Outside table mode _periodic holds the period code in its low byte and the cycle count
        /// in its high byte; low-byte codes above 3 read as Отключено.
        /// </summary>
        public Periods BasePeriod
        {
            get
            {
                if (OnPeriodicTable) return Periods.Отключено;
                else
                {
                    byte period = (byte)(_periodic & 0xFF);
                    if (period > 3) return Periods.Отключено;
                    else return (Periods)period;
                }
            }
            set
            {
                // Отключено clears the whole word; codes above 3 are clamped to 3; any other code
                // replaces only the low byte. Example: 0x0201 set to code 5 becomes 0x0203. In
                // table mode this still writes into the table address.
                if (value == Periods.Отключено) _periodic = 0x0000;

                else if ((byte)value > 3) _periodic = (ushort)(_periodic & ~0xFF | 3);

                else _periodic = (ushort)(_periodic & ~0xFF | (byte)value);
            }
        }

        public string BasePeriodControl
        {
            get { return BasePeriod.ToString(); }
            // Enum.Parse ignores case here and throws on a name that matches no Periods member.
            set { BasePeriod = (Periods)Enum.Parse(typeof(Periods), value, true); }
        }
        public byte CyclesOnPeriod
        {
            get { return (byte)((_periodic & 0xFF00) >> 8); }
            set { _periodic = (ushort)(_periodic & ~0xFF00 | (value << 8 & 0xFF00)); }
        }
        public ushort PeriodicTableAdress
        {
            // Reads 0 and ignores writes unless table mode is on, so OnPeriodicTable must be set
            // before the address is assigned.
            get
            {
                if (OnPeriodicTable) return _periodic;
                else return 0x0000;
            }
            set { if (OnPeriodicTable) _periodic = value; }
        }

        public List<Frame> Connect { get; set; }
        public List<SendFrame> Send { get; set; }
        public List<Frame> Disconnect { get; set; }
        public List<Frame> Break { get; set; }
        public string ErrorMessage { get; set; }
        public ushort SendingRecLength
        {
            get { return _sending_rec_length; }
            set { _sending_rec_length = value; }
        }
        public ushort MinSendingRecCount
        {
            get { return _min_sending_rec_count; }
            set { _min_sending_rec_count = value; }
        }
        public ushort MaxSendingRecCount
        {
            get { return _max_sending_rec_count; }
            set { _max_sending_rec_count = value; }
        }
        public DispatchTable PeriodicTable
        {
            get { return _periodicTable; }
            set { _periodicTable = value; }
        }
        /// <summary>
        /// Table mode is on, but the table is missing or has no points.
        /// </summary>
        public bool DispatchTableProblem { get { return OnPeriodicTable && (_periodicTable == null || _periodicTable.PointsCount == 0); } }
        
        /// <summary>
        /// Address is the device-memory base that PrepareFrames adds to each frame offset.
        /// </summary>
        public Dispatch(ushort address = 0)
        {
            Address = address;
            Connect = new List<Frame>();
            Send = new List<SendFrame>();
            Disconnect = new List<Frame>();
            Break = new List<Frame>();
        }

        /// <summary>
        /// On failure returns false with ErrorMessage set; header fields and arrays already read
        /// stay overwritten while the lists keep their old content, since only success reaches
        /// RepareFrames.
        /// </summary>
        public bool LoadBytes(byte[] data)
        {
            ErrorMessage = string.Empty;
            // 21 bytes is the smallest image: the header plus the CRC byte with no frames.
            if (data.Length < 21)
            {
                ErrorMessage = "Недостаточный размер массива основных параметров.";
                return false;
            }
            else
            {
                using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
                {
                    _mode = reader.ReadUInt16();
                    _periodic = reader.ReadUInt16();
                    _sending_rec_length = reader.ReadUInt16();
                    _min_sending_rec_count = reader.ReadUInt16();
                    _max_sending_rec_count = reader.ReadUInt16();
                    // Two reserved bytes; GetBytes writes them as zeros.
                    reader.ReadBytes(2);
                    _send_datarec_index = reader.ReadByte();
                    _send_first_cicle_index = reader.ReadByte();
                    _send_last_cicle_index = reader.ReadByte();
                    _connect_last_index = reader.ReadByte();
                    _send_last_index = reader.ReadByte();
                    _disconnect_last_index = reader.ReadByte();
                    _break_last_index = reader.ReadByte();
                    _frames_count = reader.ReadByte();
                    // This check covers only the address table; frame bodies running short are
                    // caught by the EndOfStreamException handler.
                    if (data.Length < 21 + _frames_count * 2)
                    {
                        ErrorMessage = "Недостаточный размер массива основных параметров.";
                        return false;
                    }
                    else
                    {
                        _framesAdresses = new ushort[_frames_count];
                        _frames = new Frame[_frames_count];

                        for (int i = 0; i < _frames_count; i++) _framesAdresses[i] = reader.ReadUInt16();

                        try
                        {
                            // Each Frame consumes its own bytes from the shared reader, so frames
                            // are read in order straight after the address table.
                            for (int i = 0; i < _frames_count; i++) _frames[i] = new Frame(reader);

                            // The CRC is compared with one computed over a re-serialization of the
                            // state just loaded, without PrepareFrames, so stored addresses and
                            // indices are used as read; bytes after the CRC are not examined.
                            if (reader.ReadByte() != CalcCrc())
                            {
                                ErrorMessage = "Неправильная CRC в принятом массиве параметров рассылки.";
                                return false;
                            }
                        }
                        catch (EndOfStreamException)
                        {
                            // The frames ran past the end of the image, so its CRC byte is missing.
                            ErrorMessage = "Недостаточный размер массива основных параметров.";
                            return false;
                        }
                    }   // ElseIf correct data
                }
            }
            RepareFrames();
            return true;
        }
        private byte CalcCrc()
        {
            byte[] data = GetBytes(false);
            // DallasCRC8 receives the constant 85 and every image byte except the CRC slot.
            DallasCRC8 crc = new DallasCRC8(85, data);
            return crc.getResult();
        }

        /// <summary>
        /// With withCrc false the lists are not re-flattened and the CRC slot is left out; CalcCrc
        /// relies on this form.
        /// </summary>
        public byte[] GetBytes(bool withCrc = true)
        {
            // Must precede allocation, because Length is computed from the arrays PrepareFrames
            // replaces.
            if (withCrc) PrepareFrames();
            byte[] data = new byte[Length - (withCrc ? 0 : 1)];
            using (BinaryWriter writer = new BinaryWriter(new MemoryStream(data, true)))
            {
                writer.Write(_mode);
                writer.Write(_periodic);
                writer.Write(_sending_rec_length);
                writer.Write(_min_sending_rec_count);
                writer.Write(_max_sending_rec_count);
                writer.Write(new byte[2] { 0, 0 });
                writer.Write(_send_datarec_index);
                writer.Write(_send_first_cicle_index);
                writer.Write(_send_last_cicle_index);
                writer.Write(_connect_last_index);
                writer.Write(_send_last_index);
                writer.Write(_disconnect_last_index);
                writer.Write(_break_last_index);
                writer.Write(_frames_count);
                for (int i = 0; i < _frames_count; i++) writer.Write(_framesAdresses[i]);
                for (int i = 0; i < _frames_count; i++) writer.Write(_frames[i].GetData());
            }
            // The CRC slot stayed zero while writing; CalcCrc serializes again without
            // PrepareFrames, so both passes see the same arrays.
            if (withCrc) data[data.Length - 1] = CalcCrc();
            return data;
        }

        /// <summary>
        /// Flattens the four lists into one array and records the last flat index of each non-empty
        /// group. Example: 2 Connect, 3 Send, no Disconnect and 1 Break frames give last indices 1,
        /// 4, 0xFF, 5.
        /// </summary>
        public void PrepareFrames()
        {
            List<Frame> frames = new List<Frame>();
            // Resetting first leaves every empty group and every Send flag no frame carries at
            // 0xFF.
            _send_datarec_index = _send_last_index = _send_first_cicle_index = _send_last_cicle_index =
                _disconnect_last_index = _connect_last_index = _break_last_index = 0xFF;
            // One running index crosses all groups, so each loop bound adds the earlier groups'
            // counts and each list access subtracts them.
            int index = 0;
            if (Connect.Count > 0)  // Connect
            {
                for (; index < Connect.Count; index++) frames.Add(Connect[index]);
                _connect_last_index = (byte)(index - 1);
            }
            if (Send.Count > 0) // Send
            {
                for (; index < Connect.Count + Send.Count; index++)
                {
                    frames.Add(Send[index - Connect.Count]);
                    // When several Send frames carry the same flag, the highest index wins.
                    if ((Send[index - Connect.Count].Mode & ModeSendFrame.Begin) > 0)
                        _send_first_cicle_index = (byte)index;
                    if ((Send[index - Connect.Count].Mode & ModeSendFrame.End) > 0)
                        _send_last_cicle_index = (byte)index;
                    if ((Send[index - Connect.Count].Mode & ModeSendFrame.Data) > 0)
                        _send_datarec_index = (byte)index;
                }
                _send_last_index = (byte)(index - 1);
            }
            if (Disconnect.Count > 0)   // Disconnect
            {
                for (; index < Connect.Count + Send.Count + Disconnect.Count; index++)
                    frames.Add(Disconnect[index - Connect.Count - Send.Count]);
                _disconnect_last_index = (byte)(index - 1);
            }
            if (Break.Count > 0)    // Break
            {
                for (; index < Connect.Count + Send.Count + Disconnect.Count + Break.Count; index++)
                    frames.Add(Break[index - Connect.Count - Send.Count - Disconnect.Count]);
                _break_last_index = (byte)(index - 1);
            }
            // Frames start after the 20-byte header and the address table. Example: Address 0x100
            // with frames of 5 and 7 bytes: offset 24 gives 0x118, then 29 gives 0x11D.
            ushort address = (ushort)(20 + frames.Count * 2);
            _frames_count = (byte)frames.Count;
            _framesAdresses = new ushort[_frames_count];
            for (int i = 0; i < frames.Count; i++)
            {
                _framesAdresses[i] = (ushort)(Address + address);
                address += frames[i].Length;
            }
            _frames = frames.ToArray();

        }

        /// <summary>
        /// Clears the lists, numbers frames from 1, then walks one cursor through _frames, giving
        /// each group the frames from the cursor up to its stored last index; a group at 0xFF or
        /// past the array end is skipped. Example: 6 frames with last indices 1, 3, 0xFF, 5 yield
        /// Connect 0-1, Send 2-3, Break 4-5.
        /// </summary>
        public void RepareFrames()
        {
            Connect.Clear();
            Send.Clear();
            Disconnect.Clear();
            Break.Clear();
            int i = 0;
            for (byte j = 0; j < _frames.Length; j++) _frames[j].Number = (byte)(j + 1);
            if (_connect_last_index < 0xFF && _frames.Length > _connect_last_index)
            {
                for (; i <= _connect_last_index; i++) Connect.Add(_frames[i]);
            }
            if (_send_last_index < 0xFF && _frames.Length > _send_last_index)
            {
                for (; i <= _send_last_index; i++)
                {
                    // Send flags are rebuilt by matching the flat index with the stored Begin, End
                    // and Data indices.
                    ModeSendFrame mode = ModeSendFrame.Nothing;
                    if (i == _send_first_cicle_index) mode |= ModeSendFrame.Begin;
                    if (i == _send_last_cicle_index) mode |= ModeSendFrame.End;
                    if (i == _send_datarec_index) mode |= ModeSendFrame.Data;
                    Send.Add(new SendFrame(_frames[i]) { Mode = mode });
                }
            }
            if (_disconnect_last_index < 0xFF && _frames.Length > _disconnect_last_index)
            {
                for (; i <= _disconnect_last_index; i++) Disconnect.Add(_frames[i]);
            }
            if (_break_last_index < 0xFF && _frames.Length > _break_last_index)
            {
                for (; i <= _break_last_index; i++) Break.Add(_frames[i]);
            }
        }
    }
}

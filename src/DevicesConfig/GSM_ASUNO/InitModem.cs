/*
 * Holds a modem's initialisation parameters and converts them to and from the byte block that
 * starts at Address. The block holds a 2-byte control word of flags and an error pass count, and a
 * 2-byte periodic word with either cycles and a period code or a schedule address. It goes on with
 * an option count, each option's last frame number and SIM, one address per frame, the frame
 * bodies and a trailing DallasCRC8 byte. LoadBytes parses the block into private lists, and
 * RepareFrames then regroups the frames into FramesCollection; GetBytes runs PrepareFrames to
 * rebuild those lists and addresses from FramesCollection before writing. Frame numbers must run
 * consecutively from 1 across options, as RenumFrames keeps them, because each option's last frame
 * number marks where its frames end.
 */
using Dravonex.Checksums;
using DevicesConfig.GSMRegistrar;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DevicesConfig.GSM_ASUNO
{
    /// <summary>
    /// Основа параметров инициализации модема.
    /// </summary>
    internal class InitModem
    {
        
        /// <summary>
        /// Адрес параметров инициализации
        /// </summary>
        public ushort Address { get; set; }
        //control
        private ushort _control;
        private const UInt16 _initOnPause = (UInt16)InitControl.InPause;
        private const UInt16 _stopInitOnActiv = (UInt16)InitControl.InActive;
        private const UInt16 _initOnStart = (UInt16)InitControl.OnStart;
        /// <summary>
        /// The error pass count takes the four bits from bit 3 upward, mask 8 * 15 = 0x78.
        /// </summary>
        private const UInt16 _passCountOnError = 8;
        private const Byte _passCountOnErrorShift = 3;
        private const UInt16 _initOnTable = (UInt16)InitControl.OnTable;
        /// <summary>
        /// Флаги управления инициализацией.
        /// </summary>
        public InitControl InitControl { get { return (InitControl)_control; } }
        /// <summary>
        /// Инициализировать, при постановке на охрану
        /// </summary>
        public bool InitOnPause
        {
            get
            {
                return (_control & _initOnPause) > 0;
            }
            set
            {
                if (value)
                {
                    _control |= _initOnPause;
                }
                else
                {
                    _control &= (Byte)(0xff - _initOnPause);
                }
            }
        }
        /// <summary>
        /// Остановка инициализации, при снятии с охраны.
        /// </summary>
        public bool StopInitOnActiv
        {
            get
            {
                return (_control & _stopInitOnActiv) > 0;
            }
            set
            {
                if (value)
                {
                    _control |= _stopInitOnActiv;
                }
                else
                {
                    _control &= (Byte)(0xff - _stopInitOnActiv);
                }
            }
        }
        /// <summary>
        /// Инициализировать, при включении питания.
        /// </summary>
        public bool InitOnStart
        {
            get
            {
                return (_control & _initOnStart) > 0;
            }
            set
            {
                if (value)
                {
                    _control |= _initOnStart;
                }
                else
                {
                    _control &= (Byte)(0xff - _initOnStart);
                }
            }
        }
        /// <summary>
        /// Количество проходов при ошибках.
        /// </summary>
        public Byte PassCountOnError
        {
            get
            {
                // Masks bits 3 to 6 and shifts them down, so _control 0x2B gives (0x2B & 0x78) >>
                // 3 = 0x28 >> 3 = 5; results range from 0 to 15.
                return (Byte)((_control & (_passCountOnError * 15)) >> _passCountOnErrorShift);
            }
            set
            {
                // Clears the four count bits, then writes only the low four bits of value, so 21
                // is stored as 21 & 15 = 5.
                _control &= (Byte)(0xff - _passCountOnError * 15);
                _control |= (UInt16)(((Byte)(value & 15) << _passCountOnErrorShift) & UInt16.MaxValue);
            }
        }
        /// <summary>
        /// Инициализацияя по расписанию адрес расписания.
        /// </summary>
        public Boolean InitOnTable
        {
            get
            {
                return (_control & _initOnTable) > 0;
            }
            set
            {
                if (value)
                {
                    _control |= _initOnTable;
                    // While the schedule is used, _periodic holds the schedule address rather than
                    // cycles and period; 0xFFFF stays until PeriodicTableAdress sets an address,
                    // and being non-zero it keeps PeriodicInitOn true.
                    _periodic = UInt16.MaxValue;
                }
                else
                {
                    _control &= (Byte)(0xff - _initOnTable);
                }
            }
        }
        /// <summary>
        /// Инициализация не по расписанию ( по интервалу)
        /// </summary>
        public Boolean InitNotOnTable
        {
            get
            {
                return PeriodicInitOn && !InitOnTable;
            }
            set
            {
                // Setting false switches to the schedule and overwrites _periodic with 0xFFFF;
                // setting true only clears the schedule flag and leaves _periodic as it was.
                InitOnTable = !value;
            }
        }
        //periodic
        private UInt16 _periodic;
        /// <summary>
        /// Инициализация включена, циклически.
        /// </summary>
        public Boolean PeriodicInitOn
        {
            get
            {
                // Any non-zero word reads as on, a schedule address included.
                return _periodic > 0;
            }
            set
            {
                if (!value)
                {
                    _periodic = 0;
                }
                else if (_periodic == 0)
                {
                    // Enabling from off stores one cycle a day (0x0102), as Dispatch does: the
                    // cycle count in the high byte and period code 2 in the low byte.
                    _periodic = 0x0102;
                }
                else if ((_periodic & 0xff) > 3)
                {
                    // A period code above 3 is reset to 0 while the cycle count is kept, e.g.
                    // 0x03FF becomes 0x0300.
                    _periodic &= 0xff00;
                }
            }
        }
        /// <summary>
        /// Период инициализации
        /// </summary>
        public Periods BasePeriod
        {
            get
            {
                // With the schedule on, the low byte is part of an address, so no period is
                // reported; codes above 3 also read as Отключено.
                if (PeriodicInitOn && !InitOnTable)
                {
                    if ((_periodic & (UInt16)0x00ff) > 3)
                    {
                        return Periods.Отключено;
                    }

                    return (Periods)(_periodic & (UInt16)0x00ff);
                }

                return Periods.Отключено;
            }
            set
            {
                // Отключено clears the whole word, cycle count included; other values keep the
                // high byte and put the code, capped at 3, in the low byte.
                if (value == Periods.Отключено)
                {
                    _periodic = 0;
                }
                else if ((Byte)value > 3)
                {
                    _periodic = (ushort)((_periodic & 0xff00) | 3);
                }
                else
                {
                    _periodic = (ushort)((_periodic & 0xff00) | (byte)value);
                }
            }
        }
        /// <summary>
        /// Строка значения параметра
        /// </summary>
        public String BasePeriodControl
        {
            get
            {
                return BasePeriod.ToString();
            }
            set
            {
                // Name matching ignores case; Enum.Parse throws for a name that is not in Periods.
                BasePeriod = (Periods)Enum.Parse(typeof(Periods), value, true);
            }
        }
        /// <summary>
        /// Циклы в периоде
        /// </summary>
        public Byte CyclesOnPeriod
        {
            get
            {
                // The high byte of _periodic, so 0x0102 gives 1 cycle.
                return (Byte)((_periodic & 0xff00) >> 8);
            }
            set
            {
                // Replaces only the high byte and keeps the period code, e.g. _periodic 0x0102
                // with value 4 becomes 0x0402.
                _periodic = (UInt16)((_periodic & 0xff) | ((UInt16)(value << 8) & 0xff00));
            }
        }
        /// <summary>
        /// Получить, задать, адрес расписания инициализации
        /// </summary>
        public UInt16 PeriodicTableAdress
        {
            get
            {
                // Outside schedule mode the word holds cycles and period, so 0 is returned and
                // writes are ignored; InitOnTable must be set before the address.
                if (InitOnTable)
                {
                    return _periodic;
                }
                return 0;
            }
            set
            {
                if (InitOnTable)
                {
                    _periodic = value;
                }
            }
        }
        //options
        private const UInt16 _frameHeadLenth = 5;
        /// <summary>
        /// _frameHeadLenth counts the control, periodic and option count bytes (2 + 2 + 1); each
        /// option pair and each frame address takes two more bytes.
        /// </summary>
        private const UInt16 _addrByFrameItem = 2;
        /// <summary>
        /// _options and _frames mirror the stored layout: per option the number of its last frame
        /// and its SIM, per frame its address and body. FramesCollection is the editable grouping
        /// built from them.
        /// </summary>
        private Byte _option_count;
        private List<LastFrameSim> _options;
        private List<FrameItem> _frames;
        /// <summary>
        /// Фрейм инициализации
        /// </summary>
        public List<Option> FramesCollection { get; set; }
        /// <summary>
        /// Ошибка деконвертации.
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Расписание периодической инициализации.
        /// </summary>
        public DispatchTable PeriodicTable { get { return _PeriodicTable; } set { _PeriodicTable = value; } }
        private DispatchTable _PeriodicTable = new DispatchTable();
        /// <summary>
        /// Расписание включено, но пусто.
        /// </summary>
        public Boolean InitTableProblem { get { return InitOnTable && (_PeriodicTable == null || _PeriodicTable.PointsCount == 0); } }
        /// <summary>
        /// Количество вариантов инициализации.
        /// </summary>
        public Int32 InitVariantCount { get { return FramesCollection.Count; } }

        internal InitModem()
        {
            FramesCollection = new List<Option>();
        }

        /// <summary>
        /// Загрузка параметров модема в объект конфигурации.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public Boolean LoadBytes(Byte[] data)
        {
            ErrorMessage = string.Empty;
            // At least the 5-byte header and one further byte must be present before anything is
            // read.
            if (data.Length < _frameHeadLenth + 1)
            {
                ErrorMessage = "Недостаточный размер массива параметров инициализации.";
                return false;
            }
            using (BinaryReader mem = new BinaryReader(new MemoryStream(data)))
            {
                _control = mem.ReadUInt16();
                _periodic = mem.ReadUInt16();
                _option_count = mem.ReadByte();

                // Checks room for the option pairs only; frame bodies are checked by
                // Frame.LoadBytes, and a stream that ends inside the addresses or the checksum
                // makes the reader throw EndOfStreamException.
                if (data.Length < _frameHeadLenth + 1 + _option_count * 2)
                {
                    ErrorMessage = "Недостаточный размер массива параметров инициализации.";
                    return false;
                }


                _options = new List<LastFrameSim>(_option_count);
                FramesCollection = new List<Option>();
                Byte count_fr = 0;
                for (int i = 0; i < _option_count; i++)
                {
                    // Last frame numbers are cumulative, so the value from the last option is the
                    // total frame count; with no options it stays 0 and no frames are read.
                    count_fr = mem.ReadByte();
                    Byte sim = mem.ReadByte();
                    _options.Add(new LastFrameSim(count_fr, sim));
                    FramesCollection.Add(new Option() { Sim = sim });
                }

                _frames = new List<FrameItem>(count_fr);

                for (int i = 0; i < count_fr; i++)
                {
                    FrameItem item = new FrameItem();

                    // Addresses are read in order, but the frame bodies are then read back to back
                    // from the stream and not looked up by these addresses.
                    item.Adress = mem.ReadUInt16();
                    _frames.Add(item);
                }

                for (int i = 0; i < count_fr; i++)
                {
                    FrameItem item = _frames[i];
                    // Frames are numbered from 1 in stored order, matching the cumulative end
                    // indexes that RepareFrames slices by.
                    item.Frame = new Frame() { Number = (Byte)(i + 1) };
                    if (!item.Frame.LoadBytes(mem))
                    {
                        ErrorMessage = "Недостаточный размер массива при загрузке фрэйма: " + i.ToString();
                        return false;
                    }
                    _frames[i] = item;
                }
                // Consumes the trailing checksum byte.
                mem.ReadByte();
                CalcCrc();
            }
            // Replaces the frameless options added above with options that hold their loaded
            // frames.
            RepareFrames();
            return true;
        }

        private Byte CalcCrc()
        {
            // GetBytes(false) skips PrepareFrames and the checksum, so the CRC covers exactly the
            // bytes in the current _options and _frames.
            byte[] bytes = GetBytes(false);

            // DallasCRC8 is given the argument 85 and the whole block.
            DallasCRC8 crc = new DallasCRC8(85, bytes);

            return crc.getResult();
        }
        
        /// <summary>
        /// Получить, задать  конфигурацию модема, как массив байт.
        /// </summary>
        /// <param name="withCrc"></param>
        /// <returns></returns>
        public Byte[] GetBytes(Boolean withCrc = true)
        {
            if (withCrc)
            {
                // Rebuilds options, frames and addresses from FramesCollection first, so edits
                // made since loading are written and the CRC below sees the same lists.
                PrepareFrames();
            }
            List<Byte> ret = new List<Byte>();
            ret.AddRange(BitConverter.GetBytes(_control));
            ret.AddRange(BitConverter.GetBytes(_periodic));

            // With withCrc false, _option_count, _options and _frames are written as they stand,
            // so LoadBytes or PrepareFrames must have set them.
            ret.Add(_option_count);

            for (int i = 0; i < _option_count; i++)
            {
                ret.Add(_options[i].LastFrameIndex);
                ret.Add(_options[i].UseSim);
            }

            for (int i = 0; i < _frames.Count; i++)
            {
                ret.AddRange(BitConverter.GetBytes(_frames[i].Adress));
            }

            for (int i = 0; i < _frames.Count; i++)
            {
                ret.AddRange(_frames[i].Frame.GetData());
            }

            if (withCrc)
            {
                ret.Add(CalcCrc());
            }

            return ret.ToArray();
        }

        private void PrepareFrames()
        {
            _options = new List<LastFrameSim>();
            _frames = new List<FrameItem>();

            // The first frame's offset comes after the header, one address per non-empty option,
            // and one address per frame.
            UInt16 adrCalc = _frameHeadLenth;
            adrCalc += (UInt16)(FramesCollection.Count(o => o.Count > 0) * _addrByFrameItem);

            foreach (var option in FramesCollection)
            {
                adrCalc += (UInt16)(option.Count * _addrByFrameItem);
            }

            for (int optionIndex = 0; optionIndex < FramesCollection.Count; optionIndex++)
            {
                Option option = FramesCollection[optionIndex];
                if (option.Count == 0)
                {
                    continue;
                }
                Int32 lastFrameId = 0;
                for (int i = 0; i < option.Count; i++)
                {
                    // The option's last frame number becomes its end marker, which holds only
                    // while frames are numbered consecutively from 1 across options.
                    lastFrameId = option[i].Number;

                    // Addresses are absolute, offset in the block plus Address: one option with
                    // two frames puts the first at Address + 5 + 2 + 4 = Address + 11 and the
                    // second Length bytes after it.
                    _frames.Add(new FrameItem(option[i], (UInt16)(adrCalc + Address)));

                    adrCalc += _frames[_frames.Count - 1].Frame.Length;
                }

                _options.Add(new LastFrameSim((Byte)lastFrameId, option.Sim));
            }

            // Empty options were skipped, so this count can be lower than FramesCollection.Count.
            _option_count = (Byte)_options.Count;
        }

        private void RepareFrames()
        {
            FramesCollection.Clear();
            Int32 lastIndex = 0;
            for (int i = 0; i < _options.Count; i++)
            {
                // LastFrameIndex is an exclusive end into _frames: ends 2 and 5 give the first
                // option frames 0 and 1 and the second frames 2 to 4.
                Int32 nextIndex = _options[i].LastFrameIndex;
                FramesCollection.Add(new Option());
                FramesCollection[i].Sim = _options[i].UseSim;
                for (int j = lastIndex; j < nextIndex; j++)
                {
                    FramesCollection[i].Add(_frames[j].Frame);
                }

                lastIndex = nextIndex;
            }
        }

        /// <summary>
        /// Вернуть вариант
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public Option VariantFrames(int num)
        {
            // Throws ArgumentOutOfRangeException when num is outside FramesCollection.
            return FramesCollection[num];
        }

        /// <summary>
        /// Создать новый вариант фреймов
        /// </summary>
        /// <returns></returns>
        public Option NewVariant()
        {
            Option optIt = new Option();
            FramesCollection.Add(optIt);
            // The new option is empty, and PrepareFrames leaves it out of the written block until
            // frames are added.
            _option_count = (byte)FramesCollection.Count;

            return optIt;
        }
        /// <summary>
        /// Удалить вариант с перенумерацией
        /// </summary>
        /// <param name="num"></param>
        public void RemoveVariant(int num)
        {
            FramesCollection.RemoveAt(num);
            _option_count = (Byte)FramesCollection.Count;
            // Renumbering keeps numbers consecutive, so the last frame numbers PrepareFrames
            // writes still mark where each option ends.
            RenumFrames();
        }

        /// <summary>
        /// Перенумеровать все фреймы.
        /// </summary>
        public void RenumFrames()
        {
            Int32 i = 1;

            for (int opt = 0; opt < FramesCollection.Count; opt++)
            {
                Option option = FramesCollection[opt];
                for (int frameIndex = 0; frameIndex < option.Count; frameIndex++)
                {
                    Frame item = option[frameIndex];
                    // Numbering runs from 1 through every option in order; the Byte cast wraps
                    // after 255 frames.
                    item.Number = (Byte)i++;
                }
            }
        }
    }

    /// <summary>
    /// Вариант инициализации.(Фрейм)
    /// </summary>
    internal class Option : List<Frame>
    {
        /// <summary>
        /// Используемая сим-карта.
        /// </summary>
        public Byte Sim { get; set; }
    }
}

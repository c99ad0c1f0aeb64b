/*
 * Models a year of lighting switch points: LightingControl holds 366 LightingDay entries in
 * month-then-day order, each with items of a time and an output register. The stored block gives
 * each day MaxSwitch records of hour, minute and sizeReg register bytes, and LoadBytes and
 * GetBytes walk the days in the order Init creates them. sizeReg is static, so the register size
 * is shared by every LightingControl instance and by each newly created LightingItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections;

namespace DevicesConfig.GSM_ASUNO
{
    /// <summary>
    /// Массив дней управления освещением.
    /// </summary>
    internal class LightingDay
    {
        /// <summary>
        /// Номер дня.
        /// </summary>
        public byte PointDay { get; set; }
        /// <summary>
        /// Номер месяца.
        /// </summary>
        public byte PointMonth { get; set; }
        /// <summary>
        /// Состояние выходов.
        /// </summary>
        public List<LightingItem> Items { get; set; }

        /// <summary>
        /// Объект дня управления освещением.
        /// </summary>
        /// <param name="day"></param>
        /// <param name="month"></param>
        /// <param name="maxSwith"></param>
        public LightingDay(Byte day, Byte month, Byte maxSwith)
        {
            PointDay = day;
            PointMonth = month;
            // Only the capacity is set; the list starts empty, and items come from LoadBytes or
            // RecalcSwitches.
            Items = new List<LightingItem>(maxSwith);
        }

        internal void RecalcSwitches(byte maxSwitch)
        {
            // Adds default items (00:00, outputs off) or removes from the end until Items.Count
            // equals maxSwitch; e.g. 2 items and maxSwitch 4 adds 2.
            if (maxSwitch > Items.Count)
            {
                Int32 n = maxSwitch - Items.Count;
                for (int i = 0; i < n; i++) { Items.Add(new LightingItem()); }
            }
            else if (maxSwitch < Items.Count)
            {
                Int32 n = Items.Count - maxSwitch;
                for (int i = 0; i < n; i++)
                { Items.RemoveAt(Items.Count - 1); }
            }
        }

        internal void RecalcRegisters(byte size)
        {
            foreach (var item in Items)
            {
                // BitArray.Length pads new bits with false or drops bits at the end, so size 1
                // gives 8 bits and size 2 gives 16.
                item.Register.Length = size * 8;
            }
        }
        internal void LoadBytes(BinaryReader mem, Byte maxSwitch)
        {
            Int32 newitems = 0;
            // Reads while a whole record of 2 + sizeReg bytes is left and fewer than maxSwitch are
            // read; with sizeReg 1 and a 9-byte stream, positions 0, 3 and 6 pass and 9 stops.
            while ((mem.BaseStream.Position < (mem.BaseStream.Length - (1 + LightingControl.sizeReg)) && (newitems < maxSwitch)))
            {
                DateTime time = new DateTime();

                Byte[] tm = mem.ReadBytes(2);
                // Hour and minute are added to the default DateTime, so values above 23 or 59
                // carry over; hour 25 reads back as 1 when GetBytes writes Time.Hour.
                time = time.AddHours(tm[0]);
                time = time.AddMinutes(tm[1]);
                BitArray item = new BitArray(mem.ReadBytes(LightingControl.sizeReg));
                // Existing items are overwritten in place; new ones are appended when the list is
                // shorter than the records read.
                if (Items.Count <= newitems)
                {
                    Items.Add(new LightingItem() { Time = time, Register = item });
                }
                var it = Items[newitems++];
                it.Register = item;
                it.Time = time;
            }
        }

        internal byte[] GetBytes()
        {
            List<Byte> ret = new List<byte>();

            for (int i = 0; i < Items.Count; i++)
            {
                ret.Add((byte)Items[i].Time.Hour);
                ret.Add((byte)Items[i].Time.Minute);
                ret.AddRange(Items[i].Register.ToBytes());
            }

            return ret.ToArray();
        }
    }

    /// <summary>
    /// Элемент дня
    /// </summary>
    internal class LightingItem
    {
        public DateTime Time { get; set; }
        public BitArray Register { get; set; }
        public LightingItem()
        {
            // Sized from the shared sizeReg as it stands when the item is created.
            Register = new BitArray(LightingControl.sizeReg * 8);
            Time = new DateTime();
        }
    }

    /// <summary>
    /// Массив управления освещеием.
    /// </summary>
    internal class LightingControl : List<LightingDay>
    {
        private Byte _maxSwitch;

        /// <summary>
        /// Максимальное количество переключений. 
        /// Количество получаемых/отпровляемых байт.
        /// </summary>
        public byte MaxSwitch
        {
            get
            {
                return _maxSwitch;
            }
            set
            {
                // Days are resized only on a change; the value also sets how many records per day
                // LoadBytes reads and Length expects.
                if (value != _maxSwitch)
                {
                    foreach (var item in this)
                    {
                        item.RecalcSwitches(value);
                    }
                    _maxSwitch = value;
                }
            }
        }

        public LightingDay this[int day, int month]
        {
            get
            {
                // Returns null when no day matches; the setter then does nothing.
                return this.FirstOrDefault((x) => x.PointDay == day && x.PointMonth == month);
            }
            set
            {
                Int32 i = FindIndex((x) => x.PointDay == day && x.PointMonth == month);
                if (i >= 0)
                {
                    this[i] = value;
                }
            }
        }

        /// <summary>
        /// Shared by all instances; the constructor and RegisterSize both overwrite it.
        /// </summary>
        internal static byte sizeReg = 1;

        internal static byte outLinesCount = 2;

        /// <summary>
        /// Размер регистра переключения размер каждого поля.
        /// </summary>
        public byte RegisterSize
        {
            get { return sizeReg; }
            set
            {
                // Clamped to 1 or 2 bytes, so 0 becomes 1 and 5 becomes 2; registers are resized
                // only on a change.
                if (value < 1) value = 1;
                if (value > 2) value = 2;
                if (value != sizeReg)
                {
                    sizeReg = value;

                    foreach (var item in this)
                    {
                        item.RecalcRegisters(value);
                    }
                }
            }
        }
        /// <summary>
        /// Размер в байтах.
        /// </summary>
        public UInt16 Length
        {
            get
            {
                // Each record is 2 time bytes plus the register, MaxSwitch records for each of 366
                // days; sizeReg 1 and MaxSwitch 4 give 3 * 4 * 366 = 4392.
                return (UInt16)((2 + sizeReg) * MaxSwitch * 366);
            }
        }
        /// <summary>
        /// Ошибки при загрузке массива.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Базовое состояние выходов
        /// </summary>
        public BitArray BaseOutLines { get { return _baseOutlines; } set { _baseOutlines = value; } }
        private BitArray _baseOutlines = new BitArray(0);

        /// <summary>
        /// Конструктор управления освещением.
        /// </summary>
        /// <param name="SizeReg">Размер регистра для управления линиями.</param>
        /// <param name="maxSwitch">Количество линий управления.</param>
        public LightingControl(byte SizeReg = 1, byte maxSwitch = 4)
        {
            if (sizeReg < 1) sizeReg = 1;
            if (sizeReg > 2) sizeReg = 2;
            // Stored in the shared static field, so every instance sees this register size; Init
            // then builds the days with it.
            sizeReg = SizeReg;
            _maxSwitch = maxSwitch;
            Init();
        }

        /// <summary>
        /// Инициализация массива. Выполняется при создании управления освещением.
        /// </summary>
        public void Init()
        {
            Clear();
            for (byte i = 1; i < 13; i++)
            {
                for (byte j = 1; j < 32; j++)
                {
                    // Skips dates that do not exist but keeps 29 February, leaving 31 * 7 + 30 * 4
                    // + 29 = 366 days.
                    if ((i == 2 && j > 29) ||
                        (i == 4 && j == 31) ||
                        (i == 6 && j == 31) ||
                        (i == 9 && j == 31) ||
                        (i == 11 && j == 31)) break;
                    LightingDay day = new LightingDay(j, i, _maxSwitch);
                    Add(day);
                    day.RecalcRegisters(RegisterSize);
                }
            }
        }

        /// <summary>
        /// Загрузить массив интервалов управления освещением из конфигурации.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public Boolean LoadBytes(Byte[] data)
        {
            ErrorMessage = string.Empty;
            // Data shorter than MaxSwitch full records for every day is rejected; bytes beyond
            // Length are ignored.
            if (data.Length < Length)
            {
                ErrorMessage = "Недостаточный размер массива основных параметров.";
                return false;
            }
            // Rebuilds the 366 days so index i lines up with the date loop below, which repeats
            // Init's skip rules.
            Init();
            using (BinaryReader mem = new BinaryReader(new MemoryStream(data)))
            {
                Int32 i = 0;
                for (byte m = 1; m < 13; m++)
                {
                    for (byte d = 1; d < 32; d++)
                    {
                        if ((m == 2 && d > 29) ||
                        (m == 4 && d == 31) ||
                        (m == 6 && d == 31) ||
                        (m == 9 && d == 31) ||
                        (m == 11 && d == 31)) break;
                        this[i++].LoadBytes(mem, MaxSwitch);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Получить конфигурацию управления освещением в байтах.
        /// </summary>
        /// <returns></returns>
        public Byte[] GetBytes()
        {
            List<Byte> ret = new List<byte>();

            // Indexes days by position, relying on Init's month-then-day order.
            for (int i = 0; i < 366; i++)
            {
                ret.AddRange(this[i].GetBytes());
                // Every day keeps MaxSwitch slots, as Length and LoadBytes count them; unused
                // slots are empty items (00:00, outputs off), as RecalcSwitches adds them.
                ret.AddRange(new byte[(2 + sizeReg) * Math.Max(0, MaxSwitch - this[i].Items.Count)]);
            }

            return ret.ToArray();
        }
    }
}

// Stands in for the GSM registrar and GSM-ASUNO controllers: BIN2 devices built around one
// addressable memory, with a clock, four counters and a database of records.
using System;
using System.Collections.Generic;
using System.Text;
using Dravonex.Checksums;

namespace DeviceStandIn
{
    /// <summary>
    /// The memory-device commands (all numbers little-endian):
    /// 20 memory size → RAM KiB, memory KiB; 21 addr u32, len u16 → the bytes; 24 addr u32, bytes → write;
    /// A3 → status u32, sensors u16, counters 1..4 u32; 22 year-2000, month, day, hour, minute, second → set the clock;
    /// 23 counters 1..4 u32 → set them and log a record; 25 → index of the newest record u16 (FFFF none);
    /// 26 first u16, count u16 → the records. Records follow the registrar's settings header at 0:
    /// row count (bytes 10-11, bit 15 aside), timestamp length (15), included fields (16); a header
    /// written at 0 starts the database empty.
    /// </summary>
    public sealed class MemoryDevice
    {
        private readonly byte[] _memory = new byte[0x10000];
        private readonly uint[] _counters = new uint[4];
        private readonly Dictionary<int, byte[]> _records = new Dictionary<int, byte[]>();
        private readonly object _lock = new object();
        private TimeSpan _clock;                  // device time minus this machine's time
        private int _newest = -1;

        /// <summary>
        /// A configured registrar: its 128-byte header at 0 (CRC8 0x55 in its last byte) holds a
        /// database of 16 rows (6-byte timestamp, counter 1) at 0200, whose first record is logged
        /// at start, and one modem-init variant at 128 (AT+CREG=1, answered OK). The GSM-ASUNO base
        /// block at 32 lies inside the header (outputs 9 and 10 always on, CRC8 0x55 in its last
        /// byte); it shares the init address and length (66-69) and is otherwise empty.
        /// </summary>
        public MemoryDevice()
        {
            byte[] init = InitVariant(128, "AT+CREG=1\r", "OK\r");
            _memory[10] = 16;
            _memory[13] = 0x02;
            _memory[14] = 15;
            _memory[15] = 6;
            _memory[16] = 0x02;
            _memory[32 + 16] = 0x03;
            BitConverter.GetBytes((ushort)128).CopyTo(_memory, 66);
            BitConverter.GetBytes((ushort)init.Length).CopyTo(_memory, 68);
            init.CopyTo(_memory, 128);
            _memory[32 + 63] = Crc(32, 63);
            _memory[127] = Crc(0, 127);
            Log();
        }

        /// <summary>
        /// Control and period (0), one variant ending at frame 1 on SIM 0, the frame's address, the
        /// frame (pauses 0 and 2, answer wait 3000 ms, then 100 ms, 3 repeats, end byte 0D, no error
        /// step, one answer leading to step 2), Dallas CRC8 0x55.
        /// </summary>
        private static byte[] InitVariant(ushort address, string query, string answer)
        {
            var image = new List<byte> { 0, 0, 0, 0, 1, 1, 0 };
            image.AddRange(BitConverter.GetBytes((ushort)(address + 9)));
            image.AddRange(new byte[] { 0, 2, 0xB8, 0x0B, 100, 0, 0x23, 0x0D, 0xFF, 1, (byte)query.Length });
            image.AddRange(Encoding.ASCII.GetBytes(query));
            image.AddRange(new byte[] { 2, (byte)answer.Length });
            image.AddRange(Encoding.ASCII.GetBytes(answer));
            image.Add(new DallasCRC8(85, image.ToArray()).getResult());
            return image.ToArray();
        }

        /// <summary>The reply to a memory-device command; null for any other code.</summary>
        public Reply Handle(byte code, byte[] data)
        {
            data = data ?? new byte[0];
            lock (_lock)
            {
                switch (code)
                {
                    case 0x20:
                        return Reply.Ok(new byte[] { 64, 64 });
                    case 0x21:
                        if (data.Length != 6 || (long)BitConverter.ToUInt32(data, 0) + BitConverter.ToUInt16(data, 4) > _memory.Length)
                            return Reply.Error(ResultCode.BadData);
                        return Reply.Ok(Framing.Slice(_memory, (int)BitConverter.ToUInt32(data, 0), BitConverter.ToUInt16(data, 4)));
                    case 0x24:
                        if (data.Length < 4 || (long)BitConverter.ToUInt32(data, 0) + data.Length - 4 > _memory.Length)
                            return Reply.Error(ResultCode.BadData);
                        Array.Copy(data, 4, _memory, (int)BitConverter.ToUInt32(data, 0), data.Length - 4);
                        if (BitConverter.ToUInt32(data, 0) == 0)
                        {
                            _records.Clear();
                            _newest = -1;
                        }
                        return Reply.Ok();
                    case 0xA3:
                        var state = new List<byte>(new byte[6]);  // status and sensors: all clear
                        foreach (var c in _counters)
                            state.AddRange(BitConverter.GetBytes(c));
                        return Reply.Ok(state.ToArray());
                    case 0x22:
                        if (data.Length != 6)
                            return Reply.Error(ResultCode.BadData);
                        try { _clock = new DateTime(2000 + data[0], data[1], data[2], data[3], data[4], data[5]) - DateTime.Now; }
                        catch (ArgumentException) { return Reply.Error(ResultCode.BadData); }
                        return Reply.Ok();
                    case 0x23:
                        if (data.Length != 16)
                            return Reply.Error(ResultCode.BadData);
                        for (var i = 0; i < 4; i++)
                            _counters[i] = BitConverter.ToUInt32(data, 4 * i);
                        Log();
                        return Reply.Ok();
                    case 0x25:
                        return Reply.Ok(BitConverter.GetBytes((ushort)(_newest < 0 ? 0xFFFF : _newest)));
                    case 0x26:
                        return ReadRecords(data);
                    default:
                        return null;
                }
            }
        }

        private byte Crc(int start, int count)
        {
            return new DravonexCRC8(Framing.Slice(_memory, start, count)).getResult();
        }

        private int RowCount { get { return (_memory[10] | _memory[11] << 8) & 0x7FFF; } }

        /// <summary>Timestamp (BCD), status u32, [sensors u16], [counters u32], one byte: as the header says.</summary>
        private int RowLength
        {
            get
            {
                var length = _memory[15] + 5;
                if ((_memory[16] & 0x01) != 0)
                    length += 2;
                for (var i = 0; i < 4; i++)
                    if ((_memory[16] & (0x02 << i)) != 0)
                        length += 4;
                return length;
            }
        }

        private void Log()
        {
            if (RowCount == 0)
                return;
            var now = DateTime.Now + _clock;
            var stamp = new[] { now.Year - 2000, now.Month, now.Day, now.Hour, now.Minute, now.Second };
            var row = new List<byte>();
            for (var i = 0; i < _memory[15]; i++)
                row.Add(i < 6 ? (byte)((stamp[i] / 10 << 4) | stamp[i] % 10) : (byte)0);
            row.AddRange(new byte[4]);                                           // status: all clear
            if ((_memory[16] & 0x01) != 0)
                row.AddRange(new byte[2]);
            for (var i = 0; i < 4; i++)
                if ((_memory[16] & (0x02 << i)) != 0)
                    row.AddRange(BitConverter.GetBytes(_counters[i]));
            row.Add(0);
            _newest = (_newest + 1) % RowCount;
            _records[_newest] = row.ToArray();
        }

        private Reply ReadRecords(byte[] data)
        {
            if (data.Length != 4)
                return Reply.Error(ResultCode.BadData);
            int first = BitConverter.ToUInt16(data, 0), count = BitConverter.ToUInt16(data, 2);
            if (RowCount == 0)
                return Reply.Error(ResultCode.NoData);
            if (first + count > RowCount)
                return Reply.Error(ResultCode.BadData);
            var rows = new List<byte>();
            for (var i = first; i < first + count; i++)
            {
                byte[] row;
                row = _records.TryGetValue(i, out row) ? (byte[])row.Clone() : new byte[0];
                Array.Resize(ref row, RowLength);
                rows.AddRange(row);
            }
            return Reply.Ok(rows.ToArray());
        }
    }

    public sealed partial class Device
    {
        /// <summary>The GSM controllers' memory device, answering over BIN2 before the command table.</summary>
        public readonly MemoryDevice Memory = new MemoryDevice();
    }
}

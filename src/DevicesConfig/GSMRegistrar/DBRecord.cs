/*
 * Decodes one device record from a byte buffer into a timestamp, a 32-bit status word, a packed
 * sensor word and four counters. The header length and the IncludeParameters flags given to the
 * constructor fix the layout. Load and MLoad walk an offset past the header and status, then past
 * each field whose flag is set, reading 4-byte integers (Load) or 8-byte doubles (MLoad).
 * LoadCurrent and LoadMCurrent read a fixed layout with no header instead. The timestamp and
 * sensor bits are decoded on demand by the properties from the stored fields.
 */
using System;

namespace DevicesConfig.GSMRegistrar{
    class DBRecord{
        private byte[] _header;
        private bool _headerError;
        private byte _lenHeader;
        private uint _status;
        private IncludeParameters _params;
        private ushort _sensors;

        /// <summary>
        /// The header length is cast to byte, so it must stay within 0–255; the default 0 gives an
        /// empty header, for which Header reports an error. The default flags value 255 sets the
        /// eight low bits, so each field flag within them counts as present.
        /// </summary>
        public DBRecord(int headerLength = 0, IncludeParameters param = (IncludeParameters)255){
            _lenHeader = (byte)headerLength;
            _header = new byte[_lenHeader];
            _params = param;
        }

        public int index { get; set; }

        public bool HeaderError{
            get{
                // Header is read only for its side effect: that getter recomputes _headerError
                // from the current bytes, so the flag always matches the present header.
                var d = Header;
                return _headerError;
            }
        }

        /// <summary>
        /// Byte 0 is the year after 2000 and byte 1 the month. Day, hour, minute and second are
        /// added as offsets only when the header is long enough, so out-of-range values roll over
        /// instead of failing: day byte 0 becomes the last day of the previous month, and hour 25
        /// moves into the next day.
        /// </summary>
        public DateTime Header{
            get{
                if (_header.Length < 2){
                    _headerError = true;
                    return DateTime.MinValue;
                }
                DateTime res;
                try{
                    res = new DateTime(_header[0] + 2000, _header[1], 1);
                    if (_header.Length >= 3){
                        res = res.AddDays(_header[2] - 1);
                    }
                    if (_header.Length >= 4){
                        res = res.AddHours(_header[3]);
                    }
                    if (_header.Length >= 5){
                        res = res.AddMinutes(_header[4]);
                    }
                    if (_header.Length >= 6){
                        res = res.AddSeconds(_header[5]);
                    }
                }
                catch{
                    // Only a month byte outside 1–12 can fail here, since the year is always
                    // 2000–2255; the result is MinValue with the error flag set.
                    _headerError = true;
                    return DateTime.MinValue;
                }
                _headerError = false;
                return res;
            }
        }

        public string HeaderStr{
            get{
                // "d" drops only the day's leading zero, so the 5th prints as "5.03…" while the
                // other parts stay two-digit; a failed decode prints DateTime.MinValue.
                return Header.ToString("d.MM.yyyy HH:mm:ss");
            }
        }


        public Status Status{
            get{
                return (Status)_status;
            }
        }

        public string StatusDec{
            get{
                return _status.ToString();
            }
        }

        public string StatusHex{
            get{
                return _status.ToString("X");
            }
        }

        /// <summary>
        /// Each channel occupies one 4-bit nibble of _sensors starting at bit 4*i, and only its low
        /// three bits are read. Example: _sensors 0x0520 gives Sensor(1) = 2 → {false, true, false}
        /// and Sensor(2) = 5 → {true, false, true}. Indexes outside 0–4 return all false, and index
        /// 4 does too because the 16-bit word has no bits there.
        /// </summary>
        public bool[] Sensor(int i){
            if (i < 0 || i > 4){
                return new bool[3];
            }
            bool[] res = new bool[3];
            byte s;
            if (i > 0){
                s = (byte)((_sensors >> (4 * i)) & 0x07);
            }
            else{
                s = (byte)(_sensors & 0x07);
            }
            res[0] = (s & 0x01) > 0;
            res[1] = (s & 0x02) > 0;
            res[2] = (s & 0x04) > 0;
            return res;
        }

        /// <summary>
        /// Channels 1–4 map to Sensor indexes 0–3; the Cur properties take bit 0 of each nibble,
        /// Front bit 1 and Spad bit 2.
        /// </summary>
        public bool Cur1{
            get{
                return Sensor(0)[0];
            }
        }

        public bool Cur2{
            get{
                return Sensor(1)[0];
            }
        }

        public bool Cur3{
            get{
                return Sensor(2)[0];
            }
        }

        public bool Cur4{
            get{
                return Sensor(3)[0];
            }
        }

        public bool Front1{
            get{
                return Sensor(0)[1];
            }
        }

        public bool Front2{
            get{
                return Sensor(1)[1];
            }
        }

        public bool Front3{
            get{
                return Sensor(2)[1];
            }
        }

        public bool Front4{
            get{
                return Sensor(3)[1];
            }
        }

        public bool Spad1{
            get{
                return Sensor(0)[2];
            }
        }

        public bool Spad2{
            get{
                return Sensor(1)[2];
            }
        }

        public bool Spad3{
            get{
                return Sensor(2)[2];
            }
        }

        public bool Spad4{
            get{
                return Sensor(3)[2];
            }
        }

        /// <summary>
        /// These integer counters are filled by Load and LoadCurrent, while the MValue doubles
        /// below are filled by MLoad and LoadMCurrent, so the two sets never overwrite each other.
        /// </summary>
        public uint Value1 { get; set; }
        public uint Value2 { get; set; }
        public uint Value3 { get; set; }
        public uint Value4 { get; set; }

        public double MValue1 { get; set; }
        public double MValue2 { get; set; }
        public double MValue3 { get; set; }
        public double MValue4 { get; set; }

        /// <summary>
        /// Reads the header bytes and then a 4-byte status. After that, in flag order, it reads an
        /// optional 2-byte sensor word and up to four 4-byte counters, all with BitConverter in the
        /// machine's byte order. Fields whose flag is clear take no space and keep their previous
        /// values. Example: header length 6 with every flag set puts status at 6, sensors at 10 and
        /// counters at 12, 16, 20 and 24, so the buffer needs 28 bytes; a shorter one throws.
        /// </summary>
        public void Load(byte[] buf){
            int fi;
            for (int i = 0; i < _lenHeader; i++){
                _header[i] = buf[i];
            }
            // The BCDToBytes result replaces the raw copy, and Header decodes whatever this array
            // then holds.
            _header = DeviceWork.BCDToBytes(_header);
            _status = BitConverter.ToUInt32(buf, _lenHeader);
            fi = _lenHeader + 4;
            if ((_params & IncludeParameters.Сенсоры) > 0){
                _sensors = BitConverter.ToUInt16(buf, fi);
                fi += 2;
            }
            if ((_params & IncludeParameters.Счетчик1) > 0){
                Value1 = BitConverter.ToUInt32(buf, fi);
                fi += 4;
            }
            if ((_params & IncludeParameters.Счетчик2) > 0){
                Value2 = BitConverter.ToUInt32(buf, fi);
                fi += 4;
            }
            if ((_params & IncludeParameters.Счетчик3) > 0){
                Value3 = BitConverter.ToUInt32(buf, fi);
                fi += 4;
            }
            if ((_params & IncludeParameters.Счетчик4) > 0){
                Value4 = BitConverter.ToUInt32(buf, fi);
            }
        }

        public void LoadCurrent(byte[] buf){
            // Everything is cleared first, so a buffer shorter than 22 bytes leaves a zeroed
            // record rather than stale values; the header is untouched. Status sits at 0, sensors
            // at 4 and the counters at 6, 10, 14 and 18, ending exactly at byte 22.
            Value4 = Value3 = Value2 = Value1 = 0;
            _sensors = 0;
            _status = 0;
            if (buf.Length < 22){
                return;
            }
            _status = BitConverter.ToUInt32(buf, 0);
            _sensors = BitConverter.ToUInt16(buf, 4);
            Value1 = BitConverter.ToUInt32(buf, 6);
            Value2 = BitConverter.ToUInt32(buf, 10);
            Value3 = BitConverter.ToUInt32(buf, 14);
            Value4 = BitConverter.ToUInt32(buf, 18);
        }

        public void LoadMCurrent(byte[] buf){
            // This uses the same layout as LoadCurrent but with 8-byte doubles at 6, 14, 22 and
            // 30, hence the 38-byte minimum; each value is rounded to four decimals.
            MValue4 = MValue3 = MValue2 = MValue1 = 0;
            _sensors = 0;
            _status = 0;
            if (buf.Length < 38){
                return;
            }
            _status = BitConverter.ToUInt32(buf, 0);
            _sensors = BitConverter.ToUInt16(buf, 4);
            MValue1 = Math.Round(BitConverter.ToDouble(buf, 6), 4);
            MValue2 = Math.Round(BitConverter.ToDouble(buf, 14), 4);
            MValue3 = Math.Round(BitConverter.ToDouble(buf, 22), 4);
            MValue4 = Math.Round(BitConverter.ToDouble(buf, 30), 4);
        }

        /// <summary>
        /// Walks the same layout as Load but reads each counter as an 8-byte double rounded to four
        /// decimals. With rewriteHeader false, header, status and sensors keep their values, yet
        /// the offset still skips over them, so the buffer must have the full layout. Example:
        /// header length 6 with all flags set puts the doubles at 12, 20, 28 and 36.
        /// </summary>
        internal void MLoad(byte[] buf, bool rewriteHeader = false){
            int fi;
            if (rewriteHeader){
                for (int i = 0; i < _lenHeader; i++){
                    _header[i] = buf[i];
                }
                _header = DeviceWork.BCDToBytes(_header);
                _status = BitConverter.ToUInt32(buf, _lenHeader);
            }
            fi = _lenHeader + 4;
            if ((_params & IncludeParameters.Сенсоры) > 0){
                if (rewriteHeader){
                    _sensors = BitConverter.ToUInt16(buf, fi);
                }
                fi += 2;
            }
            if ((_params & IncludeParameters.Счетчик1) > 0){
                MValue1 = Math.Round(BitConverter.ToDouble(buf, fi), 4);
                fi += 8;
            }
            if ((_params & IncludeParameters.Счетчик2) > 0){
                MValue2 = Math.Round(BitConverter.ToDouble(buf, fi), 4);
                fi += 8;
            }
            if ((_params & IncludeParameters.Счетчик3) > 0){
                MValue3 = Math.Round(BitConverter.ToDouble(buf, fi), 4);
                fi += 8;
            }
            if ((_params & IncludeParameters.Счетчик4) > 0){
                MValue4 = Math.Round(BitConverter.ToDouble(buf, fi), 4);
            }
        }
    }
}

/*
 * Turns raw device data into work-time display values. Load reads four 4-byte duration counters
 * and two 2-byte switch-on counts from a 20-byte block, and LoadTime sets CurrentTime from six
 * bytes. Load resets every field before checking the length, and all multi-byte values are read in
 * the machine's byte order.
 */
using System;

namespace DevicesConfig.GSMRegistrar{
    public class WorkTime{
        public WorkTime(){
            BatteryGSMTime = BatteryTime = CommonGSMTime = CommonTime = "";
            GSMOnCount = 0;
            GSMBatteryOnCount = 0;
        }

        public DateTime CurrentTime { get; private set; }

        public string CommonTime { get; private set; }

        public string CommonGSMTime { get; private set; }

        public string BatteryTime { get; private set; }

        public string BatteryGSMTime { get; private set; }

        public ushort GSMOnCount { get; private set; }

        public ushort GSMBatteryOnCount { get; private set; }

        /// <summary>
        /// Bytes are the year after 2000, then month, day, hour, minute and second. Any other
        /// length leaves CurrentTime unchanged, while out-of-range values make the DateTime
        /// constructor throw.
        /// </summary>
        public void LoadTime(byte[] dtb){
            if (dtb.Length != 6){
                return;
            }
            CurrentTime = new DateTime(dtb[0] + 2000, dtb[1], dtb[2], dtb[3], dtb[4], dtb[5]);
        }

        public void Load(byte[] data){
            BatteryGSMTime = BatteryTime = CommonGSMTime = CommonTime = "";
            GSMOnCount = 0;
            GSMBatteryOnCount = 0;
            if (data.Length < 20){
                return;
            }
            const string format = "{0}д. {1}ч. {2}мин. {3}сек.";
            // Each counter is divided by 5 with integer division before becoming seconds, so any
            // remainder is dropped; 432000 gives 86400 seconds, shown as 1 day and zeros.
            uint t = BitConverter.ToUInt32(data, 0);
            TimeSpan span = TimeSpan.FromSeconds(t / 5);
            CommonTime = string.Format(format, span.Days, span.Hours, span.Minutes, span.Seconds);
            t = BitConverter.ToUInt32(data, 4);
            span = TimeSpan.FromSeconds(t / 5);
            CommonGSMTime = string.Format(format, span.Days, span.Hours, span.Minutes, span.Seconds);
            t = BitConverter.ToUInt32(data, 8);
            span = TimeSpan.FromSeconds(t / 5);
            BatteryTime = string.Format(format, span.Days, span.Hours, span.Minutes, span.Seconds);
            t = BitConverter.ToUInt32(data, 12);
            span = TimeSpan.FromSeconds(t / 5);
            BatteryGSMTime = string.Format(format, span.Days, span.Hours, span.Minutes, span.Seconds);
            // t is reused for the 16-bit counts, which fit in it without loss.
            t = BitConverter.ToUInt16(data, 16);
            GSMOnCount = (ushort)t;
            t = BitConverter.ToUInt16(data, 18);
            GSMBatteryOnCount = (ushort)t;
        }
    }
}

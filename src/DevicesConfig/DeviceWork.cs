using System;
using System.Linq;
using Dravonex;
using Dravonex.Checksums;
using Dravonex.Protocols;

namespace DevicesConfig
{
    /// <summary>
    /// Helpers of the device exchange: the device settings, checksums, hex/BCD conversion and the
    /// BIN packing, most of them handed on to the Dravonex library.
    /// </summary>
    public static class DeviceWork
    {
        /// <summary>
        /// Rates of the baud codes used by transit gateways and registrars (code = index).
        /// </summary>
        static readonly int[] BaudRates = { 300, 600, 1200, 2400, 4800, 9600, 19200, 28800, 57600, 115200 };

        public class DeviceSettings
        {
            public byte AddressLen = 2;
            public uint DeviceID = 0xFFFFFFFF;
            public ProtokolType Protokol = ProtokolType.BIN;
            public byte TransactionId;
            public bool UseModem;
            public string TelephoneNumber = "";
            public bool UseCD;

            /// <summary>Destination address: DeviceID low byte first over AddressLen bytes.</summary>
            public byte[] DD
            {
                get { return BitConverter.GetBytes((ulong)DeviceID).Take(AddressLen).ToArray(); }
            }

            /// <summary>Source address of the computer: AddressLen zero bytes.</summary>
            public byte[] SS
            {
                get { return new byte[AddressLen]; }
            }
        }

        public static ProtokolType GetProtokol(object value)
        {
            int n;
            if (value is int)
                return (ProtokolType)(int)value;
            string s = Convert.ToString(value).Trim();
            if (int.TryParse(s, out n))
                return (ProtokolType)n;
            if (s == "BIN/ASCII")
                return ProtokolType.Variable;
            return (ProtokolType)Enum.Parse(typeof(ProtokolType), s, true);
        }

        public static int GetBaudRate(byte code)
        {
            return code < BaudRates.Length ? BaudRates[code] : BaudRates[5];
        }

        public static byte GetBaudRateID(int baudRate)
        {
            int i = Array.IndexOf(BaudRates, baudRate);
            return (byte)(i < 0 ? 5 : i);
        }

        public static byte[] PackCommand(byte[] comm, ProtokolType protokol, bool compress, bool withBrackets)
        {
            return Bin.PackCommand(comm, (ProtocolType)protokol, compress, withBrackets);
        }

        public static byte[] UnPackCommand(byte[] comm, ProtokolType protokol, bool compress)
        {
            return Bin.UnPackCommand(comm, (ProtocolType)protokol, compress);
        }

        /// <summary>XOR of the bytes from 0xFF (the BIN checksum).</summary>
        public static byte CRC(byte[] data)
        {
            return new BinCRC(data).getResult();
        }

        public static byte CRC(byte[] data, byte length)
        {
            return CRC(data.Take(length).ToArray());
        }

        /// <summary>XOR of the bytes from 0.</summary>
        public static byte CRC0(byte[] data)
        {
            return new BinCRC(0, data).getResult();
        }

        public static byte CRC8(byte[] data)
        {
            return new DallasCRC8(data).getResult();
        }

        public static byte CRC8_55(byte[] data)
        {
            return new DravonexCRC8(data).getResult();
        }

        public static byte CS1byte(byte[] data)
        {
            return new CS1(data).getResult();
        }

        public static string BytesToHexString(byte[] val, char separator = '\0', bool reverse = false)
        {
            return Utils.BytesToHexString(val, separator, reverse);
        }

        public static byte[] HexStringToBytes(string text)
        {
            return Utils.HexStringToBytes(text);
        }

        public static byte[] BCDToBytes(byte[] data)
        {
            return Utils.BCDToBytes(data);
        }

        public static byte[] BytesToBCD(byte[] data)
        {
            return Utils.BytesToBCD(data);
        }

        /// <summary>Packed BCD, lowest two digits in the first byte, to its value.</summary>
        public static int BCDArrayToInt(byte[] data)
        {
            int result = 0;
            foreach (byte b in Utils.BCDToBytes(data).Reverse())
                result = result * 100 + b;
            return result;
        }

        /// <summary>Value to four bytes of packed BCD, lowest two digits first.</summary>
        public static byte[] IntToBCDArray(int value)
        {
            byte[] digits = new byte[4];
            for (int i = 0; i < digits.Length; i++, value /= 100)
                digits[i] = (byte)(value % 100);
            return Utils.BytesToBCD(digits);
        }
    }
}

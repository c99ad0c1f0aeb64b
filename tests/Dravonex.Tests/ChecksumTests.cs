/*
 * Runs each checksum class over the same nine ASCII bytes and compares its result with the
 * expected value from the attribute. The switch maps the theory's name argument to the class under
 * test.
 */
using System;
using System.Text;
using Dravonex.Checksums;
using Xunit;

namespace Dravonex.Tests
{
    public class ChecksumTests
    {
        /// <summary>
        /// All cases share these bytes, and each class takes them in its constructor.
        /// </summary>
        private static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

        // Check values over ASCII "123456789".
        [Theory]
        [InlineData("BinCRC", 0xCE)]
        [InlineData("CS1", 0xDD)]
        [InlineData("DallasCRC8", 0xA1)]
        [InlineData("DravonexCRC8", 0xC7)]
        [InlineData("Crc16_3309", 0x906E)]
        [InlineData("Crc16_CCITT", 0x29B1)]
        [InlineData("ModbusCRC16", 0x4B37)]
        public void ChecksumGivesCheckValue(string name, int expected)
        {
            int actual;
            switch (name)
            {
                case "BinCRC": actual = new BinCRC(Check).getResult(); break;
                case "CS1": actual = new CS1(Check).getResult(); break;
                case "DallasCRC8": actual = new DallasCRC8(Check).getResult(); break;
                case "DravonexCRC8": actual = new DravonexCRC8(Check).getResult(); break;
                case "Crc16_3309": actual = new Crc16_3309(Check).getResult(); break;
                case "Crc16_CCITT": actual = new Crc16_CCITT(Check).getResult(); break;
                // Any name not matched above falls through to ModbusCRC16, so a mistyped name
                // would test Modbus instead of failing.
                default: actual = new ModbusCRC16(Check).getResult(); break;
            }
            Assert.Equal(expected, actual);
        }
    }
}

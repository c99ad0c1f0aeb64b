/*
 * Checks the framing of four device protocols. For each one, a request built from fields is
 * compared byte for byte with the expected frame. A hand-built reply, often behind a junk byte, is
 * then parsed back into fields through CheckAnswer or a loading constructor. The negative cases
 * flip a checksum byte or put a wrong value in a length field and expect the parser to refuse the
 * frame. The checksums come from the classes tested in ChecksumTests.
 */
using System.Linq;
using System.Text;
using Dravonex.Checksums;
using Dravonex.Protocols;
using Xunit;

namespace Dravonex.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Each int is cast to byte, so only its low eight bits are kept.
        /// </summary>
        private static byte[] B(params int[] v) => v.Select(x => (byte)x).ToArray();

        /// <summary>
        /// Appends the DallasCRC8 of the given bytes as the final byte, which is the form the PKU
        /// tests build their frames in.
        /// </summary>
        private static byte[] WithCrc8(params int[] v) => B(v).Concat(new[] { new DallasCRC8(B(v)).getResult() }).ToArray();

        [Fact]
        public void Bin_FramesRequest_ParsesReply()
        {
            var q = new Bin { AdressLength = 2, DestAddress = 0xFFFF, SourceAddress = 0, Code = 0x0A };
            // The frame is 1B 01 start, destination and source as two bytes each with the low byte
            // first, the code, checksum F5 and 1B 00 end. F5 follows the same xor rule as the
            // reply below: FF xor FF xor FF xor 00 xor 00 xor 0A.
            Assert.Equal(B(0x1B, 0x01, 0xFF, 0xFF, 0x00, 0x00, 0x0A, 0xF5, 0x1B, 0x00), q.GetBytes4Send());

            // DD=0000 SS=1234 CODE=00 DATA=41 42, CRC = FF xor all bytes = 0xDA
            var body = B(0x00, 0x00, 0x34, 0x12, 0x00, 0x41, 0x42, 0xDA);
            var r = new Bin(body, 2);
            Assert.False(r.ErrorOnLoad);
            Assert.Equal(0x1234UL, r.SourceAddress);
            Assert.Equal(0, r.Code);
            Assert.Equal(B(0x41, 0x42), r.Data);
            Assert.Equal(0xDA, r.CRC[0]);

            var buf = B(0x55).Concat(B(0x1B, 0x01)).Concat(body).Concat(B(0x1B, 0x00)).ToArray();
            // 0x55 is junk before the start marker, so the frame begins at index 1 and its length
            // adds the four marker bytes to the body.
            Assert.True(q.CheckAnswer(buf, out int start, out int len, out var answer));
            Assert.Equal(1, start);
            Assert.Equal(body.Length + 4, len);
            Assert.NotNull(answer);
            Assert.True(r.CheckCrc());

            // A request to 1234 takes the reply from 1234 and reads its fields inside the brackets.
            q.DestAddress = 0x1234;
            Assert.True(q.CheckAnswer(buf, out _, out _, out answer));
            Assert.Equal(B(0x41, 0x42), answer.Data);
        }

        [Fact]
        public void Bin2_FramesRequest_ParsesReply_RefusesBadCrc()
        {
            var q = new Bin2 { DS = 0xFF, SS = 0x01, Code = 0x0A, Transaction = 0 };
            // After the start marker come DS FF, SS 01, ID 01, code 0A, a two-byte length of zero
            // and a two-byte checksum with the low byte first, then the end marker.
            Assert.Equal(B(0x1B, 0x01, 0xFF, 0x01, 0x01, 0x0A, 0x00, 0x00, 0x08, 0x2A, 0x1B, 0x00), q.GetBytes4Send());

            // DS=01 SS=05 ID=41 (reply, transaction 1) CODE=00 LEN=5 "BTLDR", CRC 4E60 (Modbus, LE)
            var reply = B(0x1B, 0x01, 0x01, 0x05, 0x41, 0x00, 0x05, 0x00, 0x42, 0x54, 0x4C, 0x44, 0x52, 0x60, 0x4E, 0x1B, 0x00);
            Assert.True(q.CheckAnswer(B(0x00).Concat(reply).ToArray(), out int start, out int len, out var answer));
            Assert.Equal(1, start);
            Assert.Equal(reply.Length, len);
            Assert.Equal(0, answer.Code);
            Assert.Equal("BTLDR", Encoding.ASCII.GetString(answer.Data));

            // Index 13 is the checksum's low byte (60), and flipping it must make both CheckAnswer
            // and LoadCommand refuse the frame.
            reply[13] ^= 0xFF;
            Assert.False(q.CheckAnswer(reply, out _, out _, out _));
            var bad = new Bin2();
            bad.LoadCommand(reply);
            Assert.True(bad.ErrorOnLoad);
        }

        [Fact]
        public void Bin2_StuffsAfter1B_AndRoundTrips()
        {
            // DS and two of the data bytes are 1B, so the body holds three bytes that need
            // stuffing.
            var q = new Bin2 { DS = 0x1B, SS = 0x00, Code = 0x21, Data = B(0x1B, 0x53, 0x1B, 0x02), Transaction = 0 };
            var raw = q.GetByteCommand(start: true, stop: true, escaped: false);
            var sent = q.GetByteCommand(start: true, stop: true, escaped: true);
            Assert.Equal(q.GetByteCommand(true, true, false), sent);
            Assert.Equal(B(0x1B, 0x01, 0x1B, 0x00), raw.Take(4));          // unstuffed body
            // Every 1B inside the body gets a 53 after it, whatever byte follows, while the
            // markers at both ends are left alone.
            Assert.Equal(B(0x1B, 0x01, 0x1B, 0x53, 0x00), sent.Take(5));   // 1B 00 -> 1B 53 00
            Assert.Contains("1B53531B5302", Utils.BytesToHexString(sent)); // 1B 53 -> 1B 53 53, 1B 02 -> 1B 53 02
            // Three stuffed 1B bytes add three bytes to the frame.
            Assert.Equal(raw.Length + 3, sent.Length);

            var back = new Bin2();
            // LoadCommand removes the inserted 53 bytes, so DS and the data come back as they were
            // set.
            Assert.True(back.LoadCommand(sent));
            Assert.Equal(q.Data, back.Data);
            Assert.Equal(0x1B, back.DS);
        }

        [Fact]
        public void Pku_FramesRequest_ParsesReply()
        {
            var q = new PKU { AdrLen = 4, DestAddress = 0x12345678, Code = 0x20, Data = B(0x0B, 0x00, 0x00) };
            // Header 04 is the address length, followed by the address with the low byte first.
            // LEN 05 00 counts ID AA, the code and the three data bytes, and the checksum comes
            // last.
            Assert.Equal(B(0x04, 0x78, 0x56, 0x34, 0x12, 0x05, 0x00, 0xAA, 0x20, 0x0B, 0x00, 0x00, 0x6C), q.GetBytes4Send());

            // HDR=0x80|AL, same ADR and ID, CODE=00, DATA=01 02
            var reply = WithCrc8(0x84, 0x78, 0x56, 0x34, 0x12, 0x04, 0x00, 0xAA, 0x00, 0x01, 0x02);
            // The reply sets bit 7 of the header, and its LEN of 4 covers AA, code 00 and the two
            // data bytes.
            Assert.True(q.CheckAnswer(B(0x11).Concat(reply).ToArray(), out int start, out int len, out var answer));
            Assert.Equal(1, start);
            Assert.Equal(reply.Length, len);
            Assert.False(answer.ErrorOnLoad);
            Assert.Equal(0, answer.Code);
            Assert.Equal(B(0x01, 0x02), answer.Data);
            Assert.Equal(0x12345678UL, answer.SourceAddress);
        }

        [Fact]
        public void Pku_FillRefusesBadCrcOrLength()
        {
            var p = new PKU();
            // A one-byte address 07, with LEN 2 covering ID AA and code 00.
            var frame = WithCrc8(0x81, 0x07, 0x02, 0x00, 0xAA, 0x00);
            Assert.True(p.FillPKU(frame, false));
            Assert.False(p.ErrorOnLoad);

            // Flipping the checksum byte must make FillPKU return false and set ErrorOnLoad.
            frame[frame.Length - 1] ^= 0x01;
            Assert.False(p.FillPKU(frame, false));
            Assert.True(p.ErrorOnLoad);

            Assert.False(p.FillPKU(WithCrc8(0x81, 0x07, 0x05, 0x00, 0xAA, 0x00), false)); // LEN too long
            Assert.True(p.ErrorOnLoad);
        }

        [Fact]
        public void Ascii_FramesRequest_ParsesReply()
        {
            // In the text frame every field is two hex digits: '/', destination FF, source 01,
            // code 0B, '!', checksum 0B, then CRLF.
            var q = new Ascii(Encoding.ASCII.GetBytes("/FF010B!0B\r\n"));
            Assert.Equal(0xFFUL, q.DestAddress);
            Assert.Equal(0x0B, q.Code);
            Assert.Equal("/FF010B!0B\r\n", Encoding.ASCII.GetString(q.GetBytes4Send()));

            // DD=00 SS=01 CODE=00 DATA=F1 12 89, CS1 = 8D
            var r = new Ascii(Encoding.ASCII.GetBytes("xx/000100F11289!8D\r\n"));
            // Parsing skips the leading "xx" up to the '/'.
            Assert.False(r.ErrorOnLoad);
            Assert.Equal(0x01UL, r.SourceAddress);
            Assert.Equal(0, r.Code);
            Assert.Equal(B(0xF1, 0x12, 0x89), r.Data);
            Assert.Equal(0x8D, r.CRC[0]);

            // A line without '!' has no checksum and is refused.
            Assert.True(new Ascii(Encoding.ASCII.GetBytes("/000100F11289\r\n")).ErrorOnLoad);
        }
    }
}

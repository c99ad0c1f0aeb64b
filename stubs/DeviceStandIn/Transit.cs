// Stands in for the transit gateways on the line: a registrar that passes a wrapped frame to its
// channel and wraps the device's answer back, and a LoRa server that takes start bytes, a code and
// data and gives back the device's BIN answer.
using System.Collections.Generic;
using System.Linq;
using Dravonex.Checksums;

namespace DeviceStandIn
{
    public static class Transit
    {
        /// <summary>A registrar transit request: code 19, data channel, baud ×2, format, timeout, FF F9, n, frame.</summary>
        public static bool IsRegistrar(byte code, byte[] data)
        {
            return code == 0x19 && data.Length >= 8 && data[5] == 0xFF && data[6] == 0xF9 && data.Length >= 8 + data[7];
        }

        /// <summary>
        /// Hands the inner frame to the device and wraps its answer: 00 (the computer), the
        /// registrar's id, 00, channel, length, the answer frame, sum; zero-packed and bracketed.
        /// </summary>
        public static byte[] Registrar(byte registrar, byte[] data, StandInOptions options, Device device)
        {
            var answer = new List<byte>();
            new Line(options, device, bytes => answer.AddRange(bytes), null).Feed(data.Skip(8).Take(data[7]).ToArray(), data[7]);
            var body = new List<byte> { 0x00, registrar, 0x00, data[0], (byte)answer.Count };
            body.AddRange(answer);
            body.Add(new BinCRC(body.ToArray()).getResult());
            return Framing.Bracket(0x01, Framing.BinPack(body.ToArray()));
        }

        /// <summary>A LoRa request: the start bytes, the command code and its data, unframed.</summary>
        public static byte[] LoRa(byte[] request, StandInOptions options, Device device)
        {
            byte[] rest = request.Skip(options.LoraStart.Length).ToArray();
            var reply = device.Handle(rest[0], rest.Skip(1).ToArray());
            var al = options.AddressLength;
            var own = System.BitConverter.GetBytes(options.Address).Take(al);
            var body = new byte[al].Concat(own).Concat(new[] { reply.Result }).Concat(reply.Data).ToList();
            body.Add(new BinCRC(body.ToArray()).getResult());
            return Framing.Bracket(0x01, body.ToArray());
        }
    }
}

// Stands in for the devices and modems on the line: command-line entry.
//   mono DeviceStandIn.exe [port] [--al N] [--addr N] [--version TEXT] [--size N] [--lora HEX]
using System;
using System.Globalization;
using System.Threading;

namespace DeviceStandIn
{
    public static class Program
    {
        private const string Usage =
            "usage: DeviceStandIn.exe [port] [--al N] [--addr N] [--version TEXT] [--size N] [--lora HEX]\n" +
            "  port       TCP port on 127.0.0.1 (default 4001; 0 = any free port)\n" +
            "  --al N     BIN address length 1..8 (default 2; frames that fit only AL 1 are taken too)\n" +
            "  --addr N   own address when a request is broadcast (default 1; 0x.. for hex)\n" +
            "  --version  answer to command 0x0A (default 1.0.0.0)\n" +
            "  --size N   bytes in a block read before any write (default 16)\n" +
            "  --lora HEX start bytes of a LoRa server's requests (e.g. A1A205)";

        public static int Main(string[] args)
        {
            var options = new StandInOptions();
            var port = 4001;
            try
            {
                for (var i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--al": options.AddressLength = (int)Number(Value(args, ref i)); break;
                        case "--addr": options.Address = Number(Value(args, ref i)); break;
                        case "--version": options.Version = Value(args, ref i); break;
                        case "--lora": options.LoraStart = Dravonex.Utils.HexStringToBytes(Value(args, ref i)); break;
                        case "--size": options.Size = (int)Number(Value(args, ref i)); break;
                        case "-h":
                        case "--help": Console.WriteLine(Usage); return 0;
                        default: port = (int)Number(args[i]); break;
                    }
                }
                if (options.AddressLength < 1 || options.AddressLength > 8 || port < 0 || port > 65535)
                    throw new FormatException("value out of range");
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                Console.Error.WriteLine("bad arguments: " + e.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }

            var standIn = new StandIn(options) { Log = line => Console.WriteLine(line) };
            standIn.Start(port);
            Console.WriteLine("DeviceStandIn listening on 127.0.0.1:{0} (BIN AL {1}, address {2}, version \"{3}\", block {4} bytes)",
                standIn.Port, options.AddressLength, options.Address, options.Version, options.Size);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static string Value(string[] args, ref int i)
        {
            if (i + 1 >= args.Length)
                throw new FormatException("a value is missing after " + args[i]);
            return args[++i];
        }

        private static ulong Number(string text)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return ulong.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return ulong.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}

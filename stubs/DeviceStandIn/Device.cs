// Stands in for the devices and modems on the line: this is the device model, the same for every
// protocol. A command code goes in, a result code (0 = OK) and reply data come out.
using System;
using System.Collections.Generic;
using System.Text;

namespace DeviceStandIn
{
    /// <summary>Result codes of a reply (the reply's Code field).</summary>
    public static class ResultCode
    {
        public const byte Ok = 0;
        public const byte UnknownCommand = 1;
        public const byte BadData = 2;
        public const byte NoData = 4;
    }

    public sealed class Reply
    {
        public byte Result;
        public byte[] Data = new byte[0];

        public static Reply Ok(byte[] data = null) { return new Reply { Result = ResultCode.Ok, Data = data ?? new byte[0] }; }
        public static Reply Error(byte result) { return new Reply { Result = result }; }
    }

    /// <summary>
    /// One device: a table of command handlers keyed by command code, and one memory of written
    /// blocks. Later screens add their commands to the table in the constructor.
    /// </summary>
    public sealed partial class Device
    {
        /// <summary>Read codes R; the write code of each pair is R+1.</summary>
        public static readonly byte[] ReadWritePairs = { 0x20, 0x22, 0x24, 0x26 };

        private readonly Dictionary<byte, Func<byte[], Reply>> _commands = new Dictionary<byte, Func<byte[], Reply>>();
        private readonly Dictionary<byte, byte[]> _memory = new Dictionary<byte, byte[]>();
        private readonly object _lock = new object();

        public string Version { get; }
        public int BlockSize { get; }

        public Device(string version = "1.0.0.0", int blockSize = 16)
        {
            Version = version ?? "";
            BlockSize = Math.Max(0, blockSize);

            _commands[0x0A] = data => Reply.Ok(Encoding.ASCII.GetBytes(Version));   // read version
            foreach (var r in ReadWritePairs)
            {
                var key = r;
                _commands[key] = data => Reply.Ok(Read(key));                       // read block
                _commands[(byte)(key + 1)] = data => Write(key, data);               // write block
            }
            AddScreenCommands();                                                 // Screens.cs
            // Room for later screens' commands: _commands[0xNN] = data => ...;
        }

        /// <summary>Answers one request; unknown codes get result 1 with no data.</summary>
        public Reply Handle(byte code, byte[] data)
        {
            lock (_lock)
            {
                Func<byte[], Reply> handler;
                return _commands.TryGetValue(code, out handler)
                    ? handler(data ?? new byte[0])
                    : Reply.Error(ResultCode.UnknownCommand);
            }
        }

        /// <summary>The block that a read with code readCode returns now (a copy).</summary>
        public byte[] Read(byte readCode)
        {
            lock (_lock)
            {
                byte[] stored;
                return _memory.TryGetValue(readCode, out stored) ? (byte[])stored.Clone() : new byte[BlockSize];
            }
        }

        private Reply Write(byte readCode, byte[] data)
        {
            _memory[readCode] = (byte[])data.Clone();
            return Reply.Ok();
        }
    }
}

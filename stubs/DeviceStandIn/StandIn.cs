// Stands in for the devices and modems on the line: a TCP server on 127.0.0.1 that serves each
// client's byte stream with a Line and one shared Device. Usable in-process by tests.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceStandIn
{
    public sealed class StandInOptions
    {
        /// <summary>BIN address length (1..8); frames that parse only with 1 are taken with 1.</summary>
        public int AddressLength = 2;
        /// <summary>Own address, used as reply source when a request goes to the broadcast address.</summary>
        public ulong Address = 1;
        /// <summary>Answer to command 0x0A.</summary>
        public string Version = "1.0.0.0";
        /// <summary>Size of a block read before any write.</summary>
        public int Size = 16;
        /// <summary>An incomplete frame idle this long is discarded.</summary>
        public int IdleMilliseconds = 1000;
        /// <summary>Start bytes of the LoRa server's requests; null = no LoRa server on the line.</summary>
        public byte[] LoraStart;
    }

    public sealed class StandIn : IDisposable
    {
        private readonly StandInOptions _options;
        private readonly List<Socket> _clients = new List<Socket>();
        private TcpListener _listener;
        private Thread _acceptThread;
        private volatile bool _running;

        public StandIn(StandInOptions options = null)
        {
            _options = options ?? new StandInOptions();
            if (_options.AddressLength < 1 || _options.AddressLength > 8)
                throw new ArgumentOutOfRangeException(nameof(options), "address length must be 1..8");
            Device = new Device(_options.Version, _options.Size);
        }

        public Device Device { get; }

        /// <summary>The TCP port listened on, known after Start (Start(0) picks a free one).</summary>
        public int Port { get; private set; }

        /// <summary>Gets one line per frame; null = silent.</summary>
        public Action<string> Log { get; set; }

        public void Start(int port)
        {
            if (_running)
                throw new InvalidOperationException("already started");
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _running = true;
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "DeviceStandIn accept" };
            _acceptThread.Start();
        }

        public void Stop()
        {
            if (!_running)
                return;
            _running = false;
            _listener.Stop();
            lock (_clients)
            {
                foreach (var client in _clients)
                    client.Close();
                _clients.Clear();
            }
            _acceptThread.Join(2000);
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop()
        {
            while (_running)
            {
                Socket client;
                try { client = _listener.AcceptSocket(); }
                catch (Exception) { break; }         // listener stopped
                lock (_clients)
                    _clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true, Name = "DeviceStandIn client" }.Start();
            }
        }

        private void Serve(Socket client)
        {
            var remote = SafeEndPoint(client);
            Log?.Invoke("client " + remote + " connected");
            var line = new Line(_options, Device, bytes => client.Send(bytes), Log);
            var buffer = new byte[4096];
            var lastData = DateTime.UtcNow;
            try
            {
                while (_running)
                {
                    if (client.Poll(100000, SelectMode.SelectRead))
                    {
                        var n = client.Receive(buffer);
                        if (n <= 0)
                            break;                   // closed by the client
                        lastData = DateTime.UtcNow;
                        line.Feed(buffer, n);
                    }
                    else if (line.HasPending && (DateTime.UtcNow - lastData).TotalMilliseconds > _options.IdleMilliseconds)
                    {
                        line.DiscardPending();
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (_clients)
                    _clients.Remove(client);
                client.Close();
                Log?.Invoke("client " + remote + " closed");
            }
        }

        private static string SafeEndPoint(Socket socket)
        {
            try { return socket.RemoteEndPoint.ToString(); }
            catch (Exception) { return "?"; }
        }
    }
}

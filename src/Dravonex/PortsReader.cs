using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;

namespace Dravonex
{
    /// <summary>
    /// BinaryReader over the stream of a SerialPort or a TcpClient that can tell how many bytes
    /// are waiting and notices when the connection has gone.
    /// </summary>
    public class PortsReader : BinaryReader
    {
        private readonly object _owner;
        private bool _closed = false;

        /// <summary>
        /// Raised once, from the thread that finds the connection closed.
        /// </summary>
        public event EventHandler Closed;

        /// <param name="owner">The SerialPort or TcpClient that owns the stream.</param>
        public PortsReader(object owner, Stream stream) : base(stream)
        {
            _owner = owner;
        }

        /// <summary>
        /// Bytes waiting to be read; 0 (and Closed raised) when the connection is found closed.
        /// </summary>
        public int Available
        {
            get
            {
                try
                {
                    SerialPort port = _owner as SerialPort;
                    if (port != null)
                    {
                        if (port.IsOpen)
                            return port.BytesToRead;
                    }
                    else
                    {
                        TcpClient client = _owner as TcpClient;
                        if (client != null && client.Client != null && client.Connected)
                        {
                            int n = client.Available;
                            // Readable with nothing to read means the other side has closed;
                            // bytes that came in between the two checks are counted again.
                            if (n > 0 || !client.Client.Poll(0, SelectMode.SelectRead) || (n = client.Available) > 0)
                                return n;
                        }
                    }
                }
                catch (Exception)
                {
                }
                OnClosed();
                return 0;
            }
        }

        /// <summary>
        /// Drops the bytes waiting to be read.
        /// </summary>
        public void DiscardBuffer()
        {
            SerialPort port = _owner as SerialPort;
            if (port != null)
                port.DiscardInBuffer();
            else
            {
                int n = Available;
                if (n > 0)
                    ReadBytes(n);
            }
        }

        protected virtual void OnClosed()
        {
            if (_closed) return;
            _closed = true;
            EventHandler handler = Closed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}

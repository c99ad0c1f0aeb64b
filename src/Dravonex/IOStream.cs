/*
 * Carries byte traffic over either a serial port or a TCP socket behind one interface, opening the
 * link on demand from Open, SendBytes or Query_Execution. CreatePort builds a reader and writer on
 * the link's stream and starts a background loop that appends incoming bytes to the shared _buffer
 * while ConstantlyListen or answerWait is set and discards them otherwise. Query_Execution arms a
 * one-shot timer, writes the query's bytes and polls _buffer through the query's CheckAnswer until
 * a reply matches or the timer or an error clears answerWait, then trims the consumed bytes.
 * Closing goes through Dispose, and state changes, traffic, errors and port closure are reported
 * through events.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.ComponentModel;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravonex.Protocols;

namespace Dravonex
{
    public class IOStream : IDisposable
    {

        /// <summary>
        /// Bytes received but not yet consumed by a query; the read thread appends, Query_Execution
        /// matches and trims, Scavenger empties, and each of them locks on this list.
        /// </summary>
        private List<byte> _buffer = new List<byte>(); 

        private ConnectionType _CType;
        private SerialPort _ComPort = null;
        private TcpClient _tcpClient = null;
        private string _name;

        /// <summary>
        /// Baud rate for a serial port, TCP port number for a socket.
        /// </summary>
        private int _speed_port = 0;
        private int _ReadTimeout = 2000;
        private int _WriteTimeout = 1000;
        private string _format = "8N1";

        private PortsReader _reader = null;
        private BinaryWriter _writer = null;
 
        /// <summary>
        /// One-shot reply timer; it is created without a due time, so it fires only after
        /// StartReadTimout arms it.
        /// </summary>
        System.Threading.Timer _timer;
        
        /// <summary>
        /// True while a query waits for its reply; the read thread keeps incoming bytes only while
        /// this or ConstantlyListen is set.
        /// </summary>
        bool answerWait = false;
        bool _error = false;
        string _errormsg = "";

        BackgroundWorker threadRead;

        Terminal _terminal = null;

        /// <summary>
        /// Tag copied into every Readed and Writed event and into read-thread errors.
        /// </summary>
        public UInt32 Serial=0;        

        /// <summary>
        /// Milliseconds; 50000 is 50 seconds.
        /// </summary>
        public UInt32 ScavengerPeriod = 50000;

        public event EventHandler<EventSwitchArgs> StateConnectionChange;

        public event EventHandler<EventBufferArgs> Writed;

        /// <summary>
        /// Raised on the background read thread, so handlers that touch UI controls must marshal to
        /// the UI thread.
        /// </summary>
        public event EventHandler<EventBufferArgs> Readed;

        public event EventHandler<EventMsgArgs> Error;

        public event EventHandler PortClosed;

        protected virtual void OnSwitchConnection(EventSwitchArgs e)
        {
            EventHandler<EventSwitchArgs> handler = StateConnectionChange;
            if (handler != null) handler(this, e);
        }
        protected virtual void OnWrited(EventBufferArgs e)
        {
            EventHandler<EventBufferArgs> handler = Writed;
            if (handler != null) handler(this, e);
        }
        protected virtual void OnReaded(EventBufferArgs e)
        {
            EventHandler<EventBufferArgs> handler = Readed;
            if (handler != null) handler(this, e);
        }
        
        public string PortName_IP
        {
            get
            {
                return _name;
            }
            set
            {
                if ((_name != value) && IsConnected)
                {
                    SwitchConnection(false);
                }

                _name = value;
            }
        }

        public bool IsConnected
        {
            get
            {
                // Every read of this property raises StateConnectionChange with the current state,
                // including reads from the setters and from SwitchConnection.
                switch (CType)
                {
                // A Pipe connection always reports connected.
                case ConnectionType.Pipe:
                    OnSwitchConnection(new EventSwitchArgs(true));
                    return true;
                    
                case ConnectionType.COMPort:
                    if (_ComPort == null || !_ComPort.IsOpen)
                    {
                        OnSwitchConnection(new EventSwitchArgs(false));
                        return false;
                    }
                    OnSwitchConnection(new EventSwitchArgs(true));
                    return true;
                    
                // TcpClient.Connected reflects the state as of the last I/O, not a live probe.
                case ConnectionType.Socket:
                    bool b = _tcpClient != null && _tcpClient.Connected;
                    if (b)
                    {
                        OnSwitchConnection(new EventSwitchArgs(true));
                        return true;
                    }
                    else
                    {
                        OnSwitchConnection(new EventSwitchArgs(false));
                        return false;
                    }
                case ConnectionType.None:
                    OnSwitchConnection(new EventSwitchArgs(false));
                    return false;
                default:
                    OnSwitchConnection(new EventSwitchArgs(false));
                    return false;
                }
            }
            
        }

        /// <summary>
        /// When set, the read thread keeps all incoming bytes even with no query pending; otherwise
        /// unsolicited bytes are discarded.
        /// </summary>
        public bool ConstantlyListen
        {
            get;
            
            set;
        }

        public bool IsError
        {
            get
            {
                return _error;
            }
        }        
        
        public string ErrorMessage
        {
            get
            {
                return _errormsg;
            }
        }
               
        public int ReadTimeout
        {
            get
            {                
                return _ReadTimeout;
            }
            set
            {               
                _ReadTimeout = value;
            }
        }

        public int WriteTimeout
        {
            get
            {
                
                return _WriteTimeout;
            }
            set
            {                
                _WriteTimeout = value;
            }
        }

        public ConnectionType CType
        {
            get
            {
                return _CType ;
            }
            set
            {
                _CType = value;
            }
        }

        public int SpeedPort
        {
            get
            {                
                return _speed_port;
            }
            set
            {
                // Changing the speed while connected closes the link; the new value applies on the
                // next open.
                if ((SpeedPort != value) && IsConnected)
                {
                    SwitchConnection(false);
                }
 
                _speed_port = value;
            }
        }

        public Parity ParityPort
        {
            get
            {
                // Without a port object the getter reports Parity.None and the setter does
                // nothing.
                if (_ComPort != null)
                    return _ComPort.Parity;
                else
                    return Parity.None;
            }
            set
            {
                if (_ComPort != null)
                {
                    if ((ParityPort != value) && IsConnected)
                    {
                        SwitchConnection(false);
                    }
                    if (_ComPort != null)
                        _ComPort.Parity = value;
                }
            }
        }

        public int DataBitPort
        {
            get
            {
                // Without a port object the getter reports 8 data bits.
                if (_ComPort != null)
                    return _ComPort.DataBits;
                else
                    return 8;
            }
            set
            {
                if (_ComPort != null)
                {
                    if ((DataBitPort != value) && IsConnected)
                    {
                        SwitchConnection(false);
                    }
                    if (_ComPort != null)
                        _ComPort.DataBits = value;
                }

            }
        }       

        /// <summary>
        /// Shorthand for a serial port with 8N1 format.
        /// </summary>
        public IOStream(string name, int speed_port, int readTimeout, int writeTimeout = 1000) : this(ConnectionType.COMPort, name, speed_port, readTimeout, writeTimeout, "8N1") { }
        
        public IOStream(ConnectionType type, string name, int speed_port, int readTimeout, int writeTimeout = 1000, string Format = "8N1")
        {    
            _CType = type;
            _name = name;
            _speed_port = speed_port;
            _ReadTimeout = readTimeout;
            _WriteTimeout = writeTimeout;
            _format = Format;
            ConstantlyListen = false;
            
            // Created here so that StartReadTimout and Dispose have a timer before any open.
            _timer = new System.Threading.Timer(DoneReadTimeout);
            
        }

        /// <summary>
        /// Open returns false if CreatePort fails, and returns true at once when already connected.
        /// </summary>
        public bool Open() { bool b = SwitchConnection(true); return b; }
        public void Close() { SwitchConnection(false); }

        public void Dispose()
        {            
            // SwitchConnection(false) also closes the link through here. CreatePort builds a fresh
            // timer, so the stream can be opened again afterwards.
            // No reply comes over a closed link: a Query_Execution waiting for one stops.
            answerWait = false;
            if(threadRead != null) 
            {
                threadRead.CancelAsync();
                threadRead.Dispose();
            }

            if (_reader != null)
            {
                _reader.Close();
            }
            if (_writer != null)
            {
                _writer.Close();
            }
            if (_ComPort != null)
            {
                _ComPort.Close(); 
            }
            if (_tcpClient != null)
            {
                _tcpClient.Close();
            }

            _reader = null;
            _writer = null;
            _ComPort = null;
            _tcpClient = null;

            _timer.Dispose();
            System.GC.Collect(); 

        }
             
        private bool CreatePort()
        {
            if (_CType == ConnectionType.COMPort)
            {
                try
                {

                    _ComPort = new SerialPort(_name, _speed_port);
                    _ComPort.DtrEnable = true;
                    _ComPort.RtsEnable = true;
                    _ComPort.Open();
                    
                    _ComPort.WriteTimeout = WriteTimeout;

                    // Only the parity is taken from _format: 8O1 gives odd, 8E1 even, anything
                    // else none.
                    switch(_format)
                    {
                        case "8O1": _ComPort.Parity = Parity.Odd; break;
                        case "8E1": _ComPort.Parity = Parity.Even; break;
                        default : _ComPort.Parity = Parity.None; break;
                    }

                    // Reader and writer share the port's base stream rather than SerialPort's own
                    // read and write methods.
                    _reader = new PortsReader(_ComPort, _ComPort.BaseStream);
                    _writer = new BinaryWriter(_ComPort.BaseStream);
                  
                    _reader.Closed += _reader_Closed;

                    // A fresh timer replaces the one Dispose released on the last close.
                    _timer = new System.Threading.Timer(DoneReadTimeout);
                    
                }
                catch (Exception ex)
                {
                    OnError(new EventMsgArgs(ex.Message));
                    _ComPort = null;
                    return false;
                }
            }
            else
            {
                // Any type other than COMPort, including Pipe, is opened as a TCP connection to
                // _name on port SpeedPort.
                try
                {
                    _tcpClient = new TcpClient(_name, SpeedPort);
                    _tcpClient.SendTimeout = WriteTimeout;

                    _reader = new PortsReader(_tcpClient, _tcpClient.GetStream());
                    _writer = new BinaryWriter(_tcpClient.GetStream());

                    _reader.Closed += _reader_Closed;

                    _timer = new System.Threading.Timer(DoneReadTimeout);
                }
                catch (Exception ex)
                {
                    OnError(new EventMsgArgs(ex.Message));
                    _tcpClient = null;
                    return false;
                }
            }
            
            // The read thread starts only after the port or socket opened; on failure the method
            // returns before this.
            threadRead = new BackgroundWorker();
            threadRead.WorkerSupportsCancellation = true;
            threadRead.DoWork += new DoWorkEventHandler(threadRead_DoWork);
            threadRead.RunWorkerAsync();

            return true;
        }
        
        void _reader_Closed(object sender, EventArgs e)
        {
            // When the reader reports closure the stream is torn down first, then PortClosed is
            // raised.
            SwitchConnection(false);
            OnPortClosed();
        }

        private void threadRead_DoWork(object sender, DoWorkEventArgs e)
        {
            DateTime scavengerDate = DateTime.Now;            

            while (!threadRead.CancellationPending)
            {
                // While listening or awaiting a reply, the scavenger clock is reset on every pass
                // and all available bytes are read in one call.
                if (ConstantlyListen || answerWait)
                {
                    scavengerDate = DateTime.Now;                    

                    if (_reader.Available > 0)
                    {                       
                        lock(_buffer)
                        {
                            byte[] _localBuf = new byte[0];
                            try
                            {
                                _localBuf = _reader.ReadBytes(_reader.Available);
                                OnReaded(new EventBufferArgs(_localBuf, false, Serial));
                            }
                            catch (Exception ex)
                            {
                                // A failed read raises Error, which also clears answerWait, and
                                // adds nothing to the buffer.
                                OnError(new EventMsgArgs(ex.Message, Serial));
                                _localBuf = new byte[0];
                            }

                            _buffer.AddRange(_localBuf);

                        }                        
                    }
                    
                }
                else 
                // Under the lock StartReadTimout takes, so a reply to a query just sent is never dropped.
                lock (_buffer) if (!answerWait && _reader.Available > 0) { _reader.DiscardBuffer(); }

                // Sleeping 1 ms between polls keeps the loop from spinning at full CPU.
                Scavenger(ref scavengerDate);
                Thread.Sleep(1);
            }
        }

        private void Scavenger(ref DateTime scavengerDate)
        {
            TimeSpan dt = DateTime.Now - scavengerDate;
            // The buffer is emptied whenever nothing is listening or waiting, or once
            // ScavengerPeriod ms have passed since the clock was last reset.
            if (dt.TotalMilliseconds > ScavengerPeriod || !(ConstantlyListen || answerWait))
            {
                lock (_buffer)
                {
                    _buffer.Clear();
                    scavengerDate = DateTime.Now;
                }
            }
        }

        private bool SwitchConnection(bool value)
        {
            // Opening an already connected stream succeeds without rebuilding it; error state is
            // cleared only when work follows.
            if (value && IsConnected) return true;
            
            _error = false;
            _errormsg = "";
                
            // Opening runs CreatePort; closing runs Dispose, which releases everything so a later
            // open builds it anew.
            if (value) { if (!CreatePort()) return false; }
            else Dispose();

            // StateConnectionChange is raised with the requested state after a successful switch;
            // a failed open returns false before reaching it.
            OnSwitchConnection(new EventSwitchArgs(value));
            return true; 
        }

        /// <summary>
        /// The timer is armed before answerWait is set, and Query_Execution calls this before
        /// writing the query.
        /// </summary>
        private void StartReadTimout(int timeout) { _timer.Change(timeout, -1); lock (_buffer) answerWait = true; }

        /// <summary>
        /// Clears the flag and disarms the timer with a due time of -1.
        /// </summary>
        private void StopReadTimout() { answerWait = false; _timer.Change(-1, -1); }

        /// <summary>
        /// Runs on a timer thread: clearing answerWait ends the wait loop in Query_Execution, which
        /// then returns null.
        /// </summary>
        private void DoneReadTimeout(object state) { answerWait = false; OnError(new EventMsgArgs("Закончилось время ожидания ответа.")); }
        
        /// <summary>
        /// Opens the link if needed, then writes raw bytes with no reply wait, no timer and no
        /// Writed event.
        /// </summary>
        public void SendBytes(byte[] data)
        {
            _error = false; _errormsg = "";

            if (!IsConnected)  if(!SwitchConnection(true)) return; 
            
            try {  _writer.Write(data); }
            catch (Exception ex) { OnError(new EventMsgArgs(ex.Message)); }
        }

        /// <summary>
        /// Sends a protocol frame and, when wait_answer is set, blocks the caller while pumping UI
        /// messages until CheckAnswer finds a reply in _buffer or the timeout or an error clears
        /// answerWait. A call made while another query is still waiting, reachable through
        /// DoEvents, first spins until that one finishes. Returns the parsed reply, or null when no
        /// reply is awaited, the link cannot open, writing fails or no reply matched.
        /// </summary>
        public IDravonexProtocol Query_Execution(IDravonexProtocol Query, bool wait_answer = true, bool anotherNet = false, int destAdr = -1, bool repeat = false)
        {
            while (answerWait) Application.DoEvents();

            IDravonexProtocol result = null;
            _error = false; _errormsg = "";

            if (!IsConnected)  if (!SwitchConnection(true)) return null; 

            // A Bin2 query sent without waiting uses its three-argument GetBytes4Send overload;
            // all others use the one-argument form.
            byte[] buf = (Query is Bin2 && !wait_answer? ((Bin2)Query).GetBytes4Send(true, 0, true): Query.GetBytes4Send(true));
            
            try
            {
                // The timer and answerWait are set before writing, so a fast reply is already
                // collected by the read thread.
                if (wait_answer) StartReadTimout(ReadTimeout);
                _writer.Write(buf);
                OnWrited(new EventBufferArgs(buf, repeat, Serial));
            }
            catch (Exception ex)
            {
                OnError(new EventMsgArgs(ex.Message));
                return null;
            }

            // An error raised since the flags were cleared, for example by the read thread or the
            // timer, aborts the query.
            if (IsError) return null;

            if (!wait_answer) { answerWait = false; return null; }

            int from = 0, count = 0, buf_n=0;
            bool good = false;

            while (answerWait)
            {
                // CheckAnswer runs again only when the buffer has grown since the last check, over
                // a snapshot taken under the lock.
                if (_buffer.Count > buf_n)
                {
                    lock (_buffer)
                    {
                        buf_n = _buffer.Count;
                        good = Query.CheckAnswer(_buffer.ToArray(), out from, out count, out result, anotherNet, destAdr);
                    }
                }

                if (good) break;

                // Sleep and DoEvents keep the UI responsive while the timer and read thread clear
                // answerWait from their own threads.
                Thread.Sleep(50);
                Application.DoEvents();
            }

            if (good)
            {
                StopReadTimout();
                lock(_buffer)
                {
                    // from and count come from CheckAnswer; count-1 bytes starting at from are
                    // removed, e.g. from 3 and count 10 need at least 12 bytes and remove indices
                    // 3 to 11.
                    if (_buffer.Count >= from + count - 1)
                    {
                        _buffer.RemoveRange(from, count-1);
                    }
                }
            }
            return result;
        }
               
        protected virtual void OnPortClosed()
        {
            EventHandler handler = PortClosed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnError(EventMsgArgs e)
        {
            EventHandler<EventMsgArgs> handler = Error;
            // Recording the error and clearing answerWait here also ends any query wait, whichever
            // thread raised it.
            _error = true;
            _errormsg = e.Message;
            answerWait = false;
            if (handler != null) handler(this, e);
        }

        public void ShowTerminal()
        {
            // An open terminal window is brought to the front; a closed or missing one is replaced
            // by a new Terminal bound to this stream.
            if (_terminal != null && !_terminal.IsDisposed)
            {
                _terminal.Show();
                _terminal.Activate();
               
            }
            else
            {
                _terminal = new Terminal(this);
                _terminal.Show();
            }
        }

        public void CloseTerminal()
        {
            if (_terminal != null && !_terminal.IsDisposed)
                _terminal.Close();
            // The reference is dropped even if the window was already disposed.
            _terminal = null;
        }        
    }
}

/*
 * Holds the main window's shared state and its link to the device. Static fields such as
 * `mainForm`, the device lists, `WaitTimeout` and `ComReader`/`ComWriter` are read by other parts
 * of the program. `ConnectionSettings` turns the connection setup into a `Connection` element and
 * back. `SwitchConnection` opens a serial port, a TCP socket or a local named pipe, according to
 * `CType`, and wraps the stream in the static reader and writer. `CloseConnection` clears them
 * again. `Load` restores the saved settings before it refreshes the tool bar, and `FormClosing`
 * tears things down in a set order before it saves the settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.IO.Ports;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Linq;
using Dravonex;

namespace DevicesConfig
{
    /// <summary>
    /// The main window: its start and shutdown, the settings it keeps, the status line and the
    /// connection to the device.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// Set by the constructor, so `ChangeStatus` and other static users throw
        /// `NullReferenceException` if they are called before the window exists.
        /// </summary>
        public static MainForm mainForm;
        public static DeviceWork.DeviceSettings DeviceSets = new DeviceWork.DeviceSettings();
        /// <summary>The program's folder, without a trailing separator.</summary>
        public static string EXEPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        /// <summary>
        /// Starts with a separator, while `EXEPath` has none at its end.
        /// </summary>
        public static string sDataPath = @"\Data";
        public static List<RefDevice> Devices = new List<RefDevice>();
        /// <summary>Last bounds of the secondary windows, by window slot.</summary>
        public static Rectangle[] FormsPositions = new Rectangle[18];
        /// <summary>
        /// Milliseconds. It serves both as the stream read timeout and as the named pipe connect
        /// timeout in `SwitchConnection`.
        /// </summary>
        public static int WaitTimeout = 1000;
        /// <summary>Device password, hex.</summary>
        public static string Password = "";
        /// <summary>Software versions that support the new loaders, besides the built-in prefixes.</summary>
        public static List<string> Versions = new List<string>();
        /// <summary>Device address of the last answer.</summary>
        public static byte[] DDreceive = new byte[0];
        public static List<EvalLen> EvaluateLength = new List<EvalLen>();
        public static string FirmFileRMA = "", FirmFileEU = "", FirmFileTLT = "", FirmFileBin = "", FirmFileBin2 = "";
        public static ConnectionType CType = ConnectionType.COMPort;
        /// <summary>
        /// Null whenever no connection is open. `SwitchConnection` sets the pair together over one
        /// stream, and `CloseConnection` clears both.
        /// </summary>
        public static BinaryReader ComReader;
        public static BinaryWriter ComWriter;

        internal TransitSettings TransSet = new TransitSettings();
        internal TransitSetsSmartOn SmartonTransSet = new TransitSetsSmartOn();
        internal TransitSetsLoRa LoraTransSet = new TransitSetsLoRa();
        internal RouteSet.RouteSettings CurrentRoute = new RouteSet.RouteSettings();
        internal ETransitType TransitType = ETransitType.Registrar;
        internal List<DeviceCommand> DeviceCommands = new List<DeviceCommand>();
        internal DateTime updateDate;
        internal XDocument InterData;
        /// <summary>
        /// Refreshed from `ConnectionSettings` when a port is picked in the port menu.
        /// </summary>
        internal XElement XConnectSettings { get; set; }
        /// <summary>
        /// Used only when `CType` is `Socket`.
        /// </summary>
        internal string IPAddress = "127.0.0.1";
        internal int tcpPort = 4001;
        private TcpClient tcpClient;
        private NamedPipeClientStream pipe;
        private Color StatusColor;
        private Monitor monitor;
        /// <summary>Close the connection after each exchange.</summary>
        private bool autoDisconnect;

        public MainForm()
        {
            InitializeComponent();
            // Assigned after `InitializeComponent`, so `mainForm` is never observed pointing at a
            // window whose controls are not yet built.
            mainForm = this;
        }

        /// <summary>
        /// Lets code without a form reference report to the status line through the single
        /// `mainForm` instance.
        /// </summary>
        public static void ChangeStatus(string text, StatusType kind)
        {
            mainForm.WriteStatus(text, kind);
        }

        #region Connection settings

        internal string COMPortName
        {
            set
            {
                // `SerialPort` throws if `PortName` is changed while the port is open, so the port
                // is closed first. A new port name therefore always leaves the form disconnected.
                if (COMPort.IsOpen) SwitchConnection(false);
                COMPort.PortName = value;
                lConnName.Text = value + ":";
            }
        }

        internal int COMPortDataBits { set { COMPort.DataBits = value; } }
        internal StopBits COMPortStopBits { set { COMPort.StopBits = value; } }
        internal Parity COMPortParity { set { COMPort.Parity = value; } }
        /// <summary>
        /// DTR and RTS are always switched together. Only `DtrEnable` is written back out in
        /// `ConnectionSettings`.
        /// </summary>
        internal bool COMPortDtrRts { set { COMPort.DtrEnable = COMPort.RtsEnable = value; } }
        internal Handshake COMPortHandshake { set { COMPort.Handshake = value; } }

        /// <summary>
        /// The connection settings kept in the registry: the connection type, the port and its
        /// format, the socket address, the modem and the answer timeout.
        /// </summary>
        internal XElement ConnectionSettings
        {
            get
            {
                // Builds a new element on every read, so later edits to it do not reach the port.
                // The attribute names, including `BaudeRate`, must match the ones the setter
                // reads.
                return new XElement("Connection",
                    new XAttribute("Type", CType),
                    new XAttribute("Name", COMPort.PortName),
                    new XAttribute("BaudeRate", COMPort.BaudRate),
                    new XAttribute("DataBits", COMPort.DataBits),
                    new XAttribute("Parity", COMPort.Parity),
                    new XAttribute("StopBits", COMPort.StopBits),
                    new XAttribute("DTR", COMPort.DtrEnable),
                    new XAttribute("Handshake", COMPort.Handshake),
                    new XAttribute("IPAddress", IPAddress),
                    new XAttribute("Port", tcpPort),
                    new XAttribute("UseModem", DeviceSets.UseModem),
                    new XAttribute("PhoneNumber", DeviceSets.TelephoneNumber),
                    new XAttribute("UseCD", DeviceSets.UseCD),
                    new XAttribute("Timeout", WaitTimeout));
            }
            set
            {
                // A null element only turns the modem off. The other settings keep their current
                // values, and the return skips `StatusRefresh`.
                if (value == null)
                {
                    SetUseModem(false, "", false);
                    return;
                }
                // Attributes are applied in order until the first one that is missing or fails to
                // parse. For example, a missing `Port` leaves the type, port format and IP address
                // applied, but the modem settings and timeout unchanged.
                try
                {
                    CType = (ConnectionType)Enum.Parse(typeof(ConnectionType), value.Attribute("Type").Value);
                    COMPort.PortName = value.Attribute("Name").Value;
                    // The explicit `XAttribute` cast parses the text as an int and throws on a
                    // missing attribute or bad digits. The catch below absorbs that.
                    COMPort.BaudRate = (int)value.Attribute("BaudeRate");
                    COMPort.DataBits = (int)value.Attribute("DataBits");
                    COMPort.Parity = (Parity)Enum.Parse(typeof(Parity), value.Attribute("Parity").Value);
                    COMPort.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value.Attribute("StopBits").Value);
                    COMPortDtrRts = (bool)value.Attribute("DTR");
                    COMPort.Handshake = (Handshake)Enum.Parse(typeof(Handshake), value.Attribute("Handshake").Value);
                    IPAddress = value.Attribute("IPAddress").Value;
                    tcpPort = (int)value.Attribute("Port");
                    SetUseModem((bool)value.Attribute("UseModem"), value.Attribute("PhoneNumber").Value, (bool)value.Attribute("UseCD"));
                    WaitTimeout = (int)value.Attribute("Timeout");
                }
                catch (Exception) { }
                // Runs even after a partial failure, so the tool bar shows whatever was applied.
                StatusRefresh();
            }
        }

        /// <summary>Shows the connection's name and speed in the tool bar.</summary>
        private void StatusRefresh()
        {
            // A socket shows the address and TCP port. Any other type shows the port name and
            // leaves the speed label to `COMPortBaudRate`.
            if (CType == ConnectionType.Socket)
            {
                lConnName.Text = IPAddress + ":";
                lSpeed.Text = tcpPort.ToString();
            }
            else
            {
                lConnName.Text = COMPort.PortName + ":";
                COMPortBaudRate();
            }
        }

        private void StatusText(string text)
        {
            lComPortStatus.Text = text;
            // Only the exact text `Open` turns the indicator lime. Any other text, including
            // `Close`, turns it red.
            osSwitch.FillColor = text == "Open" ? Color.Lime : Color.Red;
        }

        #endregion

        #region Start and shutdown

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Must come before `StatusRefresh` and the combo setup so that the labels and
            // `TransitType` reflect the restored settings.
            LoadProgramSettings();
            tbDDsend.LostFocus += tbDDsend_LostFocus;
            StatusRefresh();
            StatusText("Close");
            ShowDD(true);
            // Uses the enum's numeric value as the item index, so the enum order has to match the
            // three `cbTransitType` entries.
            cbTransitType.SelectedIndex = (int)TransitType;
            // Index 1 is the "+3" entry of `cbTimeZone`.
            cbTimeZone.SelectedIndex = 1;
            cbUseSysTime.SelectedIndex = 0;
            tsComExec.PerformLayout();
            lRouteStatus.Visible = false;
            TimeVisibleControls(false);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Mono does not close owned windows with their owner, as Windows does.
            foreach (Form owned in OwnedForms) owned.Close();
            // `ClosingRoute` runs while the connection is still open. The connection is dropped
            // only afterwards, and the settings are saved last.
            if (RouteWasOpen) ClosingRoute();
            SwitchConnection(false);
            SaveProgramSettings();
        }

        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            // Also wired to `SizeChanged`. Only a normal window records its bounds, so minimizing
            // or maximizing never overwrites slot 0.
            if (WindowState == FormWindowState.Normal)
                FormsPositions[0] = DesktopBounds;
        }

        private void splitCommands_SplitterMoved(object sender, SplitterEventArgs e)
        {
            ParametersGrid.Invalidate();
        }

        private void mExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>Blinks the status line in the colour WriteStatus chose, Tag times.</summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // `Tag` must hold a boxed int. Starting from 3, the ticks show Control, colour,
            // Control and colour, then `Tag` becomes -1 and the timer stops with the colour shown.
            int n = (int)MyTimer.Tag;
            Status.BackColor = n % 2 == 0 ? StatusColor : SystemColors.Control;
            MyTimer.Tag = --n;
            if (n < 0) MyTimer.Enabled = false;
        }

        #endregion

        #region Connection

        internal bool IsConnected
        {
            get
            {
                // Every type other than `COMPort` and `Socket` is treated as a named pipe.
                switch (CType)
                {
                    case ConnectionType.COMPort: return COMPort.IsOpen;
                    case ConnectionType.Socket: return tcpClient != null && tcpClient.Connected;
                    default: return pipe != null && pipe.IsConnected;
                }
            }
        }

        /// <summary>
        /// Opens or closes the connection of the current type and sets ComReader/ComWriter over
        /// its stream.
        /// </summary>
        internal bool SwitchConnection(bool open)
        {
            // Opening while already connected does nothing and returns true. Closing always runs
            // `CloseConnection`.
            if (open && !IsConnected)
            {
                try
                {
                    Stream stream;
                    switch (CType)
                    {
                        case ConnectionType.COMPort:
                            COMPort.Open();
                            stream = COMPort.BaseStream;
                            break;
                        case ConnectionType.Socket:
                            tcpClient = new TcpClient();
                            tcpClient.Connect(IPAddress, tcpPort);
                            stream = tcpClient.GetStream();
                            break;
                        default:
                            // The port name doubles as the pipe name, and "." means the local
                            // machine.
                            pipe = new NamedPipeClientStream(".", COMPort.PortName, PipeDirection.InOut);
                            // Throws `TimeoutException` if no pipe server accepts within
                            // `WaitTimeout` milliseconds. The catch below reports it.
                            pipe.Connect(WaitTimeout);
                            stream = pipe;
                            break;
                    }
                    // Applied before the reader and writer are built, so all reads through
                    // `ComReader` time out after `WaitTimeout`.
                    stream.ReadTimeout = WaitTimeout;
                    ComReader = new BinaryReader(stream);
                    ComWriter = new BinaryWriter(stream);
                }
                catch (Exception ex)
                {
                    WriteStatus("Нет соединения: " + ex.Message, StatusType.Error);
                    // Releases anything half-opened, such as a `TcpClient` whose `Connect` failed,
                    // so `IsConnected` reports false afterwards.
                    CloseConnection();
                }
            }
            else if (!open)
            {
                CloseConnection();
            }
            // Both the indicator and the return value reflect the actual state, not the request.
            StatusText(IsConnected ? "Open" : "Close");
            return IsConnected;
        }

        private void CloseConnection()
        {
            // All three kinds are released regardless of `CType`, so changing the type never
            // leaves an old connection open.
            if (COMPort.IsOpen) COMPort.Close();
            if (tcpClient != null) tcpClient.Close();
            if (pipe != null) pipe.Dispose();
            tcpClient = null;
            pipe = null;
            ComReader = null;
            ComWriter = null;
        }

        /// <summary>Bytes waiting on the open connection.</summary>
        private int BytesAvailable()
        {
            switch (CType)
            {
                case ConnectionType.COMPort:
                    // A closed or absent connection reports 0 rather than throwing.
                    return COMPort.IsOpen ? COMPort.BytesToRead : 0;
                case ConnectionType.Socket:
                    return tcpClient != null && tcpClient.Connected ? tcpClient.Available : 0;
                default:
                    // For a pipe, `PeekNamedPipe` with a null buffer of size 0 reads nothing and
                    // only fills in the total bytes waiting. The count stays 0 when there is no
                    // pipe or the call fails.
                    uint read = 0, available = 0, left = 0;
                    if (pipe != null)
                        Win32API.Pipe.PeekNamedPipe(pipe.SafePipeHandle.DangerousGetHandle(), null, 0, ref read, ref available, ref left);
                    return (int)available;
            }
        }

        private void osSwitch_Click(object sender, EventArgs e)
        {
            SwitchConnection(!IsConnected);
        }

        /// <summary>A double click on the indicator connects anew.</summary>
        private void osSwitch_DoubleClick(object sender, EventArgs e)
        {
            // Closes, then opens with the current settings, even if the connection was already
            // down.
            SwitchConnection(false);
            SwitchConnection(true);
        }

        private void lComPortStatus_Click(object sender, EventArgs e)
        {
            SwitchConnection(!IsConnected);
        }

        private void StatusCom_DoubleClick(object sender, EventArgs e)
        {
            osSwitch_DoubleClick(sender, e);
        }

        private void sbAutoDisconnect_DoubleClick(object sender, EventArgs e)
        {
            autoDisconnect = !autoDisconnect;
            // Image 1 marks auto-disconnect on and image 0 marks it off. With fewer than two
            // images the label shows no image.
            sbAutoDisconnect.Image = SwitchAutoDisconnect.Images.Count > 1 ? SwitchAutoDisconnect.Images[autoDisconnect ? 1 : 0] : null;
            sbAutoDisconnect.ToolTipText = autoDisconnect ? "Разрывать соединение после обмена" : "Не разрывать соединение";
        }

        private void COMPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // `SerialPort` raises this event off the UI thread, so the status update is marshalled
            // with `BeginInvoke`.
            BeginInvoke(new Action(() => WriteStatus("Ошибка порта: " + e.EventType, StatusType.Error)));
        }

        private void mConnectParams_Click(object sender, EventArgs e)
        {
            // The dialog is disposed as soon as it closes.
            using (var form = new ConnectParams(this)) form.ShowDialog(this);
        }

        private void lConnName_MouseDown(object sender, MouseEventArgs e)
        {
            if (CType == ConnectionType.COMPort)
                ctxPortName.Show(Cursor.Position);
        }

        /// <summary>Fills the port menu with the ports of this computer.</summary>
        private void ctxPortName_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ctxPortName.Items.Clear();
            foreach (string name in SerialPort.GetPortNames())
                ctxPortName.Items.Add(name, null, (s, a) => { COMPortName = ((ToolStripItem)s).Text; XConnectSettings = ConnectionSettings; });
            // Cancels the menu when the computer has no serial ports, so an empty menu never
            // appears.
            e.Cancel = ctxPortName.Items.Count == 0;
        }

        private void lSpeed_MouseDown(object sender, MouseEventArgs e)
        {
            if (CType != ConnectionType.COMPort) return;
            var menu = new ContextMenuStrip();
            // A new menu is built on every click. The chosen item's text is parsed back into the
            // rate.
            foreach (int rate in new[] { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 })
                menu.Items.Add(rate.ToString(), null, (s, a) => COMPortBaudRate(int.Parse(((ToolStripItem)s).Text)));
            menu.Show(Cursor.Position);
        }

        private void lProtocolType_Click(object sender, EventArgs e)
        {
            var menu = new ContextMenuStrip();
            foreach (ProtokolType p in Enum.GetValues(typeof(ProtokolType)))
                menu.Items.Add(p.ToString(), null, (s, a) => SetProtocol(DeviceWork.GetProtokol(((ToolStripItem)s).Text)));
            menu.Show(Cursor.Position);
        }

        private void bDial_Click(object sender, EventArgs e)
        {
            // Dialling needs an open connection. If opening fails, `SwitchConnection` has already
            // reported the error.
            if (!SwitchConnection(true)) return;
            using (var wait = new WaitModemAnswer())
            {
                // Success requires both an OK dialog result and a `CONNECT` answer. Any other
                // answer is shown in the error text.
                if (wait.ShowDialog("atd" + DeviceSets.TelephoneNumber, AT_Answer_index.CONNECT, ComReader, ComWriter, 600) == DialogResult.OK
                    && wait.Result == AT_Answer_index.CONNECT)
                {
                    tlNumber.Text = DeviceSets.TelephoneNumber;
                    WriteStatus("Соединение установлено", StatusType.Ok);
                }
                else
                    WriteStatus("Соединение не установлено: " + wait.Result, StatusType.Error);
            }
        }

        private void bBreakConn_Click(object sender, EventArgs e)
        {
            if (!IsConnected) return;
            // Sends the modem escape sequence and waits for OK. The answer is not checked, so the
            // labels report a broken connection either way.
            using (var wait = new WaitModemAnswer()) wait.ShowDialog("+++", AT_Answer_index.OK, ComReader, ComWriter, 30);
            tlNumber.Text = "Нет соединения";
            WriteStatus("Соединение разорвано", StatusType.Ok);
        }

        #endregion

        #region Monitor

        private void mMonitor_Click(object sender, EventArgs e)
        {
            // `mMonitor` checks on click, so `Checked` already holds the new state when this
            // handler runs.
            if (mMonitor.Checked)
            {
                monitor = new Monitor(this);
                monitor.Show();
            }
            else if (monitor != null)
            {
                monitor.Close();
                monitor = null;
            }
        }

        /// <summary>Hands a request or an answer to the monitor when it is open.</summary>
        private void ToMonitor(byte[] bytes, bool isAnswer)
        {
            // The user can close the monitor window directly, leaving `monitor` non-null but
            // disposed, so `IsDisposed` is checked as well.
            if (monitor != null && !monitor.IsDisposed)
                monitor.AddRequest(bytes, isAnswer);
        }

        #endregion
    }
}

/*
 * Loads the current connection settings into a fixed-layout dialog and, on OK, passes the edited
 * values back to the owning MainForm. The port, address and format values come from the owner's
 * ConnectionSettings element. The protocol, timeout and modem values come from static MainForm
 * members. The constructor must call InitializeComponent before anything else, because every line
 * after it fills a control that method creates.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Dravonex;

namespace DevicesConfig
{
    /// <summary>
    /// Connection settings: COM port, socket or pipe, the port's format, the protocol, the answer
    /// timeout and the modem. OK hands them to the main window.
    /// </summary>
    public class ConnectParams : Form
    {
        internal RadioButton rbCOMport, rbSocket, rbPipe;
        internal ComboBox cbPortName, cbParity, BaudRate, HandShake, cbProtocol;
        internal CheckBox DtrRts, cbUseModem, cbUseCD;
        internal TextBox tbIPaddress, tbNumber;
        internal NumericUpDown tbPort, nudTimeout;
        private readonly MainForm owner;

        public ConnectParams(MainForm owner)
        {
            this.owner = owner;
            InitializeComponent();
            rbCOMport.Checked = MainForm.CType == ConnectionType.COMPort;
            rbSocket.Checked = MainForm.CType == ConnectionType.Socket;
            // Pipe is chosen whenever the stored type is neither COM port nor socket.
            rbPipe.Checked = !rbCOMport.Checked && !rbSocket.Checked;
            var conn = owner.ConnectionSettings;
            cbPortName.Items.AddRange(SerialPort.GetPortNames());
            cbPortName.Text = conn.Attribute("Name").Value;
            BaudRate.Text = conn.Attribute("BaudeRate").Value;
            int bits = (int)conn.Attribute("DataBits");
            var parity = (Parity)Enum.Parse(typeof(Parity), conn.Attribute("Parity").Value);
            var stop = (StopBits)Enum.Parse(typeof(StopBits), conn.Attribute("StopBits").Value);
            // Builds the format code: 8 data bits, Parity.Even and StopBits.One give "8E1", index
            // 2. A combination not in the list, such as "8E2", gives -1, which Math.Max turns into
            // 0 ("8N1").
            cbParity.SelectedIndex = Math.Max(0, Array.IndexOf(cbParity.Items.Cast<string>().ToArray(),
                bits + parity.ToString().Substring(0, 1) + (stop == StopBits.Two ? "2" : "1")));
            DtrRts.Checked = (bool)conn.Attribute("DTR");
            // Works only because the four combo items follow the order of the Handshake enum
            // values 0 to 3.
            HandShake.SelectedIndex = (int)Enum.Parse(typeof(Handshake), conn.Attribute("Handshake").Value);
            tbIPaddress.Text = conn.Attribute("IPAddress").Value;
            tbPort.Value = (int)conn.Attribute("Port");
            cbProtocol.DataSource = Enum.GetValues(typeof(ProtokolType));
            cbProtocol.SelectedItem = MainForm.DeviceSets.Protokol;
            // NumericUpDown throws if the stored value lies outside 0..600000; the same holds for
            // tbPort above 65535.
            nudTimeout.Value = MainForm.WaitTimeout;
            cbUseModem.Checked = MainForm.DeviceSets.UseModem;
            tbNumber.Text = MainForm.DeviceSets.TelephoneNumber;
            cbUseCD.Checked = MainForm.DeviceSets.UseCD;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // SetSettings receives the whole dialog and reads its internal controls directly;
            // XConnectSettings is copied only after all the setters have run.
            owner.SetSettings(this);
            owner.SetProtocol((ProtokolType)cbProtocol.SelectedItem);
            owner.SetTimeout((int)nudTimeout.Value);
            owner.SetUseModem(cbUseModem.Checked, tbNumber.Text, cbUseCD.Checked);
            owner.XConnectSettings = owner.ConnectionSettings;
        }

        private void InitializeComponent()
        {
            rbCOMport = new RadioButton { Text = "COM-порт", Location = new System.Drawing.Point(12, 12), AutoSize = true };
            rbSocket = new RadioButton { Text = "Сокет", Location = new System.Drawing.Point(12, 150), AutoSize = true };
            rbPipe = new RadioButton { Text = "Канал (pipe)", Location = new System.Drawing.Point(12, 210), AutoSize = true };
            cbPortName = new ComboBox { Location = new System.Drawing.Point(150, 10), Width = 120 };
            BaudRate = new ComboBox { Location = new System.Drawing.Point(150, 38), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            BaudRate.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            cbParity = new ComboBox { Location = new System.Drawing.Point(150, 66), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            cbParity.Items.AddRange(new object[] { "8N1", "8O1", "8E1", "8N2", "7N1", "7O1", "7E1", "7N2" });
            HandShake = new ComboBox { Location = new System.Drawing.Point(150, 94), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            HandShake.Items.AddRange(new object[] { "Нет", "XOn/XOff", "RTS", "RTS и XOn/XOff" });
            DtrRts = new CheckBox { Text = "DTR/RTS", Location = new System.Drawing.Point(150, 122), AutoSize = true };
            tbIPaddress = new TextBox { Location = new System.Drawing.Point(150, 150), Width = 120 };
            tbPort = new NumericUpDown { Location = new System.Drawing.Point(150, 178), Width = 120, Maximum = 65535 };
            cbProtocol = new ComboBox { Location = new System.Drawing.Point(150, 240), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            nudTimeout = new NumericUpDown { Location = new System.Drawing.Point(150, 268), Width = 120, Maximum = 600000, Increment = 100 };
            cbUseModem = new CheckBox { Text = "Модем, номер:", Location = new System.Drawing.Point(12, 298), AutoSize = true };
            tbNumber = new TextBox { Location = new System.Drawing.Point(150, 296), Width = 120 };
            cbUseCD = new CheckBox { Text = "Контроль CD", Location = new System.Drawing.Point(150, 322), AutoSize = true };
            var bOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(114, 352) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(195, 352) };
            bOK.Click += bOK_Click;
            Controls.AddRange(new Control[] { rbCOMport, rbSocket, rbPipe, cbPortName, BaudRate, cbParity, HandShake, DtrRts,
                tbIPaddress, tbPort, cbProtocol, nudTimeout, cbUseModem, tbNumber, cbUseCD, bOK, bCancel,
                new Label { Text = "Скорость", Location = new System.Drawing.Point(30, 41), AutoSize = true },
                new Label { Text = "Формат", Location = new System.Drawing.Point(30, 69), AutoSize = true },
                new Label { Text = "Управление потоком", Location = new System.Drawing.Point(30, 97), AutoSize = true },
                new Label { Text = "Порт", Location = new System.Drawing.Point(30, 181), AutoSize = true },
                new Label { Text = "Протокол", Location = new System.Drawing.Point(12, 243), AutoSize = true },
                new Label { Text = "Таймаут (мс)", Location = new System.Drawing.Point(12, 271), AutoSize = true } });
            AcceptButton = bOK;
            CancelButton = bCancel;
            ClientSize = new System.Drawing.Size(284, 386);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Параметры соединения";
        }
    }
}

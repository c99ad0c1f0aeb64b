/*
 * Runs a configurator window for a GSM_ASUNO device over its own IOStream, built from the main
 * window's socket or COM port settings. Each toolbar command first calls Prepare to take the
 * network address from the text box, then reads the status, reads or writes the parameters, or
 * loads or saves a binary image. Messages from the device, the lighting view and the form itself
 * all reach the status bar through ShowMessage. The _error flag is cleared before a command and
 * set by any error message, which lets handlers tell whether an operation reported a failure. The
 * stream is disposed when the window closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Dravonex;

namespace DevicesConfig.GSM_ASUNO
{
    /// <summary>
    /// Окно конфигуратора GSM-ASUNO: расписание освещения и обмен параметрами с устройством через
    /// собственное соединение, построенное по настройкам главного окна.
    /// </summary>
    internal class GsmAsunoForm : Form
    {
        private readonly IOStream _io;
        private readonly GSM_ASUNO _device;
        private readonly LightingControlView lcv;
        private readonly ToolStripTextBox tbNetAddress;
        private readonly ToolStripStatusLabel lStatus;
        /// <summary>
        /// Only ShowMessage sets this flag and only Prepare and bLoad_Click clear it, so it records
        /// whether any error has been reported since the last command started.
        /// </summary>
        private bool _error;

        public GsmAsunoForm()
        {
            // The main window's port settings (name, speed, parity) as it keeps them.
            XElement port = MainForm.mainForm.ConnectionSettings;
            // For a COM port the framing string is 8 data bits, the first letter of the parity
            // name, then 1 stop bit; for example, parity "None" gives "8N1".
            _io = MainForm.CType == ConnectionType.Socket
                ? new IOStream(ConnectionType.Socket, MainForm.mainForm.IPAddress, MainForm.mainForm.tcpPort, MainForm.WaitTimeout)
                : new IOStream(ConnectionType.COMPort, (string)port.Attribute("Name"), (int)port.Attribute("BaudeRate"), MainForm.WaitTimeout, 1000,
                    "8" + ((string)port.Attribute("Parity"))[0] + "1");
            _device = new GSM_ASUNO(_io);
            // Routing the device's error event through ShowMessage is what sets _error during
            // ReadStatus, ReadParams and WriteParams.
            _device.Message += (s, e) => ShowMessage(e.Message, false);
            _device.ErrorMessage += (s, e) => ShowMessage(e.Message, true);

            Text = "Конфигуратор GSM-ASUNO";
            ClientSize = new System.Drawing.Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;

            lcv = new LightingControlView();
            lcv.Dock = DockStyle.Fill;
            lcv.Message += (s, e) => ShowMessage(e.Message, false);

            tbNetAddress = new ToolStripTextBox();
            // The box starts with the device's current address; Prepare parses it again before
            // every device command.
            tbNetAddress.Text = _device.NetAddress.ToString();
            tbNetAddress.Width = 40;
            tbNetAddress.ToolTipText = "Сетевой адрес устройства";
            ToolStrip ts = new ToolStrip();
            ts.Items.Add(new ToolStripButton("Статус", null, bStatus_Click));
            ts.Items.Add(new ToolStripButton("Прочитать", null, bRead_Click));
            ts.Items.Add(new ToolStripButton("Записать", null, bWrite_Click));
            ts.Items.Add(new ToolStripSeparator());
            ts.Items.Add(new ToolStripButton("Загрузить из файла", null, bLoad_Click));
            ts.Items.Add(new ToolStripButton("Сохранить в файл", null, bSave_Click));
            ts.Items.Add(new ToolStripSeparator());
            ts.Items.Add(new ToolStripLabel("Адрес"));
            ts.Items.Add(tbNetAddress);

            lStatus = new ToolStripStatusLabel();
            StatusStrip ss = new StatusStrip();
            ss.Items.Add(lStatus);

            Controls.Add(lcv);
            Controls.Add(ts);
            Controls.Add(ss);
            ShowLighting();
        }

        private void ShowMessage(string text, bool isError)
        {
            // OR keeps an earlier error flagged even if a later, normal message replaces the text.
            _error |= isError;
            lStatus.Text = text;
            lStatus.ForeColor = isError ? System.Drawing.Color.Red : System.Drawing.SystemColors.ControlText;
        }

        private void ShowLighting()
        {
            // Called at start, after a read and after a file load, so the view is rebound to the
            // device's current lighting object and its register is recalculated.
            lcv.Lighting = _device.LightingControl;
            lcv.RecalcRegister();
        }

        /// <summary>
        /// Берет сетевой адрес из поля; false, если адрес неверный.
        /// </summary>
        private bool Prepare()
        {
            byte net;
            _error = false;
            // byte.TryParse accepts only whole numbers from 0 to 255, so text such as "256", "-1"
            // or an empty box is rejected and no command is sent.
            if (!byte.TryParse(tbNetAddress.Text, out net))
            {
                ShowMessage("Неверный сетевой адрес", true);
                return false;
            }
            _device.NetAddress = net;
            return true;
        }

        private void bStatus_Click(object sender, EventArgs e)
        {
            if (!Prepare())
                return;
            // A null result counts as "no answer" only when the device raised no error of its own;
            // otherwise the device's message stays on the status bar.
            WorkModes? mode = _device.ReadStatus();
            if (mode.HasValue)
                ShowMessage("Режим работы: " + mode.Value.ModeToString(), false);
            else if (!_error)
                ShowMessage("Нет ответа от устройства", true);
        }

        private void bRead_Click(object sender, EventArgs e)
        {
            // Short-circuit evaluation means ReadParams runs only with a valid address, and the
            // view is refreshed only when the read returns true.
            if (Prepare() && _device.ReadParams())
                ShowLighting();
        }

        private void bWrite_Click(object sender, EventArgs e)
        {
            if (!Prepare())
                return;
            // Must come before WriteParams so the base block sent to the device already carries
            // the enlarged switch count.
            CarrySwitchCount();
            _device.WriteParams();
            // WriteParams returns no result here, so success is judged by whether an error message
            // arrived during the write.
            if (!_error)
                ShowMessage("Параметры записаны", false);
        }

        private void bLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog od = new OpenFileDialog())
            {
                od.Filter = "Образ параметров (*.bin)|*.bin|Все файлы (*.*)|*.*";
                if (od.ShowDialog(this) != DialogResult.OK)
                    return;
                _error = false;
                // The image holds every block at its device address; the base block lies at
                // BeginOffset.
                using (BinaryReader read = new BinaryReader(File.OpenRead(od.FileName)))
                {
                    read.BaseStream.Position = _device.BeginOffset;
                    _device.LoadParams(read);
                }
                ShowLighting();
            }
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sd = new SaveFileDialog())
            {
                sd.Filter = "Образ параметров (*.bin)|*.bin|Все файлы (*.*)|*.*";
                if (sd.ShowDialog(this) != DialogResult.OK)
                    return;
                // Done before the blocks are taken, so the saved image has the same switch count a
                // write would send.
                CarrySwitchCount();
                using (FileStream fs = File.Create(sd.FileName))
                {
                    // Blocks are written back to back in the order GetParamsBytes returns them.
                    foreach (byte[] block in _device.GetParamsBytes(true))
                        fs.Write(block, 0, block.Length);
                }
                ShowMessage("Параметры сохранены в файл", false);
            }
        }

        /// <summary>
        /// The view and «Заполнение» may put more points in a day than the switch count read from
        /// the device; the count grows to cover the table, and the base block carries it.
        /// </summary>
        private void CarrySwitchCount()
        {
            // The count only ever grows; for example, with MaxSwitch 4 and a longest day of 6
            // items it becomes 6, while a longest day of 3 leaves it at 4.
            _device.LightingControl.MaxSwitch = Math.Max(_device.LightingControl.MaxSwitch,
                (byte)_device.LightingControl.Max(d => d.Items.Count));
            _device.BaseParams.MaxSwitchInDay = _device.LightingControl.MaxSwitch;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Each window opens its own stream, so closing the window releases the port or socket.
            _io.Dispose();
            base.OnFormClosed(e);
        }
    }
}

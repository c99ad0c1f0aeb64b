/*
 * Loads a firmware image file, parses its header, and sends the payload block by block over the
 * BIN2 protocol to a device running its bootloader, using MainForm's shared connection. ControlFW
 * reads the file and calls loadFileFW, which fills the header fields that bStartFirmware_Click
 * later relies on. The upload path is: loader check, version check 0x88, erase 0x85, blocks 0x86,
 * then final control 0x87. ReadDB and WriteParam share one send-and-wait pattern keyed on
 * MainForm.DeviceSets.TransactionId, and both update _devid from each reply. Device error codes
 * are shown through StatusChange, which blinks the status label on a background worker.
 */
namespace DevicesConfig
{
    using Dravonex.Protocols;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public class Bin2Loader : Form
    {
        /// <summary>
        /// Whole firmware file. The first 24 bytes are the header; fixed-size blocks start at
        /// offset 24.
        /// </summary>
        private byte[] _dump;
        /// <summary>
        /// Destination for the first request. After that it is replaced by the SS field of every
        /// accepted reply.
        /// </summary>
        private byte _devid = 0xff;
        private byte[] VER;
        /// <summary>
        /// Set by loadFileFW to the payload size, then raised by 25 in ControlFW, so during upload
        /// it is the stored length of one block in the file.
        /// </summary>
        private int blockSize;
        private uint LEN;
        private ushort cs16;
        private ushort crc16;
        /// <summary>
        /// Last request or reply from ReadData and bReadVer_Click; bReadVer_Click checks its
        /// ErrorOnLoad flag.
        /// </summary>
        private Bin2 comm;
        private IContainer components = null;
        private NumericUpDown numIndFW;
        private Label lnumIndFW;
        private ListBox listResult;
        private ProgressBar progressFW;
        private Button bStartFirmware;
        private TextBox tbBlockSize;
        private TextBox tbBlocksCount;
        private TextBox tbVersion;
        private TextBox tbFileSize;
        private Label label62;
        private Label label61;
        private Label label60;
        private Label label59;
        private Button bOpenFW;
        private TextBox tbFileFW;
        private Label label58;
        private OpenFileDialog openFileFW;
        private BackgroundWorker backgroundStatus;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar progressBar;
        private TextBox tbLoader;
        private Label label1;
        private Button bReadVer;

        /// <summary>
        /// data is the loader version reply already read by the caller; uploading is enabled only
        /// when its ASCII text starts with "BTLDR".
        /// </summary>
        public Bin2Loader(byte[] data)
        {
            this.InitializeComponent();
            this.tbLoader.Text = Encoding.ASCII.GetString(data);
            this.bStartFirmware.Enabled = tbLoader.Text.StartsWith("BTLDR");
        }

        private void bOpenFW_Click(object sender, EventArgs e)
        {
            this.openFileFW.FileName = this.tbFileFW.Text;
            if (this.openFileFW.ShowDialog() != DialogResult.OK)
                return;
            this.tbFileFW.Text = this.openFileFW.FileName;
            // A newly chosen file always starts from block 0, so the resume controls are hidden
            // and reset.
            this.lnumIndFW.Visible = this.numIndFW.Visible = false;
            this.numIndFW.Value = 0;
            this.ControlFW();
        }

        private void ControlFW()
        {
            this.listResult.Items.Clear();
            if (!File.Exists(tbFileFW.Text))
            {
                this.listResult.Items.Add("Файл не существует.");
                return;
            }
            using (var fs = new BinaryReader(File.OpenRead(this.tbFileFW.Text)))
            {
                _dump = fs.ReadBytes((int)fs.BaseStream.Length);
                this.tbFileSize.Text = fs.BaseStream.Length.ToString();
            }
            // Only files whose first two bytes are ASCII "FW" are parsed; others leave the header
            // fields from any earlier file unchanged.
            if (Encoding.ASCII.GetString(_dump, 0, 2) != "FW")
            {
                this.listResult.Items.Add("Файл '" + this.tbFileFW.Text + "' не может быть загружен.");
                return;
            }
            this.loadFileFW();
            this.tbVersion.Text = Encoding.ASCII.GetString(VER);
            this.tbBlockSize.Text = this.blockSize.ToString();
            // The text box keeps the declared payload size. Example: header byte 2 = 8 gives 256,
            // shown as 256, and blockSize becomes 281. A 1148-byte file then gives (1148 - 24) /
            // 281 = 4 blocks. Integer division drops any trailing bytes that do not fill a whole
            // block.
            this.blockSize += 25;
            this.tbBlocksCount.Text = ((_dump.Length - 24) / blockSize).ToString();
            this.listResult.Items.Add("Файл '" + this.tbFileFW.Text + "' загружен успешно.");
        }

        private bool loadFileFW()
        {
            // The block size is stored as a power-of-two exponent, so a value of 10 gives 1024.
            this.blockSize = (ushort)(1 << this._dump[2]);
            // LEN (bytes 3–6) and crc16 (bytes 9–10) are sent back unchanged in the final 0x87
            // command. cs16 (bytes 7–8) is read but not sent.
            this.LEN = BitConverter.ToUInt32(_dump, 3);
            this.cs16 = BitConverter.ToUInt16(_dump, 7);
            this.crc16 = BitConverter.ToUInt16(_dump, 9);
            List<byte> list = new List<byte>();
            // The version occupies bytes 11–23 and ends at the first zero byte, so it is at most
            // 13 characters.
            for (int index = 11; index < 24 && _dump[index] > 0; ++index)
                list.Add(_dump[index]);
            this.VER = list.ToArray();
            return true;
        }

        private void bStartFirmware_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.tbFileFW.Text))
                return;
            this.progressFW.Value = 0;
            this.lnumIndFW.Visible = this.numIndFW.Visible = true;

            // A resume index of 0 means a fresh upload: loader check, version check and erase run
            // first. A nonzero index skips them and continues from that block.
            if (this.numIndFW.Value == 0)
            {
                var deviceVer = this.ReadData(0x0a, 0, 0);
                if (deviceVer.Length == 0)
                {
                    this.listResult.Items.Add("Невозможно прочитать версию устройства.");
                    return;
                }
                var currentDeviceVersion = Encoding.ASCII.GetString(deviceVer);
                this.listResult.Items.Add("Прочитана версия: " + currentDeviceVersion);
                Application.DoEvents();

                if (currentDeviceVersion.StartsWith("BTLDR"))
                    this.listResult.Items.Add("Устройство в загрузчике. Продолжаем...");
                else
                {
                    this.listResult.Items.Add("Устройство не в загрузчике..");
                    return;
                }
                Application.DoEvents();

                if (!this.ControlVersion())
                {
                    this.listResult.Items.Add("Невозможно обновить на версию: " + Encoding.ASCII.GetString(this.VER));
                    return;
                }
                this.listResult.Items.Add("Проверка версии - Ok");
                Application.DoEvents();

                // Erasing can take longer than a normal reply, so the global timeout is raised to
                // 20000 and restored on both the failure and the success path.
                var tout = MainForm.WaitTimeout;
                MainForm.WaitTimeout = 20000;
                this.listResult.Items.Add("Чистим память ...");
                if (!this.WriteParam(0x85, new byte[0]))
                {
                    MainForm.WaitTimeout = tout;
                    this.listResult.Items.Add("Что-то пошло не так...");
                    return;
                }
                this.listResult.Items.Add("Память очищена - Ok");
                MainForm.WaitTimeout = tout;
                Application.DoEvents();
            }

            // This depends on blockSize already including the +25 from ControlFW, so a file must
            // be loaded before this point.
            var countBlocks = (_dump.Length - 24) / blockSize;
            this.progressFW.Maximum = countBlocks;
            // Every block is sliced here, including those before the resume index, so blocks[i]
            // matches the file index i.
            var blocks = new byte[countBlocks][];
            this.progressFW.Value = (int)(this.numIndFW.Value);
            for (var block = 0; block < countBlocks; block++)
            {
                blocks[block] = new byte[this.blockSize];
                Array.Copy(this._dump, block * this.blockSize + 24, blocks[block], 0, this.blockSize);
            }
            for (var i = (int)this.numIndFW.Value; i < countBlocks; i++)
            {
                // The spinner tracks the current block. If sending aborts, it keeps the failed
                // index, and the next click resumes there without erasing.
                this.numIndFW.Value = i;
                if (!this.WriteParam(0x86, blocks[i]))
                {
                    var sent = false;
                    // After the first failure, up to three retries follow, so a block gets at most
                    // four attempts before the upload stops.
                    for (var index = 0; index < 3; ++index)
                    {
                        this.listResult.Items.Add("Повтор блока: " + i);
                        this.listResult.SelectedIndex = this.listResult.Items.Count - 1;
                        sent = this.WriteParam(0x86, blocks[i]);
                        if (sent)
                            break;
                    }
                    if (!sent)
                    {
                        this.listResult.Items.Add("Ошибка при передаче блока с индексом: " + i);
                        this.listResult.SelectedIndex = this.listResult.Items.Count - 1;
                        return;
                    }
                }
                this.listResult.Items.Add("Передача блока: " + i + " - Ok");
                this.progressFW.Increment(1);
                this.listResult.SelectedIndex = this.listResult.Items.Count - 1;
                Application.DoEvents();
            }
            this.listResult.Items.Add("Блоки переданы - Ok");
            // Payload is the 4-byte LEN followed by the 2-byte crc16, both in BitConverter's
            // machine byte order.
            var data = BitConverter.GetBytes(this.LEN).Concat(BitConverter.GetBytes(this.crc16)).ToArray();
            if (!this.WriteParam(0x87, data))
            {
                this.listResult.Items.Add("Что-то пошло не так...");
                this.listResult.SelectedIndex = this.listResult.Items.Count - 1;
                return;
            }
            else
                this.listResult.Items.Add("Контроль блоков на устройстве - Ok");
            this.listResult.Items.Add("Обновление успешно завершено.");
            this.listResult.SelectedIndex = this.listResult.Items.Count - 1;
            // After success the resume state is cleared and the connection is switched off.
            this.numIndFW.Value = 0;
            this.lnumIndFW.Visible = this.numIndFW.Visible = false;
            MainForm.mainForm.SwitchConnection(false);
        }

        /// <summary>
        /// Sends one request and returns the reply payload. It returns an empty array if sending
        /// fails or a reply cannot be read. If the device answers with a nonzero code, it still
        /// returns the reply data after showing the error text.
        /// </summary>
        private byte[] ReadDB(byte code, byte[] data, out Bin2 comm)
        {
            var buffer = new byte[0];
            comm = new Bin2();
            comm.Code = code;
            comm.SS = 1;
            comm.DS = this._devid;
            comm.Encrypt = false;
            comm.IsReply = false;
            comm.Transaction = MainForm.DeviceSets.TransactionId;
            comm.Data = data;
            if (!MainForm.mainForm.WriteCommand(comm.GetBytes4Send(true), ProtokolType.BIN2, false, false, 170))
            {
                MessageBox.Show("Невозможно передать команду.");
                MainForm.mainForm.SwitchConnection(false);
                return buffer;
            }
            // Reads the transaction id back from comm after the packet is built and stores it
            // globally; the loop below waits for a reply carrying that id.
            MainForm.DeviceSets.TransactionId = comm.Transaction;
            // Replies with any other transaction id are discarded, and reading continues.
            do
            {
                var response = MainForm.mainForm.ReadAnswer(MainForm.WaitTimeout, ProtokolType.BIN2, 1, MainForm.DeviceSets.TransactionId, false, 47, null);
                if (response.ErrorOnLoad)
                {
                    MessageBox.Show("Невозможно прочитать ответ.");
                    return buffer;
                }
                comm = (Bin2)response;
            }
            while (MainForm.DeviceSets.TransactionId != comm.Transaction);
            // The device address is learned from the reply source and used as the destination of
            // later requests.
            this._devid = comm.SS;
            if (comm.Code != 0)
            {
                this.StatusChange(this.Error(comm.Code), true);
                return comm.Data;
            }
            buffer = comm.Data;
            return buffer;
        }

        /// <summary>
        /// Address and length are added to the payload only when length &gt; 0. The version read
        /// (0x0a, 0, 0) therefore sends an empty payload.
        /// </summary>
        private byte[] ReadData(byte code, uint adress, ushort length)
        {
            var data = new List<byte>();
            if (length > 0)
            {
                data.AddRange(BitConverter.GetBytes(adress));
                data.AddRange(BitConverter.GetBytes(length));
            }
            return this.ReadDB(code, data.ToArray(), out this.comm);
        }

        internal void StatusChange(string msg, bool error = false)
        {
            // Cancels any running blink and pumps messages until the worker stops, because
            // RunWorkerAsync cannot start while it is busy.
            while (this.backgroundStatus.IsBusy)
            {
                this.backgroundStatus.CancelAsync();
                Application.DoEvents();
            }
            if (this.InvokeRequired)
                this.Invoke(new System.Action(() => { this.statusLabel.Text = msg; }));
            else
                this.statusLabel.Text = msg;
            this.backgroundStatus.RunWorkerAsync(error);
        }

        private void StatusBlink(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // The second colour marks an error (OrangeRed) or a plain status (PaleGreen).
            Color[] col = { SystemColors.Control, (bool)doWorkEventArgs.Argument ? Color.OrangeRed : Color.PaleGreen };
            for (var i = 1; i < 8; i++)
            {
                int idx;
                // For i = 1..7, idx runs 0,1,0,1,0,1,0. The label alternates every 500 ms and ends
                // on the normal control colour.
                Math.DivRem(i + 1, 2, out idx);
                this.Invoke(new System.Action(() => { this.statusLabel.BackColor = col[idx]; }));
                if (this.backgroundStatus.CancellationPending)
                {
                    // On cancellation the normal colour is restored before the next StatusChange
                    // starts a new blink.
                    this.Invoke(new System.Action(() => { this.statusLabel.BackColor = col[0]; }));
                    break;
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Uses the same send-and-wait sequence as ReadDB. It returns true only when a matching
        /// reply arrives with code 0; any device error code is also shown in the status bar.
        /// </summary>
        private bool WriteParam(byte code, byte[] data)
        {
            var comm = new Bin2();
            comm.Code = code;
            comm.SS = 1;
            comm.DS = this._devid;
            comm.Encrypt = false;
            comm.IsReply = false;
            comm.Transaction = MainForm.DeviceSets.TransactionId;
            comm.Data = data;
            if (!MainForm.mainForm.WriteCommand(comm.GetBytes4Send(true), ProtokolType.BIN2, false, false, 170))
            {
                MessageBox.Show("Невозможно передать команду.");
                MainForm.mainForm.SwitchConnection(false);
                return false;
            }
            MainForm.DeviceSets.TransactionId = comm.Transaction;
            do
            {
                var response = MainForm.mainForm.ReadAnswer(MainForm.WaitTimeout, ProtokolType.BIN2, 1, MainForm.DeviceSets.TransactionId, false, 47, null);
                if (response.ErrorOnLoad)
                {
                    return false;
                }
                comm = (Bin2)response;
            }
            while (MainForm.DeviceSets.TransactionId != comm.Transaction);
            this._devid = comm.SS;
            if (comm.Code != 0)
            {
                this.StatusChange(this.Error(comm.Code), true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps a reply code to its message. Codes outside 0–9 give the generic unknown-error text.
        /// </summary>
        private string Error(byte code)
        {
            var message = "";
            switch (code)
            {
                case 0: message = "OK, команда выполнена"; break;
                case 1: message = "Команда с неизвестным кодом"; break;
                case 2: message = "Некорректные данные"; break;
                case 3: message = "Команда не может быть выполнена."; break;
                case 4: message = "Данные отсутствуют"; break;
                case 5: message = "Команда не может быть выполнена в данный момент времени"; break;
                case 6: message = "Неисправность устройства"; break;
                case 7: message = "Неверный формат команды"; break;
                case 8: message = "Не достаточен уровень доступа"; break;
                case 9: message = "Запрошенный функционал не поддерживается."; break;
                default: message = "Неизвестная ошибка."; break;
            }
            return message;
        }
        private bool ControlVersion()
        {
            // Sends the file's version string with 0x88; the upload continues only if the device
            // accepts it with code 0.
            return this.WriteParam(0x88, this.VER);
        }

        private void bReadVer_Click(object sender, EventArgs e)
        {
            // Re-reads the loader version with an empty payload. The start button is enabled only
            // when the reply begins with "BTLDR".
            var data = this.ReadDB(0x0A, null, out this.comm);
            if (this.comm.ErrorOnLoad)
            {
                this.tbLoader.Text = "";
                this.bStartFirmware.Enabled = false;
                return;
            }
            this.tbLoader.Text = Encoding.ASCII.GetString(data);
            this.bStartFirmware.Enabled = tbLoader.Text.StartsWith("BTLDR");
        }

        private void Bin2Loader_LocationChanged(object sender, EventArgs e)
        {

        }

        private void Bin2Loader_Load(object sender, EventArgs e)
        {
            tbFileFW.Text = MainForm.FirmFileBin2;
            if (!string.IsNullOrEmpty(MainForm.FirmFileBin2))
                this.ControlFW();

            // Slot 13 of MainForm.FormsPositions holds this form's bounds. A position of (0,0)
            // means none was saved, so the form is centred.
            var p = MainForm.FormsPositions[13];
            if (p.X == 0 && p.Y == 0)
                this.StartPosition = FormStartPosition.CenterScreen;
            else
                this.SetDesktopBounds(p.X, p.Y, p.Width, p.Height);
        }

        private void Bin2Loader_FormClosing(object sender, FormClosingEventArgs e)
        {
            MainForm.FirmFileBin2 = tbFileFW.Text;
            // Bounds are saved only in the normal state, so minimized or maximized sizes are never
            // restored on the next open.
            if (WindowState == FormWindowState.Normal)
                MainForm.FormsPositions[13] = this.DesktopBounds;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. numIndFW is capped at 65535, which limits the resume index.
        /// backgroundStatus has cancellation enabled, which the wait loop in StatusChange relies
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            this.numIndFW = new System.Windows.Forms.NumericUpDown();
            this.lnumIndFW = new System.Windows.Forms.Label();
            this.listResult = new System.Windows.Forms.ListBox();
            this.progressFW = new System.Windows.Forms.ProgressBar();
            this.bStartFirmware = new System.Windows.Forms.Button();
            this.tbBlockSize = new System.Windows.Forms.TextBox();
            this.tbBlocksCount = new System.Windows.Forms.TextBox();
            this.tbVersion = new System.Windows.Forms.TextBox();
            this.tbFileSize = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.bOpenFW = new System.Windows.Forms.Button();
            this.tbFileFW = new System.Windows.Forms.TextBox();
            this.label58 = new System.Windows.Forms.Label();
            this.openFileFW = new System.Windows.Forms.OpenFileDialog();
            this.backgroundStatus = new System.ComponentModel.BackgroundWorker();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tbLoader = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bReadVer = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numIndFW)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // numIndFW
            // 
            this.numIndFW.Location = new System.Drawing.Point(178, 101);
            this.numIndFW.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numIndFW.Name = "numIndFW";
            this.numIndFW.Size = new System.Drawing.Size(67, 20);
            this.numIndFW.TabIndex = 37;
            this.numIndFW.Visible = false;
            // 
            // lnumIndFW
            // 
            this.lnumIndFW.AutoSize = true;
            this.lnumIndFW.Location = new System.Drawing.Point(131, 103);
            this.lnumIndFW.Name = "lnumIndFW";
            this.lnumIndFW.Size = new System.Drawing.Size(46, 13);
            this.lnumIndFW.TabIndex = 36;
            this.lnumIndFW.Text = "c блока";
            this.lnumIndFW.Visible = false;
            // 
            // listResult
            // 
            this.listResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listResult.FormattingEnabled = true;
            this.listResult.Location = new System.Drawing.Point(12, 127);
            this.listResult.Name = "listResult";
            this.listResult.Size = new System.Drawing.Size(543, 212);
            this.listResult.TabIndex = 34;
            // 
            // progressFW
            // 
            this.progressFW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressFW.Location = new System.Drawing.Point(251, 98);
            this.progressFW.Name = "progressFW";
            this.progressFW.Size = new System.Drawing.Size(304, 23);
            this.progressFW.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressFW.TabIndex = 33;
            // 
            // bStartFirmware
            // 
            this.bStartFirmware.Location = new System.Drawing.Point(12, 98);
            this.bStartFirmware.Name = "bStartFirmware";
            this.bStartFirmware.Size = new System.Drawing.Size(117, 23);
            this.bStartFirmware.TabIndex = 32;
            this.bStartFirmware.Text = "Начать обновление";
            this.bStartFirmware.UseVisualStyleBackColor = true;
            this.bStartFirmware.Click += new System.EventHandler(this.bStartFirmware_Click);
            // 
            // tbBlockSize
            // 
            this.tbBlockSize.Location = new System.Drawing.Point(399, 54);
            this.tbBlockSize.Name = "tbBlockSize";
            this.tbBlockSize.ReadOnly = true;
            this.tbBlockSize.Size = new System.Drawing.Size(79, 20);
            this.tbBlockSize.TabIndex = 31;
            this.tbBlockSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbBlocksCount
            // 
            this.tbBlocksCount.Location = new System.Drawing.Point(399, 77);
            this.tbBlocksCount.Name = "tbBlocksCount";
            this.tbBlocksCount.ReadOnly = true;
            this.tbBlocksCount.Size = new System.Drawing.Size(79, 20);
            this.tbBlocksCount.TabIndex = 30;
            this.tbBlocksCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbVersion
            // 
            this.tbVersion.Location = new System.Drawing.Point(139, 77);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(106, 20);
            this.tbVersion.TabIndex = 29;
            this.tbVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbFileSize
            // 
            this.tbFileSize.Location = new System.Drawing.Point(139, 54);
            this.tbFileSize.Name = "tbFileSize";
            this.tbFileSize.ReadOnly = true;
            this.tbFileSize.Size = new System.Drawing.Size(106, 20);
            this.tbFileSize.TabIndex = 28;
            this.tbFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(274, 80);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(108, 13);
            this.label62.TabIndex = 27;
            this.label62.Text = "Количество блоков:";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(14, 80);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(110, 13);
            this.label61.TabIndex = 26;
            this.label61.Text = "Версия ПО в файле:";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(274, 57);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(82, 13);
            this.label60.TabIndex = 25;
            this.label60.Text = "Размер блока:";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(14, 57);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(84, 13);
            this.label59.TabIndex = 24;
            this.label59.Text = "Размер файла:";
            // 
            // bOpenFW
            // 
            this.bOpenFW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bOpenFW.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bOpenFW.Location = new System.Drawing.Point(530, 1);
            this.bOpenFW.Name = "bOpenFW";
            this.bOpenFW.Size = new System.Drawing.Size(25, 22);
            this.bOpenFW.TabIndex = 23;
            this.bOpenFW.Text = "...";
            this.bOpenFW.UseVisualStyleBackColor = true;
            this.bOpenFW.Click += new System.EventHandler(this.bOpenFW_Click);
            // 
            // tbFileFW
            // 
            this.tbFileFW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFileFW.Location = new System.Drawing.Point(104, 3);
            this.tbFileFW.Name = "tbFileFW";
            this.tbFileFW.ReadOnly = true;
            this.tbFileFW.Size = new System.Drawing.Size(420, 20);
            this.tbFileFW.TabIndex = 22;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(9, 6);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(89, 13);
            this.label58.TabIndex = 21;
            this.label58.Text = "Файл прошивки";
            // 
            // openFileFW
            // 
            this.openFileFW.FileName = "openFileDialog1";
            this.openFileFW.Filter = "Прошивка|*.rfw";
            // 
            // backgroundStatus
            // 
            this.backgroundStatus.WorkerSupportsCancellation = true;
            this.backgroundStatus.DoWork += new System.ComponentModel.DoWorkEventHandler(this.StatusBlink);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.progressBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 344);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(567, 22);
            this.statusStrip1.TabIndex = 38;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.statusLabel.DoubleClickEnabled = true;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(40, 17);
            this.statusLabel.Text = "Пусто";
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.Visible = false;
            // 
            // tbLoader
            // 
            this.tbLoader.Location = new System.Drawing.Point(140, 28);
            this.tbLoader.Name = "tbLoader";
            this.tbLoader.ReadOnly = true;
            this.tbLoader.Size = new System.Drawing.Size(135, 20);
            this.tbLoader.TabIndex = 40;
            this.tbLoader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 39;
            this.label1.Text = "Версия лоадера";
            // 
            // bReadVer
            // 
            this.bReadVer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bReadVer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bReadVer.Image = global::DevicesConfig.Properties.Resources.imgSearch;
            this.bReadVer.Location = new System.Drawing.Point(277, 26);
            this.bReadVer.Name = "bReadVer";
            this.bReadVer.Size = new System.Drawing.Size(25, 22);
            this.bReadVer.TabIndex = 41;
            this.bReadVer.UseVisualStyleBackColor = true;
            this.bReadVer.Click += new System.EventHandler(this.bReadVer_Click);
            // 
            // Bin2Loader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 366);
            this.Controls.Add(this.bReadVer);
            this.Controls.Add(this.tbLoader);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.numIndFW);
            this.Controls.Add(this.lnumIndFW);
            this.Controls.Add(this.listResult);
            this.Controls.Add(this.progressFW);
            this.Controls.Add(this.bStartFirmware);
            this.Controls.Add(this.tbBlockSize);
            this.Controls.Add(this.tbBlocksCount);
            this.Controls.Add(this.tbVersion);
            this.Controls.Add(this.tbFileSize);
            this.Controls.Add(this.label62);
            this.Controls.Add(this.label61);
            this.Controls.Add(this.label60);
            this.Controls.Add(this.label59);
            this.Controls.Add(this.bOpenFW);
            this.Controls.Add(this.tbFileFW);
            this.Controls.Add(this.label58);
            this.Name = "Bin2Loader";
            this.Text = "Bin2Loader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Bin2Loader_FormClosing);
            this.Load += new System.EventHandler(this.Bin2Loader_Load);
            this.LocationChanged += new System.EventHandler(this.Bin2Loader_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.Bin2Loader_LocationChanged);
            ((System.ComponentModel.ISupportInitialize)(this.numIndFW)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * A Windows Forms dialog that flashes a firmware file into a device's loader over the main form's
 * link. On opening it waits while the device enters the loader, then asks the loader for its
 * version text, which decides whether the speed-up option is offered. Flashing reads the file into
 * fixed-size blocks and sends the flash-open command, whose reply is awaited while a wait form
 * runs on another thread. It may then raise the port rate, sends each block and checks its reply,
 * and ends with the close and exit commands. A failed block reveals a continue button that resends
 * from a chosen block, and the saved port rate is put back after a finished flashing or when the
 * dialog closes.
 */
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

namespace DevicesConfig {
    public class BootLoaderEU : Form {
        private readonly byte[] _0A;
        private byte[] _0D;

        private string deviceName = "";
        /// <summary>
        /// Copied once from MainForm.WaitTimeout when the form is built, so a later change there
        /// does not reach this form.
        /// </summary>
        private readonly int deviceTimeout = MainForm.WaitTimeout;

        private readonly byte[] _50FC;
        private readonly byte[] _50FD;
        private readonly byte[] _50FE;
        private readonly byte[] _E3;
        /// <summary>
        /// Filled by LoadData with the file payload split into 0x94-byte blocks. Writing sends them
        /// in order, and a block's index plus one is what the progress bar and the continue box
        /// show.
        /// </summary>
        private byte[][] CommBlocks;
        /// <summary>
        /// Filled by LoadData from the two bytes that follow the last whole block.
        /// </summary>
        private uint CS;
        /// <summary>
        /// Replaced at each stage. During the erase it is shared between the thread that shows it
        /// and the UI thread that closes it.
        /// </summary>
        private WaitForm frmWait;
        // The port's rate before the speed-up, or 0; it is put back when the dialog closes.
        private int baud;
        private IContainer components;
        private TextBox tbSoftVer;
        private Label label1;
        private GroupBox gbFirmware;
        private Button bOpenFile;
        private Label label2;
        private TextBox tbBenFile;
        private ProgressBar pbFirmware;
        private Button bFirmware;
        private OpenFileDialog openFileDialog;
        private Button bExit;
        private Label lStatus;
        private Label lBlock;
        private NumericUpDown numBlock;
        private Button bContinue;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mFirmware;
        private CheckBox cbSpeedUp;

        /// <summary>
        /// ShowDialog blocks the constructor until the first wait form closes, so the version query
        /// in Load runs only after that wait.
        /// </summary>
        public BootLoaderEU() {
            InitializeComponent();
            _0D = new byte[]{0xFF,0xFF,0x00,0x00,0x0D,0x01}; // Увеличение скорости
            _0A = new byte[]{0xFF, 0xFF, 0x00, 0x00, 0x0A}; // Имя ПО
            _50FC = new byte[] { 0xFF, 0xFF, 0x00, 0x00, 0x50, 0xFC }; // Открытие FLASH
            _50FD = new byte[] { 0xFF, 0xFF, 0x00, 0x00, 0x50, 0xFD }; // Передача кодового блока
            _50FE = new byte[] { 0xFF, 0xFF, 0x00, 0x00, 0x50, 0xFE };  // Закрытие FLASH
            _E3 = new byte[] { 0xFF, 0xFF, 0x00, 0x00, 0xE3 }; // Выход из лоадера
            frmWait = new WaitForm(5, false, false);
            frmWait.ChangeStatus("Осуществляется переход в лоадер...");
            frmWait.ShowDialog();
        }

        /// <summary>
        /// A failed send or an errored or empty reply disables the flash button, so flashing cannot
        /// start against a device that is not in the loader.
        /// </summary>
        private void RefreshLoaderData() {
            if (!MainForm.WritingComm(_0A, ProtokolType.BIN, false, false, 170)) {
                MessageBox.Show("Не удалось считать версию устройства,\nт.к. устройство не отвечает.");
                bFirmware.Enabled = false;
                return;
            }
            IDravonexProtocol ap = MainForm.mainForm.ReadAnswer(deviceTimeout);
            if (ap.ErrorOnLoad || ap.FullBytes.Length == 0) {
                MessageBox.Show("Не удалось считать версию устройства.\nВозможно устройство не перешло в лоадер.");
                bFirmware.Enabled = false;
                return;
            }
            tbSoftVer.Text = "";
            // Bytes below 0x20 are dropped before ASCII decoding, so control bytes in the reply do
            // not reach the text box.
            tbSoftVer.Text = Encoding.ASCII.GetString(ap.Data.Where(b => b >= 0x20).ToArray());
            // TrimStart removes any of the listed characters, not the exact prefix. For example,
            // "EU bootloader v1.2a" becomes "1.2a" and then "1.2", which parses to 1.2 and shows
            // the checkbox. A failed parse leaves 0 and hides it.
            string number = tbSoftVer.Text.TrimStart("EU bootloader v".ToCharArray()).TrimEnd('a');
            float fNumber = 0.0f;
            float.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fNumber);
            // With transit in use the speed-up is both hidden and unchecked, so bFirmware_Click
            // never sends the speed command.
            if (MainForm.mainForm.UseTransit.Checked) {
                cbSpeedUp.Visible = false;
                cbSpeedUp.Checked = false;
            } else {
                if (fNumber > 1.1f)
                    cbSpeedUp.Visible = true;
                else
                    cbSpeedUp.Visible = false;
            }
        }

        private void BootLoader_Load(object sender, EventArgs e) {
            tbBenFile.Text = MainForm.FirmFileEU;
            RefreshLoaderData();
            // Slot 14 holds this dialog's last bounds. A saved X and Y of zero are taken as
            // nothing saved, so the dialog is centered instead.
            Rectangle rect = MainForm.FormsPositions[14];
            if (rect.X == 0 && rect.Y == 0)
                StartPosition = FormStartPosition.CenterScreen;
            else {
                SetDesktopBounds(rect.X, rect.Y, rect.Width, rect.Height);
            }
        }

        private void bOpenFile_Click(object sender, EventArgs e) {
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            tbBenFile.Text = openFileDialog.FileName;
        }

        /// <summary>
        /// The layout read here is a 4-character signature, one skipped byte, a 15-character name
        /// padded with NULs, the blocks, and a trailing ushort. The header and trailer total 22
        /// bytes, hence the subtraction.
        /// </summary>
        private bool LoadData() {
            if (!File.Exists(tbBenFile.Text)) {
                MessageBox.Show("Заданный файл не существует");
                return false;
            }
            BinaryReader bReader;
            try {
                bReader = new BinaryReader(new FileStream(tbBenFile.Text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            } catch {
                MessageBox.Show("Не удалось загрузить выбранный файл");
                return false;
            }
            // Every return path closes the reader before leaving, including the empty-file and
            // bad-signature cases.
            if (bReader.BaseStream.Length == 0) {
                MessageBox.Show("Файл пуст");
                bReader.Close();
                return false;
            }
            try {
                string type = "";
                for (int i = 0; i < 4; i++)
                    type += bReader.ReadChar();
                if (type != "DRAV") {
                    MessageBox.Show("Неизвестный файл!");
                    bReader.Close();
                    return false;
                }
                deviceName = "";
                bReader.ReadByte();
                for (int i = 0; i < 15; i++)
                    deviceName += bReader.ReadChar();
                deviceName = deviceName.Trim('\0');
                ushort blockSize = 0x94;
                int dataLength = (int)bReader.BaseStream.Length - 22;
                // Integer division keeps only whole blocks. For example, a length of 1502 gives
                // 1480 data bytes and 10 blocks. A length of 1510 also gives 10 blocks, and CS is
                // read from the first two of the 8 extra bytes.
                CommBlocks = new byte[dataLength / blockSize][];
                for (int i = 0; i < CommBlocks.Length; i++)
                    CommBlocks[i] = bReader.ReadBytes(blockSize);
                CS = bReader.ReadUInt16();
                bReader.Close();
                return true;
            } catch {
                bReader.Close();
                MessageBox.Show("Не удалось загрузить выбранный файл");
            }
            return false;
        }

        /// <summary>
        /// Runs on a worker thread, and ShowDialog blocks that thread until bFirmware_Click closes
        /// the form through Invoke.
        /// </summary>
        private void CreateWaitForm(object o) {
            frmWait.ChangeStatus("Стирание...");
            frmWait.ShowDialog();
        }

        /// <summary>
        /// Each frame is the block command prefix followed by one block, and only a reply code of 0
        /// moves on. A failed send returns without revealing the continue controls. A bad reply at
        /// i = 4 reports block 5, sets numBlock to 5, and a later continue calls Writing(4).
        /// </summary>
        private bool Writing(int block) {
            for (int i = block; i < CommBlocks.Length; i++) {
                byte[] bCommand = new byte[_50FD.Length + CommBlocks[i].Length];
                _50FD.CopyTo(bCommand, 0);
                CommBlocks[i].CopyTo(bCommand, _50FD.Length);
                if (!MainForm.WritingComm(bCommand, ProtokolType.BIN, false, false, 170)) {
                    MessageBox.Show("Устройство не отвечает.");
                    return false;
                }
                IDravonexProtocol ap = MainForm.ReadingAnswer(deviceTimeout);
                if (ap.Code != 0x00) {
                    MessageBox.Show(@"Не удалось записать блок данных №" + (i + 1) + " из " + CommBlocks.Length + ".");
                    numBlock.Value = i + 1;
                    bContinue.Visible = lBlock.Visible = numBlock.Visible = true;
                    return false;
                }
                pbFirmware.Value = i + 1;
                // DoEvents lets the progress bar repaint between blocks, since this loop runs on
                // the UI thread.
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        private void bFirmware_Click(object sender, EventArgs e) {
            // The file is parsed before any command is sent, so a bad file leaves the device
            // untouched.
            if (!LoadData())
                return;
            int timeout = 0;
            if (MainForm.mainForm.UseTransit.Checked)
                timeout = Math.Max(7000, MainForm.mainForm.TransSet.Timeout + MainForm.WaitTimeout);
            // The erase wait form runs on its own thread because this thread blocks on the erase
            // reply. Its timeout is 0 unless transit is used. It is made here, so that a close
            // asked before that thread shows it finds it.
            frmWait = new WaitForm(timeout, true, false);
            new Thread(new ParameterizedThreadStart(CreateWaitForm)).Start(timeout);
            // With transit, the link timeout is set to 6000 only for sending the open command, and
            // it is restored on both the failure path and the success path.
            int oldTimeout = MainForm.mainForm.TransSet.Timeout;
            if (MainForm.mainForm.UseTransit.Checked)
                MainForm.mainForm.TransSet.Timeout = 6000;
            if (!MainForm.WritingComm(_50FC, ProtokolType.BIN, false, false, 170)) {
                Invoke(new Action(() => frmWait.Close()));
                pbFirmware.Style = ProgressBarStyle.Blocks;
                MessageBox.Show(@"Устройство не отвечает.");
                MainForm.mainForm.TransSet.Timeout = oldTimeout;
                return;
            }
            MainForm.mainForm.TransSet.Timeout = oldTimeout;
            IDravonexProtocol ap;
            // The reply wait has a floor. With WaitTimeout 1000 and a transit timeout of 3000,
            // transit waits Max(7000, 4000) = 7000, and without transit the wait is Max(6000,
            // 1000) = 6000.
            if (MainForm.mainForm.UseTransit.Checked)
                ap = MainForm.ReadingAnswer(Math.Max(7000, MainForm.mainForm.TransSet.Timeout + MainForm.WaitTimeout));
            else
                ap = MainForm.ReadingAnswer(Math.Max(6000, MainForm.WaitTimeout));
            if (ap.Code != 0x00) {
                Invoke(new Action(() => frmWait.Close()));
                pbFirmware.Style = ProgressBarStyle.Continuous;
                MessageBox.Show(@"Не удалось произвести стирание.");
                return;
            }
            Invoke(new Action(() => frmWait.Close()));
            Thread.Sleep(50);
            // Writing sets the value to i + 1, so the bar reaches this maximum on the last block.
            pbFirmware.Maximum = CommBlocks.Length;
            pbFirmware.Visible = true;
            Refresh();
            // The port is switched to 115200 only after the device acknowledges the speed command.
            // The returned value is handed back to COMPortBaudRate after exit, or on closing when
            // the flashing stopped before it.
            if (cbSpeedUp.Visible && cbSpeedUp.Checked) {
                    if (!MainForm.WritingComm(_0D, ProtokolType.BIN, false, false, 170)) {
                        MessageBox.Show("Не удалось увеличить скорость,\nт.к. устройство не отвечает.");
                        return;
                    }
                    ap = MainForm.ReadingAnswer(MainForm.WaitTimeout);
                    if (ap.Code != 0x00) {
                        MessageBox.Show("Не удалось увеличить скорость.");
                        return;
                    }
                    // The connection is switched before the rate is changed, and COMPortBaudRate
                    // returns the rate that was in use.
                    MainForm.mainForm.SwitchConnection(false);
                    int rate = MainForm.mainForm.COMPortBaudRate(115200);
                    // A flashing started again after one that stopped keeps the rate saved first.
                    if (baud == 0) baud = rate;
            }
            // An early return here keeps baud set, so the old rate comes back either at the next
            // finished flashing or in FormClosing.
            if (!Writing(0))
                return;
            pbFirmware.Visible = false;
            if (!MainForm.WritingComm(_50FE, ProtokolType.BIN, false, false, 170)) {
                MessageBox.Show("Не удалось завершить прошивку,\nт.к. устройство не отвечает.");
                return;
            }
            ap = MainForm.ReadingAnswer(MainForm.WaitTimeout);
            if (ap.Code != 0x00) {
                MessageBox.Show("Не удалось завершить прошивку.");
                return;
            }
            // The reply to the exit command is not read, and the wait form below covers the device
            // leaving the loader.
            MainForm.WritingComm(_E3, ProtokolType.BIN, false, false, 170);

            frmWait = new WaitForm(6, false, false);
            frmWait.ChangeStatus(@"Прошивка выполнена. Осуществляется выход из лоадера...");
            frmWait.ShowDialog();
            // Setting baud back to 0 stops FormClosing from switching the rate a second time.
            if (baud > 0) {
                MainForm.mainForm.SwitchConnection(false);
                MainForm.mainForm.COMPortBaudRate(baud);
                baud = 0;
            }
            Close();
        }

        private void bExit_Click(object sender, EventArgs e) {
            // If the exit command fails or is refused, the user may still close the dialog after
            // confirming.
            if (!MainForm.WritingComm(_E3, ProtokolType.BIN, false, false, 170)) {
                if (MessageBox.Show("Устройство не отвечает. Выйти из прошивальщика?", "Предупреждение", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    Close();
                return;
            }
            IDravonexProtocol ap = MainForm.ReadingAnswer(deviceTimeout);
            if (ap.ErrorOnLoad || ap.Code > 0) {
                if (MessageBox.Show("Не удалось выйти из лоадера. Выйти из прошивальщика?", "Предупреждение", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    Close();
                return;
            }
            Close();
        }

        private void tbBenFile_TextChanged(object sender, EventArgs e) {
            // Stores the path where Load reads it back the next time the dialog opens.
            MainForm.FirmFileEU = tbBenFile.Text;
        }

        /// <summary>
        /// Resumes from the 1-based block in numBlock using the CommBlocks from the last LoadData,
        /// without rereading the file. A saved baud is restored by FormClosing when Close runs.
        /// </summary>
        private void bContinue_Click(object sender, EventArgs e) {
            if (!Writing((int)numBlock.Value - 1))
                return;
            pbFirmware.Visible = false;
            if (!MainForm.WritingComm(_50FE, ProtokolType.BIN, false, false, 170)) {
                MessageBox.Show("Не удалось завершить прошивку,\nт.к. устройство не отвечает.");
                return;
            }
            IDravonexProtocol ap = MainForm.ReadingAnswer(MainForm.WaitTimeout);
            if (ap.ErrorOnLoad || ap.Code > 0) {
                MessageBox.Show("Не удалось завершить прошивку.");
                return;
            }
            MainForm.WritingComm(_E3, ProtokolType.BIN, false, false, 170);

            frmWait = new WaitForm(6, false, false);
            frmWait.ChangeStatus(@"Прошивка выполнена. Осуществляется выход из лоадера...");
            frmWait.ShowDialog();
            Close();
        }

        private void BootLoaderEU_LocationChanged(object sender, EventArgs e) {

        }

        private void BootLoaderEU_FormClosing(object sender, FormClosingEventArgs e) {
            // Bounds are stored only in the Normal state, so a minimized or maximized size is
            // never saved into slot 14.
            if (WindowState == FormWindowState.Normal)
                MainForm.FormsPositions[14] = DesktopBounds;
            if (baud > 0) {
                MainForm.mainForm.SwitchConnection(false);
                MainForm.mainForm.COMPortBaudRate(baud);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// mFirmware sits on a hidden menu strip, and its F5 shortcut runs the same handler as the
        /// flash button.
        /// </summary>
        private void InitializeComponent() {
            this.tbSoftVer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbFirmware = new System.Windows.Forms.GroupBox();
            this.cbSpeedUp = new System.Windows.Forms.CheckBox();
            this.lBlock = new System.Windows.Forms.Label();
            this.numBlock = new System.Windows.Forms.NumericUpDown();
            this.bContinue = new System.Windows.Forms.Button();
            this.lStatus = new System.Windows.Forms.Label();
            this.pbFirmware = new System.Windows.Forms.ProgressBar();
            this.bFirmware = new System.Windows.Forms.Button();
            this.bOpenFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbBenFile = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.bExit = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mFirmware = new System.Windows.Forms.ToolStripMenuItem();
            this.gbFirmware.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBlock)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSoftVer
            // 
            this.tbSoftVer.Location = new System.Drawing.Point(12, 25);
            this.tbSoftVer.MaxLength = 25;
            this.tbSoftVer.Name = "tbSoftVer";
            this.tbSoftVer.ReadOnly = true;
            this.tbSoftVer.Size = new System.Drawing.Size(166, 20);
            this.tbSoftVer.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Версия ПО загрузчика";
            // 
            // gbFirmware
            // 
            this.gbFirmware.Controls.Add(this.cbSpeedUp);
            this.gbFirmware.Controls.Add(this.lBlock);
            this.gbFirmware.Controls.Add(this.numBlock);
            this.gbFirmware.Controls.Add(this.bContinue);
            this.gbFirmware.Controls.Add(this.lStatus);
            this.gbFirmware.Controls.Add(this.pbFirmware);
            this.gbFirmware.Controls.Add(this.bFirmware);
            this.gbFirmware.Controls.Add(this.bOpenFile);
            this.gbFirmware.Controls.Add(this.label2);
            this.gbFirmware.Controls.Add(this.tbBenFile);
            this.gbFirmware.Location = new System.Drawing.Point(12, 61);
            this.gbFirmware.Name = "gbFirmware";
            this.gbFirmware.Size = new System.Drawing.Size(393, 147);
            this.gbFirmware.TabIndex = 2;
            this.gbFirmware.TabStop = false;
            this.gbFirmware.Text = "Прошивка";
            // 
            // cbSpeedUp
            // 
            this.cbSpeedUp.AutoSize = true;
            this.cbSpeedUp.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbSpeedUp.Location = new System.Drawing.Point(176, 56);
            this.cbSpeedUp.Name = "cbSpeedUp";
            this.cbSpeedUp.Size = new System.Drawing.Size(211, 17);
            this.cbSpeedUp.TabIndex = 9;
            this.cbSpeedUp.Text = "Увеличение скорости при прошивке";
            this.cbSpeedUp.UseVisualStyleBackColor = true;
            // 
            // lBlock
            // 
            this.lBlock.AutoSize = true;
            this.lBlock.Location = new System.Drawing.Point(98, 122);
            this.lBlock.Name = "lBlock";
            this.lBlock.Size = new System.Drawing.Size(60, 13);
            this.lBlock.TabIndex = 8;
            this.lBlock.Text = "с блока №";
            this.lBlock.Visible = false;
            // 
            // numBlock
            // 
            this.numBlock.Location = new System.Drawing.Point(164, 120);
            this.numBlock.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numBlock.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numBlock.Name = "numBlock";
            this.numBlock.Size = new System.Drawing.Size(65, 20);
            this.numBlock.TabIndex = 7;
            this.numBlock.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numBlock.Visible = false;
            // 
            // bContinue
            // 
            this.bContinue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bContinue.Location = new System.Drawing.Point(6, 117);
            this.bContinue.Margin = new System.Windows.Forms.Padding(0);
            this.bContinue.Name = "bContinue";
            this.bContinue.Size = new System.Drawing.Size(75, 23);
            this.bContinue.TabIndex = 6;
            this.bContinue.Text = "Продолжить";
            this.bContinue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bContinue.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.bContinue.UseMnemonic = false;
            this.bContinue.UseVisualStyleBackColor = true;
            this.bContinue.Visible = false;
            this.bContinue.Click += new System.EventHandler(this.bContinue_Click);
            // 
            // lStatus
            // 
            this.lStatus.AutoSize = true;
            this.lStatus.Location = new System.Drawing.Point(111, 72);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(37, 13);
            this.lStatus.TabIndex = 5;
            this.lStatus.Text = "Status";
            this.lStatus.Visible = false;
            // 
            // pbFirmware
            // 
            this.pbFirmware.Location = new System.Drawing.Point(98, 88);
            this.pbFirmware.Name = "pbFirmware";
            this.pbFirmware.Size = new System.Drawing.Size(289, 23);
            this.pbFirmware.TabIndex = 3;
            this.pbFirmware.Visible = false;
            // 
            // bFirmware
            // 
            this.bFirmware.Location = new System.Drawing.Point(6, 88);
            this.bFirmware.Name = "bFirmware";
            this.bFirmware.Size = new System.Drawing.Size(86, 23);
            this.bFirmware.TabIndex = 4;
            this.bFirmware.Text = "Прошить (F5)";
            this.bFirmware.UseVisualStyleBackColor = true;
            this.bFirmware.Click += new System.EventHandler(this.bFirmware_Click);
            // 
            // bOpenFile
            // 
            this.bOpenFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bOpenFile.Location = new System.Drawing.Point(5, 59);
            this.bOpenFile.Name = "bOpenFile";
            this.bOpenFile.Size = new System.Drawing.Size(100, 23);
            this.bOpenFile.TabIndex = 3;
            this.bOpenFile.Text = "Открыть файл";
            this.bOpenFile.UseVisualStyleBackColor = true;
            this.bOpenFile.Click += new System.EventHandler(this.bOpenFile_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Имя файла";
            // 
            // tbBenFile
            // 
            this.tbBenFile.Location = new System.Drawing.Point(6, 33);
            this.tbBenFile.Name = "tbBenFile";
            this.tbBenFile.Size = new System.Drawing.Size(381, 20);
            this.tbBenFile.TabIndex = 1;
            this.tbBenFile.TextChanged += new System.EventHandler(this.tbBenFile_TextChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Ben файлы (*.ben)|*.ben";
            // 
            // bExit
            // 
            this.bExit.Location = new System.Drawing.Point(296, 214);
            this.bExit.Name = "bExit";
            this.bExit.Size = new System.Drawing.Size(109, 23);
            this.bExit.TabIndex = 3;
            this.bExit.Text = "Выйти из лоадера";
            this.bExit.UseVisualStyleBackColor = true;
            this.bExit.Click += new System.EventHandler(this.bExit_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFirmware});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(417, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // mFirmware
            // 
            this.mFirmware.Name = "mFirmware";
            this.mFirmware.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mFirmware.ShowShortcutKeys = false;
            this.mFirmware.Size = new System.Drawing.Size(125, 20);
            this.mFirmware.Text = "toolStripMenuItem1";
            this.mFirmware.Click += new System.EventHandler(this.bFirmware_Click);
            // 
            // BootLoaderEU
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 248);
            this.Controls.Add(this.bExit);
            this.Controls.Add(this.gbFirmware);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbSoftVer);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BootLoaderEU";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BootLoaderEU";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BootLoaderEU_FormClosing);
            this.Load += new System.EventHandler(this.BootLoader_Load);
            this.LocationChanged += new System.EventHandler(this.BootLoaderEU_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.BootLoaderEU_LocationChanged);
            this.gbFirmware.ResumeLayout(false);
            this.gbFirmware.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBlock)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

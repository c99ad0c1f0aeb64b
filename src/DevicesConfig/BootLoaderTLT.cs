/*
 * Windows Forms dialog that reflashes a device's firmware over MainForm's link, either locally
 * through the device's loader or remotely over a modem call or an open channel. The local
 * constructor receives reply bytes that RefreshLoaderData (run from Load) inspects to read
 * versions and switch the device into the loader; in remote mode, bConnect_Click or cbCanal run
 * ControlVersion instead. bFirmware_Click then calls LoadData to split the chosen file into
 * CommBlocks and a checksum, and sends them in one of four frame sequences: old local, new local,
 * RemoteFirmware or EUFirmware. Fields such as newVersion, _isEU, _Mem, Connected and CS carry
 * state between these steps, so the version reads must run before a flash.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Dravonex;
using System.Linq;
using Dravonex.Protocols;

namespace DevicesConfig
{
    public partial class BootLoaderTLT : Form
    {
        /// <summary>
        /// Command prefixes; which ones are filled depends on the constructor: the remote one sets
        /// _F801, _F805 to _F80B and _E3, the local one sets _F801, _F803, _F804, _E0 to _E5 and
        /// _EA. Each flashing path reads only arrays from its own constructor's set, and _E3 is
        /// filled by both, since bExit_Click uses it in either mode.
        /// </summary>
        private byte[] _F801, _F80A, _F80B, _F805, _F806, _F807, _F808, _F809, _F803, _F804;
        private byte[] _E4, _E0, _E1, _E2, _E3, _E5, _EA;
        /// <summary>
        /// Commands for the EU10M path, set inline so they exist under either constructor;
        /// EUFirmware and the remote branch of RefreshLoaderData send them with ПКУ framing.
        /// </summary>
        private byte[] _EU_Connect = new byte[] { 0x2B };
        private byte[] _EU_ReadVer = new byte[] { 0x0A };
        private byte[] _EU_ReadLdrVer = new byte[] { 0x0B };
        private byte[] _EU_ClearMem = new byte[] { 0xf8, 0x03 };
        private byte[] _EU_WriteBlocks = new byte[] { 0xf8, 0x06 };
        private byte[] _EU_SendCS = new byte[] { 0xf8, 0x07 };
        private byte[] _EU_BeginRef = new byte[] { 0xf8, 0x09 };

        /// <summary>
        /// Last reply read; each request-reply step overwrites it before checking ErrorOnLoad, Code
        /// and Data.
        /// </summary>
        Dravonex.Protocols.IDravonexProtocol answer;
        /// <summary>
        /// AddressLen as it was at construction; FormClosed writes it back, so the value from
        /// before the dialog opened is restored when it closes.
        /// </summary>
        byte oldAddrLen;
        /// <summary>
        /// Rate returned by ChangeBaudRate when the fast-UART option moves the host port to 57600,
        /// passed back to ChangeBaudRate to restore the link. It stays 0 until such a switch, which
        /// bExit_Click uses as its test.
        /// </summary>
        int BaudRate;
        /// <summary>
        /// File body cut into equal-size blocks by LoadData; each element is one block's payload,
        /// padded where the file format requires.
        /// </summary>
        byte[][] CommBlocks;
        public MainForm mainForm;
        /// <summary>
        /// Set from IsNewLdrVersion in the local branch of RefreshLoaderData and from
        /// IsNewSWVersion in ControlVersion; it picks the file layout in LoadData and the frame
        /// sequence in bFirmware_Click and bExit_Click.
        /// </summary>
        bool newVersion;
        /// <summary>
        /// Bytes after the last whole 128-byte block of an old-format file; they go in the start
        /// frame before any block.
        /// </summary>
        byte[] seccode;
        /// <summary>
        /// True from the start in the local constructor; in remote mode it follows ControlVersion's
        /// result in bConnect_Click and cbCanal_CheckedChanged, and both remote flashing methods
        /// refuse to run while it is false.
        /// </summary>
        bool Connected = false;
        /// <summary>
        /// Byte-sum checksum of the blocks; LoadData sets it, RemoteFirmware rebuilds it while
        /// sending, and the final checksum frame of the remote and EU paths carries it.
        /// </summary>
        uint CS;
        bool Remote;
        /// <summary>
        /// True only after a successful dial, so FormClosed sends the modem escape only for links
        /// opened by bConnect_Click.
        /// </summary>
        bool ModemConnect = false;
        /// <summary>
        /// Reply bytes handed to the local constructor; RefreshLoaderData reads its first byte to
        /// decide whether the device must be switched into the loader.
        /// </summary>
        byte[] Data_2B;
        private bool _isInLoader;
        /// <summary>
        /// True only during the RemoteFirmware call made by bContinue_Click, which makes that call
        /// resume at tbNumBadBlock instead of redoing the setup frames.
        /// </summary>
        private bool Continue;
        /// <summary>
        /// Static, so the fast-UART choice carries over to the next instance of the dialog; Load
        /// copies it into cbUART after RefreshLoaderData.
        /// </summary>
        private static bool speeder = false;
        /// <summary>
        /// Set by RefreshLoaderData when the remote software version starts with the EU10M prefix;
        /// bFirmware_Click then routes to EUFirmware, LoadData reads the EU layout and
        /// ControlVersion passes at once.
        /// </summary>
        private bool _isEU = false;
        /// <summary>
        /// Reply timeout in milliseconds; nudTimeout shows it in whole seconds, and its
        /// ValueChanged handler writes it back multiplied by 1000.
        /// </summary>
        int deviceTimeout = MainForm.WaitTimeout;
        /// <summary>
        /// Memory size taken from the two digits of an Mxx_BL_ loader name; RemoteFirmware maps it
        /// to a program size limit. IsNewLdrVersion resets it to 32 for names it rejects.
        /// </summary>
        private int _Mem = 32;

        /// <summary>
        /// Keeps the status label and the loader button in step with the flag: entering the loader
        /// disables bLoader, leaving it enables it again. Only RefreshLoaderData sets it.
        /// </summary>
        private bool InLoader
        {
            get
            {
                return _isInLoader;
            }
            set
            {
                _isInLoader = value;
                if (value)
                {
                    lStatus.Text = "Подключено в \nрежиме загрузчика";
                    bLoader.Enabled = false;
                }
                else
                {
                    lStatus.Text = "Подключено в \nстандартном режиме ";
                    bLoader.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Block count from the file header's own block size, rounded up; RemoteFirmware sends it
        /// in the record frame even when the blocks actually sent were cut to another size.
        /// </summary>
        int CountBaseBlocks;
        /// <summary>
        /// True while a flash runs. A second click during the send loops reaches bFirmware_Click
        /// through Application.DoEvents and sets it false; each loop checks it after every block
        /// and stops.
        /// </summary>
        bool Exec = false;

        /// <summary>
        /// Remote constructor: the device is reached over a modem or an open channel, so Connected
        /// starts false and bFirmware stays disabled until ControlVersion succeeds. The retry
        /// controls and block size picker are hidden when Remote is false; the picker defaults to
        /// index 1, which RemoteFirmware reads as 64-byte blocks.
        /// </summary>
        public BootLoaderTLT(bool Remote)
        {
            InitializeComponent();
            _F801 = new byte[] { 0xF8, 0x01 };
            _F80A = new byte[] { 0xF8, 0x0A };
            _F80B = new byte[] { 0xF8, 0x0B };
            _F805 = new byte[] { 0xF8, 0x05 };
            _F806 = new byte[] { 0xF8, 0x06 };
            _F807 = new byte[] { 0xF8, 0x07 };
            _F808 = new byte[] { 0xF8, 0x08 };
            _F809 = new byte[] { 0xF8, 0x09 };
            _E3 = new byte[] { 0xff, 0x00, 0xe3 };
            this.Remote = Remote;
            oldAddrLen = MainForm.DeviceSets.AddressLen;
            Connected = bFirmware.Enabled = false;
            cbBlockSize.SelectedIndex = 1;
            cbUART.Visible = false;
            if (!Remote)
            {
                cbAutoReWrite.Visible = lErrorCount.Visible = numErrorCount.Visible = false;
                cbBlockSize.Visible = lBlockSize.Visible = false;
            }
            // Setting the value raises ValueChanged when it differs from the current one, and the
            // handler recomputes deviceTimeout in whole seconds: a WaitTimeout of 2500 ms would
            // give 2 here and then 2000 ms.
            nudTimeout.Value = deviceTimeout / 1000;
        }

        /// <summary>
        /// Local constructor: the device is already on MainForm's link, so Connected is true at
        /// once and the dial, channel and resume controls are hidden. The fast-UART box is enabled
        /// only on a COM port link, and Data is kept for RefreshLoaderData.
        /// </summary>
        public BootLoaderTLT(byte[] Data)
        {
            InitializeComponent();
            Connected = true;
            lPhone.Visible = tbPhone.Visible = bConnect.Visible = cbCanal.Visible = false;
            cbUART.Enabled = (MainForm.CType == Dravonex.ConnectionType.COMPort);
            if (!cbUART.Enabled)
            {
                cbUART.Checked = false;
            }
            oldAddrLen = MainForm.DeviceSets.AddressLen;
            Data_2B = Data;
            tbNumBadBlock.Visible = false;
            bContinue.Visible = false;
            cbAutoReWrite.Visible = lErrorCount.Visible = numErrorCount.Visible = false;
            nudTimeout.Value = deviceTimeout / 1000;
            _F801 = new byte[] { 0xf8, 0x01 };
            _F803 = new byte[] { 0xf8, 0x03 };
            _F804 = new byte[] { 0xf8, 0x04 };
            _E0 = new byte[] { 0xff, 0x00, 0xE0 };
            _E1 = new byte[] { 0xff, 0x00, 0xE1 };
            _E2 = new byte[] { 0xff, 0x00, 0xE2 };
            _E3 = new byte[] { 0xff, 0x00, 0xE3 };
            _E4 = new byte[] { 0xff, 0x00, 0xE4 };
            _E5 = new byte[] { 0xff, 0x00, 0xE5 };
            _EA = new byte[] { 0xff, 0x00, 0xEA };
        }

        /// <summary>
        /// Decides whether device software supports the newer loader commands: the ПКУ protocol
        /// accepts any version, then a fixed list of name prefixes is tried, and finally the
        /// version is looked up with MainForm.Versions.Contains. The result picks the loader switch
        /// sequence in RefreshLoaderData and sets newVersion in ControlVersion.
        /// </summary>
        bool IsNewSWVersion(string ver)
        {
            if (MainForm.DeviceSets.Protokol == ProtokolType.ПКУ)
            {
                return true;
            }
            if (ver.StartsWith("Modem_YPLC v4"))
            {
                return true;
            }
            if (ver.StartsWith("RM_3"))
            {
                return true;
            }
            if (ver.StartsWith("FW_3"))
            {
                return true;
            }
            if (ver.StartsWith("RMA1205"))
            {
                return true;
            }
            if (ver.StartsWith("Led_Driver"))
            {
                return true;
            }
            if (ver.StartsWith("WaterCounter"))
            {
                return true;
            }
            if (ver.StartsWith("EU10M controller v3"))
            {
                return true;
            }
            return MainForm.Versions.Contains(ver);
        }

        /// <summary>
        /// Recognises the newer loader names and, as a side effect, sets _Mem. A name starting
        /// "M64_BL_" is stripped of its leading M's to "64_BL_..." and its first two characters
        /// give _Mem 64; a name starting with V and containing "_BL_" passes but leaves _Mem
        /// unchanged; any other name fails and resets _Mem to 32.
        /// </summary>
        bool IsNewLdrVersion(string ver)
        {
            bool b = ver.StartsWith("M64_BL_") || ver.StartsWith("M32_BL_") || ver.StartsWith("M16_BL_") || ver.StartsWith("M08_BL_") || (ver.StartsWith("V") && ver.Contains("_BL_"));
            if (!b)
            {
                _Mem = 32;
            }
            if (b)
            {
                if (!ver.StartsWith("V"))
                {
                    _Mem = byte.Parse(ver.TrimStart(new char[] { 'M' }).Substring(0, 2));
                }
            }
            return b;
        }

        /// <summary>
        /// Reads versions and, for a local device, brings it into the loader. Remote: asks for the
        /// software version, marks an EU10M device and ticks cbCanal, then reads its loader
        /// version. Local: uses Data_2B to decide whether a switch is needed, switches if so,
        /// waits, then reads the loader version and sets newVersion. Each failure shows a message
        /// and returns, leaving the later fields as they were.
        /// </summary>
        void RefreshLoaderData()
        {
            if (Remote)
            {
                // The shared TransactionId is incremented before sending, and the reply is read
                // with the same value so it matches this request.
                if (!MainForm.WritingComm(_EU_ReadVer, MainForm.DeviceSets.Protokol, false, true, ++MainForm.DeviceSets.TransactionId))
                {
                    MessageBox.Show("");
                    return;
                }
                answer = mainForm.ReadAnswer(deviceTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, MainForm.DeviceSets.TransactionId, false);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MessageBox.Show("Не удалось перейти в лоадер");
                    return;
                }
                if (answer.Data.Length > 0)
                {
                    // The version is used only when the reply ends in a zero byte; bytes below 32,
                    // that terminator among them, are dropped before decoding.
                    if (answer.Data[answer.Data.Length - 1] == 0)
                    {
                        string ver = Encoding.ASCII.GetString(answer.Data.Where(b => b >= 32).ToArray());
                        // _isEU must be set before cbCanal is ticked: the tick raises
                        // cbCanal_CheckedChanged, whose ControlVersion call returns true at once
                        // for EU devices and so marks the link Connected.
                        if (ver.StartsWith("EU10M controller v3"))
                        {
                            _isEU = true;
                            tbSoftVer.Text = ver;
                            cbCanal.Checked = true;
                        }
                        else
                        {
                            _isEU = false;
                        }
                    }
                }

                // Non-EU remote devices stop here; their loader version is read by ControlVersion
                // when the channel is ticked or the call connects.
                if (!_isEU)
                {
                    return;
                }
                // The loader version request is always framed as ПКУ, whatever protocol is
                // configured.
                if (!MainForm.WritingComm(_EU_ReadLdrVer, ProtokolType.ПКУ, false, true, ++MainForm.DeviceSets.TransactionId))
                {
                    return;
                }
                answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.ПКУ, MainForm.DeviceSets.AddressLen, MainForm.DeviceSets.TransactionId, false);
                PKU ans = answer as PKU;
                if (ans.Data.Length > 0)
                {
                    string ver = Encoding.ASCII.GetString(ans.Data);
                    // This exact loader string rules out remote update: the form sets an error
                    // status and closes instead of showing the version.
                    if (ver == "EU bootloader v1.0")
                    {
                        MainForm.ChangeStatus("Удалённое обновление не поддерживается программным обеспечением.", StatusType.Error);
                        bFirmware.Enabled = false;
                        Close();
                        return;
                    }
                    tbLoaderVer.Text = ver;
                }
            }
            else
            {
                // An empty Data_2B, or a first byte other than 0 or 0x5F, is taken as the device
                // already being in the loader, and no switch frames are sent.
                if (Data_2B.Length > 0)
                {
                    if (Data_2B[0] == 0 || Data_2B[0] == 0x5F)
                    {
                        InLoader = false;
                        string ver;
                        // The software version picks the switch sequence: versions IsNewSWVersion
                        // rejects get the three-step BIN sequence below, accepted ones a single
                        // _F804 over the configured protocol.
                        mainForm.ReadVer(false, out ver);
                        tbSoftVer.Text = ver;
                        if (!IsNewSWVersion(ver))
                        {
                            // Three-step switch with BIN framing and transaction 0xAA: a 0x2B
                            // request, then _F803, whose reply's first two data bytes are appended
                            // to _F804 for the last request. Each step needs an error-free reply
                            // before the next is sent.
                            if (!MainForm.WritingComm(new byte[] { 0x2B }, ProtokolType.BIN, false, true, 0xAA))
                            {
                                MessageBox.Show("Не удалось перейти в лоадер");
                                return;
                            }
                            answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, MainForm.DeviceSets.AddressLen, 0, false);
                            if (answer.ErrorOnLoad || answer.Code > 0)
                            {
                                MessageBox.Show("Не удалось перейти в лоадер");
                                return;
                            }
                            if (!MainForm.WritingComm(_F803, ProtokolType.BIN, false, true, 0xAA))
                            {
                                MessageBox.Show("Не удалось перейти в лоадер");
                                return;
                            }
                            answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, MainForm.DeviceSets.AddressLen, 0, false);
                            if (answer.ErrorOnLoad || answer.Code > 0)
                            {
                                MessageBox.Show("Не удалось перейти в лоадер");
                                return;
                            }
                            // For example, reply data starting 0x12, 0x34 makes the next frame
                            // _F804 followed by 0x12, 0x34.
                            byte[] Id = { answer.Data[0], answer.Data[1] };
                            if (!MainForm.WritingComm(_F804.Concat(Id).ToArray(), ProtokolType.BIN, false, true, 0xAA))
                            {
                                MessageBox.Show("Не удалось перейти в лоадер");
                                return;
                            }
                            answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, MainForm.DeviceSets.AddressLen, 0, false);
                            if (answer.ErrorOnLoad || answer.Code > 0)
                            {
                                MessageBox.Show("Не удалось перейти в лоадер");
                                return;
                            }
                            InLoader = true;
                        }
                        else
                        {
                            if (!MainForm.WritingComm(_F804, MainForm.DeviceSets.Protokol, false, true, ++MainForm.DeviceSets.TransactionId))
                            {
                                MessageBox.Show("Не удалось перейти в лоадер");
                                return;
                            }
                            answer = mainForm.ReadAnswer(deviceTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, MainForm.DeviceSets.TransactionId, false);
                            if (answer.ErrorOnLoad || answer.Code > 0)
                            {
                                MessageBox.Show("Не удалось перейти в лоадер");
                                return;
                            }
                            InLoader = true;
                        }
                    }
                    else
                    {
                        InLoader = true;
                    }
                }
                else
                {
                    InLoader = true;
                }
                // Two-second pause before the loader version request; it runs on every local path,
                // including those where no switch was sent.
                System.Threading.Thread.Sleep(2000);
                if (!MainForm.WritingComm(_E4, ProtokolType.BIN, false, false, 0xAA))
                {
                    MessageBox.Show("Не удалось считать версию загрузчика,\nт.к. устройство не отвечает");
                    return;
                }
                // Loader replies are read with address length 1, regardless of
                // DeviceSets.AddressLen.
                answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, 1, 0, false);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MessageBox.Show("Не удалось считать версию загрузчика");
                    return;
                }
                // Only bytes of 32 and above are kept, so control bytes and terminators reach
                // neither the text box nor IsNewLdrVersion.
                tbLoaderVer.Text = Encoding.ASCII.GetString(answer.Data.Where(b => b >= 32).ToArray());
                // newVersion is only ever set true here; a rejected name leaves its earlier value.
                if (IsNewLdrVersion(tbLoaderVer.Text))
                {
                    newVersion = true;
                }
            }
        }

        /// <summary>
        /// RefreshLoaderData runs before the form is first shown, so its message boxes and the
        /// loader switch happen while the dialog is opening. Slot 15 of MainForm.FormsPositions
        /// holds this dialog's saved bounds; a stored origin of (0, 0) counts as nothing saved and
        /// centers the form.
        /// </summary>
        private void BootLoader_Load(object sender, EventArgs e)
        {
            tbBenFile.Text = MainForm.FirmFileTLT;
            RefreshLoaderData();
            cbUART.Checked = speeder;
            Rectangle r = MainForm.FormsPositions[15];
            if (r.X == 0 & r.Y == 0)
            {
                StartPosition = FormStartPosition.CenterScreen;
                return;
            }
            SetDesktopBounds(r.X, r.Y, r.Width, r.Height);
        }

        /// <summary>
        /// Only a confirmed choice replaces the path; the TextChanged handler then stores it in
        /// MainForm.FirmFileTLT.
        /// </summary>
        private void bOpenFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            tbBenFile.Text = openFileDialog.FileName;
        }

        /// <summary>
        /// Reads tbBenFile into CommBlocks, returning false after a message for a missing,
        /// unopenable, empty or malformed file. newVersion reads a DRAV header and pads blocks to
        /// full size; _isEU reads fixed 148-byte blocks and a trailing 16-bit checksum; otherwise
        /// BlockSize blocks are cut and the remainder becomes seccode. headerBlockSize and isArg2
        /// are set only on the newVersion path and stay 0 and false otherwise.
        /// </summary>
        bool LoadData(int BlockSize, out int headerBlockSize, out bool isArg2)
        {
            isArg2 = false;
            headerBlockSize = 0;
            if (!File.Exists(tbBenFile.Text))
            {
                MessageBox.Show("Заданный файл не существует");
                return false;
            }
            BinaryReader br;
            try
            {
                // FileShare.ReadWrite lets the file open even while another program holds it open
                // for writing.
                br = new BinaryReader(new FileStream(tbBenFile.Text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            }
            catch
            {
                MessageBox.Show("Не удалось загрузить выбранный файл");
                return false;
            }
            if (br.BaseStream.Length == 0)
            {
                MessageBox.Show("Файл пуст");
                br.Close();
                return false;
            }
            try
            {
                if (newVersion)
                {
                    // Header layout: 4 signature bytes, 16 version characters padded with zeros,
                    // and a 16-bit block size, 22 bytes in all.
                    byte[] signatureBytes = br.ReadBytes(4);
                    string signature;
                    if ((signature = Encoding.ASCII.GetString(signatureBytes)) != "DRAV")
                    {
                        MessageBox.Show("Неправильный формат файла.");
                        br.Close();
                        return false;
                    }
                    string version = new string(br.ReadChars(16)).TrimEnd((char)0);
                    ushort BlockData = br.ReadUInt16();
                    // The body leaves out the last 4 bytes of the file: a 1050-byte file has 1050
                    // - 22 - 4 = 1024 body bytes.
                    int BodyLenght = (int)(br.BaseStream.Length - br.BaseStream.Position - 4);
                    // Callers use the header's block size as the block length for local sends and
                    // as a length field in the remote write setup.
                    headerBlockSize = BlockData;
                    // Rounded up: a 1000-byte body with 128-byte header blocks is 7 whole blocks
                    // plus 104 bytes, so 8.
                    CountBaseBlocks = BodyLenght / BlockData;
                    if (BodyLenght % BlockData != 0)
                    {
                        CountBaseBlocks++;
                    }
                    // Remote sends use the size chosen in cbBlockSize instead of the header's, so
                    // the block count below can differ from CountBaseBlocks.
                    if (Remote)
                    {
                        BlockData = (ushort)BlockSize;
                    }
                    // isArg2 widens the length field of local block frames to two bytes in
                    // bFirmware_Click. Traced: a block size of 134 gives 134 % 16 = 6 and sets it;
                    // 133 gives 5 and does not.
                    isArg2 = signature == "ARG2" || BlockData % 16 > 5;
                    // The mismatch question is asked only for isArg2 files while the device is
                    // outside the loader and its software version does not start with the file's
                    // version; No is the default and aborts.
                    if (isArg2 && !InLoader && !tbSoftVer.Text.StartsWith(version))
                    {
                        if (MessageBox.Show("Не соответствие прошивки и версии устройства. \n Продолжить прошивку на свой риск?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            br.Close();
                            return false;
                        }
                    }
                    // Block count for the size actually used: a 1024-byte body gives 16 blocks at
                    // 64 bytes and 8 at 128.
                    int Count = (int)(br.BaseStream.Length - br.BaseStream.Position - 4) / BlockData;
                    // The body is copied into memory and the file closed before splitting, so the
                    // trailing 4 bytes are never read.
                    MemoryStream BodyStream = new MemoryStream(BodyLenght);
                    BodyStream.Write(br.ReadBytes(BodyLenght), 0, BodyLenght);
                    br.Close();
                    br = new BinaryReader(BodyStream);
                    br.BaseStream.Position = 0;
                    bool isAligned;
                    if (!(isAligned = BodyLenght % BlockData == 0))
                    {
                        Count++;
                    }
                    // Checksum is the plain sum of every byte sent, 0xFF padding included.
                    uint cs = 0;
                    CommBlocks = new byte[Count][];
                    for (int i = 0; i < Count; i++)
                    {
                        CommBlocks[i] = br.ReadBytes(BlockData);
                        cs += (uint)CommBlocks[i].Sum(b => (long)b);
                        // A short last block is filled with 0xFF up to full size: 104 bytes left
                        // with 128-byte blocks gets 24 bytes of 0xFF and adds 24 × 255 = 6120 to
                        // the checksum.
                        if (i == CommBlocks.Length - 1 && !isAligned)
                        {
                            byte[] part = new byte[BlockData - CommBlocks[i].Length];
                            for (int j = 0; j < part.Length; j++)
                            {
                                part[j] = 0xFF;
                                cs += 0xFF;
                            }
                            CommBlocks[i] = CommBlocks[i].Concat(part).ToArray();
                        }
                        // For remote sends the block count is made even: when the last index is
                        // even, meaning an odd count, a whole 0xFF block is appended. 5 blocks
                        // become 6; 16 stay 16. The loop bound was fixed before the append, so the
                        // new block is not visited.
                        if (i == CommBlocks.Length - 1)
                        {
                            if (i % 2 == 0 && Remote)
                            {
                                byte[] part = new byte[BlockData];
                                for (int j = 0; j < part.Length; j++)
                                {
                                    part[j] = 0xFF;
                                    cs += 0xFF;
                                }
                                CommBlocks = CommBlocks.Concat(new byte[][] { part }).ToArray();
                            }
                        }
                    }
                    CS = cs;
                    br.Close();
                }
                else if (_isEU)
                {
                    // EU layout: 4 header characters, 1 reserved byte, 15 version characters, then
                    // 148-byte blocks and a 16-bit checksum, 22 bytes outside the blocks. A
                    // 1502-byte file gives (1502 - 22) / 148 = 10 blocks, and the checksum is read
                    // from the two bytes right after them.
                    string HEAD = "";
                    for (int i = 0; i < 4; i++) // Читаем HEAD
                    {
                        HEAD += br.ReadChar().ToString();
                    }
                    if (HEAD != "DRAV")
                    {
                        MessageBox.Show("Неизвестный файл!");
                        br.Close();
                        return false;
                    }
                    string version = "";
                    br.ReadByte(); //Reserv
                    for (int i = 0; i < 15; i++)
                    {
                        version += br.ReadChar().ToString();
                    }
                    version = version.Trim((char)0);
                    // Block size is fixed here; the caller's BlockSize is not used on this path.
                    ushort blockData = 148;
                    int bodyLenght = ((int)br.BaseStream.Length - (4 + 1 + 15 + 2));
                    CommBlocks = new byte[bodyLenght / blockData][];
                    for (int i = 0; i < CommBlocks.Length; i++)
                    {
                        CommBlocks[i] = br.ReadBytes(blockData);
                    }
                    // Read low byte first by BinaryReader; EUFirmware sends the same two bytes
                    // back in that order.
                    CS = br.ReadUInt16();
                    br.Close();
                }
                else
                {
                    // Old layout: the block count is the file length divided by BlockSize, rounded
                    // up to even, and the bytes past the last whole block become seccode. A
                    // 1100-byte file with 128-byte blocks gives 8 blocks, 1024 body bytes and 76
                    // seccode bytes.
                    int Count = (int)br.BaseStream.Length / BlockSize;
                    int BodyLenght = (int)(br.BaseStream.Length - br.BaseStream.Position - ((int)br.BaseStream.Length % BlockSize));
                    if (Count % 2 != 0)
                    {
                        Count++;
                    }
                    CommBlocks = new byte[Count][];
                    MemoryStream BodyStream = new MemoryStream(BodyLenght);
                    BodyStream.Write(br.ReadBytes(BodyLenght), 0, BodyLenght);
                    // seccode is the file length modulo BlockSize, so it is always shorter than
                    // one block.
                    seccode = br.ReadBytes((int)(br.BaseStream.Length - br.BaseStream.Position));
                    br.Close();
                    br = new BinaryReader(BodyStream);
                    br.BaseStream.Position = 0;
                    for (int i = 0; i < CommBlocks.Length; i++)
                    {
                        CommBlocks[i] = br.ReadBytes(BlockSize);
                    }
                    br.Close();
                }
                return true;
            }
            catch
            {
                br.Close();
                MessageBox.Show("Не удалось загрузить выбранный файл");
                return false;
            }
        }

        /// <summary>
        /// Handler for both bFirmware and the hidden F5 menu item. The first click sets Exec and
        /// turns the button into a cancel button; a click during a flash clears Exec and returns,
        /// and the running loop notices after its next Application.DoEvents. Remote links go to
        /// RemoteFirmware or EUFirmware; local ones use the old or new frame sequence according to
        /// newVersion.
        /// </summary>
        private void bFirmware_Click(object sender, EventArgs e)
        {
            if (Exec)
            {
                bFirmware.Text = "Прошить";
                Exec = false;
                return;
            }
            else
            {
                Exec = true;
                bFirmware.Text = "Отмена";
            }
            if (Remote & !_isEU)
            {
                RemoteFirmware();
                return;
            }
            if (Remote & _isEU)
            {
                EUFirmware();
                return;
            }
            bool IsArg2;
            int blockSize = 0;
            // Optional speed-up: _EA is sent first, and only on an error-free reply is the host
            // port moved to 57600; ChangeBaudRate returns the previous rate, kept in BaudRate for
            // the restore. Any failure just unticks cbUART and flashing carries on at the current
            // speed.
            if (cbUART.Checked)
            {
                if (!MainForm.WritingComm(_EA, ProtokolType.BIN, false, false, 0xAA))
                {
                    cbUART.Checked = false;
                }
                else
                {
                    answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, 1, 0, false);
                    if (answer.ErrorOnLoad || answer.Code > 0)
                    {
                        cbUART.Checked = false;
                    }
                    else
                    {
                        BaudRate = mainForm.ChangeBaudRate(57600);
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }
            if (!newVersion)
            {
                // Old sequence: a start frame with seccode, one _E1 frame per block, the _E5
                // record frame, then _E2 and _E3. The 128 passed here is the block size used for
                // the split.
                if (!LoadData(128, out blockSize, out IsArg2))
                {
                    return;
                }
                // Start frame: _E0, one length byte, then seccode. One byte is enough because
                // seccode is shorter than the 128-byte block.
                byte[] startFrame = new byte[_E0.Length + seccode.Length + 1];
                _E0.CopyTo(startFrame, 0);
                startFrame[_E0.Length] = (byte)seccode.Length;
                seccode.CopyTo(startFrame, _E0.Length + 1);
                if (!MainForm.WritingComm(startFrame, ProtokolType.BIN, false, false, 0xAA))
                {
                    MessageBox.Show("Устройство не отвечает");
                    return;
                }
                answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, 1, 0, false);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MessageBox.Show("Не удалось запустить прошивку");
                    return;
                }
                // The bar counts finished blocks: Maximum is the block count and Value becomes j +
                // 1 after each good reply.
                pbFirmware.Maximum = CommBlocks.Length;
                pbFirmware.Visible = true;
                lIndic.Visible = true;
                lIndic.Text = "";
                byte[] frame;
                int Index;
                for (int j = 0; j < CommBlocks.Length; j++)
                {
                    // Block frame: _E1, the block index as two little-endian bytes, one length
                    // byte, then the payload; the 3 extra bytes are those fields. Block 300 gets
                    // index bytes 0x2C, 0x01.
                    frame = new byte[_E1.Length + CommBlocks[j].Length + 3];
                    _E1.CopyTo(frame, 0);
                    Index = _E1.Length;
                    frame[Index++] = (byte)(j);
                    frame[Index++] = (byte)(j >> 8);
                    frame[Index++] = (byte)CommBlocks[j].Length;
                    CommBlocks[j].CopyTo(frame, Index);
                    lIndic.Text = (j + 1).ToString() + "/" + CommBlocks.Length.ToString();
                    if (!MainForm.WritingComm(frame, ProtokolType.BIN, false, false, 0xAA))
                    {
                        MessageBox.Show("Устройство не отвечает");
                        return;
                    }
                    answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, 1, 0, false);
                    if (answer.ErrorOnLoad || answer.Code > 0)
                    {
                        MessageBox.Show("Не удалось записать блок данных №" + (j + 1).ToString() + " из " + CommBlocks.Length.ToString());
                        return;
                    }
                    pbFirmware.Value = j + 1;
                    Application.DoEvents();
                    if (Exec == false)
                    {
                        return;
                    }
                }
                // Record frame: _E5, then day, month, two-digit year, hour, minute, second, the
                // computer name length in one byte and the ASCII computer name, so 7 bytes plus
                // the name follow the prefix.
                DateTime cd = System.DateTime.Now;
                byte[] ComputerName = Encoding.ASCII.GetBytes(SystemInformation.ComputerName);
                frame = new byte[_E5.Length + ComputerName.Length + 7];
                _E5.CopyTo(frame, 0);
                Index = _E5.Length;
                frame[Index++] = (byte)cd.Day;
                frame[Index++] = (byte)cd.Month;
                frame[Index++] = (byte)(cd.Year % 100);
                frame[Index++] = (byte)cd.Hour;
                frame[Index++] = (byte)cd.Minute;
                frame[Index++] = (byte)cd.Second;
                frame[Index++] = (byte)(ComputerName.Length);
                ComputerName.CopyTo(frame, Index);

                // A failed record frame is only reported; the sequence still goes on to _E2.
                pbFirmware.Visible = false;
                if (!MainForm.WritingComm(frame, ProtokolType.BIN, false, false, 0xAA))
                {
                    MessageBox.Show("Не удалось записать данные о прошивке,\nт.к. устройство не отвечает");
                }
                answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, 1, 0, false);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MessageBox.Show("Не удалось записать данные о прошивке");
                }
                System.Threading.Thread.Sleep(50);
                // _E2 must get an error-free reply before the 50 ms pause and _E3.
                if (!MainForm.WritingComm(_E2, ProtokolType.BIN, false, false, 0xAA))
                {
                    MessageBox.Show("Не удалось завершить прошивку,\nт.к. устройство не отвечает");
                    return;
                }
                answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, 1, 0, false);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MessageBox.Show("Не удалось завершить прошивку");
                    return;
                }
                System.Threading.Thread.Sleep(50);
                MainForm.WritingComm(_E3, ProtokolType.BIN, false, false, 0xAA); //. Сброс контроллера в память
                // Restores the host rate saved when the fast-UART option switched it.
                if (cbUART.Checked)
                {
                    BaudRate = mainForm.ChangeBaudRate(BaudRate);
                }

                Close();
            }
            else
            {
                // New sequence: the split follows the file header, so blockSize comes back as the
                // header's block size and the 133 passed here is not used on this local path.
                // Blocks go out as _E1 frames, then the _E5 record frame and _E3, whose reply is
                // checked.
                if (!LoadData(133, out blockSize, out IsArg2))
                {
                    return;
                }
                // Frame length: the 3-byte _E1, two index bytes, a low length byte, the payload,
                // and a high length byte when the size exceeds 255 or IsArg2 is set; the
                // conditional applies to the whole | expression. A 128-byte non-ARG2 block gives
                // 134 bytes; a 300-byte block gives 307.
                byte[] frame = new byte[blockSize + 6 + (blockSize > 255
                    | IsArg2 ? 1 : 0)];
                pbFirmware.Maximum = CommBlocks.Length;
                pbFirmware.Visible = true;
                int Index = 0;
                // frame is reused for every block. Each pass rewrites the header and all block
                // bytes, since LoadData pads every block to full size.
                for (int j = 0; j < CommBlocks.Length; j++)
                {
                    frame.Initialize();
                    _E1.CopyTo(frame, 0);
                    Index = _E1.Length;
                    frame[Index++] = (byte)(j);
                    frame[Index++] = (byte)(j >> 8);
                    // Length goes low byte first; the high byte follows only in the widened form,
                    // so 300 is sent as 0x2C, 0x01.
                    frame[Index++] = (byte)(blockSize);
                    if (blockSize > 255
                        | IsArg2)
                    {
                        frame[Index++] = (byte)(blockSize >> 8);
                    }
                    CommBlocks[j].CopyTo(frame, Index);
                    if (CommBlocks[j].Length < blockSize)
                    {
                        for (int i = CommBlocks[j].Length; i < blockSize; i++)
                        {
                            frame[i + Index] = 0;
                        }
                    }
                    if (!MainForm.WritingComm(frame, ProtokolType.BIN, false, false, 0xAA))
                    {
                        MessageBox.Show("Устройство не отвечает");
                        return;
                    }
                    answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, 1, 0, false);
                    if (answer.ErrorOnLoad || answer.Code > 0)
                    {
                        MessageBox.Show("Не удалось записать блок данных №" + (j + 1).ToString() + " из " + CommBlocks.Length.ToString());
                        return;
                    }
                    pbFirmware.Value = j + 1;
                    // The new sequence waits 50 ms after each acknowledged block before pumping
                    // messages and sending the next.
                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                    if (Exec == false)
                    {
                        return;
                    }
                }
                // Same record frame as the old sequence, but with the block count as two
                // little-endian bytes before the date fields, so 9 bytes plus the name follow _E5.
                DateTime cd = System.DateTime.Now;
                byte[] ComputerName = Encoding.ASCII.GetBytes(SystemInformation.ComputerName);
                frame = new byte[_E5.Length + ComputerName.Length + 9];
                _E5.CopyTo(frame, 0);
                Index = _E5.Length;
                frame[Index++] = (byte)CommBlocks.Length;
                frame[Index++] = (byte)(CommBlocks.Length >> 8);
                frame[Index++] = (byte)cd.Day;
                frame[Index++] = (byte)cd.Month;
                frame[Index++] = (byte)(cd.Year % 100);
                frame[Index++] = (byte)cd.Hour;
                frame[Index++] = (byte)cd.Minute;
                frame[Index++] = (byte)cd.Second;
                frame[Index++] = (byte)ComputerName.Length;
                ComputerName.CopyTo(frame, Index);
                pbFirmware.Visible = false;
                if (!MainForm.WritingComm(frame, ProtokolType.BIN, false, false, 0xAA))
                {
                    MessageBox.Show("Не удалось записать данные о прошивке,\nт.к. устройство не отвечает");
                }
                answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, 1, 0, false);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MessageBox.Show("Не удалось записать данные о прошивке");
                }
                System.Threading.Thread.Sleep(100);
                MainForm.WritingComm(_E3, ProtokolType.BIN, false, false, 0xAA); //. Сброс контроллера в память
                // Unlike the old sequence, the reply to _E3 is read; it only chooses between a
                // warning and an OK status, and the form closes either way.
                answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.BIN, 1, 0, false);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MainForm.ChangeStatus("Прошивка выполнена, но нет ответа на перезагрузку.", StatusType.Warning);
                }
                else
                    MainForm.ChangeStatus("Прошивка выполнена.", StatusType.Ok);
                if (cbUART.Checked)
                {
                    BaudRate = mainForm.ChangeBaudRate(BaudRate);
                }
                Close();
            }
            Exec = false;
            bFirmware.Text = "Прошить";
        }

        /// <summary>
        /// Remote flash over the configured protocol. A fresh run queries storage with _F80B,
        /// checks that the image fits, sends the write setup _F805, then streams _F806 blocks with
        /// optional retries; a resumed run (Continue) skips the setup and starts at tbNumBadBlock.
        /// It ends with the 32-bit checksum _F807, the _F808 record frame and _F809.
        /// </summary>
        void RemoteFirmware()
        {
            if (!Connected)
            {
                MessageBox.Show("Не установлено соединение.");
                return;
            }
            ProtokolType Protocol = MainForm.DeviceSets.Protokol;
            int blockSize = 0;
            int StartBlock = 0;
            bool IsArg2;
            // Combo index 0 gives 32-byte blocks, 1 gives 64 and any other index 128; LoadData
            // cuts the body to this size and pads the count to even.
            byte blockData = (byte)(cbBlockSize.SelectedIndex == 0 ? 32 : cbBlockSize.SelectedIndex == 1 ? 64 : 128);
            if (!LoadData(blockData, out blockSize, out IsArg2))
            {
                return;
            }
            if (!Continue)
            {
                #region EEPROM

                // Setup frames use transaction 0, and their replies are read with 0 as well.
                if (!WriteComm(_F80B, "Невозможно определить наличие внешнего EEPROM.", 0x00))
                {
                    return;
                }
                answer = MainForm.ReadingAnswer(deviceTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, 0);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MessageBox.Show("Не удалось определить наличие или отсутствие EEPROM.");
                    return;
                }
                // A zero first data byte sets NoEEPROM. With a one-byte reply FreeEep and NumEep
                // are 0; otherwise byte 1 is NumEep and bytes 2-3 form FreeEep low byte first, so
                // 0x00, 0x10 gives 4096.
                bool NoEEPROM = answer.Data[0] == 0;
                ushort FreeEep = answer.Data.Length == 1 ? (ushort)0 : (ushort)(answer.Data[2] + (answer.Data[3] << 8));
                byte NumEep = answer.Data.Length == 1 ? (byte)0 : answer.Data[1];
                // A nonzero first byte sends _F80A and then checks the image against a program
                // size chosen by _Mem: 31360 bytes for 64, 14592 for 32 or any other value.
                if (!NoEEPROM)
                {
                    if (!WriteComm(_F80A, "", 0x00))
                    {
                        return;
                    }
                    answer = MainForm.ReadingAnswer(deviceTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, 0);
                    if (answer.ErrorOnLoad || answer.Code > 0)
                    {
                        MessageBox.Show("Ошибка чтения тек. прошивки.");
                        return;
                    }
                    else
                    {
                        int Size = 14592; // общий размер программы в байтах
                        switch (_Mem)
                        {
                            case 32:
                                Size = 14592;
                                break;
                            case 64:
                                Size = 31360;
                                break;
                            default:
                                break;
                        }
                        // Image size is sent blocks times chosen block size, padding included: 229
                        // blocks of 64 bytes is 14656 bytes, above 14592, so the flash stops
                        // before any block is sent.
                        if (CommBlocks.Length * blockData > Size)
                        {
                            MessageBox.Show("Прошивка не вмещается во внутреннюю памать\nНеобходимо установить внешнюю EEPROM.");
                            return;
                        }
                    }
                }
                else // Если есть ВнЕЕПРОМ и прошивка не вмещается в ПЗУ или не вмещается в свободную память ПЗУ продолжить вопросительной табличкой
                {
                    // A zero value skips each check. NumEep is scaled by 1024 less 128 bytes, so
                    // NumEep 16 allows 16256 bytes. Exceeding FreeEep asks the user; No aborts and
                    // Yes goes on.
                    if (NumEep > 0 && CommBlocks.Length * blockData > NumEep * 1024 - 128 * 1)
                    {
                        MessageBox.Show("Прошивка не вмещается в EEPROM.");
                        return;
                    }
                    if (FreeEep > 0 && CommBlocks.Length * blockData > FreeEep && MessageBox.Show("Прошивка не помещается в свободную память, НО МОЖНО ПРОШИТЬ, ПОТЕРЯВ СУЩЕСТВУЮЩИЕ ДАННЫЕ.\n Продолжить прошивку с ПОТЕРЕЙ данных?", "ВНИМАНИЕ!!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }
                byte Target = NoEEPROM ? (byte)2 : (byte)1; //. Назначение операции (2 - данные, 1 - прошивка)
                // blockSize holds the header block size from LoadData. It is sent as one byte, or
                // as two little-endian bytes when above 255.
                if (blockSize > 255)
                {
                    // Setup payload order: the chosen block size, Target, then the header block
                    // size.
                    if (!WriteComm(_F805.Concat(new byte[] { blockData, Target, (byte)blockSize, (byte)(blockSize >> 8) }).ToArray(), "Нет связи.", 0x00))
                    {
                        return;
                    }
                }
                else
                {
                    if (!WriteComm(_F805.Concat(new byte[] { blockData, Target, (byte)blockSize }).ToArray(), "Нет связи.", 0x00))
                    {
                        return;
                    }
                }
                answer = MainForm.ReadingAnswer(deviceTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, 0);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MessageBox.Show("Не удалось установить параметры записи.");
                    return;
                }
                #endregion
                lIndic.Visible = pbFirmware.Visible = true;
                lIndic.Text = "";
                // Maximum is count - 1 because Value is set to the zero-based index of each block
                // sent.
                pbFirmware.Maximum = CommBlocks.Length - 1;
                // CS restarts at zero and is rebuilt in the send loop, replacing the value
                // LoadData computed.
                CS = 0;
            }
            else
            {
                // tbNumBadBlock holds the 1-based number of the failed block, so "5" resumes at
                // index 4, and CS is rebuilt from blocks 0 to 3 so the final checksum still covers
                // the whole image.
                StartBlock = int.Parse(tbNumBadBlock.Text) - 1;
                lIndic.Visible = pbFirmware.Visible = true;
                lIndic.Text = "";
                pbFirmware.Maximum = CommBlocks.Length - 1;
                pbFirmware.Value = StartBlock;
                CS = 0;
                for (int i = 0; i < StartBlock; i++)
                {
                    CS += (uint)CommBlocks[i].Sum(b => b);
                }
            }
            byte[] blockFrame;
            for (int j = StartBlock; j < CommBlocks.Length; j++) // Запись блоков
            {
                blockFrame = _F806.Concat(new byte[] { (byte)j, (byte)(j >> 8) }).Concat(CommBlocks[j]).ToArray(); // Код, порядковый номер 2 байта и тело блока
                // CS is added once per block when the frame is built. Retries resend blockFrame without
                // adding it again.
                CS += (uint)CommBlocks[j].Sum(b => b);
                pbFirmware.ResetForeColor();
                // The send result is not checked here; a lost frame shows up as a failed or
                // mismatched reply below.
                WriteComm(blockFrame, "Устройство не отвечает", (byte)j);
                pbFirmware.Value = j;
                lIndic.Text = (j + 1) + "/" + CommBlocks.Length;
                pbFirmware.Text = (j + 1) + "/" + CommBlocks.Length;
                Application.DoEvents();

                answer = MainForm.ReadingAnswer(deviceTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, (byte)j);
                // A reply counts only with no load error, Code not above 0, and a PKU Id equal to
                // the low byte of the block index; block 256 is therefore checked against Id 0.
                if (answer.ErrorOnLoad || answer.Code > 0 || (answer as PKU).Id != (byte)j)
                {
                    bool rewritten = false;
                    // With auto-retry on, the same frame is resent up to numErrorCount times (0 to
                    // 10, default 3) while the bar turns crimson; ResetForeColor restores its
                    // color on the next block.
                    if (cbAutoReWrite.Checked && numErrorCount.Value > 0)
                    {
                        for (int k = (int)numErrorCount.Value; k > 0; k--)
                        {
                            pbFirmware.ForeColor = System.Drawing.Color.Crimson;
                            pbFirmware.Refresh();
                            pbFirmware.Text = (j + 1) + "/" + CommBlocks.Length;
                            WriteComm(blockFrame, "Устройство не отвечает", (byte)j);
                            answer = MainForm.ReadingAnswer(deviceTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, 0);
                            if (!answer.ErrorOnLoad && answer.Code <= 0 && (answer as PKU).Id == (byte)j)
                            {
                                rewritten = true;
                                break;
                            }
                        }
                    }
                    // On final failure the resume controls appear with the failed block's 1-based
                    // number, so bContinue_Click can restart there without the setup frames.
                    if (!rewritten)
                    {
                        bContinue.Visible = true;
                        tbNumBadBlock.Visible = true;
                        tbNumBadBlock.Text = (j + 1).ToString();
                        MessageBox.Show("Не удалось записать блок данных №" + (j + 1) + " из " + CommBlocks.Length);
                        return;
                    }
                }
                Application.DoEvents();
                if (Exec == false)
                {
                    return;
                }
            }
            // Checksum frame: _F807 plus CS as four little-endian bytes; its reply wait is a fixed
            // 5000 ms instead of deviceTimeout.
            WriteComm(_F807.Concat(new byte[] { (byte)(CS), (byte)(CS >> 8), (byte)(CS >> 16), (byte)(CS >> 24) }).ToArray(), "", 0x00);
            answer = MainForm.ReadingAnswer(5000, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, 0);
            if (answer.ErrorOnLoad || answer.Code > 0)
            {
                MessageBox.Show("Ошибка контрольной суммы.");
                return;
            }
            DateTime cd = System.DateTime.Now;
            byte[] ComputerName = Encoding.ASCII.GetBytes(SystemInformation.ComputerName);
            byte[] recordFrame = new byte[_F808.Length + ComputerName.Length + 9];
            _F808.CopyTo(recordFrame, 0);
            int pos = _F808.Length;
            // The record frame carries the header-based block count rather than CommBlocks.Length,
            // as two little-endian bytes, then the same date, time and computer name fields as the
            // local record frame.
            recordFrame[pos++] = (byte)(CountBaseBlocks);
            recordFrame[pos++] = (byte)(CountBaseBlocks >> 8);
            recordFrame[pos++] = (byte)cd.Day;
            recordFrame[pos++] = (byte)cd.Month;
            recordFrame[pos++] = (byte)(cd.Year % 100);
            recordFrame[pos++] = (byte)cd.Hour;
            recordFrame[pos++] = (byte)cd.Minute;
            recordFrame[pos++] = (byte)cd.Second;
            recordFrame[pos++] = (byte)ComputerName.Length;
            ComputerName.CopyTo(recordFrame, pos);
            pbFirmware.Visible = false;
            // Sent with the protocol captured at the start of the method.
            if (!MainForm.WritingComm(recordFrame, Protocol, false, true, 0x00))
            {
                MessageBox.Show("Не удалось записать данные о прошивке,\nт.к. устройство не отвечает");
                return;
            }
            answer = MainForm.ReadingAnswer(deviceTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, 0);
            if (answer.ErrorOnLoad || answer.Code > 0)
            {
                MessageBox.Show("Не удалось записать данные о прошивке");
                return;
            }
            // _F809 is the last frame; no reply is read before the success message.
            WriteComm(_F809, "", 0x00);
            MessageBox.Show("Прошивка выполнена.");
            Exec = false;
            bFirmware.Text = "Прошить";
        }

        /// <summary>
        /// Frame check: true when the frame is shorter than 6 + AddressLen bytes, or when its
        /// second-to-last byte is zero and the CRC8 of all bytes but the last differs from the last
        /// byte; a nonzero second-to-last byte returns false at once. With AddressLen 1, frames
        /// under 7 bytes count as errors.
        /// </summary>
        bool is_error(byte[] frame)
        {
            bool res = frame.Length < (6 + MainForm.DeviceSets.AddressLen);
            if (res) return res;
            res = frame[frame.Length - 2] == 0;
            if (!res) return res;
            byte[] crc = new byte[frame.Length - 1];
            Array.Copy(frame, crc, frame.Length - 1);
            res = (DeviceWork.CRC8(crc) != frame[frame.Length - 1]);
            return res;
        }

        /// <summary>
        /// Remote flash for EU10M devices with ПКУ framing: a link check, a memory clear, one write
        /// per 148-byte block, the file's 16-bit checksum, then the final command, closing through
        /// bExit_Click. Setup commands take fresh TransactionId values, while each block uses its
        /// own index as the transaction.
        /// </summary>
        void EUFirmware()
        {
            if (!Connected)
            {
                MessageBox.Show("Не установлено соединение.");
                return;
            }
            string err = "Ошибка в принятых данных.";
            int blockSize = 0;
            bool IsArg2;
            if (!LoadData(148, out blockSize, out IsArg2))
            {
                MessageBox.Show("Ошибка чтения данных из файла.");
                return;
            }
            if (!MainForm.WritingComm(_EU_Connect, ProtokolType.ПКУ, false, true, (byte)(++MainForm.DeviceSets.TransactionId)))
            {
                MessageBox.Show("Ошибка выполнения команды проверки связи.");
                return;
            }
            answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.ПКУ, MainForm.DeviceSets.AddressLen, MainForm.DeviceSets.TransactionId, false);
            if (answer.ErrorOnLoad || answer.Code > 0)
            {
                MessageBox.Show(err);
                return;
            }
            if (!MainForm.WritingComm(_EU_ClearMem, ProtokolType.ПКУ, false, true, (byte)(++MainForm.DeviceSets.TransactionId)))
            {
                MessageBox.Show("Ошибка выполнения команды очистки FLASH.");
                return;
            }
            // The clear command waits at least 10000 ms, or deviceTimeout when that is longer.
            answer = mainForm.ReadAnswer(deviceTimeout < 10000 ? 10000 : deviceTimeout, ProtokolType.ПКУ, MainForm.DeviceSets.AddressLen, MainForm.DeviceSets.TransactionId, false);
            if (answer.ErrorOnLoad || answer.Code > 0)
            {
                MessageBox.Show(err);
                return;
            }
            pbFirmware.Visible = true;
            pbFirmware.Maximum = CommBlocks.Length - 1;
            lIndic.Visible = true;
            lIndic.Text = "";
            byte[] Comm;
            bool Repeat;
            for (int i = 0; i < CommBlocks.Length; i++)
            {
                Comm = _EU_WriteBlocks.Concat(CommBlocks[i]).ToArray();
                lIndic.Text = (i + 1) + "/" + CommBlocks.Length;
                Repeat = true;
                while (Repeat)
                {
                    // The transaction is the block index cast to a byte, and the reply Id must
                    // match it; index 260 is sent and checked as 4.
                    if (!MainForm.WritingComm(Comm, ProtokolType.ПКУ, false, true, (byte)i))
                    {
                        MessageBox.Show("Ошибка выполнения команды проверки связи.");
                        return;
                    }
                    answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.ПКУ, MainForm.DeviceSets.AddressLen, (byte)i, false);
                    if (answer.ErrorOnLoad || answer.Code > 0 || ((PKU)answer).Id != (byte)i)
                    {
                        // Each failure asks the user; OK resends the same block with no retry
                        // limit, Cancel abandons the flash.
                        if (MessageBox.Show("При записи очередного блока возникла ошибка. Повторить попытку записи этого блока?", "Предупреждение", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.OK)
                        {
                            Repeat = true;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        Repeat = false;
                    }
                }
                pbFirmware.Value = i;
                Application.DoEvents();
            }
            // Only the low 16 bits of CS, read from the file by LoadData, are sent, low byte
            // first.
            Comm = _EU_SendCS.Concat(new byte[] { (byte)CS, (byte)(CS >> 8) }).ToArray();
            if (!MainForm.WritingComm(Comm, ProtokolType.ПКУ, false, true, (byte)(++MainForm.DeviceSets.TransactionId)))
            {
                MessageBox.Show("Ошибка выполнения команды проверки связи.");
                return;
            }
            answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.ПКУ, MainForm.DeviceSets.AddressLen, MainForm.DeviceSets.TransactionId, false);
            if (answer.ErrorOnLoad || answer.Code > 0)
            {
                MessageBox.Show("Ошибка проверки контрольной суммы.");
                return;
            }
            if (!MainForm.WritingComm(_EU_BeginRef, ProtokolType.ПКУ, false, true, (byte)(++MainForm.DeviceSets.TransactionId)))
            {
                MessageBox.Show("Ошибка выполнения команды проверки связи.");
                return;
            }
            answer = mainForm.ReadAnswer(deviceTimeout, ProtokolType.ПКУ, MainForm.DeviceSets.AddressLen, MainForm.DeviceSets.TransactionId, false);
            if (answer.ErrorOnLoad || answer.Code > 0)
            {
                MessageBox.Show("Ошибка перепрошивки устройства");
                return;
            }
            MainForm.ChangeStatus("Прошивка выполнена.", StatusType.Ok);
            Exec = false;
            pbFirmware.Visible = false;
            bFirmware.Text = "Прошить";
            // Closing goes through bExit_Click, which picks its exit frames from newVersion and
            // Remote.
            bExit_Click(null, null);
        }

        /// <summary>
        /// Sends frame with the configured protocol and shows errorMessage only when sending fails.
        /// The default transaction is 0xAA; RemoteFirmware passes 0 or the block index.
        /// </summary>
        bool WriteComm(byte[] frame, string errorMessage, byte transact = 0xAA)
        {
            bool sent = MainForm.WritingComm(frame, MainForm.DeviceSets.Protokol, false, true, transact);
            if (!sent)
            {
                MessageBox.Show(errorMessage);
            }
            return sent;
        }

        /// <summary>
        /// Without newVersion it sends _E3 with BIN framing and closes, or on send failure asks
        /// before closing. A new-version local device also gets _E3, with its result ignored, and
        /// the host rate is restored when BaudRate was changed. A new-version remote link just
        /// closes.
        /// </summary>
        private void bExit_Click(object sender, EventArgs e)
        {
            if (!newVersion)
            {
                if (!MainForm.WritingComm(_E3, ProtokolType.BIN, false, false, 0xAA)) //. Сброс контроллера в память
                {
                    if (MessageBox.Show("Устройство не отвечает. Выйти из прошивальщика?", "Предупреждение", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Close();
                    }
                }
                else
                {
                    Close();
                }
                return;
            }
            if (!Remote)
            {
                MainForm.WritingComm(_E3, ProtokolType.BIN, false, false, 0xAA); //. Сброс контроллера в память
                if (BaudRate > 0)
                {
                    BaudRate = mainForm.ChangeBaudRate(BaudRate);
                }
                Close();
                return;
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Keeps MainForm.FirmFileTLT in step with the box, so Load fills in the same file next
        /// time.
        /// </summary>
        private void tbBenFile_TextChanged(object sender, EventArgs e)
        {
            MainForm.FirmFileTLT = tbBenFile.Text;
        }

        /// <summary>
        /// Restores AddressLen as saved at construction. A modem link opened by bConnect_Click is
        /// sent the "+++" escape and waited on for an OK reply.
        /// </summary>
        private void BootLoaderTLT_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainForm.DeviceSets.AddressLen = oldAddrLen;
            if (Connected && ModemConnect)
            {
                WaitModemAnswer wt = new WaitModemAnswer();
                wt.ShowDialog("+++", AT_Answer_index.OK, MainForm.ComReader, MainForm.ComWriter, 600);
            }
        }

        /// <summary>
        /// Toggles between dialing and hanging up. The mask's leading 8 is a literal and is left
        /// out of Text, so "atd 8" puts it back before the entered digits. After CONNECT,
        /// ControlVersion decides whether the link is usable; if not, or on the second click, "+++"
        /// and then "ath0" must both return OK before the controls reset.
        /// </summary>
        private void bConnect_Click(object sender, EventArgs e)
        {
            WaitModemAnswer wt = new WaitModemAnswer();
            if (!Connected)
            {
                string pa = "atd 8" + tbPhone.Text.Trim();
                wt.ShowDialog(pa, AT_Answer_index.CONNECT, MainForm.ComReader, MainForm.ComWriter, 600);
                var Ans = wt.Result;
                if (Ans != AT_Answer_index.CONNECT)
                {
                    lStatus.Text = "Соединение не установлено " + Ans.ToString();
                    Connected = false;
                    return;
                }
                // Assignment, not comparison: Connected takes ControlVersion's result.
                if (Connected = ControlVersion())
                {
                    lStatus.Text = "Соединение установлено";
                    ModemConnect = true;
                    bConnect.Text = "Положить";
                    bFirmware.Enabled = true;
                }
                else
                {
                    if (wt.ShowDialog("+++", AT_Answer_index.OK, MainForm.ComReader, MainForm.ComWriter, 600) == DialogResult.OK && wt.ShowDialog("ath0", AT_Answer_index.OK, MainForm.ComReader, MainForm.ComWriter, 600) == DialogResult.OK)
                    {
                        lStatus.Text = "Соединение не установлено";
                        Connected = false;
                        bConnect.Text = "Набрать";
                        bFirmware.Enabled = false;
                    }
                }
            }
            else
            {
                if (wt.ShowDialog("+++", AT_Answer_index.OK, MainForm.ComReader, MainForm.ComWriter, 600) == DialogResult.OK && wt.ShowDialog("ath0", AT_Answer_index.OK, MainForm.ComReader, MainForm.ComWriter, 600) == DialogResult.OK)
                {
                    lStatus.Text = "Соединение не установлено";
                    Connected = false;
                    bFirmware.Enabled = false;
                    bConnect.Text = "Набрать";
                }
            }
        }

        /// <summary>
        /// Checks that a remote device supports remote loading and fills the version boxes. EU
        /// devices pass at once; others must pass IsNewSWVersion, which also sets newVersion, and
        /// then the loader name from _F801 must pass IsNewLdrVersion, which also sets _Mem for
        /// RemoteFirmware's size check.
        /// </summary>
        bool ControlVersion()
        {
            if (_isEU)
            {
                return true;
            }
            string ver;
            mainForm.ReadVer(false, out ver);
            tbSoftVer.Text = ver;
            if (_isEU)
            {
                return true;
            }
            newVersion = IsNewSWVersion(ver);
            if (newVersion)
            {
                if (!WriteComm(_F801, "Не удалось прочитать версию лоадера.", 0x00))
                {
                    return false;
                }
                answer = MainForm.ReadingAnswer(deviceTimeout, MainForm.DeviceSets.Protokol, MainForm.DeviceSets.AddressLen, 0);
                if (answer.ErrorOnLoad || answer.Code > 0)
                {
                    MessageBox.Show("Не удалось прочитать версию лоадера.");
                    return false;
                }
                ver = "";
                // Bytes of 32 and below are dropped here, so spaces go as well as control bytes.
                ver = Encoding.ASCII.GetString(answer.Data.Where(b => b > 32).ToArray());
                tbLoaderVer.Text = ver;
                if (!IsNewLdrVersion(ver))
                {
                    MessageBox.Show("Версия загрузчика не поддерживает удаленную загрузку.");
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Версия ПО не поддерживает удаленную загрузку.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reruns the version reads and, for a local device, the switch into the loader.
        /// </summary>
        private void bLoader_Click(object sender, EventArgs e)
        {
            RefreshLoaderData();
        }

        /// <summary>
        /// Ticking the box treats the channel as already open and runs ControlVersion; on success
        /// dialing and the loader button are disabled and flashing enabled, and on failure the
        /// buttons stay as they were with Connected false. Unticking re-enables dialing and
        /// disables flashing.
        /// </summary>
        private void cbCanal_CheckedChanged(object sender, EventArgs e)
        {
            if (cbCanal.Checked)
            {
                if (Connected = ControlVersion())
                {
                    lStatus.Text = "Соединение установлено";
                    tbPhone.Enabled = false;
                    bConnect.Enabled = false;
                    bLoader.Enabled = false;
                    bFirmware.Enabled = true;
                }
            }
            else
            {
                lStatus.Text = "Соединение не установлено";
                tbPhone.Enabled = true;
                bConnect.Enabled = true;
                bLoader.Enabled = true;
                bFirmware.Enabled = false;
            }
        }

        /// <summary>
        /// Continue is true only for this call, so RemoteFirmware starts at tbNumBadBlock and skips
        /// the storage query and setup frames.
        /// </summary>
        private void bContinue_Click(object sender, EventArgs e)
        {
            Continue = true;
            RemoteFirmware();
            Continue = false;
        }

        private void nudTimeout_ValueChanged(object sender, EventArgs e)
        {
            // Whole seconds to milliseconds: 5 becomes 5000.
            deviceTimeout = Convert.ToInt32(nudTimeout.Value) * 1000;
        }

        private void BootLoaderTLT_LocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the tick into the static speeder so the next dialog starts with the same choice.
        /// </summary>
        private void cbUART_CheckedChanged(object sender, EventArgs e)
        {
            speeder = cbUART.Checked;
        }

        /// <summary>
        /// Bounds are saved to slot 15 only in the normal window state, so a minimized or maximized
        /// window does not overwrite the saved position.
        /// </summary>
        private void BootLoaderTLT_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
                MainForm.FormsPositions[15] = DesktopBounds;
        }

    }
}

/*
 * Writes a file into device memory block by block, or reads a given number of bytes back from
 * device memory so they can be viewed or saved, through a small Windows Forms dialog. Each request
 * is built from an InputCommand template: BlockComm fills the elements in index order from form
 * fields and from the shared block state (buf, blSize, memadr, index), the element values are
 * joined and sent with MainForm.WritingComm, and the reply comes from MainForm.ReadingAnswer. When
 * reading, ReadBlockComm walks the reply with a shared cursor through ReadBlockBytes, checks
 * checksums and collects the data bytes into bufReaded. Under the ASCII protocol the write path
 * first checks the CPU reply, clears eight 512-byte pages and then loads a hex text file instead
 * of raw bytes. MainForm.EvaluateLength is shared length-tracking state and is cleared before
 * every block.
 */
using Dravonex;
using Dravonex.Protocols;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Drawing;

namespace DevicesConfig
{
    /// <summary>
    /// Загрузка прошивки из bin-файла в память устройства.
    /// </summary>
    public class BinLoader : Form
    {
        /// <summary>
        /// Backing field for ForRead; set it through the property so the labels and buttons follow
        /// the mode.
        /// </summary>
        bool _forRead;
        /// <summary>
        /// Bytes gathered over all blocks of the last Read; emptied when a read starts and used by
        /// View and Save.
        /// </summary>
        readonly List<byte> bufReaded=new List<byte>();

        /// <summary>
        /// Number of blocks in the current transfer, rounded up so a short tail gets its own block.
        /// </summary>
        int BlCount;
        /// <summary>
        /// Block size in bytes, parsed from tbBlockSize at the start of each transfer and shrunk to
        /// the tail length for the last block. A BLOCKLEN element in a reply can also overwrite it.
        /// BlockComm writes it into BLOCKLEN, and ReadBlockComm uses it as the DATA length when
        /// there is no BlockLen element.
        /// </summary>
        int blSize;
        /// <summary>
        /// Bytes of the block being written; BlockComm copies this array into the DATA element.
        /// </summary>
        byte[] buf;
        InputCommand commandRead; //Команда для чтения
        /// <summary>
        /// Read also builds each of its requests from this template, while commandRead only parses
        /// the replies.
        /// </summary>
        InputCommand commandWrite; //Команда для записи

        /// <summary>
        /// Supplies the CODE bytes and the fallback Data length for BlockComm and ReadBlockComm, so
        /// it has to be set before a transfer whose template uses CODE or has a zero-length Data
        /// element.
        /// </summary>
        internal MainForm.DeviceCommand DevCom { get; set; }

        /// <summary>
        /// Step of the block in progress. It is kept after a failed write so the next Write can
        /// resume from that block, it is set back to 0 after a completed transfer, and BlockComm
        /// sends it in INDEX elements.
        /// </summary>
        int index;

        /// <summary>
        /// Device address of the current block, written into MEMADR elements by BlockComm.
        /// </summary>
        long  memadr;

        /// <summary>
        /// Value from MainForm.mainForm.COMPortBaudRate at construction, handed back to that method
        /// when the form closes.
        /// </summary>
        readonly int Speed;

        System.ComponentModel.IContainer components;
        OpenFileDialog openFileDialog;
        ProgressBar progress;
        TextBox tbFileName;
        Label lFileName;
        Button bStart;
        Button bClose;
        TextBox tbBlockSize;
        Label label2;
        ComboBox cbMemType;
        Label label3;
        TextBox tbAdress;
        Label label4;
        Button bSave;
        Label lByteCount;
        TextBox tbByteCount;
        Button bView;
        SaveFileDialog saveFileDialog;
        Button bCPU;
        TextBox message;
        ToolTip toolTip1;
        MenuStrip menuStrip1;
        ToolStripMenuItem mFirmware;

        /// <summary>
        /// The read flag picks the mode, and the starting block size is the Data element length of
        /// the template for that mode, or 64 when that length is not positive. Under the ASCII
        /// protocol the address is fixed at 61440 (0xF000, the lowest page the clear loop in Write
        /// reaches), the memory type is locked to index 1, the CPU button and message line are
        /// shown, and 115200 is passed to COMPortBaudRate.
        /// </summary>
        public BinLoader(InputCommand commRead, InputCommand commWrite, bool read = false)

        {
            InitializeComponent();
            // A small "..." button docked inside the file name box opens the open or save dialog,
            // depending on the mode.
            var b=new Button
                      {
                          Text = @"...",
                          Dock = DockStyle.Right,
                          Width = 22,
                          FlatStyle = FlatStyle.System,
                          Cursor = Cursors.Default
                      };
            b.Click += b_Click;
            tbFileName.Controls.Add(b);
            commandRead = commRead;
            commandWrite = commWrite;
            // Set through the property rather than the field so the visible controls and captions
            // switch to the chosen mode.
            ForRead = read;
            int blockLen;
            if (ForRead)
            {
                blockLen = commRead.FindElementById("Data").Length;
            }
            else
            {
                blockLen = commWrite.FindElementById("Data").Length;
            }
            if (blockLen > 0) tbBlockSize.Text = blockLen.ToString();
            else
                tbBlockSize.Text = @"64";
            InputCommand.CommandElement adress = commRead.FindElementById("MemAdr");
            tbAdress.Text = @"0";
            // Index 2 selects "EPROM" in the item list built by InitializeComponent.
            cbMemType.SelectedIndex = 2;
            Speed = MainForm.mainForm.COMPortBaudRate();
            if (MainForm.DeviceSets.Protokol == ProtokolType.ASCII)
            {
                tbAdress.Text = 61440.ToString();
                tbAdress.Enabled = false;
                bCPU.Visible = message.Visible = true;
                cbMemType.SelectedIndex = 1;
                cbMemType.Enabled = false;
                Speed=MainForm.mainForm.COMPortBaudRate(115200);
            }
        }
//-------------------------------------------------------------------------------------------------------

        internal bool ForRead
        {
            get { return _forRead; }
            set
            {
                // In read mode, Save and View are enabled only if an earlier read in this form
                // already collected bytes.
                _forRead = value;
                if (_forRead)
                {
                    lByteCount.Visible = tbByteCount.Visible = bView.Visible = bSave.Visible = true;
                    bSave.Enabled = bView.Enabled = bufReaded.Count > 0;
                    bStart.Text = @"Прочитать";
                    lFileName.Text = @"Путь и имя файла для записи.";
                }
                else
                {
                    lByteCount.Visible = tbByteCount.Visible = bView.Visible = bSave.Visible = false;
                    bStart.Text = @"Прошить";
                    lFileName.Text = @"Путь и имя файла для загрузки";
                }
            }
        }

//-------------------------------------------------------------------------------------------------------

        void b_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current text, and cancelling leaves the text unchanged.
            if (!ForRead)
            {
                openFileDialog.FileName = tbFileName.Text;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    tbFileName.Text = openFileDialog.FileName;
                }
            }
            else
            {
                saveFileDialog.FileName = tbFileName.Text;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    tbFileName.Text = saveFileDialog.FileName;
                }
            }
        }

//--------------------------------------------------------------------------------------------------------


        void bClose_Click(object sender, EventArgs e)
        {
            Close();
        }

//--------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Запись bin-файла в память
        /// </summary>
        void Write()
        {
            // An empty file name makes Write return without any message.
            if (string.IsNullOrEmpty(tbFileName.Text)) return;
            // Resume rule: under ASCII the transfer always restarts at block 0. Otherwise the user
            // is asked, and answering No continues from the block at which the previous write
            // stopped.
            if (index > 0)
            {
                if (MainForm.DeviceSets.Protokol == ProtokolType.ASCII)
                    index = 0;
                else
                {
                    if (MessageBox.Show(@"Прошивка была прервана. Начать сначала?",
                                        @"Вопрос", MessageBoxButtons.YesNo) ==
                        DialogResult.Yes)
                    {
                        index = 0;
                    }
                }
            }
            // int.Parse throws if the block size field is empty, because the key filter allows
            // deleting every digit.
            blSize = int.Parse(tbBlockSize.Text);
            var stream = File.OpenRead(tbFileName.Text);
            if (MainForm.DeviceSets.Protokol != ProtokolType.ASCII)
            {
                // Block count rounded up, for example 1000 bytes in blocks of 64 gives 15 full
                // blocks plus one of 40 bytes, so 16.
                BlCount = (int)(stream.Length / blSize);
                if (stream.Length % blSize > 0) BlCount++;
                progress.Maximum = BlCount;
                var List = new List<byte>();
                long start = long.Parse(tbAdress.Text);
                // On resume the file position jumps to the first byte of the interrupted block,
                // using the block size typed now.
                if (index > 0) stream.Position = index * blSize;
                // The template's Data element is sized to the block so LEN elements computed by
                // BlockComm match the data sent.
                commandWrite.FindElementById("Data").Length = blSize;
                for (int step = index; step < BlCount; step++)
                {
                    // Element values from index 1 up and the length trackers are cleared for every
                    // block so values from the previous block do not build up; element 0 is left
                    // as it is.
                    MainForm.EvaluateLength.Clear();
                    for (int i = 1; i < commandWrite.Length; i++)
                    {
                        commandWrite.ClearByIndex(i);
                    }
                    List.Clear();

                    // The address sent is the typed start address plus the offset of the block
                    // inside the file. For example, start 256, step 3 with blocks of 64 sends 448.
                    memadr = start + step * blSize;
                    // index is updated before sending, so an error leaves it pointing at the
                    // failed block for the resume prompt.
                    index = step;
                    progress.Value = step + 1;
                    buf = new byte[blSize];
                    // A short read happens only on the last block. The array is trimmed and blSize
                    // shrunk so DATA and BLOCKLEN carry the real length, for example 40 bytes in
                    // the 1000-byte case.
                    int ReadingLength = stream.Read(buf, 0, blSize);
                    if (ReadingLength < blSize)
                    {
                        buf = buf.Take(ReadingLength).ToArray();
                        blSize = ReadingLength;
                    }

                    // Two passes: BlockComm first fills every element with a non-empty id in index
                    // order, and the values are joined only afterwards. A CS or CRC element
                    // therefore sees current values only for elements before it.
                    for (int i = 1; i < commandWrite.Length; i++)
                    {
                        if (commandWrite.IdByIndex(i).ToUpper() != "") BlockComm(i, ref commandWrite);
                    }
                    for (int i = 1; i < commandWrite.Length; i++)
                    {
                        List.AddRange(commandWrite.ValElelementByIndex(i).ToList());
                    }
                    MainForm.WritingComm(List.ToArray(), MainForm.DeviceSets.Protokol, false, false, 170);
                    IDravonexProtocol Answer = MainForm.ReadingAnswer(MainForm.WaitTimeout,
                                                                  MainForm.DeviceSets.Protokol,
                                                                  MainForm.DeviceSets.AddressLen, 0);
                    // A malformed reply stops the transfer and leaves index at this block.
                    if (Answer.ErrorOnLoad)
                    {
                        MessageBox.Show(@"Неправильный ответ.");
                        return;
                    }
                    // A non-zero Code from the device is shown and also stops the transfer at this
                    // block.
                    if (Answer.Code > 0 && !Answer.ErrorOnLoad)
                    {
                        MessageBox.Show(@"Возвращена ошибка : " + Answer.Code);
                        return;
                    }
                }
            }
            else
            {
                // The raw stream is not used on this path; the file is read again as text lines
                // further down.
                stream.Close();
                // Checks the CPU before anything is erased. The reply, without its first three
                // bytes, has to match the expected hex text, or the error goes to the message line
                // and nothing is cleared or written.
                byte[] ccpu = DeviceWork.HexStringToBytes("FF010B");
                MainForm.WritingComm(ccpu, MainForm.DeviceSets.Protokol, false, false, 170);
                IDravonexProtocol Answer = MainForm.ReadingAnswer(MainForm.WaitTimeout,
                                                              MainForm.DeviceSets.Protokol,
                                                              1, 0);
                if (Answer.ErrorOnLoad)
                {
                    message.Text = "Неправильный ответ";
                    return;
                }

                if (DeviceWork.BytesToHexString(Answer.FullBytes.Where((b, i) => i > 2).ToArray(), '\0', false) != "F11289")
                {
                    message.Text = @"Неправильный CPU или соединение";
                    return;
                }

                // Sends one clear command per step, with the step's two bytes from BitConverter in
                // machine byte order, which is low byte first on the Windows platforms this runs
                // on. The loop runs eight times, one for each 512-byte page from F000 up: FFFF,
                // FDFF, FBFF, F9FF, F7FF, F5FF, F3FF, F1FF.
                for (ushort step = 0xFFFF; step > 0xF000; step -= 0x200)
                {
                    byte[] CMD = DeviceWork.HexStringToBytes("FF010D" + DeviceWork.BytesToHexString(BitConverter.GetBytes(step), '\0', false));
                    MainForm.WritingComm(CMD, MainForm.DeviceSets.Protokol, false, false, 170);
                    Answer = MainForm.ReadingAnswer(MainForm.WaitTimeout,
                                                    MainForm.DeviceSets.Protokol,
                                                    1, 0);
                    // Each clear reply has to be at least three bytes long with a zero at position
                    // 2; otherwise the write stops before any data is sent.
                    if (Answer.FullBytes.Length < 3 || Answer.FullBytes[2] != 0)
                    {
                        message.Text = @"Сбой очистки памяти";
                        return;
                    }
                }
                string[] Prgr = File.ReadAllLines(tbFileName.Text);
                MemoryStream prg = new MemoryStream();
                for (int i = 0; i < Prgr.Length; i++)
                {
                    string s = Prgr[i];
                    if (s.Length >= 32)
                    {
                        // Only lines of at least 32 characters are used. The record's nine
                        // leading characters (":", byte count, address, type) are dropped, and
                        // as many hex digit pairs as the byte count gives go to the buffer.
                        s = s.Remove(0, 9);
                        // The byte count is read from the unshortened line because s has already
                        // lost its first nine characters. For a count field of 10 hex, 32 digits
                        // are kept and 16 bytes written.
                        Prgr[i] = new string(s.Take(2 * Convert.ToInt32(Prgr[i].Substring(1, 2), 16)).ToArray());
                        prg.Write(DeviceWork.HexStringToBytes(Prgr[i]), 0, Prgr[i].Length / 2);

                    }
                }
                // Rewinds the assembled program so block reads start at its first byte.
                prg.Position = 0;

                // The count is rounded up so a short tail still gets its own block. For example,
                // 160 bytes in blocks of 64 gives 3.
                BlCount = (int)(prg.Length / blSize);
                if (prg.Length % blSize > 0) BlCount++;
                progress.Maximum = BlCount;
                var List = new List<byte>();
                // Here the address starts at the typed value and moves forward only after each
                // acknowledged block, instead of being computed from the step.
                memadr = long.Parse(tbAdress.Text);
                commandWrite.FindElementById("Data").Length = blSize;
                // index was set to 0 at the start of Write on this path, so the loop always starts
                // at the first block.
                for (int step = index; step < BlCount; step++)
                {
                    MainForm.EvaluateLength.Clear();
                    for (int i = 1; i < commandWrite.Length; i++)
                    {
                        commandWrite.ClearByIndex(i);
                    }
                    List.Clear();

                    index = step;
                    progress.Value = step + 1;
                    buf = new byte[blSize];
                    int ReadingLength = prg.Read(buf, 0, blSize);
                    if (ReadingLength < blSize)
                    {
                        buf = buf.Take(ReadingLength).ToArray();
                        blSize = ReadingLength;
                    }

                    for (int i = 1; i < commandWrite.Length; i++)
                    {
                        if (commandWrite.IdByIndex(i).ToUpper() != "") BlockComm(i, ref commandWrite);
                    }
                    for (int i = 1; i < commandWrite.Length; i++)
                    {
                        List.AddRange(commandWrite.ValElelementByIndex(i).ToList());
                    }
                    MainForm.WritingComm(List.ToArray(), MainForm.DeviceSets.Protokol, false, false, 170);
                    // The reply is read with an address length of 1 here instead of the configured
                    // AddressLen.
                    Answer = MainForm.ReadingAnswer(MainForm.WaitTimeout, MainForm.DeviceSets.Protokol, 1, 0);
                    if (Answer.ErrorOnLoad)
                    {
                        MessageBox.Show(@"Неправильный ответ.");
                        return;
                    }
                    if (Answer.Code > 0)
                    {
                        MessageBox.Show(@"Возвращена ошибка : " + Answer.Code);
                        return;
                    }
                    // For the last block blSize is already the shortened length, so memadr ends
                    // just past the data sent.
                    memadr += blSize;
                }

            }
            // Only a completed transfer resets the resume position and the progress bar.
            index = 0;
            progress.Value = 0;
            MessageBox.Show(@"Запись произведена.");
        }
//--------------------------------------------------------------------------------------------------------

        void bStart_Click(object sender, EventArgs e)
        {
            // Also called from the hidden F5 menu item, and it clears the ASCII message line
            // first.
            message.Text = "";
            if (ForRead)
                Read();
            else
                Write();
        }
//--------------------------------------------------------------------------------------------------------
        void Read()
        {
            // Earlier results are discarded even if this read fails part way.
            bufReaded.Clear();
            MainForm.EvaluateLength.Clear();
            // Without a byte count the read stops; an empty block size field would make int.Parse
            // throw.
            if (string.IsNullOrEmpty(tbByteCount.Text))
            {
                MessageBox.Show(@"Введите количество байт для чтения из памяти.");
                return;
            }
            blSize = int.Parse(tbBlockSize.Text);
            int iMax = int.Parse(tbByteCount.Text);
            // For example 150 bytes in blocks of 64 gives 2 full blocks and 22 bytes left over, so
            // 3 blocks.
            BlCount = iMax / blSize;
            if (iMax % blSize > 0) BlCount++;
            progress.Maximum = BlCount;

            commandRead.FindElementById("Data").Length = blSize;
            var List = new List<byte>();
            long start = long.Parse(tbAdress.Text);

            for (int step = 0; step < BlCount; step++)
            {
                MainForm.EvaluateLength.Clear();
                // Both templates are cleared for each block: the request template from element 1
                // and the reply template from element 0.
                for (int i = 1; i < commandWrite.Length; i++)
                {
                    commandWrite.ClearByIndex(i);
                }
                for (int i = 0; i < commandRead.Length; i++)
                {
                    commandRead.ClearByIndex(i);
                }
                List.Clear();

                // Parse state handed to ReadBlockComm: slot 4 is the cursor into the reply, slot 2
                // the data start or block length, slot 3 a data or payload length. It is created
                // anew for each block so the cursor starts at 0.
                var ints = new int[5];
                // The address is computed before the last block is shortened below, so it still
                // uses the full block size. In the 150-byte example the blocks start at the typed
                // address plus 0, 64 and 128.
                memadr = start + step * blSize;
                index = step;
                progress.Value = step + 1;
                // Last block length is the remainder: 150 - 2 * 64 = 22 in the example.
                if (step == BlCount - 1) blSize = iMax - step * blSize;
                byte[] data;

                data = new byte[blSize];

                // The request's DATA element is sized to the current block before BlockComm fills
                // it.
                for (int i = 1; i < commandWrite.Length; i++)
                {
                    string a = commandWrite.IdByIndex(i).ToUpper();
                    if (a == "DATA")
                        commandWrite.FindElementByIndex(i).Length = blSize;
                    if (a != "") BlockComm(i, ref commandWrite); //"" - пропускаем обработку элемента
                }

                for (int i = 1; i < commandWrite.Length; i++)
                {
                    List.AddRange(commandWrite.ValElelementByIndex(i).ToList());
                }
                MainForm.WritingComm(List.ToArray(), MainForm.DeviceSets.Protokol, false, false, 170);
                IDravonexProtocol Answer = MainForm.ReadingAnswer(MainForm.WaitTimeout,
                                                              MainForm.DeviceSets.Protokol,
                                                              MainForm.DeviceSets.AddressLen, 0);
                if (Answer.ErrorOnLoad)
                {
                    MessageBox.Show(@"Неправильный ответ.");
                    return;
                }
                if (Answer.Code > 0)
                {
                    MessageBox.Show(@"Возвращена ошибка : " + Answer.Code);
                    return;
                }

                // From here on, data holds the whole reply, and the elements below parse it in
                // order. Element 0 is kept, as in the requests.
                data = Answer.FullBytes;
                byte Error = 0;
                byte[] Data = new byte[0];

                // Elements with an empty id consume as many reply bytes as their declared length
                // (at least one) and store them; ReadBlockComm is still called for them
                // afterwards.
                for (int i = 1; i < commandRead.Length; i++)
                {
                    if (commandRead.IdByIndex(i).ToUpper() == "")
                    {
                        byte[] bytes = ReadBlockBytes(data, ref ints[4],
                                                      commandRead.FindElementByIndex(i).Length, ref Error);
                        commandRead.ClearByIndex(i);
                        commandRead.AddByteToElement(i, bytes);
                    }
                    // Error codes are ORed, so a failure in any element rejects the whole block.
                    Error |= ReadBlockComm(i, data, ref commandRead, ref ints, ref Data);
                }
                if (Error > 0)
                {
                    MessageBox.Show(@"Неправильный ответ.");
                    return;
                }

                // Data holds the bytes of the DATA element parsed from this reply and is appended
                // to the result in block order.
                bufReaded.AddRange(Data);
            }

            // View and Save become usable only when something was read.
            bSave.Enabled = bView.Enabled = bufReaded.Count > 0;

            index = 0;
            progress.Value = 0;
            MessageBox.Show(@"Чтение произведено.");
        }

        //-------------------------------------------
        /// <summary>
        /// Обработка элементов input-команды.
        /// </summary>
        /// <param name="FullComm">Ответ устройства</param>
        /// <param name="Command">Ответный input-строка</param>
        /// <param name="index">Индекс, обрабатываемого элемнта</param>
        /// <param name="Comm">Массив, содержащий позиция и длину команды</param>
        /// <param name="Data">Выходной массив (тело команды)</param>
        /// <returns>Ошибка</returns>
        byte ReadBlockComm(int index, byte[] FullComm, ref InputCommand Command, ref int[] Comm, ref byte[] Data)

        {
            // Reads one reply element at the shared cursor Comm[4] and stores its bytes in the
            // template. The result is 1 when the reply ended early, 2 on a CRC mismatch and 4 on
            // other checksum mismatches, and each mismatch also shows a message box.
            string id = Command.IdByIndex(index);
            byte error = 0;
            IEnumerable<string> list =
                ("DD SS CODE LEN DATA CS ~CS CRC " + "CRC0 CRC8 ADRESS PACKETID PACKETLEN MEMADR BLOCKLEN INDEX").Split();
            // An id that is not in the list gives -1 and falls to the default case. This list has
            // no PASS, NEWPASS or INPUTINT, so its numbers from ADRESS on differ from those in
            // BlockComm.
            int StringType = list.ToList().IndexOf(id.ToUpper());
            byte[] bytes = new byte[0];
            switch (StringType)
            {
                case 0: //DD

                    bytes = ReadBlockBytes(FullComm, ref Comm[4],
                                           MainForm.DeviceSets.AddressLen, ref error);
                    Command.AddByteToElement(index, bytes);
                    break;
                case 1: //SS

                    // The source address is also kept in MainForm.DDreceive.
                    bytes = ReadBlockBytes(FullComm, ref Comm[4],
                                           MainForm.DeviceSets.AddressLen, ref error);
                    MainForm.DDreceive = bytes;
                    Command.AddByteToElement(index, bytes);
                    break;
                case 2: //CODE

                    bytes = ReadBlockBytes(FullComm, ref Comm[4], 1, ref error);
                    Command.AddByteToElement(index, bytes);
                    break;
                case 3: //LEN
                    // The length is little-endian: bytes {0x10, 0x02} give 0x0210, which is 528.
                    bytes = ReadBlockBytes(FullComm, ref Comm[4],
                                           Command.FindElementByIndex(index).Length, ref error);
                    int Length1 = 0;
                    for (int i = bytes.Length - 1; i >= 0; i--)
                    {
                        Length1 += bytes[i] << (i*8);
                    }
                    // Payload length is the decoded value minus the Summand, minus the declared
                    // length of each contained non-DATA element. A contained element with length 0
                    // brings it to zero. For example 20 with Summand 0 and a one-byte CODE gives
                    // 19.
                    Comm[3] = Length1 - Command.FindElementByIndex(index).Summand;
                    InputCommand.CommandElement len = Command.FindElementByIndex(index);
                    for (int i = 0; i < len.Contains.Length; i++)
                    {
                        //Вычитаем данных всех элементов (если их длина указана)
                        InputCommand.CommandElement a;
                        switch ((a = Command.FindElementByIndex(len.Contains[i])).Id.ToUpper())
                        {
                            case "DATA":
                                break;
                            default:
                                Comm[3] -= a.Length == 0 ? Comm[3] : a.Length;
                                break;
                        }
                    }
                    Command.AddByteToElement(index, bytes);
                    break;
                case 4: //DATA
                    if (MainForm.DeviceSets.Protokol != ProtokolType.ПКУ)
                    {
                        // Remembers where the data starts, so Comm[3] afterwards holds the number
                        // of bytes consumed.
                        Comm[2] = Comm[4];
                        int DataLen = 0;
                        // Data length comes from the nearest BlockLen element's first byte minus
                        // its Summand, otherwise from blSize, otherwise from DevCom.Data.
                        InputCommand.CommandElement BlockLen = Command.FindNearestElement("BlockLen", index);
                        if (BlockLen != null)
                        {
                            DataLen = BlockLen.Element[0];
                            DataLen -= BlockLen.Summand;
                        }
                        else
                        {
                            DataLen = blSize;
                            if (DataLen == 0) DataLen = DevCom.Data.Length;
                        }
                        if (DataLen > 0)
                            Data = ReadBlockBytes(FullComm, ref Comm[4], DataLen, ref error);
                        else Data = new byte[0];
                        Command.AddByteToElement(index, Data);
                        Comm[3] = Comm[4] - Comm[2];
                        bytes = Data;
                    }
                    else
                    {
                        // On this protocol the length is the BLOCKLEN value stored in Comm[2];
                        // when that is zero it comes from the first PACKETLEN tracker. A length of
                        // 0 still reads one byte in ReadBlockBytes.
                        int Len = Comm[2];
                        if (Len == 0)
                        {
                            if (MainForm.EvaluateLength.Count > 0) Len = (int) MainForm.EvaluateLength[0].Length;
                        }
                        Data = ReadBlockBytes(FullComm, ref Comm[4], Len, ref error);
                        Command.AddByteToElement(index, Data);
                        bytes = Data;
                    }
                    break;
                case 5: //CS
                    // The received byte is stored before the checksum over the contained elements
                    // is recomputed and compared.
                    byte CS = ReadBlockBytes(FullComm, ref Comm[4], 1, ref error)[0];
                    Command.AddByteToElement(index, CS);
                    bytes = Command.ValContainsElement(index);
                    if (DeviceWork.CS1byte(bytes) != CS)
                    {
                        MessageBox.Show(@"Ошибка контрольной суммы");
                        error = 4;
                    }
                    bytes = new[] {CS};
                    break;
                case 6: //~CS
                    bytes = ReadBlockBytes(FullComm, ref Comm[4], 1, ref error);
                    Command.AddByteToElement(index, bytes);
                    // The expected value is the bitwise complement of the one-byte checksum.
                    if ((byte) ~DeviceWork.CS1byte(Command.ValContainsElement(index)) != bytes[0])
                    {
                        MessageBox.Show(@"Ошибка контрольной суммы (инверсной)");
                        error = 4;
                    }
                    break;
                case 7: //CRC; size=one byte
                    bytes = Command.ValContainsElement(index);
                    byte CRC = ReadBlockBytes(FullComm, ref Comm[4], 1, ref error)[0];
                    Command.AddByteToElement(index, CRC);
                    byte CRC7 = DeviceWork.CRC(bytes, (byte) bytes.Length);
                    if (CRC != CRC7)
                    {
                        MessageBox.Show(@"Ошибка CRC");
                        error = 2;
                    }
                    bytes = new[] {CRC};
                    break;
                case 8: //CRC0
                    bytes = Command.ValContainsElement(index);
                    byte crc0 = ReadBlockBytes(FullComm, ref Comm[4], 1, ref error)[0];
                    Command.AddByteToElement(index, crc0);
                    byte CRC0 = DeviceWork.CRC0(bytes);
                    if (crc0 != CRC0)
                    {
                        MessageBox.Show(@"Ошибка CRC0");
                        error = 4;
                    }
                    bytes = new[] {crc0};
                    break;
                case 9: //CRC8
                    bytes = Command.ValContainsElement(index);
                    byte crc8 = ReadBlockBytes(FullComm, ref Comm[4], 1, ref error)[0];
                    Command.AddByteToElement(index, crc8);
                    byte CRC8 = DeviceWork.CRC8(bytes);
                    if (crc8 != CRC8)
                    {
                        MessageBox.Show(@"Ошибка CRC8");
                        error = 4;
                    }
                    bytes = new[] {crc8};
                    break;
                case 10: //ADRESS
                    bytes = ReadBlockBytes(FullComm, ref Comm[4],
                                          MainForm.DeviceSets.AddressLen, ref error);
                    Command.AddByteToElement(index, bytes);
                    break;
                case 11: //PACKETID
                    bytes = ReadBlockBytes(FullComm, ref Comm[4],
                                           1, ref error);
                    Command.AddByteToElement(index, bytes);
                    break;
                case 12: //PACKETLEN
                    bytes = ReadBlockBytes(FullComm, ref Comm[4],
                                           Command.FindElementByIndex(index).Length, ref error);
                    // Decoded little-endian like LEN, then pushed as a length tracker that later
                    // contained elements reduce as they are parsed.
                    Length1 = 0;
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        Length1 += bytes[i] << (i*8);
                    }
                    InputCommand.CommandElement pl12 = Command.FindElementByIndex(index);
                    var el12 = new MainForm.EvalLen(pl12.Contains, index) {Length = Length1};
                    MainForm.EvaluateLength.Add(el12);
                    Command.AddByteToElement(index, bytes);
                    break;
                case 13: //MEMADR
                    bytes = ReadBlockBytes(FullComm, ref Comm[4],
                                           Command.FindElementByIndex(index).Length, ref error);
                    Command.AddByteToElement(index, bytes);
                    break;
                case 14: //BLOCKLEN
                    // Only one byte is read. The value replaces blSize, which also changes the
                    // data length and the address step for the following blocks of the read.
                    bytes = ReadBlockBytes(FullComm, ref Comm[4], 1, ref error);
                    Length1 = 0;
                    for (int i = bytes.Length - 1; i >= 0; i--)
                    {
                        Length1 += bytes[i] << (i * 8);
                    }
                    Comm[2] = blSize = Length1;
                    Command.AddByteToElement(index, bytes);
                    break;
                case 15: //INDEX
                    bytes = ReadBlockBytes(FullComm, ref Comm[4],
                                           Command.FindElementByIndex(index).Length, ref error);
                    Command.AddByteToElement(index, bytes);
                    break;
                default:
                    if (CommandStructure.isHex(id, false))
                    {
                        // A hex literal id consumes half its length in bytes, for example "AA55"
                        // consumes 2.
                        byte[] HlpData = ReadBlockBytes(FullComm, ref Comm[4], id.Length/2, ref error);
                        Command.AddByteToElement(index, HlpData);
                    }
                    break;
            }
            //Проверяем счетчики длин
            if (MainForm.EvaluateLength.Count > 0)
            {
                // Only the first tracker is updated here: when this element is one it covers, its
                // remaining length drops by the bytes just consumed.
                MainForm.EvalLen el = MainForm.EvaluateLength[0];
                if (el.Contains.Contains(index))
                {
                    el.Length -= bytes.Length;
                }
                MainForm.EvaluateLength[0] = el;
            }

            return error;
        }
        /// <summary>
        /// Чтение params из ответа
        /// </summary>
        /// <param name="FullComm">Массив с ответом устройства</param>
        /// <param name="iComm">Текущая позиция массива FullComm</param>
        /// <param name="Len">Ожидаемая длина данных</param>
        /// <param name="error">Ошибка</param>
        /// <returns>Прочитанные байты</returns>
        byte[] ReadBlockBytes(byte[] FullComm,ref int iComm, int Len, ref byte error)
        {
            // The error is reset on each call. A length of 0 reads one byte. If the reply is too
            // short, for example 10 bytes with the cursor at 8 and 4 requested, a zero-filled
            // array is returned, the cursor stays put and bit 1 is set.
            error = 0;
            Len = Len == 0 ? 1 : Len;
            byte[] Answer = new byte[Len];
            if (iComm + Len <= FullComm.Length)
            {
                Array.Copy(FullComm, iComm, Answer, 0, Len);
                iComm = iComm + Len;
            }
            else
            {
                error |= 1; //Неожиданный конец команды
            }
            return Answer;
        }
        

//--------------------------------------------------------------------------------------------------------

        void tbBlockSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits and control keys such as Backspace; the address and byte count
            // boxes use the same handler.
            if ((!char.IsDigit(e.KeyChar)) && (!char.IsControl(e.KeyChar)))
                e.Handled = true;
        }

        /// <summary>
        /// Получение байтовой команды из input-команды. 
        /// </summary>
        /// <param name="index">Индекс, обрабатываемого элемнта</param>
        /// <param name="Command">Input-команды</param>
        /// <returns>Выходные данные</returns>
        byte[] BlockComm(int index, ref InputCommand Command)
        {
            // Fills one request element from its id and returns the bytes written. PASS, NEWPASS
            // and INPUTINT have no case of their own and go to the default case.
            string id = Command.IdByIndex(index);
            var buffer = new byte[0];
            IEnumerable<string> list = ("DD SS CODE LEN DATA CS ~CS CRC CRC0 CRC8 PASS NEWPASS INPUTINT ADRESS PACKETID " +
                                        "PACKETLEN MEMADR BLOCKLEN INDEX").Split();
            int StringType = list.ToList().IndexOf(id.ToUpper());
            switch (StringType)
            {
                case 0: //DD
                    buffer = MainForm.DeviceSets.DD;
                    Command.AddByteToElement(index, buffer);
                    break;
                case 1: //SS
                    buffer = MainForm.DeviceSets.SS;
                    Command.AddByteToElement(index, buffer);
                    break;
                case 2: //CODE
                    buffer = DeviceWork.HexStringToBytes(DevCom.Code);
                    Command.AddByteToElement(index, buffer);
                    break;
                case 3: //LEN
                    // One byte: the Data element length, or DevCom.Data when that is zero, plus
                    // the Summand, for example 64 + 3 = 67. Only the low 8 bits are kept.
                    int length = Command.FindElementById("Data").Length;
                    if (length == 0) length = DevCom.Data.Length;
                    length += Command.FindElementById("Len").Summand;
                    buffer = new[] {(byte) length};
                    Command.AddByteToElement(index, buffer);
                    break;
                case 4: //DATA
                    // The current block bytes from Write; the element takes this array as it is.
                    buffer = buf;
                    Command.AddByteToElement(index, buffer);
                    break;
                case 5: //CS
                    // The checksum covers the current values of the contained elements, so it
                    // depends on the fill order.
                    buffer = new[] {DeviceWork.CS1byte(Command.ValContainsElement(index))};
                    Command.AddByteToElement(index, buffer);
                    break;
                case 6: //~CS
                    buffer = new[] { (byte)~DeviceWork.CS1byte(Command.ValContainsElement(index)) };
                    Command.AddByteToElement(index, buffer);
                    break;
                case 7: //CRC
                    buffer = new[] { DeviceWork.CRC(Command.ValContainsElement(index)) };
                    Command.AddByteToElement(index, buffer);
                    break;
                case 8: //CRC0
                    buffer = new[] { DeviceWork.CRC0(Command.ValContainsElement(index)) };
                    Command.AddByteToElement(index, buffer);
                    break;
                case 9: //CRC8
                    buffer = new[] { DeviceWork.CRC8(Command.ValContainsElement(index)) };
                    Command.AddByteToElement(index, buffer);
                    break;
                case 13: //ADRESS
                    buffer = MainForm.DeviceSets.DD;
                    Command.AddByteToElement(index, buffer);
                    break;
                case 14: //PACKETID
                    buffer = new byte[]{(byte)170 };
                    Command.AddByteToElement(index, buffer);
                    break;
                case 15: //PACKETLEN
                    InputCommand.CommandElement PackLen = Command.FindElementByIndex(index);
                    // Контроль по длине пакета
                    // Подсчитывается рекурсивно длина элементов, указанных в Contains
                    if (PackLen.Contains.Length != 0)
                    {
                        MainForm.EvaluateLength.Add(new MainForm.EvalLen(PackLen.Contains, index));
                        int iContains = 0;
                        long HlpLen = 0;
                        // Adds up the contained elements that come before this one and are already
                        // filled, and stops at the first index not below its own. Contains is
                        // therefore expected in ascending order.
                        while (iContains < PackLen.Contains.Length && PackLen.Contains[iContains] < index)
                        {
                            HlpLen += Command.ValElelementByIndex(PackLen.Contains[iContains]).Length;
                            iContains++;
                        }
                        // With no declared length a single byte is sent; otherwise the sum is
                        // written low byte first, for example 300 in two bytes gives {0x2C, 0x01}.
                        if (PackLen.Length == 0)
                            buffer = new[] {(byte) HlpLen};
                        else
                        {
                            buffer = new byte[PackLen.Length];
                            for (int i = 0; i < PackLen.Length; i++)
                            {
                                buffer[i] = (byte) (HlpLen >> (8*i));
                            }
                        }
                        Command.AddByteToElement(index, buffer);
                    }
                    break;
                case 16: //MEMADR
                    // MEMADR, BLOCKLEN and INDEX are written through AddBytesToElement, and the
                    // element's stored bytes are returned.
                    Command.AddBytesToElement(index, memadr);
                    buffer = Command.FindElementByIndex(index).Element;
                    break;
                case 17: //BLOCKLEN
                    Command.AddBytesToElement(index, blSize);
                    buffer = Command.FindElementByIndex(index).Element;
                    break;
                case 18: //INDEX
                    // Sends the field index, the block step, not the element position passed in.
                    Command.AddBytesToElement(index, this.index);
                    buffer = Command.FindElementByIndex(index).Element;
                    break;
                default:
                    if (CommandStructure.isHex(id, false))
                    {
                        buffer = DeviceWork.HexStringToBytes(id);
                        Command.AddByteToElement(index, buffer);
                    }
                    break;
            }
            //Если элемент принадлежит реккурент############################
            for (int i = 0; i < MainForm.EvaluateLength.Count; i++)
            {
                // Each tracker that covers this element grows by the element's byte count, and its
                // owning PACKETLEN element is rewritten with the new total, so later elements keep
                // that length current.
                if (MainForm.EvaluateLength[i].Contains.Contains(index))
                {
                    var el = MainForm.EvaluateLength[i];
                    el.Length += buffer.Length;
                    MainForm.EvaluateLength[i] = el;
                    Command.AddBytesToElement(MainForm.EvaluateLength[i].index, MainForm.EvaluateLength[i].Length);
                }
            }
            return buffer;
        }

        void bView_Click(object sender, EventArgs e)
        {
            // Shows the last read result in a non-modal hex view owned by this form.
            var d = new DumpView();
            d.hexEditBox.LoadData(bufReaded.ToArray());
            d.Show(this);
        }

        void bSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbFileName.Text))
            {
                MessageBox.Show(@"Введите имя файла для сохранения.");
                return;
            }

            FileStream binFileStream;
            try
            {
                // An existing file is removed first; errors while deleting or creating are shown
                // and nothing is written.
                if (File.Exists(tbFileName.Text))
                {
                    File.Delete(tbFileName.Text);
                    binFileStream = File.Create(tbFileName.Text);
                }
                else
                    binFileStream = File.Create(tbFileName.Text);
            }

            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                return;
            }
            binFileStream.Write(bufReaded.ToArray(), 0, bufReaded.Count);
            binFileStream.Close();

            MessageBox.Show(@"Файл записан.");
        }

        void bCPU_Click(object sender, EventArgs e)
        {
            // Sends the same CPU query as the ASCII write path and puts the reply, without its
            // first three bytes, into the window title.
            byte[] ccpu = DeviceWork.HexStringToBytes("FF010B");
            MainForm.WritingComm(ccpu,MainForm.DeviceSets.Protokol, false, false, 170);
            IDravonexProtocol Answer = MainForm.ReadingAnswer(MainForm.WaitTimeout,
                                                          MainForm.DeviceSets.Protokol,
                                                          1,0);
            Text = DeviceWork.BytesToHexString(Answer.FullBytes.Where((b, i) => i > 2).ToArray(), '\0', false);
        }

        private void BinLoader_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restores the baud rate saved at construction and stores the file name for the next
            // opening. Bounds are saved only in the normal state so a minimized or maximized size
            // is not kept; slot 10 belongs to this form.
            MainForm.mainForm.COMPortBaudRate(Speed);
            MainForm.FirmFileBin = tbFileName.Text;
            if (WindowState == FormWindowState.Normal)
            {
                MainForm.FormsPositions[10] = DesktopBounds;
            }
        }

        private void BinLoader_Load(object sender, EventArgs e)
        {
            // Position (0,0) counts as nothing saved and centers the form, so a window really
            // placed there is also centered.
            tbFileName.Text = MainForm.FirmFileBin;
            Rectangle B = MainForm.FormsPositions[10];
            if (B.X == 0 && B.Y == 0)
            {
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                SetDesktopBounds(B.X, B.Y, B.Width, B.Height);
            }
        }

        private void BinLoader_LocationChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout. bClose is the CancelButton, so Esc closes the form; the hidden
        /// menu item maps F5 to bStart_Click; and the block size, address and byte count boxes
        /// share the digit-only key filter.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            openFileDialog = new OpenFileDialog();
            progress = new ProgressBar();
            tbFileName = new TextBox();
            lFileName = new Label();
            bStart = new Button();
            bClose = new Button();
            tbBlockSize = new TextBox();
            label2 = new Label();
            cbMemType = new ComboBox();
            label3 = new Label();
            tbAdress = new TextBox();
            label4 = new Label();
            bSave = new Button();
            lByteCount = new Label();
            tbByteCount = new TextBox();
            bView = new Button();
            saveFileDialog = new SaveFileDialog();
            bCPU = new Button();
            message = new TextBox();
            toolTip1 = new ToolTip(components);
            menuStrip1 = new MenuStrip();
            mFirmware = new ToolStripMenuItem();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // openFileDialog
            // 
            openFileDialog.Filter = @"bin-файлы|*.bin|Все файлы|*.*";
            openFileDialog.FilterIndex = 2;
            // 
            // progress
            // 
            progress.Location = new Point(12, 89);
            progress.Name = "progress";
            progress.Size = new Size(480, 23);
            progress.TabIndex = 0;
            // 
            // tbFileName
            // 
            tbFileName.Location = new Point(12, 63);
            tbFileName.Name = "tbFileName";
            tbFileName.Size = new Size(480, 20);
            tbFileName.TabIndex = 1;
            // 
            // lFileName
            // 
            lFileName.AutoSize = true;
            lFileName.Location = new Point(12, 47);
            lFileName.Name = "lFileName";
            lFileName.Size = new Size(168, 13);
            lFileName.TabIndex = 2;
            lFileName.Text = @"Путь и имя файла для загрузки";
            // 
            // bStart
            // 
            bStart.Location = new Point(12, 118);
            bStart.Name = "bStart";
            bStart.Size = new Size(83, 23);
            bStart.TabIndex = 4;
            bStart.Text = @"Прошить (F5)";
            bStart.UseVisualStyleBackColor = true;
            bStart.Click += bStart_Click;
            // 
            // bClose
            // 
            bClose.DialogResult = DialogResult.Cancel;
            bClose.Location = new Point(417, 118);
            bClose.Name = "bClose";
            bClose.Size = new Size(75, 23);
            bClose.TabIndex = 5;
            bClose.Text = @"Закрыть";
            bClose.UseVisualStyleBackColor = true;
            bClose.Click += bClose_Click;
            // 
            // tbBlockSize
            // 
            tbBlockSize.Location = new Point(198, 24);
            tbBlockSize.Name = "tbBlockSize";
            tbBlockSize.Size = new Size(76, 20);
            tbBlockSize.TabIndex = 6;
            tbBlockSize.TextAlign = HorizontalAlignment.Right;
            tbBlockSize.KeyPress += tbBlockSize_KeyPress;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(195, 8);
            label2.Name = "label2";
            label2.Size = new Size(79, 13);
            label2.TabIndex = 7;
            label2.Text = @"Размер блока";
            // 
            // cbMemType
            // 
            cbMemType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbMemType.FormattingEnabled = true;
            cbMemType.Items.AddRange(new object[] {"RAM", "Flush", "EPROM", "EPROM Ext"});
            cbMemType.Location = new Point(12, 24);
            cbMemType.Name = "cbMemType";
            cbMemType.Size = new Size(83, 21);
            cbMemType.TabIndex = 8;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(12, 8);
            label3.Name = "label3";
            label3.Size = new Size(66, 13);
            label3.TabIndex = 9;
            label3.Text = @"Тип памяти";
            // 
            // tbAdress
            // 
            tbAdress.Location = new Point(106, 24);
            tbAdress.Name = "tbAdress";
            tbAdress.Size = new Size(69, 20);
            tbAdress.TabIndex = 10;
            tbAdress.TextAlign = HorizontalAlignment.Right;
            tbAdress.KeyPress += tbBlockSize_KeyPress;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(103, 8);
            label4.Name = "label4";
            label4.Size = new Size(62, 13);
            label4.TabIndex = 11;
            label4.Text = @"Нач. адрес";
            // 
            // bSave
            // 
            bSave.Location = new Point(232, 118);
            bSave.Name = "bSave";
            bSave.Size = new Size(75, 23);
            bSave.TabIndex = 13;
            bSave.Text = @"Сохранить";
            bSave.UseVisualStyleBackColor = true;
            bSave.Visible = false;
            bSave.Click += bSave_Click;
            // 
            // lByteCount
            // 
            lByteCount.AutoSize = true;
            lByteCount.Location = new Point(292, 8);
            lByteCount.Name = "lByteCount";
            lByteCount.Size = new Size(150, 13);
            lByteCount.TabIndex = 15;
            lByteCount.Text = @"Количество байт для чтения";
            // 
            // tbByteCount
            // 
            tbByteCount.Location = new Point(295, 24);
            tbByteCount.Name = "tbByteCount";
            tbByteCount.Size = new Size(76, 20);
            tbByteCount.TabIndex = 14;
            tbByteCount.TextAlign = HorizontalAlignment.Right;
            tbByteCount.KeyPress += tbBlockSize_KeyPress;
            // 
            // bView
            // 
            bView.Location = new Point(151, 118);
            bView.Name = "bView";
            bView.Size = new Size(75, 23);
            bView.TabIndex = 16;
            bView.Text = @"Просмотр";
            bView.UseVisualStyleBackColor = true;
            bView.Visible = false;
            bView.Click += bView_Click;
            // 
            // saveFileDialog
            // 
            saveFileDialog.DefaultExt = "*.bin";
            saveFileDialog.Filter = @"bin-файлы|*.bin|Все файлы|*.*";
            // 
            // bCPU
            // 
            bCPU.Location = new Point(467, 21);
            bCPU.Name = "bCPU";
            bCPU.Size = new Size(25, 23);
            bCPU.TabIndex = 17;
            bCPU.Text = @"...";
            toolTip1.SetToolTip(bCPU, @"Проверка имени CPU");
            bCPU.UseVisualStyleBackColor = true;
            bCPU.Visible = false;
            bCPU.Click += bCPU_Click;
            // 
            // message
            // 
            message.BackColor = SystemColors.Control;
            message.BorderStyle = BorderStyle.None;
            message.Location = new Point(198, 47);
            message.Name = "message";
            message.Size = new Size(294, 13);
            message.TabIndex = 18;
            message.TextAlign = HorizontalAlignment.Right;
            message.Visible = false;
            message.WordWrap = false;
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new ToolStripItem[] {mFirmware});
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(504, 24);
            menuStrip1.TabIndex = 19;
            menuStrip1.Text = "menuStrip1";
            menuStrip1.Visible = false;
            // 
            // mFirmware
            // 
            mFirmware.Name = "mFirmware";
            mFirmware.ShortcutKeys = Keys.F5;
            mFirmware.ShowShortcutKeys = false;
            mFirmware.Size = new Size(125, 20);
            mFirmware.Text = "toolStripMenuItem1";
            mFirmware.Click += bStart_Click;
            // 
            // BinLoader
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bClose;
            ClientSize = new Size(504, 144);
            Controls.Add(message);
            Controls.Add(bCPU);
            Controls.Add(bView);
            Controls.Add(lByteCount);
            Controls.Add(tbByteCount);
            Controls.Add(bSave);
            Controls.Add(label4);
            Controls.Add(tbAdress);
            Controls.Add(label3);
            Controls.Add(cbMemType);
            Controls.Add(label2);
            Controls.Add(tbBlockSize);
            Controls.Add(bClose);
            Controls.Add(bStart);
            Controls.Add(lFileName);
            Controls.Add(tbFileName);
            Controls.Add(progress);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            Name = "BinLoader";
            StartPosition = FormStartPosition.Manual;
            Text = "BinLoader";
            FormClosing += BinLoader_FormClosing;
            Load += BinLoader_Load;
            LocationChanged += BinLoader_LocationChanged;
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

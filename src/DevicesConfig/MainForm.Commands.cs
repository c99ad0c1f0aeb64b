/*
 * Drives the device side of the configuration form. Choosing a device type loads its XML
 * description, whose Settings fix the address length, protocol, version command code and broadcast
 * address, and whose Version elements become the variants in cbVersion. Picking a variant fills
 * the command tree and the queue list, and every change of selection refills the parameters grid
 * from the current command's image. Execute runs one command or a whole queue through
 * ExecuteCommand: it builds the request from the send structure with FillCommand and BlockComm,
 * writes it, reads the answer and splits it with ParseAnswer by the receive structure. Read data
 * becomes the EPROM image of the command and of every command sharing its block, and the answer's
 * address (DDreceive) can be taken over as the request address.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Dravonex.Protocols;

namespace DevicesConfig
{
    /// <summary>
    /// Work with the chosen device: its description, command tree and queues, the execution of a
    /// command from its send and receive structures, the parameters and the addresses.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// Version elements of the loaded description, in document order; cbVersion's selected
        /// index indexes this list, so both are always rebuilt together.
        /// </summary>
        private List<XElement> DeviceVersions = new List<XElement>();
        /// <summary>Hex code of the device's version command (Settings@SoftVerCode).</summary>
        private string SoftVerCode = "0A";
        /// <summary>The device's broadcast address (Settings@Broadband), -1 = all ones.</summary>
        private long Broadband = -1;
        /// <summary>
        /// Set by the stop button and polled by Execute's loops; Execute resets it at the start of
        /// each run.
        /// </summary>
        private bool stopExecute;

        #region Device type, variant, commands and queues

        private void DeviceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both lists are cleared before the early return, so a cleared selection leaves no
            // stale variants behind.
            DeviceVersions.Clear();
            cbVersion.Items.Clear();
            if (DeviceType.SelectedIndex < 0) return;
            // The description path is built from the program folder, the data path and the file of
            // the selected Devices entry; a missing file, or a document without a root element,
            // throws here.
            XElement root = XDocument.Load(EXEPath + sDataPath + "\\" + Devices[DeviceType.SelectedIndex].file).Element("root");
            XElement settings = root.Element("Settings") ?? new XElement("Settings");
            byte len;
            // An address attribute that is missing, not a number or zero gives an address length
            // of one byte.
            DeviceSets.AddressLen = byte.TryParse((string)settings.Attribute("address"), out len) && len > 0 ? len : (byte)1;
            if (settings.Attribute("protocol") != null)
                SetProtocol(DeviceWork.GetProtokol(settings.Attribute("protocol").Value));
            SoftVerCode = (string)settings.Attribute("SoftVerCode") ?? "0A";
            // Broadband is parsed with long.Parse, so a non-numeric attribute throws; without the
            // attribute, -1 makes button2 fall back to the all-ones address.
            Broadband = settings.Attribute("Broadband") != null ? long.Parse(settings.Attribute("Broadband").Value) : -1;
            DeviceVersions = root.Elements("Version").ToList();
            for (int i = 0; i < DeviceVersions.Count; i++)
                cbVersion.Items.Add("Вариант " + (i + 1));
            // Selecting the first variant raises cbVersion_SelectedIndexChanged, which loads that
            // variant's commands and queues.
            if (cbVersion.Items.Count > 0) cbVersion.SelectedIndex = 0;
            // Shows the request address using the address length just read.
            ShowDD(true);
        }

        private void cbVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Everything that came from the previous variant is cleared before the guard, so an
            // empty variant list leaves an empty tree, queue list and grid.
            DeviceCommands.Clear();
            tvCommands.Nodes.Clear();
            cbQueues.Items.Clear();
            lvQueueComms.Items.Clear();
            ParametersGrid.Rows.Clear();
            if (cbVersion.SelectedIndex < 0) return;
            XElement version = DeviceVersions[cbVersion.SelectedIndex];
            if (version.Element("Commands") != null)
                LoadCommands(version.Element("Commands"), null);
            tvCommands.ExpandAll();
            XElement queues = version.Element("CommandQueues");
            if (queues != null)
                foreach (XElement q in queues.Elements("Queue"))
                    cbQueues.Items.Add(q.Attribute("name").Value);
            // The CommandQueues element, possibly null, is kept in the Tag so
            // cbQueues_SelectedIndexChanged can find a queue by the selected index; this works
            // because the items were added in the same order as the Queue elements.
            cbQueues.Tag = queues;
            if (cbQueues.Items.Count > 0) cbQueues.SelectedIndex = 0;
        }

        private void cbQueues_SelectedIndexChanged(object sender, EventArgs e)
        {
            lvQueueComms.Items.Clear();
            if (cbQueues.SelectedIndex < 0) return;
            // Tag is non-null here because queue items only exist when a CommandQueues element was
            // found.
            XElement queue = ((XElement)cbQueues.Tag).Elements("Queue").ElementAt(cbQueues.SelectedIndex);
            // The commands attribute is a space-separated list of command IDs. Repeated spaces are
            // dropped, and an ID with no command in DeviceCommands is skipped silently: "3 7 12"
            // lists three items only when all three IDs exist.
            foreach (string id in queue.Attribute("commands").Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int cid = DeviceCommands.FindIndex(c => c.ID.ToString() == id);
                if (cid >= 0)
                    lvQueueComms.Items.Add(new ListViewItem(DeviceCommands[cid].Name) { Tag = cid });
            }
        }

        private void tvCommands_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Every change of what is shown (tree node, tab, queue item) refills the grid from the
            // current command's image, without loading defaults.
            FillGridFromEPROM(false);
        }

        private void tcExecute_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillGridFromEPROM(false);
        }

        private void lvQueueComms_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillGridFromEPROM(false);
        }

        private void lvQueueComms_SizeChanged(object sender, EventArgs e)
        {
            // Runs on every resize so the list's one column follows its width.
            if (lvQueueComms.Columns.Count > 0)
                lvQueueComms.Columns[0].Width = lvQueueComms.ClientSize.Width - 4;
        }

        /// <summary>An edit still open in the grid is taken before a tool button acts.</summary>
        private void tsComExec_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ParametersGrid.EndEdit();
        }

        #endregion

        #region Execution

        private void bExecute_Click(object sender, EventArgs e)
        {
            Execute();
        }

        private void tvCommands_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A node without a Tag does not start execution.
            if (tvCommands.SelectedNode != null && tvCommands.SelectedNode.Tag != null)
                Execute();
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 with no modifier starts execution; Handled keeps the key from reaching the
            // focused control.
            if (e.KeyCode == Keys.F5 && e.Modifiers == Keys.None)
            {
                e.Handled = true;
                Execute();
            }
            else if (e.KeyData == mExpert.ShortcutKeys)
            {
                e.Handled = true;
                mExpert_Click(mExpert, e);
            }
        }

        private void bStopExecute_Click(object sender, EventArgs e)
        {
            stopExecute = true;
        }

        /// <summary>
        /// Executes the selected command, or on the queue tab every command of the queue, and
        /// repeats with the delay while repetition is on and nobody stopped it.
        /// </summary>
        private void Execute()
        {
            // An enabled stop button means a run is already going. Because the waits below call
            // Application.DoEvents, a second trigger such as F5 or a double click can arrive
            // during a run, and it is ignored here.
            if (bStopExecute.Enabled) return;
            stopExecute = false;
            bStopExecute.Enabled = true;
            bCommandExecute.Enabled = false;
            try
            {
                do
                {
                    // Tab index 1 is the queue tab; on any other tab the current command runs, if
                    // there is one.
                    if (tcExecute.SelectedIndex == 1)
                    {
                        // All status images are cleared first, so a queue pass shows only that
                        // pass's results.
                        foreach (ListViewItem item in lvQueueComms.Items)
                            item.ImageIndex = -1;
                        foreach (ListViewItem item in lvQueueComms.Items)
                        {
                            // A stop breaks out between commands; the command already running
                            // finishes.
                            if (stopExecute) break;
                            item.Selected = true;
                            // Image 0 marks a command that succeeded and image 1 one that failed;
                            // a failure does not stop the rest of the queue.
                            item.ImageIndex = ExecuteCommand((int)item.Tag) ? 0 : 1;
                        }
                    }
                    else if (GetCurrentCommandID() >= 0)
                    {
                        ExecuteCommand(GetCurrentCommandID());
                    }
                    // Without repetition the loop runs once. A [Repeat] token in a send structure
                    // sets repeatCommand, which keeps the loop going just as the check box does.
                    if (!cbRepeatExec.Checked && !repeatCommand) break;
                    // The delay is waited out in 10 ms slices while messages are pumped, so the
                    // stop button stays clickable and ends the wait within about one slice; with
                    // RepDelay at 1000 this is about 100 sleeps.
                    for (var wait = System.Diagnostics.Stopwatch.StartNew(); wait.ElapsedMilliseconds < RepDelay.Value && !stopExecute;)
                    {
                        Thread.Sleep(10);
                        Application.DoEvents();
                    }
                } while (!stopExecute);
            }
            finally
            {
                // The finally restores the buttons and clears the repeat flag even when a command
                // throws, so the next Execute starts from a stopped state.
                repeatCommand = false;
                bStopExecute.Enabled = false;
                bCommandExecute.Enabled = true;
            }
        }

        /// <summary>The device's protocol on the line; a variable one goes as BIN.</summary>
        private ProtokolType LineProtokol
        {
            get { return DeviceSets.Protokol == ProtokolType.Variable ? ProtokolType.BIN : DeviceSets.Protokol; }
        }

        /// <summary>Set by a [Repeat] token: the command is repeated until it is stopped.</summary>
        private bool repeatCommand;

        /// <summary>
        /// Sends a command built from its send structure, reads and parses the answer by its
        /// receive structure and opens the screen a token of the command asks for.
        /// </summary>
        internal bool ExecuteCommand(int cid)
        {
            // The upper-cased copies are used only to look for tokens; FillCommand still gets the
            // original structure text.
            DeviceCommand dc = DeviceCommands[cid];
            string send = dc.StructSend.ToUpper(), receive = dc.StructReceive.ToUpper();
            // A bin loader token replaces the whole exchange with the BinLoader screen, which
            // always counts as success; [BINLOADERREAD] in either structure opens it for reading.
            if (send.Contains("[BINLOADER") || receive.Contains("[BINLOADER"))
                return OpenBinLoader(dc, send.Contains("[BINLOADERREAD]") || receive.Contains("[BINLOADERREAD]"));
            // [CONFIRM] asks first; any answer other than Yes cancels the command, and it counts
            // as failed.
            if (send.Contains("[CONFIRM]") && MessageBox.Show("Выполнить команду \"" + dc.Name + "\"?", "Подтверждение",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            // repeatCommand is cleared only in Execute's finally, so a command with [Repeat] keeps
            // the run looping until it is stopped.
            if (send.Contains("[REPEAT]")) repeatCommand = true;
            // With routing on, the route is opened unless RouteWasOpen is already set, and a
            // failure to open fails the command. This return comes before the try, so the finally
            // does not run on it.
            if (UseRoute.Checked && !RouteWasOpen && !OpeningRoute()) return false;
            try
            {
                byte[] newPass;
                // A null request means the user cancelled an input prompt or an entered number was
                // rejected.
                byte[] request = CreateCommand(dc, out newPass);
                if (request == null) return false;
                ProtokolType protokol = LineProtokol;
                // The same value 170 is given to WritingComm here and to ReadingAnswer below.
                if (!WritingComm(request, protokol, false, false, 170)) return false;
                InputCommand rcv = new InputCommand();
                // The receive structure is parsed before reading so that a Pause element can delay
                // the read.
                FillCommand(ref rcv, dc.StructReceive.Trim());
                InputCommand.CommandElement pause = rcv.FindElementById("Pause");
                // The Pause element's length is the sleep in milliseconds: [Pause:200] waits 200
                // ms before the answer is read.
                if (pause != null) Thread.Sleep(pause.Length);
                IDravonexProtocol answer = ReadingAnswer(WaitTimeout, protokol, DeviceSets.AddressLen, 170);
                // An empty answer, or one that failed to load, counts as failure without a status
                // message here.
                if (answer.FullBytes.Length == 0 || answer.ErrorOnLoad)
                    return false;
                // A nonzero code is a device error. Its text comes from the command's Errors
                // table, or else the code is shown in two hex digits, so code 5 gives "ошибка 05".
                if (answer.Code != 0)
                {
                    string text;
                    string error = dc.Name + ": " + (dc.Errors.TryGetValue(answer.Code, out text) ? text : "ошибка " + answer.Code.ToString("X2"));
                    // After an error the command's read command shows what the device holds.
                    int read = DeviceCommands.FindIndex(c => c.ID == dc.Read);
                    // The read command is skipped when it is this same command, so a failing
                    // command cannot call itself again. Its own result is ignored, and the error
                    // status is written after it so that the error stays the last message.
                    if (dc.Read != 0 && read >= 0 && read != cid) ExecuteCommand(read);
                    WriteStatus(error, StatusType.Error);
                    return false;
                }
                byte[] data;
                if (!ParseAnswer(answer, rcv, protokol, out data))
                {
                    WriteStatus(dc.Name + ": неверный формат ответа", StatusType.Error);
                    return false;
                }
                ShowDD(false);
                // The new password is adopted only after the device accepted the command and the
                // answer parsed.
                if (newPass != null) Password = DeviceWork.BytesToHexString(newPass);
                if (dc.Data != null && data != null)
                {
                    // The answer data is cut or zero-padded to the block length: 10 bytes read
                    // into a 16-byte block leave six trailing zero bytes.
                    byte[] image = data.Take(dc.Data.Length).ToArray();
                    Array.Resize(ref image, dc.Data.Length);
                    dc.Data.EPROM = new BitArray(image);
                    // A command sharing the block sees what was read.
                    foreach (DeviceCommand other in DeviceCommands.Where(c => c.Data != null && c.Data.ID == dc.Data.ID))
                        other.Data.EPROM = new BitArray(dc.Data.EPROM);
                    // The grid is refilled only when the executed command is the one on display.
                    if (GetCurrentCommandID() == cid) FillGridFromEPROM(false);
                }
                WriteStatus(dc.Name + ": выполнено", StatusType.Ok);
                // Receive and send are joined, so a token in either structure opens its screen.
                // The screen gets the parsed data, or the answer's raw data when no Data element
                // was parsed.
                OpenAnswerScreen(receive + send, data ?? answer.Data);
                return true;
            }
            finally
            {
                // The route is closed whenever RouteWasOpen is set after the exchange, on every
                // return inside the try and on exceptions.
                if (UseRoute.Checked && RouteWasOpen) ClosingRoute();
            }
        }

        /// <summary>Opens the screen that a token of the command asks for, with the answer's data.</summary>
        private void OpenAnswerScreen(string structure, byte[] data)
        {
            // The tokens are tested in this order and only the first match opens a screen.
            if (structure.Contains("[ROUTERMA]"))
                using (var screen = new RouteRMA(data)) screen.ShowDialog(this);
            else if (structure.Contains("[ROUTEVIEW]"))
            {
                bool ok;
                // The dialog is shown only when the RouteView constructor reports through ok that
                // it can be shown; otherwise it is disposed without being shown.
                using (var view = new RouteView(data, out ok))
                    if (ok) view.ShowDialog(this);
            }
            else if (structure.Contains("[NETPLC]"))
                using (var screen = new NetPLC(data)) screen.ShowDialog(this);
            else if (structure.Contains("[SENSORKEY]"))
            {
                using (var lamps = new LampConfig(data, UseRoute.Checked ? CurrentRoute : null))
                    if (!lamps.IsDisposed) lamps.ShowDialog(this);
            }
            else if (structure.Contains("[BIN2LOADER]"))
                using (var screen = new Bin2Loader(data)) screen.ShowDialog(this);
            else if (structure.Contains("[LOADEREU]"))
                using (var screen = new BootLoaderEU()) screen.ShowDialog(this);
            else if (structure.Contains("[REMOTELOADERTLT]"))
                using (var screen = new BootLoaderTLT(true) { mainForm = this }) screen.ShowDialog(this);
            else if (structure.Contains("[LOADERTLT]"))
                using (var screen = new BootLoaderTLT(data) { mainForm = this }) screen.ShowDialog(this);
            else if (structure.Contains("[SIGNAL]") || structure.Contains("[LOADER]"))
                WriteStatus("Это окно не входит в программу", StatusType.Warning);
        }

        private bool OpenBinLoader(DeviceCommand dc, bool read)
        {
            // The read side is built from the receive structure and the write side from the send
            // structure, each split by FillCommand.
            InputCommand commRead = new InputCommand(), commWrite = new InputCommand();
            FillCommand(ref commRead, dc.StructReceive.Trim());
            FillCommand(ref commWrite, dc.StructSend.Trim());
            using (var screen = new BinLoader(commRead, commWrite, read) { DevCom = dc }) screen.ShowDialog(this);
            return true;
        }

        /// <summary>
        /// Builds the bytes of a command from its send structure; null when the user cancelled an
        /// input. A new password the command carries is handed back.
        /// </summary>
        internal byte[] CreateCommand(DeviceCommand dc, out byte[] newPass)
        {
            newPass = null;
            InputCommand command = new InputCommand();
            FillCommand(ref command, dc.StructSend.Trim());
            // EvaluateLength is shared with BlockComm and tracks packet lengths by element index,
            // so it must start empty for each command.
            EvaluateLength.Clear();
            // Elements are filled in index order, so a sum or length sees the bytes of the
            // elements before it; unnamed elements, including the empty element 0, are skipped.
            for (int i = 0; i < command.Length; i++)
                if (!string.IsNullOrEmpty(command.IdByIndex(i)) && !BlockComm(i, ref command, dc, ref newPass))
                    return null;
            byte[] result = new byte[0];
            // The request is the bytes of all elements joined in element order.
            for (int j = 0; j < command.Length; j++)
                result = result.Concat(command.ValElelementByIndex(j)).ToArray();
            return result;
        }

        /// <summary>
        /// Splits a structure into the elements of an InputCommand: element 0 is empty, each [Name]
        /// is an element and [Name[A][B]] a group covering A and B, placed after them; ":n" gives
        /// the length and "+n" the summand.
        /// </summary>
        public static void FillCommand(ref InputCommand command, string structSend)
        {
            // names holds the token being read at each nesting level, and groups records whether
            // that level became a group when a nested [ appeared.
            var names = new Stack<StringBuilder>();
            var groups = new Stack<bool>();
            // Element 0 is an empty placeholder, so real tokens start at index 1.
            command.AddElement("", new byte[0]);
            foreach (char c in structSend)
            {
                if (c == '[')
                {
                    // A [ inside an open token turns that token into a group: OpenElement starts
                    // it, and the flag flips so the token's name stops collecting characters. The
                    // group's name is therefore the text before its first member, so
                    // "[Name[A][B]]" gives a group named Name.
                    if (names.Count > 0 && !groups.Peek())
                    {
                        command.OpenElement();
                        groups.Pop();
                        groups.Push(true);
                    }
                    names.Push(new StringBuilder());
                    groups.Push(false);
                }
                else if (c == ']' && names.Count > 0)
                {
                    int length, summand;
                    string id = SplitName(names.Pop().ToString(), out length, out summand);
                    // A group is closed with CloseElement, which places it after its members; a
                    // plain token becomes a new element carrying its length and summand, so
                    // "[Data:16]" gives Data with length 16.
                    if (groups.Pop())
                        command.CloseElement(id, length, summand);
                    else
                    {
                        command.AddElement(id, new byte[0]);
                        InputCommand.CommandElement element = command.FindElementByIndex(command.Length - 1);
                        element.Length = length;
                        element.Summand = summand;
                    }
                }
                else if (names.Count > 0 && !groups.Peek() && c != ' ')
                    names.Peek().Append(c);
            }
        }

        private static string SplitName(string name, out int length, out int summand)
        {
            length = summand = 0;
            // A number after + is the summand and one after : is the length; a part that does not
            // parse stays 0, so "Len+1" gives summand 1 and length 0.
            int plus = name.IndexOf('+'), colon = name.IndexOf(':');
            if (plus >= 0) int.TryParse(name.Substring(plus + 1), out summand);
            if (colon >= 0) int.TryParse(name.Substring(colon + 1), out length);
            // The name ends at the earlier of the two marks, or runs to the end when neither is
            // present.
            int cut = new[] { plus, colon, name.Length }.Where(i => i >= 0).Min();
            return name.Substring(0, cut);
        }

        /// <summary>Fills element index of a command from its token.</summary>
        private bool BlockComm(int index, ref InputCommand Command, DeviceCommand DevCom, ref byte[] newPass)
        {
            // Tokens are matched case-insensitively; DD and ADRESS both give the request address.
            string id = Command.IdByIndex(index).ToUpper();
            InputCommand.CommandElement element = Command.FindElementByIndex(index);
            byte[] bytes = new byte[0];
            switch (id)
            {
                case "DD":
                case "ADRESS":
                    bytes = DeviceSets.DD;
                    break;
                case "SS":
                    bytes = DeviceSets.SS;
                    break;
                case "CODE":
                    bytes = DeviceWork.HexStringToBytes(DevCom.Code);
                    break;
                case "LEN":
                {
                    // The data length (the block's when Data comes later) plus the Len field itself.
                    int length = Command.FindElementById("Data") != null ? Command.FindElementById("Data").Element.Length : 0;
                    if (length == 0 && DevCom.Data != null) length = DevCom.Data.Length;
                    length += Math.Max(1, element.Length) + element.Summand;
                    bytes = BitConverter.GetBytes(length).Take(Math.Max(1, element.Length)).ToArray();
                    break;
                }
                case "DATA":
                    // The shown command's block comes from the grid, another's from its image.
                    if (DevCom.Data == null) break;
                    // CreateEprom reads the grid, so values shown there go out even if the image
                    // was not updated.
                    bytes = GetCurrentCommandID() >= 0 && DeviceCommands[GetCurrentCommandID()] == DevCom ? CreateEprom()
                        : ParametersDataGridView.BitArrayToBytes(DevCom.Data.EPROM);
                    break;
                case "CS":
                    // The sum is taken over the bytes ValContainsElement returns for this element,
                    // which are already filled because elements are handled in index order; ~CS is
                    // the bitwise complement of CS.
                    bytes = new[] { DeviceWork.CS1byte(Command.ValContainsElement(index)) };
                    break;
                case "~CS":
                    bytes = new[] { (byte)~DeviceWork.CS1byte(Command.ValContainsElement(index)) };
                    break;
                case "CRC":
                    bytes = new[] { DeviceWork.CRC(Command.ValContainsElement(index)) };
                    break;
                case "CRC0":
                    bytes = new[] { DeviceWork.CRC0(Command.ValContainsElement(index)) };
                    break;
                case "CRC8":
                    bytes = new[] { DeviceWork.CRC8(Command.ValContainsElement(index)) };
                    break;
                case "PASS":
                    bytes = DeviceWork.HexStringToBytes(Password);
                    break;
                case "NEWPASS":
                {
                    using (var form = new PasswordForm("") { Text = "Новый пароль" })
                    {
                        // Cancelling the dialog cancels the whole command. The entered hex becomes
                        // both the element's bytes and newPass, which ExecuteCommand adopts only
                        // after success.
                        if (form.ShowDialog(this) != DialogResult.OK) return false;
                        bytes = newPass = DeviceWork.HexStringToBytes(form.Password);
                    }
                    break;
                }
                case "INPUTINT":
                {
                    long value;
                    string text = InputBox("Введите число", DevCom.Name);
                    // A closed InputBox returns null and cancels the command; text that is not a
                    // number is reported and cancels it too.
                    if (text == null) return false;
                    if (!long.TryParse(text, out value))
                    {
                        WriteStatus(DevCom.Name + ": \"" + text + "\" не число, команда не отправлена", StatusType.Error);
                        return false;
                    }
                    // The number is sent as the first bytes BitConverter yields for it, as many as
                    // the element length and at least one; on a little-endian machine [InputInt:2]
                    // with 300 gives 2C 01.
                    bytes = BitConverter.GetBytes(value).Take(Math.Max(1, element.Length)).ToArray();
                    break;
                }
                case "PACKETID":
                    bytes = new byte[] { 170 };
                    break;
                case "PACKETLEN":
                    // A packet length applies only to a group. It is registered in EvaluateLength
                    // so that members filled later add to it, and it starts from the total length
                    // of the members already filled.
                    if (element.Contains.Length != 0)
                    {
                        EvaluateLength.Add(new EvalLen(element.Contains, index));
                        InputCommand filled = Command;
                        long sum = element.Contains.Where(i => i < index).Sum(i => (long)filled.ValElelementByIndex(i).Length);
                        bytes = BitConverter.GetBytes(sum).Take(Math.Max(1, element.Length)).ToArray();
                    }
                    break;
                default:
                    // Any other token written as hex is sent literally, so [0A] gives the single
                    // byte 0x0A; an unknown word gives no bytes.
                    if (id.Length > 0 && CommandStructure.isHex(id, false))
                        bytes = DeviceWork.HexStringToBytes(id);
                    break;
            }
            Command.AddByteToElement(index, bytes);
            // Each packet length that covers this element grows by its bytes.
            for (int n = 0; n < EvaluateLength.Count; n++)
                if (EvaluateLength[n].Contains.Contains(index))
                {
                    EvalLen len = EvaluateLength[n];
                    len.Length += bytes.Length;
                    EvaluateLength[n] = len;
                    Command.AddBytesToElement(len.index, len.Length);
                }
            return true;
        }

        /// <summary>
        /// Takes an answer apart by the receive structure: the address (DDreceive), the code, the
        /// lengths, the data and the sums, which are checked. False when the answer does not fit.
        /// </summary>
        internal static bool ParseAnswer(IDravonexProtocol answer, InputCommand rcv, ProtokolType protokol, out byte[] data)
        {
            data = null;
            // A BIN2 answer's data is taken as the protocol already delivered it, without applying
            // the structure.
            if (protokol == ProtokolType.BIN2)
            {
                data = answer.Data;
                return true;
            }
            byte[] body = answer.FullBytes;
            // For BIN the last byte is dropped, and for ПКУ the first and the last, before the
            // structure is laid over the rest; the removed bytes are not checked here.
            if (protokol == ProtokolType.BIN) body = body.Take(body.Length - 1).ToArray();
            if (protokol == ProtokolType.ПКУ) body = body.Skip(1).Take(body.Length - 2).ToArray();
            int al = DeviceSets.AddressLen;
            var sizes = new int[rcv.Length];
            for (int i = 0; i < rcv.Length; i++)
            {
                InputCommand.CommandElement el = rcv.FindElementByIndex(i);
                // Group elements keep size 0 and are skipped, unless they are a length or a sum,
                // which take bytes of their own.
                if (el.Contains.Length > 0 && el.Id.ToUpper() != "LEN" && el.Id.ToUpper() != "PACKETLEN" && !IsSum(el.Id)) continue;
                switch (el.Id.ToUpper())
                {
                    case "DD": case "SS": case "ADRESS": sizes[i] = al; break;
                    case "CODE": case "PACKETID": sizes[i] = 1; break;
                    case "LEN": case "PACKETLEN": sizes[i] = Math.Max(1, el.Length); break;
                    // A Data element without a length is marked -1 and later gets whatever the
                    // sized elements leave: a 12-byte body with a one-byte address, one code byte
                    // and one CS byte leaves 9 data bytes.
                    case "DATA": sizes[i] = el.Length > 0 ? el.Length : -1; break;
                    default:
                        // A sum takes one byte, a hex literal half its digit count, and anything
                        // else none.
                        sizes[i] = IsSum(el.Id) ? 1 : el.Id.Length > 0 && CommandStructure.isHex(el.Id, false) ? el.Id.Length / 2 : 0;
                        break;
                }
            }
            int rest = body.Length - sizes.Where(s => s > 0).Sum();
            // An answer too short for the sized elements fails.
            if (rest < 0) return false;
            int pos = 0;
            for (int i = 0; i < rcv.Length; i++)
            {
                int size = sizes[i] < 0 ? rest : sizes[i];
                // Take clips at the end of the body, so parts past it come out short or empty, and
                // bytes after the last element are ignored.
                byte[] part = body.Skip(pos).Take(size).ToArray();
                pos += size;
                rcv.AddByteToElement(i, part);
                string id = rcv.IdByIndex(i).ToUpper();
                // The answer's SS part becomes DDreceive, the address shown for the answering
                // device.
                if (id == "SS") DDreceive = part;
                if (id == "DATA") data = part;
                // A one-byte sum must equal the sum recomputed over the covered elements already
                // filled; a sum part that came out empty is not checked.
                if (IsSum(id) && part.Length == 1 && part[0] != Sum(id, rcv.ValContainsElement(i))) return false;
            }
            return true;
        }

        private static bool IsSum(string id)
        {
            return new[] { "CS", "~CS", "CRC", "CRC0", "CRC8" }.Contains(id.ToUpper());
        }

        private static byte Sum(string id, byte[] bytes)
        {
            switch (id.ToUpper())
            {
                case "CS": return DeviceWork.CS1byte(bytes);
                case "~CS": return (byte)~DeviceWork.CS1byte(bytes);
                case "CRC": return DeviceWork.CRC(bytes);
                case "CRC0": return DeviceWork.CRC0(bytes);
                default: return DeviceWork.CRC8(bytes);
            }
        }

        private string InputBox(string prompt, string title)
        {
            // A small modal prompt: Enter presses OK through AcceptButton, and closing the window
            // any other way returns null.
            using (var form = new Form { Text = title, ClientSize = new Size(260, 80), FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                var box = new TextBox { Location = new Point(10, 28), Width = 240 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(175, 54) };
                form.Controls.AddRange(new Control[] { new Label { Text = prompt, Location = new Point(10, 8), AutoSize = true }, box, ok });
                form.AcceptButton = ok;
                return form.ShowDialog(this) == DialogResult.OK ? box.Text : null;
            }
        }

        /// <summary>
        /// Reads the device's software version with its version command and selects the command
        /// variant whose ver list holds it.
        /// </summary>
        internal void ReadVer(bool select, out string version)
        {
            // version stays empty on any failure, and bFind_Click reads that as no answer.
            version = "";
            ProtokolType protokol = LineProtokol;
            // The transaction id is incremented before use, and ReadingAnswer waits for the same
            // id.
            if (!WritingComm(DeviceWork.HexStringToBytes(SoftVerCode), protokol, false, true, ++DeviceSets.TransactionId)) return;
            IDravonexProtocol answer = ReadingAnswer(WaitTimeout, protokol, DeviceSets.AddressLen, DeviceSets.TransactionId);
            if (answer.FullBytes.Length == 0 || answer.ErrorOnLoad || answer.Code != 0) return;
            // The answer's source address becomes DDreceive, cut to the address length; on a
            // little-endian machine, source 0x1234 with a two-byte address gives 34 12.
            DDreceive = BitConverter.GetBytes(answer.SourceAddress).Take(DeviceSets.AddressLen).ToArray();
            // Bytes below 32 are dropped before the data is read as ASCII, and the surrounding
            // spaces are then trimmed.
            version = Encoding.ASCII.GetString(answer.Data.Where(b => b >= 32).ToArray()).Trim();
            if (!select) return;
            string ver = version;
            // A variant matches when any of its trimmed ver elements equals the version exactly;
            // the first match wins.
            int found = DeviceVersions.FindIndex(v => v.Elements("ver").Any(x => x.Value.Trim() == ver));
            if (found >= 0)
            {
                // Setting the index reloads that variant's commands and queues.
                cbVersion.SelectedIndex = found;
                WriteStatus("Версия " + version + ": " + cbVersion.Text, StatusType.Ok);
            }
            else
                WriteStatus("Версия " + version + " не описана", StatusType.Warning);
        }

        private void bReadVersion_Click(object sender, EventArgs e)
        {
            string version;
            ReadVer(true, out version);
        }

        #endregion

        #region Parameters

        private void bFillDefaultEprom_Click(object sender, EventArgs e)
        {
            FillGridFromEPROM(true);
        }

        private void mExtendMode_Click(object sender, EventArgs e)
        {
            FillGridFromEPROM(false);
        }

        /// <summary>A changed value goes into the command's image at once.</summary>
        private void ParametersGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int cid = GetCurrentCommandID();
            if (cid < 0 || DeviceCommands[cid].Data == null) return;
            // The whole block is rebuilt from the grid, so the image follows every edit.
            DeviceCommands[cid].Data.EPROM = new BitArray(CreateEprom());
        }

        internal void TimeVisibleControls(bool visible)
        {
            sepTime1.Visible = lTimeZone.Visible = cbTimeZone.Visible = sepTime2.Visible = lTime2.Visible = cbUseSysTime.Visible = visible;
        }

        private void mLoadEprom_Click(object sender, EventArgs e)
        {
            int cid = GetCurrentCommandID();
            if (cid < 0 || DeviceCommands[cid].Data == null) return;
            openFileDialog.Title = "Выберите файл параметров";
            openFileDialog.Filter = "Параметры (*.bin)|*.bin|Все файлы|*.*";
            if (openFileDialog.ShowDialog(this) != DialogResult.OK) return;
            byte[] image = File.ReadAllBytes(openFileDialog.FileName);
            // A file that is shorter or longer than the block is zero-padded or cut to the block
            // length.
            Array.Resize(ref image, DeviceCommands[cid].Data.Length);
            DeviceCommands[cid].Data.EPROM = new BitArray(image);
            FillGridFromEPROM(false);
        }

        private void mSaveEprom_Click(object sender, EventArgs e)
        {
            if (GetCurrentCommandID() < 0) return;
            saveFileDialog.Filter = "Параметры (*.bin)|*.bin|Все файлы|*.*";
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                File.WriteAllBytes(saveFileDialog.FileName, CreateEprom());
        }

        #endregion

        #region Device address and password

        /// <summary>Shows the request's address and the answer's address, decimal or hex.</summary>
        internal void ShowDD(bool send)
        {
            // In hex the address bytes are shown highest first. In decimal, an ID too large for
            // the address length leaves the box empty, for example 300 with a one-byte address,
            // since 300 ≥ 256.
            if (send)
                tbDDsend.Text = cbDDinHex.Checked ? DeviceWork.BytesToHexString(DeviceSets.DD.Reverse().ToArray())
                    : DeviceSets.DeviceID >= Math.Pow(256, DeviceSets.AddressLen) ? "" : DeviceSets.DeviceID.ToString();
            // DDreceive is padded to eight bytes so ToUInt64 can read it; when it is empty,
            // nothing is shown.
            byte[] dd = DDreceive.Concat(new byte[8]).Take(8).ToArray();
            lDDreceive.Text = DDreceive.Length == 0 ? "" : cbDDinHex.Checked
                ? DeviceWork.BytesToHexString(DDreceive.Reverse().ToArray()) : BitConverter.ToUInt64(dd, 0).ToString();
        }

        private void tbDDsend_TextChanged(object sender, EventArgs e)
        {
            // An empty box is drawn gray.
            tbDDsend.ForeColor = tbDDsend.Text == "" ? Color.Gray : SystemColors.WindowText;
        }

        private void cbDDinHex_CheckedChanged(object sender, EventArgs e)
        {
            ShowDD(true);
        }

        /// <summary>The answer's address becomes the request's.</summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (DDreceive.Length == 0) return;
            // The answer address is read as at most eight bytes, and only its low 32 bits are kept
            // in DeviceID.
            DeviceSets.DeviceID = (uint)BitConverter.ToUInt64(DDreceive.Concat(new byte[8]).Take(8).ToArray(), 0);
            ShowDD(true);
        }

        /// <summary>The request goes to the broadcast address.</summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // The cast keeps the low 32 bits of Broadband.
            DeviceSets.DeviceID = Broadband >= 0 ? (uint)Broadband : 0xFFFFFFFF;
            ShowDD(true);
        }

        /// <summary>
        /// Finds the device on the line: the version command goes to the broadcast address and
        /// the address of the device that answers becomes the request's.
        /// </summary>
        private void bFind_Click(object sender, EventArgs e)
        {
            // The current address is kept so it can be restored when no device answers or the
            // answer carries no address.
            uint keep = DeviceSets.DeviceID;
            button2_Click(sender, e);
            // DDreceive is cleared first, so an address left from an earlier answer cannot pass
            // for this one.
            DDreceive = new byte[0];
            string version;
            ReadVer(false, out version);
            if (DDreceive.Length == 0 && version != "")
            {
                WriteStatus("Устройство ответило без адреса", StatusType.Warning);
                DeviceSets.DeviceID = keep;
            }
            else if (version == "")
                DeviceSets.DeviceID = keep;
            else
            {
                // button1_Click copies the answer's address into the request.
                button1_Click(sender, e);
                WriteStatus("Найдено устройство, версия " + version, StatusType.Ok);
            }
            ShowDD(true);
        }

        private void mDevicePassword_Click(object sender, EventArgs e)
        {
            using (var form = new PasswordForm(Password))
            {
                if (form.ShowDialog(this) != DialogResult.OK) return;
                // The password is stored trimmed, so one made only of spaces counts as none.
                Password = form.Password.Trim();
            }
            lPassEnabled.Text = Password == "" ? "Пароль не задан" : "Пароль задан";
            // Invalidate makes the label repaint; its Paint handler colours it red without a
            // password and green with one.
            lPassEnabled.Invalidate();
        }

        private void PassEnabled_Click(object sender, EventArgs e)
        {
            mDevicePassword_Click(sender, e);
        }

        private void PassEnabled_Paint(object sender, PaintEventArgs e)
        {
            lPassEnabled.ForeColor = Password == "" ? Color.Red : Color.Green;
        }

        #endregion
    }
}

/*
 * Edits a route settings object passed in by reference, and on apply turns it into the byte
 * sequences that open and close the route. The constructor loads route types and data structures
 * from an XML file in the data folder, then fills the hop list, the type list and the protocol
 * list from the current settings. Choosing a type enables the parameter grid and the route group
 * according to what that type's open command structure mentions. Applying copies the controls back
 * into the settings, builds the data block from the parameter grid, and runs CreateCommand on the
 * open and close commands, where BlockComm fills each element of the structure. Length elements
 * are tracked in the shared MainForm.EvaluateLength list, which CreateCommand clears before each
 * build.
 */
namespace DevicesConfig
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;

    public class RouteSet : Form
    {
        /// <summary>
        /// The same object the caller passed by ref, so edits made in bApply_Click reach the
        /// caller. It stays null when the XML file is missing.
        /// </summary>
        private readonly RouteSettings CurrentRoute;
        private IContainer components;
        private readonly bool inEdit;
        private int AdressLen;
        private readonly XDocument Params;
        /// <summary>
        /// Holds one entry per RouteType element, in the same order as the cbRouteType items, so a
        /// combo index also indexes this array.
        /// </summary>
        private readonly Route[] Routes = new Route[0];
        /// <summary>
        /// DataStruct entries from the DataList section, looked up by ID through SearchDataStruct.
        /// </summary>
        private readonly MainForm.DataStruct[] RouteDataList;
        private readonly string sDataPath;
        private readonly string xmlfile = "RouteTypes.xml";
        private Label label3;
        private Label label2;
        private MaskedTextBox RetrCount;
        public DataGridView Devices;
        private ToolStrip tsBottom;
        private ToolStripButton bClose;
        private ToolStripSeparator toolStripSeparator1;
        private GroupBox gbRoute;
        private ParametersDataGridView ParametersGrid;
        private ToolStripButton bApply;
        private ComboBox cbRouteType;
        private Label label1;
        private TextBox tbDD;
        private Label label4;
        private NumericUpDown RouteTimeout;
        public ComboBox Protocol;
        private Label label5;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn ParName;
        private DataGridViewTextBoxColumn ParValue;
        private DataGridViewTextBoxColumn Value;

        /// <summary>
        /// When the file is missing, only a message is shown, and the controls, CurrentRoute and
        /// Params stay empty. A null CurrRoute is replaced by default settings and passed back to
        /// the caller through ref.
        /// </summary>
        public RouteSet(ref RouteSettings CurrRoute)
        {
            this.InitializeComponent();
            this.sDataPath = MainForm.EXEPath + MainForm.sDataPath;
            if (!File.Exists(Path.Combine(this.sDataPath, this.xmlfile)))
            {
                MessageBox.Show("Не найден файл типов маршрутизации.");
            }
            else
            {
                this.Params = XDocument.Load(Path.Combine(this.sDataPath, this.xmlfile));
                if (CurrRoute == null)
                {
                    CurrRoute = new RouteSettings();
                }
                this.CurrentRoute = CurrRoute;
                // CurrentRoute must already be set here, because setting the text raises
                // tbDD_TextChanged, which writes the parsed id back into CurrentRoute.
                this.tbDD.Text = this.CurrentRoute.idDevice.ToString();
                this.RouteTimeout.Value = this.CurrentRoute.Timeout;
                // The hop count goes to RetrCount, whose "00" mask allows at most two digits.
                this.RetrCount.Text = this.CurrentRoute.Route.Length.ToString();
                for (int i = 0; i < this.CurrentRoute.Route.Length; i++)
                {
                    this.Devices.Rows.Add(this.CurrentRoute.Route[i].ToString());
                }
                // Single throws if root or RouteTypes is missing or repeated, so the file needs
                // exactly one of each.
                foreach (XElement el in this.Params.Elements("root").Single<XElement>().Elements("RouteTypes").Single<XElement>().Elements("RouteType"))
                {
                    this.cbRouteType.Items.Add(el.Attribute("name").Value);
                    this.Routes = this.Routes.Concat<Route>(new Route[] { new Route(el) }).ToArray<Route>();
                }
                XElement dataList = this.Params.Elements("root").Single<XElement>().Elements("DataList").Single<XElement>();
                this.RouteDataList = new MainForm.DataStruct[0];
                foreach (XElement dataStructElement in dataList.Elements("DataStruct"))
                {
                    MainForm.DataStruct dataStruct = new MainForm.DataStruct(dataStructElement);
                    this.RouteDataList = this.RouteDataList.Concat<MainForm.DataStruct>(new MainForm.DataStruct[] { dataStruct }).ToArray<MainForm.DataStruct>();
                }
                // Blocks Protocol_SelectedIndexChanged while the data source is bound and the
                // type selected, so neither overwrites the saved protocol.
                this.inEdit = true;
                this.Protocol.DataSource = Enum.GetValues(typeof(ProtokolType));
                // Setting the index runs cbRouteType_SelectedIndexChanged, which reads
                // CurrentRoute, RouteDataList and the Protocol items, so they must be ready first.
                // Type -1 leaves no type selected.
                this.cbRouteType.SelectedIndex = this.CurrentRoute.Type;
                this.Protocol.SelectedItem = this.CurrentRoute.Protokol;
                this.inEdit = false;
            }
        }

        /// <summary>
        /// Linear search that returns the first entry whose ID equals code. A code of 0 returns
        /// null without scanning, and so does a code with no match.
        /// </summary>
        public static MainForm.DataStruct SearchDataStruct(MainForm.DataStruct[] DatList, uint code)
        {
            if (code != 0)
            {
                foreach (MainForm.DataStruct dataStruct in DatList)
                {
                    if (code == dataStruct.ID)
                    {
                        return dataStruct;
                    }
                }
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter moves focus into the grid, and leaving RetrCount this way raises its Validated
        /// event, which resizes the grid.
        /// </summary>
        private void RetrCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.Devices.Focus();
            }
        }

        /// <summary>
        /// Grows or shrinks the grid at its end until the row count equals the typed number; empty
        /// text means zero rows. Example: with 3 rows, typing "5" appends two empty rows and typing
        /// "1" removes the last two.
        /// </summary>
        private void RetrCount_Validated(object sender, EventArgs e)
        {
            ushort rowCount = 0;
            if (this.RetrCount.Text != "")
            {
                rowCount = ushort.Parse(this.RetrCount.Text);
            }
            if (this.Devices.RowCount < rowCount)
            {
                while (this.Devices.RowCount < rowCount)
                {
                    this.Devices.Rows.Add();
                }
            }
            else if (this.Devices.RowCount > rowCount)
            {
                while (this.Devices.RowCount > rowCount)
                {
                    this.Devices.Rows.RemoveAt(this.Devices.RowCount - 1);
                }
            }
        }

        /// <summary>
        /// A cell whose text does not parse as uint, such as "abc" or "-4", is reset to 0. Null
        /// cells, such as freshly added rows, are left alone.
        /// </summary>
        private void Devices_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (this.Devices.Rows.Count != 0)
            {
                uint result = 0;
                if (this.Devices[e.ColumnIndex, e.RowIndex].Value != null)
                {
                    bool parsed = uint.TryParse(this.Devices[e.ColumnIndex, e.RowIndex].Value.ToString(), out result);
                    if (parsed && (result <= uint.MaxValue))
                    {
                        return;
                    }
                    this.Devices[e.ColumnIndex, e.RowIndex].Value = 0;
                }
            }
        }

        /// <summary>
        /// Collects the hop ids in row order and deletes rows whose cell is null, so index advances
        /// only when a row is kept. RetrCount is then set to the remaining count. Example: rows 5,
        /// empty, 7 give {5, 7}, and the grid and RetrCount both end at 2.
        /// </summary>
        private uint[] GetRoute()
        {
            uint[] route = new uint[0];
            if (this.Devices.Rows.Count != 0)
            {
                int index = 0;
                while (index < this.Devices.Rows.Count)
                {
                    if (this.Devices.Rows[index].Cells[0].Value == null)
                    {
                        this.Devices.Rows.Remove(this.Devices.Rows[index]);
                    }
                    else
                    {
                        route = route.Concat<uint>(new uint[] { uint.Parse(this.Devices.Rows[index].Cells[0].Value.ToString()) }).ToArray<uint>();
                        index++;
                    }
                }
                this.RetrCount.Text = this.Devices.Rows.Count.ToString();
            }
            return route;
        }

        /// <summary>
        /// Rebuilds the parameter view for the chosen type. A Variable type unlocks the protocol
        /// combo and restores the saved protocol, while a fixed type forces its own protocol and
        /// locks the combo. The "data" and "route" checks are case-insensitive substring tests on
        /// the open command's send structure.
        /// </summary>
        private void cbRouteType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ParametersGrid.Rows.Clear();
            this.AdressLen = this.Routes[this.cbRouteType.SelectedIndex].AddresLen;
            ProtokolType protocol = this.Routes[this.cbRouteType.SelectedIndex].Protocol;
            if (protocol == ProtokolType.Variable)
            {
                // The saved enum's numeric value is used as the list position in the Protocol
                // combo.
                this.Protocol.SelectedIndex = (int)this.CurrentRoute.Protokol;
                this.Protocol.Enabled = true;
            }
            else
            {
                this.Protocol.SelectedItem = protocol;
                this.Protocol.Enabled = false;
            }
            MainForm.DeviceCommand openRoute = this.Routes[this.cbRouteType.SelectedIndex].OpenRoute;
            if (openRoute.StructSend.ToLower().Contains("data"))
            {
                this.ParametersGrid.Enabled = true;
            }
            else
            {
                this.ParametersGrid.Enabled = false;
            }
            if (openRoute.StructSend.ToLower().Contains("route"))
            {
                this.gbRoute.Enabled = true;
            }
            else
            {
                this.gbRoute.Enabled = false;
            }
            uint dataID = openRoute.DataID;
            MainForm.DataStruct dataStruct = SearchDataStruct(this.RouteDataList, dataID);
            if (dataStruct != null)
            {
                // The grid is filled only when the open command's DataID names a known structure;
                // otherwise it stays empty after the Clear above.
                this.ParametersGrid.FillEpromParameters(this.CurrentRoute.Data, dataStruct, true, false);
            }
        }

        /// <summary>
        /// Builds the data bytes for the selected type's open command from the parameter grid. It
        /// returns an empty array when DataID is 0 or unknown, and it needs a type to be selected.
        /// </summary>
        internal byte[] CreateEprom()
        {
            uint dataID = this.Routes[this.cbRouteType.SelectedIndex].OpenRoute.DataID;
            MainForm.DataStruct parameters = SearchDataStruct(this.RouteDataList, dataID);
            if (parameters == null)
            {
                return new byte[0];
            }
            return this.ParametersGrid.CreateEprom(parameters, true);
        }

        /// <summary>
        /// Fills element index of Command according to its id, matched case-insensitively by
        /// position in the list below. It returns the bytes added, and then adds their count to
        /// every pending length entry that covers this index.
        /// </summary>
        private byte[] BlockComm(int index, ref InputCommand Command, ref int[] Comm, MainForm.DeviceCommand DevCom)
        {
            string id = Command.IdByIndex(index);
            byte[] bytes = new byte[0];
            List<string> list = new List<string> { "DD", "SS", "CODE", "LEN", "DATA", "CS", "CRC", "ROUTE", "ROUTELEN", "TRANSLEN", 
            "ADRESS", "PACKETID", "PACKETLEN", "CRC8" };
            switch (list.IndexOf(id.ToUpper()))
            {
                // Device address as AddressLen bytes, lowest byte first. Example: idDevice 0x1234
                // with AddressLen 2 gives 34 12.
                case 0:
                    bytes = new byte[] { (byte)this.CurrentRoute.idDevice };
                    for (int n = 1; n < this.CurrentRoute.AddressLen; n++)
                    {
                        bytes = bytes.Concat<byte>(new byte[] { (byte)(this.CurrentRoute.idDevice >> (8 * n)) }).ToArray<byte>();
                    }
                    Command.AddByteToElement(index, bytes);
                    break;

                // AddressLen zero bytes.
                case 1:
                    for (int i = 0; i < this.CurrentRoute.AddressLen; i++)
                    {
                        bytes = bytes.Concat<byte>(new byte[1]).ToArray<byte>();
                    }
                    Command.AddByteToElement(index, bytes);
                    break;

                case 2:
                    bytes = DeviceWork.HexStringToBytes(DevCom.Code);
                    Command.AddByteToElement(index, bytes);
                    break;

                // One byte: the Data element's length, or the data structure's length when Data is
                // still empty, plus the Len element's own length. A DataID with no matching
                // structure makes the lookup return null.
                case 3:
                {
                    int length = Command.FindElementById("Data").Length;
                    if (length == 0)
                    {
                        uint dataID = DevCom.DataID;
                        length = SearchDataStruct(this.RouteDataList, dataID).Length;
                    }
                    length += Command.FindElementById("Len").Length;
                    bytes = new byte[] { (byte)length };
                    Command.AddByteToElement(index, bytes);
                    break;
                }
                case 4:
                    bytes = this.CreateEprom();
                    Command.AddByteToElement(index, bytes);
                    break;

                // This case and the CRC and CRC8 cases each write one checksum byte, computed over
                // the contents this element covers.
                case 5:
                    bytes = new byte[] { DeviceWork.CS1byte(Command.ValContainsElement(index)) };
                    Command.AddByteToElement(index, bytes);
                    break;

                case 6:
                    bytes = new byte[] { DeviceWork.CRC(Command.ValContainsElement(index)) };
                    Command.AddByteToElement(index, bytes);
                    break;

                // Each hop is written as AddressLen bytes, lowest byte first, in route order.
                // Example: route {0x0102, 0x0003} with AddressLen 2 gives 02 01 03 00.
                case 7:
                {
                    byte[] buffer = new byte[this.CurrentRoute.Route.Length * this.CurrentRoute.AddressLen];
                    for (int j = 0; j < this.CurrentRoute.Route.Length; j++)
                    {
                        buffer[j * this.CurrentRoute.AddressLen] = (byte)this.CurrentRoute.Route[j];
                        for (int k = 1; k < this.CurrentRoute.AddressLen; k++)
                        {
                            buffer[(j * this.CurrentRoute.AddressLen) + k] = (byte)(this.CurrentRoute.Route[j] >> (8 * k));
                        }
                    }
                    bytes = buffer;
                    Command.AddByteToElement(index, bytes);
                    break;
                }
                case 8:
                    bytes = new byte[] { Convert.ToByte(this.RetrCount.Text) };
                    Command.AddByteToElement(index, bytes);
                    break;

                // The hop count from RetrCount minus 2, kept to one byte.
                case 9:
                    bytes = new byte[] { (byte)(Convert.ToByte(this.RetrCount.Text) - 2) };
                    Command.AddByteToElement(index, bytes);
                    break;

                case 10:
                    bytes = new byte[] { (byte)this.CurrentRoute.idDevice };
                    for (int m = 1; m < this.CurrentRoute.AddressLen; m++)
                    {
                        bytes = bytes.Concat<byte>(new byte[] { (byte)(this.CurrentRoute.idDevice >> (8 * m)) }).ToArray<byte>();
                    }
                    Command.AddByteToElement(index, bytes);
                    break;

                case 11:
                    bytes = new byte[] { 170 };
                    Command.AddByteToElement(index, bytes);
                    break;

                // Registers a pending length for the elements this one covers, then sums the
                // lengths of covered elements that come before it. The loop stops at the first
                // covered index that is not below its own, so Contains is read as ascending.
                // Covered elements built later add their lengths through the loop at the end.
                // Example: Contains {2, 3, 5} at index 4, with elements 2 and 3 holding 1 and 6
                // bytes, gives 7 here.
                case 12:
                {
                    InputCommand.CommandElement element = Command.FindElementByIndex(index);
                    if (element.Contains.Length != 0)
                    {
                        MainForm.EvaluateLength.Add(new MainForm.EvalLen(element.Contains, index));
                        int contained = 0;
                        long packetLength = 0L;
                        while ((contained < element.Contains.Length) && (element.Contains[contained] < index))
                        {
                            packetLength += Command.ValElelementByIndex(element.Contains[contained]).Length;
                            contained++;
                        }
                        // A declared length of 0 writes one byte. Otherwise the sum is written
                        // over element.Length bytes, lowest byte first.
                        if (element.Length == 0)
                        {
                            bytes = new byte[] { (byte)packetLength };
                        }
                        else
                        {
                            bytes = new byte[element.Length];
                            for (int byteIndex = 0; byteIndex < element.Length; byteIndex++)
                            {
                                bytes[byteIndex] = (byte)(packetLength >> (8 * byteIndex));
                            }
                        }
                        Command.AddByteToElement(index, bytes);
                    }
                    break;
                }
                case 13:
                    bytes = new byte[] { DeviceWork.CRC8(Command.ValContainsElement(index)) };
                    Command.AddByteToElement(index, bytes);
                    break;

                // An id that is literal hex is copied as bytes; any other unknown id leaves the
                // element unchanged.
                default:
                    if (CommandStructure.isHex(id, false))
                    {
                        bytes = DeviceWork.HexStringToBytes(id);
                        Command.AddByteToElement(index, bytes);
                    }
                    break;
            }
            // Each entry covering this element is increased by the new byte count, and its length
            // element is rewritten with the updated total.
            for (int i = 0; i < MainForm.EvaluateLength.Count; i++)
            {
                if (MainForm.EvaluateLength[i].Contains.Contains<int>(index))
                {
                    MainForm.EvalLen len = MainForm.EvaluateLength[i];
                    len.Length += bytes.Length;
                    MainForm.EvaluateLength[i] = len;
                    Command.AddBytesToElement(MainForm.EvaluateLength[i].index, MainForm.EvaluateLength[i].Length);
                }
            }
            return bytes;
        }

        /// <summary>
        /// Parses the send structure, clears the shared length list and fills the non-empty
        /// elements in order, so checksums and lengths can see earlier elements. The filled
        /// elements are then concatenated into one array.
        /// </summary>
        internal byte[] CreateCommand(MainForm.DeviceCommand Comm)
        {
            int[] comm = new int[5];
            InputCommand command = new InputCommand();
            MainForm.FillCommand(ref command, Comm.StructSend.Trim());
            MainForm.EvaluateLength.Clear();
            for (int i = 0; i < command.Length; i++)
            {
                if (command.IdByIndex(i) != "")
                {
                    this.BlockComm(i, ref command, ref comm, Comm);
                }
            }
            byte[] commandBytes = new byte[0];
            for (int j = 0; j < command.Length; j++)
            {
                commandBytes = commandBytes.Concat<byte>(command.ValElelementByIndex(j)).ToArray<byte>();
            }
            return commandBytes;
        }

        /// <summary>
        /// Nothing is saved until a type is chosen. A pending cell edit is committed first so that
        /// GetRoute sees the last typed id.
        /// </summary>
        private void bApply_Click(object sender, EventArgs e)
        {
            if (this.cbRouteType.SelectedIndex == -1)
            {
                MessageBox.Show("Выберите тип маршрутизации.");
            }
            else
            {
                if (this.Devices.IsCurrentCellInEditMode)
                {
                    this.Devices.EndEdit();
                }
                this.CurrentRoute.Type = this.cbRouteType.SelectedIndex;
                this.CurrentRoute.Timeout = Convert.ToInt32(this.RouteTimeout.Value);
                this.CurrentRoute.Protokol = (ProtokolType)this.Protocol.SelectedItem;
                // AddressLen, idDevice and Route must be set before CreateCommand, because
                // BlockComm reads them from CurrentRoute.
                this.CurrentRoute.AddressLen = this.Routes[this.cbRouteType.SelectedIndex].AddresLen;
                this.CurrentRoute.idDevice = Convert.ToUInt32(this.tbDD.Text);
                this.CurrentRoute.Route = this.GetRoute();
                if (this.ParametersGrid.Enabled)
                {
                    byte[] eprom = this.CreateEprom();
                    // On an empty data block the form stays open, but the fields already copied
                    // above remain in CurrentRoute.
                    if ((eprom == null) || (eprom.Length == 0))
                    {
                        MessageBox.Show("Не заполнен один из параметров.");
                        return;
                    }
                    this.CurrentRoute.Data = new BitArray(eprom);
                }
                MainForm.DeviceCommand openRoute = this.Routes[this.cbRouteType.SelectedIndex].OpenRoute;
                this.CurrentRoute.OpenRoute = this.CreateCommand(openRoute);
                this.CurrentRoute.CommOpenRoute = openRoute;
                MainForm.DeviceCommand closeRoute = this.Routes[this.cbRouteType.SelectedIndex].CloseRoute;
                this.CurrentRoute.CloseRoute = this.CreateCommand(closeRoute);
                this.CurrentRoute.CommCloseRoute = closeRoute;
                this.Close();
            }
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Text that does not parse sets the id to all ones over AddressLen bytes, for example
        /// 0xFFFF (65535) when AddressLen is 2. The result is then written back into the box.
        /// </summary>
        private void SetIdDevice()
        {
            try
            {
                this.CurrentRoute.idDevice = Convert.ToUInt32(this.tbDD.Text);
            }
            catch
            {
                this.CurrentRoute.idDevice = 0xff;
                for (int i = 1; i < this.CurrentRoute.AddressLen; i++)
                {
                    this.CurrentRoute.idDevice += 0xffu << (8 * i);
                }
                this.tbDD.Text = this.CurrentRoute.idDevice.ToString();
            }
        }

        /// <summary>
        /// Text that does not parse is replaced by 2^(8·n)−1, where n is
        /// MainForm.DeviceSets.AddressLen rather than the route's own length; for n = 2 that is
        /// "65535". Setting Text raises this handler again with text that parses.
        /// </summary>
        private void tbDD_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToUInt32(this.tbDD.Text) > uint.MaxValue)
                {
                    this.tbDD.Text = uint.MaxValue.ToString();
                }
            }
            catch
            {
                this.tbDD.Text = (Math.Pow(2.0, (double)(MainForm.DeviceSets.AddressLen * 8)) - 1.0).ToString();
            }
            this.SetIdDevice();
        }

        private void OneByteAddress_CheckedChanged(object sender, EventArgs e)
        {
            this.SetIdDevice();
        }

        /// <summary>
        /// Outside the constructor's binding phase, every protocol change is stored straight into
        /// CurrentRoute.
        /// </summary>
        private void Protocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.inEdit)
            {
                this.CurrentRoute.Protokol = (ProtokolType)this.Protocol.SelectedValue;
            }
        }

        /// <summary>
        /// Uses slot 5 of the shared form position table, where a saved position of (0, 0) means no
        /// position is stored.
        /// </summary>
        private void RouteSet_Load(object sender, EventArgs e)
        {
            Rectangle rectangle = MainForm.FormsPositions[5];
            if ((rectangle.X == 0) && (rectangle.Y == 0))
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                base.SetDesktopBounds(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }
        }

        /// <summary>
        /// This handler is also wired to SizeChanged. Bounds are saved only in the Normal state, so
        /// minimized or maximized bounds never overwrite the stored ones.
        /// </summary>
        private void RouteSet_LocationChanged(object sender, EventArgs e)
        {
            if (base.WindowState == FormWindowState.Normal)
            {
                MainForm.FormsPositions[5] = base.DesktopBounds;
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RouteSet));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.label3 = new Label();
            this.label2 = new Label();
            this.RetrCount = new MaskedTextBox();
            this.Devices = new DataGridView();
            this.Id = new DataGridViewTextBoxColumn();
            this.tsBottom = new ToolStrip();
            this.bClose = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.bApply = new ToolStripButton();
            this.gbRoute = new GroupBox();
            this.cbRouteType = new ComboBox();
            this.label1 = new Label();
            this.tbDD = new TextBox();
            this.label4 = new Label();
            this.RouteTimeout = new NumericUpDown();
            this.Protocol = new ComboBox();
            this.label5 = new Label();
            this.ParametersGrid = new ParametersDataGridView();
            this.ParName = new DataGridViewTextBoxColumn();
            this.ParValue = new DataGridViewTextBoxColumn();
            this.Value = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.Devices)).BeginInit();
            this.tsBottom.SuspendLayout();
            this.gbRoute.SuspendLayout();
            ((ISupportInitialize)(this.RouteTimeout)).BeginInit();
            ((ISupportInitialize)(this.ParametersGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.label3.Location = new Point(230, 42);
            this.label3.Margin = new Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(73, 13);
            this.label3.TabIndex = 25;
            this.label3.Text = "Таймаут (мс)";
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 21);
            this.label2.Name = "label2";
            this.label2.Size = new Size(93, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Длина маршрута";
            this.label2.UseMnemonic = false;
            // 
            // RetrCount
            // 
            this.RetrCount.AsciiOnly = true;
            this.RetrCount.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.RetrCount.Location = new Point(104, 16);
            this.RetrCount.Mask = "00";
            this.RetrCount.Name = "RetrCount";
            this.RetrCount.PromptChar = ' ';
            this.RetrCount.Size = new Size(45, 21);
            this.RetrCount.TabIndex = 5;
            this.RetrCount.TextAlign = HorizontalAlignment.Right;
            this.RetrCount.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            this.RetrCount.KeyPress += new KeyPressEventHandler(this.RetrCount_KeyPress);
            this.RetrCount.Validated += new EventHandler(this.RetrCount_Validated);
            // 
            // Devices
            // 
            this.Devices.AllowUserToAddRows = false;
            this.Devices.AllowUserToDeleteRows = false;
            this.Devices.AllowUserToOrderColumns = true;
            this.Devices.AllowUserToResizeColumns = false;
            this.Devices.AllowUserToResizeRows = false;
            this.Devices.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.Devices.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Devices.Columns.AddRange(new DataGridViewColumn[] { this.Id });
            this.Devices.Location = new Point(6, 43);
            this.Devices.Name = "Devices";
            this.Devices.RowHeadersVisible = false;
            this.Devices.Size = new Size(143, 253);
            this.Devices.TabIndex = 6;
            this.Devices.CellValueChanged += new DataGridViewCellEventHandler(this.Devices_CellValueChanged);
            // 
            // Id
            // 
            this.Id.Frozen = true;
            this.Id.HeaderText = "Id устройства (0-65534)";
            this.Id.MaxInputLength = 10;
            this.Id.Name = "Id";
            this.Id.Width = 150;
            // 
            // tsBottom
            // 
            this.tsBottom.Dock = DockStyle.Bottom;
            this.tsBottom.GripStyle = ToolStripGripStyle.Hidden;
            this.tsBottom.Items.AddRange(new ToolStripItem[] { this.bClose, this.toolStripSeparator1, this.bApply });
            this.tsBottom.Location = new Point(0, 380);
            this.tsBottom.Name = "tsBottom";
            this.tsBottom.RenderMode = ToolStripRenderMode.System;
            this.tsBottom.Size = new Size(388, 25);
            this.tsBottom.TabIndex = 28;
            this.tsBottom.Text = "toolStrip1";
            // 
            // bClose
            // 
            this.bClose.Alignment = ToolStripItemAlignment.Right;
            this.bClose.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.bClose.Image = ((Image)(resources.GetObject("bClose.Image")));
            this.bClose.ImageTransparentColor = Color.Magenta;
            this.bClose.Name = "bClose";
            this.bClose.Size = new Size(57, 22);
            this.bClose.Text = "Закрыть";
            this.bClose.Click += new EventHandler(this.bClose_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // bApply
            // 
            this.bApply.Alignment = ToolStripItemAlignment.Right;
            this.bApply.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.bApply.Image = ((Image)(resources.GetObject("bApply.Image")));
            this.bApply.ImageTransparentColor = Color.Magenta;
            this.bApply.Name = "bApply";
            this.bApply.Size = new Size(74, 22);
            this.bApply.Text = "Применить";
            this.bApply.Click += new EventHandler(this.bApply_Click);
            // 
            // gbRoute
            // 
            this.gbRoute.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this.gbRoute.Controls.Add(this.Devices);
            this.gbRoute.Controls.Add(this.RetrCount);
            this.gbRoute.Controls.Add(this.label2);
            this.gbRoute.Enabled = false;
            this.gbRoute.Location = new Point(227, 68);
            this.gbRoute.Name = "gbRoute";
            this.gbRoute.Size = new Size(155, 302);
            this.gbRoute.TabIndex = 30;
            this.gbRoute.TabStop = false;
            this.gbRoute.Text = "Маршрут";
            // 
            // cbRouteType
            // 
            this.cbRouteType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRouteType.FormattingEnabled = true;
            this.cbRouteType.Location = new Point(129, 9);
            this.cbRouteType.Name = "cbRouteType";
            this.cbRouteType.Size = new Size(253, 21);
            this.cbRouteType.TabIndex = 0;
            this.cbRouteType.SelectedIndexChanged += new EventHandler(this.cbRouteType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(109, 13);
            this.label1.TabIndex = 33;
            this.label1.Text = "Тип маршрутизации";
            // 
            // tbDD
            // 
            this.tbDD.Location = new Point(129, 64);
            this.tbDD.MaxLength = 10;
            this.tbDD.Name = "tbDD";
            this.tbDD.Size = new Size(85, 20);
            this.tbDD.TabIndex = 3;
            this.tbDD.TextChanged += new EventHandler(this.tbDD_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 67);
            this.label4.Name = "label4";
            this.label4.Size = new Size(117, 13);
            this.label4.TabIndex = 36;
            this.label4.Text = "Адрес ретранслятора";
            // 
            // RouteTimeout
            // 
            this.RouteTimeout.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.RouteTimeout.Location = new Point(320, 38);
            this.RouteTimeout.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
            this.RouteTimeout.Name = "RouteTimeout";
            this.RouteTimeout.Size = new Size(56, 20);
            this.RouteTimeout.TabIndex = 2;
            // 
            // Protocol
            // 
            this.Protocol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Protocol.FormattingEnabled = true;
            this.Protocol.Location = new Point(129, 39);
            this.Protocol.Name = "Protocol";
            this.Protocol.Size = new Size(61, 21);
            this.Protocol.TabIndex = 37;
            this.Protocol.SelectedIndexChanged += new EventHandler(this.Protocol_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(6, 42);
            this.label5.Name = "label5";
            this.label5.Size = new Size(56, 13);
            this.label5.TabIndex = 38;
            this.label5.Text = "Протокол";
            // 
            // ParametersGrid
            // 
            this.ParametersGrid.AllowUserToAddRows = false;
            this.ParametersGrid.AllowUserToDeleteRows = false;
            this.ParametersGrid.AllowUserToResizeRows = false;
            this.ParametersGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ParametersGrid.BorderStyle = BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.ParametersGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ParametersGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ParametersGrid.Columns.AddRange(new DataGridViewColumn[] { this.ParName, this.ParValue, this.Value });
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.ParametersGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.ParametersGrid.Location = new Point(0, 92);
            this.ParametersGrid.Margin = new Padding(0);
            this.ParametersGrid.MultiSelect = false;
            this.ParametersGrid.Name = "ParametersGrid";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.ParametersGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ParametersGrid.RowHeadersVisible = false;
            this.ParametersGrid.RowTemplate.Height = 21;
            this.ParametersGrid.ShowEditingIcon = false;
            this.ParametersGrid.Size = new Size(224, 279);
            this.ParametersGrid.TabIndex = 4;
            this.ParametersGrid.TabStop = false;
            // 
            // ParName
            // 
            this.ParName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ParName.Frozen = true;
            this.ParName.HeaderText = "Наименование";
            this.ParName.Name = "ParName";
            this.ParName.ReadOnly = true;
            this.ParName.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ParName.Width = 120;
            // 
            // ParValue
            // 
            this.ParValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.ParValue.DefaultCellStyle = dataGridViewCellStyle4;
            this.ParValue.Frozen = true;
            this.ParValue.HeaderText = "Значение";
            this.ParValue.Name = "ParValue";
            this.ParValue.Resizable = DataGridViewTriState.True;
            this.ParValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ParValue.Width = 61;
            // 
            // Value
            // 
            this.Value.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Value.Frozen = true;
            this.Value.HeaderText = "Column1";
            this.Value.Name = "Value";
            this.Value.Visible = false;
            // 
            // RouteSet
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(388, 405);
            this.Controls.Add(this.Protocol);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.RouteTimeout);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbDD);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbRouteType);
            this.Controls.Add(this.ParametersGrid);
            this.Controls.Add(this.gbRoute);
            this.Controls.Add(this.tsBottom);
            this.Controls.Add(this.label3);
            this.MaximizeBox = false;
            this.MinimumSize = new Size(396, 432);
            this.Name = "RouteSet";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Параметры маршрутизации";
            this.Load += new EventHandler(this.RouteSet_Load);
            this.LocationChanged += new EventHandler(this.RouteSet_LocationChanged);
            this.SizeChanged += new EventHandler(this.RouteSet_LocationChanged);
            ((ISupportInitialize)(this.Devices)).EndInit();
            this.tsBottom.ResumeLayout(false);
            this.tsBottom.PerformLayout();
            this.gbRoute.ResumeLayout(false);
            this.gbRoute.PerformLayout();
            ((ISupportInitialize)(this.RouteTimeout)).EndInit();
            ((ISupportInitialize)(this.ParametersGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Settings for one route, edited by this form. Type −1 means no type is chosen, and the
        /// default idDevice 0xFFFF is all ones for the default two-byte address.
        /// </summary>
        [Serializable]
        public class RouteSettings
        {
            public int AddressLen;
            public MainForm.DeviceCommand CommOpenRoute;
            public MainForm.DeviceCommand CommCloseRoute;
            public BitArray Data;
            public uint idDevice;
            public byte[] OpenRoute;
            public byte[] CloseRoute;
            public ProtokolType Protokol;
            public uint[] Route;
            public int Timeout;
            public int Type;

            public RouteSettings()
            {
                this.Type = -1;
                this.AddressLen = 2;
                this.Protokol = ProtokolType.BIN;
                this.idDevice = 0xffff;
                this.Timeout = 1000;
                this.Data = new BitArray(0);
                this.Route = new uint[0];
                this.OpenRoute = new byte[0];
                this.CloseRoute = new byte[0];
            }
        }

        /// <summary>
        /// One route type read from a RouteType element. The name, address and protocol attributes
        /// must be present, and int.Parse throws if address is not a number.
        /// </summary>
        public class Route
        {
            public int AddresLen;
            public string Name;
            public MainForm.DeviceCommand OpenRoute;
            public MainForm.DeviceCommand CloseRoute;
            public ProtokolType Protocol;

            public Route(XElement RouteType)
            {
                this.Name = RouteType.Attribute("name").Value;
                this.AddresLen = int.Parse(RouteType.Attribute("address").Value);
                this.Protocol = DeviceWork.GetProtokol(RouteType.Attribute("protocol").Value);
                this.OpenRoute = new MainForm.DeviceCommand(RouteType.Element("OpenRoute"));
                this.CloseRoute = new MainForm.DeviceCommand(RouteType.Element("CloseRoute"));
            }
        }
    }
}

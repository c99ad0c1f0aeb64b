/*
 * A settings form for a device that edits two things: a 256-entry scenario table and short text
 * descriptions of the sensors and keys in use. The constructor derives the sensor and key masks
 * from the config bytes, then loads both parts from the device. Afterwards the Read and Write
 * buttons exchange only the part shown on the selected tab. Every exchange is a WriteCommand
 * followed by ReadAnswer, wrapped in OpenRoute/CloseRoute, and the result is reported through
 * MainForm.ChangeStatus. DescFreeChars is shared by the description parser and the cell-edit
 * handlers to limit the total text length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevicesConfig
{
    internal class LampConfig : DeviceForm
    {
        /// <summary>
        /// Password bytes, copied from offset 1 into the write commands 53 and 55; the byte after
        /// them holds the page or length.
        /// </summary>
        private byte[] Pass = DeviceWork.HexStringToBytes("00000000");
        /// <summary>
        /// Status texts passed to MainForm.ChangeStatus after each exchange with the device.
        /// </summary>
        private const string NoError = "Команда выполнена";
        private const string ErrNoAnsw = "Устройство не отвечает";
        private const string ErrNoRead = "Не удалось считать данные";
        private const string ErrNoWrite = "Не удалось записать данные";
        private const string ErrNoData = "Получены некорректные данные";
        private byte[] Config;  // конфиг устройства
        private byte LampMask;  // маска задействованных ключей
        private byte SensorMask;    // маска задействованных датчиков
        private byte EasyLamps; // ключи, определённые как двухпозиционные
        /// <summary>
        /// Remaining description budget: it starts at 241, loses two bytes per row shown and the
        /// length of each stored text, and is raised and lowered again while cells are edited.
        /// </summary>
        private byte DescFreeChars; //количество свободных символов для записи описания
        /// <summary>
        /// Null means no route is used; OpenRoute then succeeds without calling MainForm.
        /// </summary>
        private RouteSet.RouteSettings Route;   // настройки маршрута

        /// <summary>
        /// Config layout as read here: byte 0 is the sensor mask, and key i has a type byte at 2 +
        /// i*4, where 0 means unused and 1 means two-position. If either mask comes out zero, the
        /// form closes before InitializeComponent and does no device I/O.
        /// </summary>
        public LampConfig(byte[] Cfg, RouteSet.RouteSettings CurRoute)
        {
            Config = Cfg;
            Route = CurRoute;
            SensorMask = Config[0];
            if (SensorMask == 0)
            {
                MessageBox.Show("Датчики не заданы");
                Close();
                return;
            }
            LampMask = EasyLamps = 0;
            // Example: Config[14] == 1 gives i = 3, which adds 8 to both LampMask and EasyLamps; a
            // value of 2 there would add 8 to LampMask only.
            for (byte i = 0; i < 8; i++)
                if (Config[2 + i * 4] > 0)
                {//ключ задействован
                    LampMask += (byte)(1 << i);
                    if (Config[2 + i * 4] == 1) //ключ определён как двухпозиционный
                        EasyLamps += (byte)(1 << i);
                }
            if (LampMask == 0)
            {
                MessageBox.Show("Ключи не заданы");
                Close();
                return;
            }
            InitializeComponent();
            Scenario.SetMasks(LampMask, EasyLamps, SensorMask);
            // Widens the form to fit the scenario control, but never below MinimumSize; for
            // example X = 46 and a width of 300 give 381, which beats 340.
            int minwidth = Scenario.Location.X + Scenario.GetCurWidth + 35;
            this.Width = minwidth > MinimumSize.Width ? minwidth : MinimumSize.Width;
            ReadScenario();
            ReadDescription();
            // Both reads run with no OpenRoute call in the constructor, and CloseRoute follows
            // them.
            CloseRoute();
        }

        #region Маршрут
        /// <summary>
        /// Returns false when a route exists and MainForm.OpeningRoute fails; the button handlers
        /// then abort before any command is sent.
        /// </summary>
        private bool OpenRoute()
        {
            if (Route == null)
                return true;
            return MainForm.OpeningRoute();
        }
        private void CloseRoute()
        {
            if (Route != null)
                MainForm.ClosingRoute();
        }
        #endregion
        #region Работа с устройством
        /// <summary>
        /// Reads four pages with command {52, page}. A valid answer is exactly 130 bytes, and the
        /// 128 bytes after the first two hold 64 little-endian words. Page i fills res[(i-1)*64 ..
        /// (i-1)*64+63]. On a failure the loop stops, the entries not yet read stay zero, and
        /// SetTable still receives the array.
        /// </summary>
        private void ReadScenario()
        {
            ushort[] res = new ushort[256];
            bool succ = true;
            for (byte i = 1; i <= 4; i++)
            {
                byte[] cmd = new byte[] { 52, i };
                byte[] buffer;
                if (WriteCommand(cmd))
                    if (ReadAnswer(out cmd) != 0 || cmd.Length != 130)
                    {
                        succ = false;
                        MainForm.ChangeStatus(ErrNoRead, StatusType.Error);
                        break;
                    }
                    else
                    {
                        buffer = new byte[128];
                        Array.Copy(cmd, 2, buffer, 0, buffer.Length);
                    }
                else
                {
                    succ = false;
                    MainForm.ChangeStatus(ErrNoAnsw, StatusType.Error);
                    break;
                }
                // Example: on page 2 with k = 5, res[69] = buffer[10] + (buffer[11] << 8).
                for (var k = 0; k < 64; k++)
                    res[(i - 1) * 64 + k] = (ushort)(buffer[k * 2] + (buffer[k * 2 + 1] << 8));
            }
            if (succ)
                MainForm.ChangeStatus(NoError, StatusType.Ok);
            Scenario.SetTable(res);
        }
        /// <summary>
        /// Sends four 135-byte packets: code 53, the password, the page number 1..4, the length
        /// 128, then 64 words with the low byte first. It stops at the first page that fails to
        /// send or is not acknowledged.
        /// </summary>
        private void WriteScenario()
        {
            ushort[] vl = Scenario.GetTable();
            bool succ = true;
            for (byte i = 1; i <= 4; i++)
            {
                byte[] cmd = new byte[7 + 128];
                cmd[0] = 53;    //запись таблицы
                Pass.CopyTo(cmd, 1);   //пароль
                cmd[5] = i;     //смещение
                cmd[6] = 128;   //длина
                for (int k = 0; k < 64; k++)
                {
                    cmd[k * 2 + 7] = (byte)vl[(i - 1) * 64 + k];
                    cmd[k * 2 + 1 + 7] = (byte)(vl[(i - 1) * 64 + k] >> 8);
                }
                if (!WriteCommand(cmd))
                {
                    succ = false;
                    MainForm.ChangeStatus(ErrNoAnsw, StatusType.Error);
                    break;
                }
                // Waits before reading each page's reply; the reply is read only after this pause.
                Thread.Sleep(1500); //время на запись во флеш
                if (ReadAnswer(out cmd) != 0)
                {
                    succ = false;
                    MainForm.ChangeStatus(ErrNoWrite, StatusType.Error);
                    break;
                }
            }
            if (succ)
                MainForm.ChangeStatus(NoError, StatusType.Ok);
        }

        /// <summary>
        /// Rebuilds both grids from the masks, one row per set bit numbered from 1, then fills the
        /// texts from records shaped [id][len][len bytes of code page 1251]. Bit 7 of id selects
        /// the key grid and the low 7 bits give the zero-based number. An empty Data leaves every
        /// row blank and only reserves the row bytes.
        /// </summary>
        private void SetDescription(byte[] Data)
        {
            DescFreeChars = 241;
            dgvSensors.Rows.Clear();
            dgvLamps.Rows.Clear();
            BitArray smask = new BitArray(new byte[] { SensorMask });
            BitArray lmask = new BitArray(new byte[] { LampMask });
            for (byte i = 0; i < 8; i++)
            {
                if (smask[i])
                {
                    int id = dgvSensors.Rows.Add();
                    dgvSensors.Rows[id].Cells[0].Value = i + 1;
                    // Each row reserves two bytes for its id and length; for example 3 sensors and
                    // 2 keys leave 241 - 10 = 231.
                    DescFreeChars -= 2;
                }
                if (lmask[i])
                {
                    int id = dgvLamps.Rows.Add();
                    dgvLamps.Rows[id].Cells[0].Value = i + 1;
                    DescFreeChars -= 2; //номер и длина слова
                }
            }
            byte Pos = 0;
            while (Pos < Data.Length)
            {   //разбор описания
                // Parsing stops if the header leaves no byte after it, or if the stated length
                // runs past the end, so a truncated tail is ignored.
                if (Pos + 2 >= Data.Length || Pos + 2 + Data[Pos + 1] > Data.Length)
                    break; //указанная длина описания выходит за границы массива
                string tmpDesc = Encoding.GetEncoding(1251).GetString(Data, Pos + 2, Data[Pos + 1]);
                byte tmpID = (byte)(Data[Pos] & 0x7F);
                DataGridView dgv;
                if ((Data[Pos] >> 7) == 0)   //датчик
                    dgv = dgvSensors;
                else
                    dgv = dgvLamps;
                bool found = false;
                int i = 0;
                while (!found && i < dgv.Rows.Count)
                {   //ищем записи таблицы для текущего описания
                    if (dgv.Rows[i].Cells[0].Value.ToString() == (tmpID + 1).ToString())
                        found = true;
                    else
                        i++;
                }
                // Records with no matching row are skipped and do not use up the budget, but Pos
                // still moves past them.
                if (found)
                {
                    dgv.Rows[i].Cells[1].Value = tmpDesc;
                    DescFreeChars -= Data[Pos + 1]; //длина слова (кол-во занятых байт)
                }
                // Example: {0x82, 3, x, y, z} sets the text of key row 3, takes 3 from the budget
                // and moves Pos to 5.
                Pos += (byte)(Data[Pos + 1] + 2);   //два байта - номер и длина слова
            }
            lDescFreeChars.Text = DescFreeChars.ToString();
        }
        /// <summary>
        /// Command 54; the first byte of the answer is dropped and the rest is parsed. Any failure
        /// passes an empty array, which clears the texts.
        /// </summary>
        private void ReadDescription()
        {
            byte[] cmd = new byte[] { 54 };
            byte[] res = new byte[0];
            if (WriteCommand(cmd))
                if (ReadAnswer(out cmd) == 0 && cmd.Length > 1)
                {
                    res = new byte[cmd.Length - 1];
                    Array.Copy(cmd, 1, res, 0, res.Length);
                    MainForm.ChangeStatus(NoError, StatusType.Ok);
                }
                else
                    MainForm.ChangeStatus(ErrNoRead, StatusType.Error);
            else
                MainForm.ChangeStatus(ErrNoAnsw, StatusType.Error);
            SetDescription(res);
        }
        /// <summary>
        /// Serializes the texts in the format SetDescription parses: sensor rows first, then key
        /// rows with 128 added to the id. Rows whose text cell is null are left out. The length
        /// byte is the character count, which matches the byte count in the single-byte code page
        /// 1251.
        /// </summary>
        private byte[] GetDescription()
        {
            byte[] dat = new byte[0];
            foreach (DataGridViewRow dr in dgvSensors.Rows)
            {
                if (dr.Cells[1].Value != null)
                {
                    string desc = dr.Cells[1].Value.ToString();
                    byte id = (byte)(byte.Parse(dr.Cells[0].Value.ToString()) - 1);
                    dat = dat.Concat(new byte[] { id, (byte)desc.Length }).Concat(Encoding.GetEncoding(1251).GetBytes(desc)).ToArray();
                }
            }
            foreach (DataGridViewRow dr in dgvLamps.Rows)
            {
                if (dr.Cells[1].Value != null)
                {
                    string desc = dr.Cells[1].Value.ToString();
                    // Example: key row 4 becomes id 3 + 128 = 131, which sets bit 7.
                    byte id = (byte)(byte.Parse(dr.Cells[0].Value.ToString()) - 1 + 128);
                    dat = dat.Concat(new byte[] { id, (byte)desc.Length }).Concat(Encoding.GetEncoding(1251).GetBytes(desc)).ToArray();
                }
            }
            return dat;
        }
        /// <summary>
        /// Packet layout: code 55, the password, the data length at index 5, then the records from
        /// index 6.
        /// </summary>
        private void WriteDescription()
        {
            byte[] dat = GetDescription();
            byte[] cmd = new byte[dat.Length + Pass.Length + 2];
            cmd[0] = 55;
            Pass.CopyTo(cmd, 1);    //пароль
            cmd[5] = (byte)dat.Length;      //длина
            dat.CopyTo(cmd, 6);     //данные
            if (WriteCommand(cmd))
            {
                // Waits before reading the reply.
                Thread.Sleep(4000);
                if (ReadAnswer(out cmd) != 0)
                    MainForm.ChangeStatus(ErrNoRead, StatusType.Error);
                else
                    MainForm.ChangeStatus(NoError, StatusType.Ok);
            }
            else
                MainForm.ChangeStatus(ErrNoAnsw, StatusType.Error);
        }
        #endregion
        #region Обработчики
        #region Обработчики описания
        /// <summary>
        /// Returns the old text's length to the budget before editing, so that CellEndEdit can
        /// charge the new length in its place.
        /// </summary>
        private void dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var dgv = sender as DataGridView;
            if (dgv.CurrentCell.Value != null)
                DescFreeChars += (byte)dgv.CurrentCell.Value.ToString().Length;
        }

        /// <summary>
        /// Cuts the new text to the budget and then charges it. Example: with a budget of 10 and an
        /// old text "abc", BeginEdit raises it to 13; a 20-character entry is cut to 13, leaving 0.
        /// </summary>
        private void dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var dgv = sender as DataGridView;
            if (dgv.CurrentCell.Value != null)
            {
                string str = dgv.CurrentCell.Value.ToString();
                if (str.Length > DescFreeChars)
                {
                    str = str.Remove(DescFreeChars);
                    dgv.CurrentCell.Value = str;
                }
                DescFreeChars -= (byte)str.Length;
            }
            lDescFreeChars.Text = DescFreeChars.ToString();
        }
        #endregion
        private void bAddScn_Click(object sender, EventArgs e)
        {
            Scenario.AddState();
        }
        private void bDelSelectedScn_Click(object sender, EventArgs e)
        {
            Scenario.RemoveSelectedState();
        }

        /// <summary>
        /// Acts only on the tab whose Name matches; any other tab still opens and closes the route
        /// but sends nothing.
        /// </summary>
        private void bRead_Click(object sender, EventArgs e)
        {
            if (!OpenRoute())
                return;
            switch (tcContent.SelectedTab.Name)
            {
                case "tpScenario":
                    ReadScenario();
                    break;
                case "tpDescription":
                    ReadDescription();
                    break;
                default:
                    break;
            }
            CloseRoute();
        }

        private void bWrite_Click(object sender, EventArgs e)
        {
            if (!OpenRoute())
                return;
            switch (tcContent.SelectedTab.Name)
            {
                case "tpScenario":
                    WriteScenario();
                    break;
                case "tpDescription":
                    WriteDescription();
                    break;
                default:
                    break;
            }
            CloseRoute();
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves an XML Image element with the two masks as attributes, the 256 table words as 512
        /// bytes in hex, and the description records in hex. BitConverter uses machine byte order,
        /// the same order bOpen_Click reads back.
        /// </summary>
        private void bSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                XDocument doc = new XDocument();
                XElement el = new XElement("Image");
                el.SetAttributeValue("sensor", SensorMask);
                el.SetAttributeValue("lamp", LampMask);
                ushort[] dat = Scenario.GetTable();
                byte[] res = new byte[dat.Length * 2];
                for (int k = 0; k < dat.Length; k++)
                    BitConverter.GetBytes(dat[k]).CopyTo(res, k * 2);
                el.Add(new XElement("value", DeviceWork.BytesToHexString(res, '\0', false)));
                el.Add(new XElement("description", DeviceWork.BytesToHexString(GetDescription(), '\0', false)));
                doc.Add(el);
                doc.Save(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Accepts the file only if both mask attributes equal the current ones and the value holds
        /// 512 bytes. A missing element or bad hex raises an exception, which ends in the
        /// damaged-file message. The table is applied before the description, so a failure while
        /// parsing the description leaves the new table in place.
        /// </summary>
        private void bOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    XElement el = XDocument.Load(openFileDialog.FileName).Element("Image");
                    byte[] dat = DeviceWork.HexStringToBytes(el.Element("value").Value);
                    if(el.Attribute("sensor").Value!=SensorMask.ToString() || el.Attribute("lamp").Value != LampMask.ToString()
                        || dat.Length != 512)
                    {
                        MessageBox.Show("Выбранный образ не соответствует текущей схеме");
                        return;
                    }
                    ushort[] sett = new ushort[256];
                    for (int k = 0; k < sett.Length; k++)
                        sett[k] = BitConverter.ToUInt16(dat, k * 2);
                    Scenario.SetTable(sett);
                    dat = DeviceWork.HexStringToBytes(el.Element("description").Value);
                    SetDescription(dat);
                }
                catch
                { MessageBox.Show("Файл повреждён или имеет неизвестный формат"); }
            }
        }

        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two tabs: scenario editing with the add and delete buttons, and description
        /// editing with two grids whose number column is read-only. Both grids share the same edit
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LampConfig));
            this.Scenario = new LampSensor.LScontainer();
            this.bAddScn = new System.Windows.Forms.Button();
            this.bDelSelectedScn = new System.Windows.Forms.Button();
            this.dgvSensors = new System.Windows.Forms.DataGridView();
            this.SensorID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SensorDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tcContent = new System.Windows.Forms.TabControl();
            this.tpScenario = new System.Windows.Forms.TabPage();
            this.tpDescription = new System.Windows.Forms.TabPage();
            this.scDescription = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvLamps = new System.Windows.Forms.DataGridView();
            this.LampID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LampDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.pDescriptionTop = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.lDescFreeChars = new System.Windows.Forms.Label();
            this.bOpen = new System.Windows.Forms.Button();
            this.bSave = new System.Windows.Forms.Button();
            this.pBottom = new System.Windows.Forms.Panel();
            this.bRead = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.bWrite = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSensors)).BeginInit();
            this.tcContent.SuspendLayout();
            this.tpScenario.SuspendLayout();
            this.tpDescription.SuspendLayout();
            this.scDescription.Panel1.SuspendLayout();
            this.scDescription.Panel2.SuspendLayout();
            this.scDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLamps)).BeginInit();
            this.pDescriptionTop.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // Scenario
            // 
            this.Scenario.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Scenario.AutoScroll = true;
            this.Scenario.Location = new System.Drawing.Point(46, 6);
            this.Scenario.Name = "Scenario";
            this.Scenario.Size = new System.Drawing.Size(367, 282);
            this.Scenario.TabIndex = 0;
            // 
            // bAddScn
            // 
            this.bAddScn.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bAddScn.Location = new System.Drawing.Point(8, 6);
            this.bAddScn.Name = "bAddScn";
            this.bAddScn.Size = new System.Drawing.Size(32, 32);
            this.bAddScn.TabIndex = 3;
            this.bAddScn.Text = "+";
            this.bAddScn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bAddScn.UseVisualStyleBackColor = true;
            this.bAddScn.Click += new System.EventHandler(this.bAddScn_Click);
            // 
            // bDelSelectedScn
            // 
            this.bDelSelectedScn.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bDelSelectedScn.Location = new System.Drawing.Point(8, 44);
            this.bDelSelectedScn.Name = "bDelSelectedScn";
            this.bDelSelectedScn.Size = new System.Drawing.Size(32, 32);
            this.bDelSelectedScn.TabIndex = 4;
            this.bDelSelectedScn.Text = "x";
            this.bDelSelectedScn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bDelSelectedScn.UseVisualStyleBackColor = true;
            this.bDelSelectedScn.Click += new System.EventHandler(this.bDelSelectedScn_Click);
            // 
            // dgvSensors
            // 
            this.dgvSensors.AllowUserToAddRows = false;
            this.dgvSensors.AllowUserToDeleteRows = false;
            this.dgvSensors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSensors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SensorID,
            this.SensorDesc});
            this.dgvSensors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSensors.Location = new System.Drawing.Point(0, 13);
            this.dgvSensors.Name = "dgvSensors";
            this.dgvSensors.RowHeadersVisible = false;
            this.dgvSensors.Size = new System.Drawing.Size(410, 107);
            this.dgvSensors.TabIndex = 4;
            this.dgvSensors.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvSensors.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            // 
            // SensorID
            // 
            this.SensorID.HeaderText = "№";
            this.SensorID.Name = "SensorID";
            this.SensorID.ReadOnly = true;
            this.SensorID.Width = 25;
            // 
            // SensorDesc
            // 
            this.SensorDesc.HeaderText = "Описание";
            this.SensorDesc.Name = "SensorDesc";
            this.SensorDesc.Width = 340;
            // 
            // tcContent
            // 
            this.tcContent.Controls.Add(this.tpScenario);
            this.tcContent.Controls.Add(this.tpDescription);
            this.tcContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcContent.Location = new System.Drawing.Point(0, 0);
            this.tcContent.Name = "tcContent";
            this.tcContent.SelectedIndex = 0;
            this.tcContent.Size = new System.Drawing.Size(424, 317);
            this.tcContent.TabIndex = 5;
            // 
            // tpScenario
            // 
            this.tpScenario.BackColor = System.Drawing.Color.Transparent;
            this.tpScenario.Controls.Add(this.bAddScn);
            this.tpScenario.Controls.Add(this.bDelSelectedScn);
            this.tpScenario.Controls.Add(this.Scenario);
            this.tpScenario.Location = new System.Drawing.Point(4, 22);
            this.tpScenario.Name = "tpScenario";
            this.tpScenario.Padding = new System.Windows.Forms.Padding(3);
            this.tpScenario.Size = new System.Drawing.Size(416, 291);
            this.tpScenario.TabIndex = 0;
            this.tpScenario.Text = "Сценарии";
            // 
            // tpDescription
            // 
            this.tpDescription.BackColor = System.Drawing.Color.Transparent;
            this.tpDescription.Controls.Add(this.scDescription);
            this.tpDescription.Controls.Add(this.pDescriptionTop);
            this.tpDescription.Location = new System.Drawing.Point(4, 22);
            this.tpDescription.Name = "tpDescription";
            this.tpDescription.Padding = new System.Windows.Forms.Padding(3);
            this.tpDescription.Size = new System.Drawing.Size(416, 291);
            this.tpDescription.TabIndex = 1;
            this.tpDescription.Text = "Описание";
            // 
            // scDescription
            // 
            this.scDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scDescription.Location = new System.Drawing.Point(3, 27);
            this.scDescription.Name = "scDescription";
            this.scDescription.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scDescription.Panel1
            // 
            this.scDescription.Panel1.Controls.Add(this.dgvSensors);
            this.scDescription.Panel1.Controls.Add(this.label1);
            // 
            // scDescription.Panel2
            // 
            this.scDescription.Panel2.Controls.Add(this.dgvLamps);
            this.scDescription.Panel2.Controls.Add(this.label2);
            this.scDescription.Size = new System.Drawing.Size(410, 261);
            this.scDescription.SplitterDistance = 120;
            this.scDescription.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Датчики";
            // 
            // dgvLamps
            // 
            this.dgvLamps.AllowUserToAddRows = false;
            this.dgvLamps.AllowUserToDeleteRows = false;
            this.dgvLamps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLamps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LampID,
            this.LampDesc});
            this.dgvLamps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLamps.Location = new System.Drawing.Point(0, 13);
            this.dgvLamps.Name = "dgvLamps";
            this.dgvLamps.RowHeadersVisible = false;
            this.dgvLamps.Size = new System.Drawing.Size(410, 124);
            this.dgvLamps.TabIndex = 6;
            this.dgvLamps.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvLamps.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            // 
            // LampID
            // 
            this.LampID.HeaderText = "№";
            this.LampID.Name = "LampID";
            this.LampID.ReadOnly = true;
            this.LampID.Width = 25;
            // 
            // LampDesc
            // 
            this.LampDesc.HeaderText = "Описание";
            this.LampDesc.Name = "LampDesc";
            this.LampDesc.Width = 340;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Ключи";
            // 
            // pDescriptionTop
            // 
            this.pDescriptionTop.Controls.Add(this.label3);
            this.pDescriptionTop.Controls.Add(this.lDescFreeChars);
            this.pDescriptionTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pDescriptionTop.Location = new System.Drawing.Point(3, 3);
            this.pDescriptionTop.Name = "pDescriptionTop";
            this.pDescriptionTop.Size = new System.Drawing.Size(410, 24);
            this.pDescriptionTop.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(257, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(109, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Осталось символов";
            // 
            // lDescFreeChars
            // 
            this.lDescFreeChars.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lDescFreeChars.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lDescFreeChars.Location = new System.Drawing.Point(372, 0);
            this.lDescFreeChars.Name = "lDescFreeChars";
            this.lDescFreeChars.Size = new System.Drawing.Size(35, 20);
            this.lDescFreeChars.TabIndex = 9;
            this.lDescFreeChars.Text = "0";
            this.lDescFreeChars.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bOpen
            // 
            this.bOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bOpen.Image = ((System.Drawing.Image)(resources.GetObject("bOpen.Image")));
            this.bOpen.Location = new System.Drawing.Point(50, 6);
            this.bOpen.Name = "bOpen";
            this.bOpen.Size = new System.Drawing.Size(32, 32);
            this.bOpen.TabIndex = 6;
            this.bOpen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bOpen.UseVisualStyleBackColor = true;
            this.bOpen.Click += new System.EventHandler(this.bOpen_Click);
            // 
            // bSave
            // 
            this.bSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bSave.Image = ((System.Drawing.Image)(resources.GetObject("bSave.Image")));
            this.bSave.Location = new System.Drawing.Point(12, 6);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(32, 32);
            this.bSave.TabIndex = 5;
            this.bSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bOpen);
            this.pBottom.Controls.Add(this.bRead);
            this.pBottom.Controls.Add(this.bSave);
            this.pBottom.Controls.Add(this.bClose);
            this.pBottom.Controls.Add(this.bWrite);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 317);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(424, 45);
            this.pBottom.TabIndex = 8;
            // 
            // bRead
            // 
            this.bRead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bRead.Location = new System.Drawing.Point(184, 10);
            this.bRead.Name = "bRead";
            this.bRead.Size = new System.Drawing.Size(75, 23);
            this.bRead.TabIndex = 0;
            this.bRead.Text = "Считать";
            this.bRead.UseVisualStyleBackColor = true;
            this.bRead.Click += new System.EventHandler(this.bRead_Click);
            // 
            // bClose
            // 
            this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bClose.Location = new System.Drawing.Point(346, 10);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 2;
            this.bClose.Text = "Закрыть";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // bWrite
            // 
            this.bWrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bWrite.Location = new System.Drawing.Point(265, 10);
            this.bWrite.Name = "bWrite";
            this.bWrite.Size = new System.Drawing.Size(75, 23);
            this.bWrite.TabIndex = 1;
            this.bWrite.Text = "Записать";
            this.bWrite.UseVisualStyleBackColor = true;
            this.bWrite.Click += new System.EventHandler(this.bWrite_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "xml файлы|*.xml";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "xml файлы|*.xml";
            // 
            // LampConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 362);
            this.Controls.Add(this.tcContent);
            this.Controls.Add(this.pBottom);
            this.MinimumSize = new System.Drawing.Size(340, 300);
            this.Name = "LampConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройка сценариев";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSensors)).EndInit();
            this.tcContent.ResumeLayout(false);
            this.tpScenario.ResumeLayout(false);
            this.tpDescription.ResumeLayout(false);
            this.scDescription.Panel1.ResumeLayout(false);
            this.scDescription.Panel1.PerformLayout();
            this.scDescription.Panel2.ResumeLayout(false);
            this.scDescription.Panel2.PerformLayout();
            this.scDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLamps)).EndInit();
            this.pDescriptionTop.ResumeLayout(false);
            this.pDescriptionTop.PerformLayout();
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Table control: this form only sets its masks, reads and writes its 256-word table, and
        /// adds or removes states through it.
        /// </summary>
        private LampSensor.LScontainer Scenario;
        private System.Windows.Forms.Button bAddScn;
        private System.Windows.Forms.Button bDelSelectedScn;
        private System.Windows.Forms.DataGridView dgvSensors;
        private System.Windows.Forms.TabControl tcContent;
        private System.Windows.Forms.TabPage tpScenario;
        private System.Windows.Forms.TabPage tpDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dgvLamps;
        private System.Windows.Forms.Label lDescFreeChars;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridViewTextBoxColumn SensorID;
        private System.Windows.Forms.DataGridViewTextBoxColumn SensorDesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn LampID;
        private System.Windows.Forms.DataGridViewTextBoxColumn LampDesc;
        private System.Windows.Forms.Button bWrite;
        private System.Windows.Forms.SplitContainer scDescription;
        private System.Windows.Forms.Panel pDescriptionTop;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.Button bRead;
        private System.Windows.Forms.Button bOpen;
        private System.Windows.Forms.Button bSave;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        #endregion
    }
}

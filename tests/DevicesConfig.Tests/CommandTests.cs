using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DeviceStandIn;
using Dravonex.Protocols;
using Xunit;

namespace DevicesConfig.Tests
{
    /// <summary>The main window's work with a device, against the stand-in on 127.0.0.1.</summary>
    public class CommandTests : IDisposable
    {
        readonly StandIn device = new StandIn(new StandInOptions { AddressLength = 2, Address = 7, Version = "2.0.0.0" });
        readonly MainForm form;

        public CommandTests()
        {
            device.Start(0);
            // DeviceSets is static and outlives each window, so the address left by an earlier
            // test is overwritten before the window starts.
            MainForm.DeviceSets.DeviceID = 0xFFFFFFFF;
            form = Ui.Start();
            Ui.ConnectTo(form, device.Port);
            // Choosing the device type loads the settings, commands, variants and queues that the
            // first test checks.
            Ui.Get<ComboBox>(form, "DeviceType").SelectedItem = "Контроллер (BIN)";
        }

        public void Dispose()
        {
            form.SwitchConnection(false);
            form.Dispose();
            device.Dispose();
        }

        /// <summary>
        /// Returns -1 when no command has that name, so a renamed command shows up as an
        /// out-of-range index.
        /// </summary>
        int Command(string name)
        {
            return form.DeviceCommands.FindIndex(c => c.Name == name);
        }

        [Fact]
        public void ChoosingADeviceLoadsItsSettingsCommandsVariantsAndQueues()
        {
            Assert.Equal(2, MainForm.DeviceSets.AddressLen);
            Assert.Equal(ProtokolType.BIN, MainForm.DeviceSets.Protokol);
            Assert.Equal(2, Ui.Get<ToolStripComboBox>(form, "cbVersion").Items.Count);
            Assert.Equal(new[] { "Чтение версии", "Параметры" }, Ui.Get<TreeView>(form, "tvCommands").Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Опрос", Ui.Get<ComboBox>(form, "cbQueues").Text);
            Assert.Equal(2, Ui.Get<ListView>(form, "lvQueueComms").Items.Count);
        }

        [Fact]
        public void ReadingTheVersionSelectsTheVariantThatListsIt()
        {
            // Handlers are private and take (sender, EventArgs), hence the null sender.
            Ui.Invoke(form, "bReadVersion_Click", null, EventArgs.Empty);
            Assert.Equal(1, Ui.Get<ToolStripComboBox>(form, "cbVersion").SelectedIndex);
        }

        [Fact]
        public void WrittenParametersAreKeptByTheDeviceAndReadBackIntoTheGrid()
        {
            int write = Command("Запись параметров");
            // The device keeps these 16 bytes at 0x20. Byte 0 = 2 is shown as "Ручной" in row 0,
            // and bytes 2–3 = 0x41 0x42 are ASCII "AB" in row 2.
            byte[] image = { 2, 30, 0x41, 0x42, 0, 0, 0, 0, 0, 0, 0x56, 0x12, 10, 0, 0, 1 };
            form.DeviceCommands[write].Data.EPROM = new BitArray(image);
            Assert.True(form.ExecuteCommand(write));
            Assert.Equal(image, device.Device.Read(0x20));

            int read = Command("Чтение параметров");
            // The read's image starts as 16 zero bytes, so any value in the grid afterwards comes
            // from the device's answer.
            form.DeviceCommands[read].Data.EPROM = new BitArray(16);
            // Selects the first entry under the second top-level node ("Параметры" in the first
            // test) before running the read whose values the grid is checked for.
            Ui.Get<TreeView>(form, "tvCommands").SelectedNode = Ui.Get<TreeView>(form, "tvCommands").Nodes[1].Nodes[0];
            Assert.True(form.ExecuteCommand(read));
            var grid = Ui.Get<DataGridView>(form, "ParametersGrid");
            Assert.Equal("Ручной", grid.Rows[0].Cells[1].Value);
            Assert.Equal("AB", grid.Rows[2].Cells[1].Value);
            // The answer's address is the device's 7 in two bytes, low byte first.
            Assert.Equal(new byte[] { 7, 0 }, MainForm.DDreceive);

            // Types the shipped description lacks: a date with its century first, an address in
            // reversed order, a mask with two spaces and a string that runs to the image's end.
            var other = new MainForm.DataStruct(XElement.Parse("<DataStruct code='9' length='12'><Parameters>"
                + "<Param name='Дата' paramid='1' extend='0' reversebytes='0'><valtypeid>1</valtypeid><adress>0</adress><mask>" + new string('1', 32) + "</mask></Param>"
                + "<Param name='Адрес' paramid='2' extend='0' reversebytes='0'><valtypeid>2</valtypeid><adress>4</adress><mask>11111111</mask></Param>"
                + "<Param name='Флаг' paramid='3' extend='0' reversebytes='0'><valtypeid>3</valtypeid><adress>8</adress><mask>1111  1111</mask></Param>"
                + "<Param name='Имя' paramid='4' extend='0' reversebytes='0'><valtypeid>4</valtypeid><adress>9</adress><mask>11111111</mask></Param>"
                + "</Parameters><Values><ValType valtypeid='1' type='DateTime' bcd='false'><Part type='century' index='0' /><Part type='year' index='1' />"
                + "<Part type='month' index='2' /><Part type='day' index='3' /></ValType><ValType valtypeid='2' type='IPAdress' DirectOrder='0' />"
                + "<ValType valtypeid='3' type='ComboBox' refparams=''><Item valuename='Нет' valueid='0'>00000000</Item><Item valuename='Да' valueid='1'>00010010</Item></ValType>"
                + "<ValType valtypeid='4' type='String' length='0' codepage='utf-8' endcode='00' /></Values></DataStruct>"));
            // Century 20, year 24, month 2, day 29 give 29.02.2024. Bytes 4–7 = 1,0,0,127 are
            // shown reversed as 127.0.0.1. 0x12 at offset 8 is 00010010, the pattern of the 'Да'
            // item. 0x41 0x42 then the end code 00 at offset 9 give "AB".
            byte[] dated = { 20, 24, 2, 29, 1, 0, 0, 127, 0x12, 0x41, 0x42, 0 };
            var parameters = (ParametersDataGridView)grid;
            parameters.FillEpromParameters(new BitArray(dated), other, true);
            Assert.Equal(new object[] { "29.02.2024 00:00:00", "127.  0.  0.  1", "Да", "AB" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
            // From byte 4 on the rebuilt image must equal the source; the date bytes are left out
            // of this comparison.
            Assert.Equal(dated.Skip(4), parameters.CreateEprom(other, true).Skip(4));
            // Swapping the two bytes together with the two parts' types must still give the same
            // date, so the parts are read by type and index rather than in a fixed order.
            dated[0] = 24;
            dated[1] = 20;
            other.Values.Element("ValType").Elements().First().Attribute("type").Value = "year";
            other.Values.Element("ValType").Elements().ElementAt(1).Attribute("type").Value = "century";
            parameters.FillEpromParameters(new BitArray(dated), other, true);
            Assert.Equal("29.02.2024 00:00:00", grid.Rows[0].Cells[1].Value);
        }

        [Fact]
        public void ValuesChosenInTheGridsEditorsStayShownAndAreWritten()
        {
            var tree = Ui.Get<TreeView>(form, "tvCommands");
            tree.SelectedNode = tree.Nodes[1].Nodes[1];
            var grid = Ui.Get<DataGridView>(form, "ParametersGrid");
            grid.CurrentCell = grid.Rows[0].Cells[1];
            // Lets the grid handle its queued messages so that EditingControl exists before it is
            // used.
            Application.DoEvents();
            ((ComboBox)grid.EditingControl.Controls[0]).SelectedIndex = 2;
            grid.CurrentCell = grid.Rows[2].Cells[1];
            Application.DoEvents();
            grid.EditingControl.Text = "NEW";
            grid.CurrentCell = grid.Rows[0].Cells[1];
            Application.DoEvents();
            // Index 2 in the combo editor is the value the device shows as "Ручной", and byte 0 of
            // the written image is 2.
            Assert.Equal("Ручной", grid.Rows[0].Cells[1].Value);
            Assert.Equal("NEW", grid.Rows[2].Cells[1].Value);

            Assert.True(form.ExecuteCommand(Command("Запись параметров")));
            byte[] kept = device.Device.Read(0x20);
            Assert.Equal(2, kept[0]);
            // "NEW" is written as ASCII 0x4E 0x45 0x57 followed by a zero end byte.
            Assert.Equal(new byte[] { 0x4E, 0x45, 0x57, 0 }, kept.Skip(2).Take(4));
        }

        [Fact]
        public void SearchTakesTheAddressOfTheDeviceThatAnswers()
        {
            MainForm.DeviceSets.DeviceID = 5;
            Ui.Invoke(form, "bFind_Click", null, EventArgs.Empty);
            Assert.Equal(7u, MainForm.DeviceSets.DeviceID);
            Assert.Equal("7", Ui.Get<TextBox>(form, "tbDDsend").Text);
        }

        [Fact]
        public void AnErrorAnswerShowsTheDevicesTextForItsCode()
        {
            // Password is static, so it is cleared again at the end for the other tests.
            MainForm.Password = "01020304";
            Assert.False(form.ExecuteCommand(Command("Сброс счётчиков")));
            Assert.Equal("Сброс счётчиков: Команда не поддерживается устройством", Ui.Get<ToolStripStatusLabel>(form, "Status").Text);
            MainForm.Password = "";
        }

        [Fact]
        public void AQueueRunsEachOfItsCommandsAndMarksThem()
        {
            // Tab 1 runs the chosen queue ("Опрос"). ImageIndex 0 is the mark expected on every
            // item after it has run.
            Ui.Get<TabControl>(form, "tcExecute").SelectedIndex = 1;
            Ui.Invoke(form, "bExecute_Click", null, EventArgs.Empty);
            Assert.All(Ui.Get<ListView>(form, "lvQueueComms").Items.Cast<ListViewItem>(), item => Assert.Equal(0, item.ImageIndex));
        }

        [Fact]
        public void TheAnswersAddressBecomesTheRequestsAndBroadcastGoesBack()
        {
            form.ExecuteCommand(Command("Чтение версии"));
            Ui.Invoke(form, "button1_Click", null, EventArgs.Empty);
            Assert.Equal(7u, MainForm.DeviceSets.DeviceID);
            Ui.Invoke(form, "button2_Click", null, EventArgs.Empty);
            // With a two-byte address, 65535 is 0xFFFF.
            Assert.Equal(65535u, MainForm.DeviceSets.DeviceID);
        }

        [Fact]
        public void TokensOfAStructureAreFilledAndAnAnswerThatDoesNotFitIsRefused()
        {
            MainForm.DeviceSets.DeviceID = 0x1234;
            var dc = form.DeviceCommands[Command("Чтение версии")];
            dc.StructSend = "[CRC8[02][Adress][Len:2][PacketID][Code]]";
            byte[] newPass;
            // Expected tokens in order: literal 02, address 0x1234 low byte first, length 2 in two
            // bytes low first, then the packet id and code bytes. CRC8 of these seven bytes comes
            // last.
            byte[] body = { 0x02, 0x34, 0x12, 0x02, 0x00, 0xAA, 0x0A };
            Assert.Equal(body.Concat(new[] { DeviceWork.CRC8(body) }).ToArray(), form.CreateCommand(dc, out newPass));

            var rcv = new InputCommand();
            MainForm.FillCommand(ref rcv, "[DD][SS][Code][CS[Data]]");
            byte[] data;
            // With two-byte addresses this answer is DD 0,0, SS 7,0, code 0, then data 5,6 and the
            // check byte 11.
            var good = new Bin(new byte[] { 0, 0, 7, 0, 0, 5, 6, 11, 0 }, 2);
            Assert.True(MainForm.ParseAnswer(good, rcv, ProtokolType.BIN, out data));
            Assert.Equal(new byte[] { 5, 6 }, data);
            rcv = new InputCommand();
            MainForm.FillCommand(ref rcv, "[DD][SS][Code][CS[Data]]");
            // The only change from the good answer is the check byte, 12 instead of 11, so the
            // answer is refused on that byte alone.
            Assert.False(MainForm.ParseAnswer(new Bin(new byte[] { 0, 0, 7, 0, 0, 5, 6, 12, 0 }, 2), rcv, ProtokolType.BIN, out data));
            rcv = new InputCommand();
            MainForm.FillCommand(ref rcv, "[DD][SS][Code][Data:4]");
            // The same good answer is refused when the structure asks for a fixed four-byte data
            // field.
            Assert.False(MainForm.ParseAnswer(good, rcv, ProtokolType.BIN, out data));
        }
    }
}

/*
 * Drives the program's screens end to end: each test selects a device type, runs a named command
 * through MainForm.ExecuteCommand against a StandIn device on a local port, and acts on the screen
 * the answer opens from inside a timer tick. The constructor, run before each test, starts the
 * device, sets the ID, password and wait timeout on MainForm and connects; Dispose puts the
 * password and timeout back and tears the pieces down. A second timer, alive for the whole test,
 * closes every wait window and message box as it appears and records their texts in order, so
 * tests assert the messages afterwards. Loader files are built in temp files from generated bytes
 * and headers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DeviceStandIn;
using Xunit;

namespace DevicesConfig.Tests
{
    /// <summary>
    /// The screens a command's answer opens, reached through the executor's dispatch against the
    /// stand-in on 127.0.0.1. A timer drives the screen once it shows; another closes the message
    /// boxes and wait windows it raises and keeps their texts.
    /// </summary>
    public class ScreenTests : IDisposable
    {
        /// <summary>
        /// Address 7 is the value the route screens show in the first row of their grids.
        /// </summary>
        readonly StandIn device = new StandIn(new StandInOptions { AddressLength = 2, Address = 7 });
        readonly MainForm form;
        readonly Timer closer = new Timer { Interval = 50 };
        /// <summary>
        /// Texts of closed wait windows (their titles) and message boxes, in the order the closer
        /// met them; some tests compare the whole list, so an extra box fails them.
        /// </summary>
        readonly List<string> boxes = new List<string>();
        /// <summary>
        /// MainForm.WaitTimeout is static and shared by every test, so its value is kept here and
        /// put back in Dispose.
        /// </summary>
        readonly int timeout = MainForm.WaitTimeout;

        public ScreenTests()
        {
            // The port is read back from device.Port after Start rather than fixed here.
            device.Start(0);
            MainForm.DeviceSets.DeviceID = 0xFFFFFFFF;
            MainForm.Password = "01020304";
            form = Ui.Start();
            Ui.ConnectTo(form, device.Port);
            // A loaded machine may stall the exchange loop for a second.
            MainForm.WaitTimeout = 3000;
            // A WinForms timer ticks on the UI thread, so this runs whenever a modal screen or a
            // DoEvents wait pumps messages, which is when the boxes it closes are up.
            closer.Tick += (s, e) =>
            {
                // The open forms are copied with ToList first because closing a form removes it
                // from Application.OpenForms while it is being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f is WaitForm || f.GetType().Name == "MessageBoxForm")
                    {
                        boxes.Add(f is WaitForm ? f.Text : Ui.Get<string>(f, "msgbox_text"));
                        f.Close();
                    }
            };
            closer.Start();
        }

        public void Dispose()
        {
            // The closer stops first so no tick touches forms being torn down; the connection is
            // switched off before its form is disposed, and the device goes last.
            closer.Dispose();
            MainForm.Password = "";
            MainForm.WaitTimeout = timeout;
            form.SwitchConnection(false);
            form.Dispose();
            device.Dispose();
        }

        /// <summary>
        /// Executes the command; once its screen T shows and none of its own code runs (a handler of
        /// its may wait for the line with DoEvents), act runs on it and the screen closes.
        /// </summary>
        void Open<T>(string device, string command, Action<T> act, Func<T, bool> ready = null) where T : Form
        {
            // Here device is the name of a device type in the combo box, not the StandIn field it
            // shadows.
            Ui.Get<ComboBox>(form, "DeviceType").SelectedItem = device;
            T screen = null;
            Exception failure = null;
            var driver = new Timer { Interval = 50 };
            // Each tick looks for the visible T and waits while the ready test fails or while any
            // stack frame belongs to T, which happens when a handler of T is pumping messages, so
            // act never runs inside T's own code.
            driver.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null || (ready != null && !ready(f))
                    || new StackTrace().GetFrames().Any(frame => frame.GetMethod().DeclaringType == typeof(T))) return;
                // Stopped before act because act's clicks pump messages too, and a second tick
                // would find the same screen again.
                driver.Stop();
                screen = f;
                try { act(f); }
                catch (Exception x) { failure = x; }
                // act may already have closed the screen.
                if (!f.IsDisposed) f.Close();
            };
            driver.Start();
            // The test relies on ExecuteCommand returning after the screen has been driven and
            // closed; screen still null afterwards means it never showed or never became ready.
            try { form.ExecuteCommand(form.DeviceCommands.FindIndex(c => c.Name == command)); }
            finally { driver.Dispose(); }
            if (failure != null) throw new TargetInvocationException(failure);
            Assert.NotNull(screen);
        }

        static void Click(Form screen, string handler)
        {
            // Handlers are called by name with a null sender, so they must not depend on which
            // control raised them.
            Ui.Invoke(screen, handler, null, EventArgs.Empty);
        }

        static string[] Column(DataGridView grid, int column = 0)
        {
            // Each row's cell in the column must hold a value, since ToString is called on it.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToArray();
        }

        /// <summary>Firmware bytes without 1B, which a BIN frame without zero packing cannot carry.</summary>
        static byte[] Bytes(int count, int seed = 0)
        {
            // The modulo binds before the addition, so each byte is 0x30 plus 0 to 63, from 0x30
            // to 0x6F and never 0x1B; for i = 10, 70 % 64 = 6 gives 0x36. Different seeds start i
            // elsewhere, so their blocks differ.
            return Enumerable.Range(seed, count).Select(i => (byte)(0x30 + i * 7 % 64)).ToArray();
        }

        static string TempFile(params byte[][] parts)
        {
            // The file is created empty and then overwritten with all parts in order.
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, parts.SelectMany(p => p).ToArray());
            return path;
        }

        string Status
        {
            get { return Ui.Get<ToolStripStatusLabel>(form, "Status").Text; }
        }

        [Fact]
        public void RouteViewWritesReadsAndDeletesTheRouteToAModem()
        {
            // Typing 300 as the address makes the grid show the route from 7 to 300; a 5 inserted
            // between them is written, the read after clearing brings all three back, and a read
            // after delete leaves the main status reporting no such modem.
            Open<RouteView>("Модем (BIN)", "Маршруты модема", v =>
            {
                var grid = Ui.Get<DataGridView>(v, "Devices");
                Ui.Get<MaskedTextBox>(v, "tbAddress").Text = "300";
                Assert.Equal(new[] { "7", "300" }, Column(grid));
                grid.Rows.Insert(1, "5");
                Click(v, "bWrite_Click");
                grid.Rows.Clear();
                Click(v, "bRead_Click");
                Assert.Equal(new[] { "7", "5", "300" }, Column(grid));
                Assert.Equal("0", Ui.Get<Label>(v, "lStatus").Text);
                Click(v, "bDelete_Click");
                Click(v, "bRead_Click");
                Assert.Equal("Нет такого модема", Status);
            });
        }

        [Fact]
        public void BinLoaderWritesAFileIntoMemoryAtItsAddressAndReadsItBackIntoAFileAndTheView()
        {
            // Memory below the written address is expected to read as FF, so the image is 64 FF
            // bytes and then the 150 written ones.
            byte[] image = Enumerable.Repeat((byte)0xFF, 64).Concat(Bytes(150)).ToArray();
            string source = TempFile(image.Skip(64).ToArray()), dump = Path.GetTempFileName();
            Open<BinLoader>("Контроллер с загрузчиком (BIN)", "Запись памяти", b =>
            {
                Ui.Get<TextBox>(b, "tbFileName").Text = source;
                Ui.Get<TextBox>(b, "tbAdress").Text = "256";
                Click(b, "bStart_Click");
            });
            // Reading from 192 covers the 64 FF bytes and the 150 written at 256; the first try
            // with blocks of 300 gets the wrong-answer box, the second in blocks of 64 succeeds.
            Open<BinLoader>("Контроллер с загрузчиком (BIN)", "Чтение памяти", b =>
            {
                Ui.Get<TextBox>(b, "tbFileName").Text = dump;
                Ui.Get<TextBox>(b, "tbAdress").Text = "192";
                // The length byte carries 300 as 44, so the answer is short of the block.
                Ui.Get<TextBox>(b, "tbBlockSize").Text = Ui.Get<TextBox>(b, "tbByteCount").Text = "300";
                Click(b, "bStart_Click");
                Ui.Get<TextBox>(b, "tbBlockSize").Text = "64";
                // 214 is 64 + 150, the FF gap plus the written file.
                Ui.Get<TextBox>(b, "tbByteCount").Text = "214";
                Click(b, "bStart_Click");
                Click(b, "bSave_Click");
                // The DumpView is still open after the click, so it is found among the open forms
                // and closed here before the screen closes.
                Click(b, "bView_Click");
                DumpView view = Application.OpenForms.OfType<DumpView>().Single();
                Assert.Equal(image, view.hexEditBox.Data);
                view.Close();
            });
            // Write done, the refused long block, read done, file saved, in the order the closer
            // met them.
            Assert.Equal(new[] { "Запись произведена.", "Неправильный ответ.", "Чтение произведено.", "Файл записан." }, boxes);
            Assert.Equal(image, File.ReadAllBytes(dump));
        }

        [Fact]
        public void RouteRmaWritesTheChannelThatTheCommandAndTheReadShowAgain()
        {
            Open<RouteRMA>("Модем (BIN)", "Сквозной канал", r =>
            {
                var grid = Ui.Get<DataGridView>(r, "Devices");
                // The channel starts empty; setting the retry count to 2 and raising its Validated
                // handler gives the grid the two rows filled next.
                Assert.Empty(Column(grid));
                Ui.Get<MaskedTextBox>(r, "RetrCount").Text = "2";
                Click(r, "RetrCount_Validated");
                grid.Rows[0].Cells[0].Value = 7;
                grid.Rows[1].Cells[0].Value = 300;
                Click(r, "bWrite_Click");
                grid.Rows.Clear();
                Click(r, "bRead_Click");
                Assert.Equal(new[] { "7", "300" }, Column(grid));
            });
            // Opening the screen again shows the written channel without a read click.
            Open<RouteRMA>("Модем (BIN)", "Сквозной канал",
                r => Assert.Equal(new[] { "7", "300" }, Column(Ui.Get<DataGridView>(r, "Devices"))));
        }

        [Fact]
        public void NetPlcFillsTheTreeOfTheNetworkAndDeletesFromIt()
        {
            // The tree's root takes its serial number from this ID.
            MainForm.DeviceSets.DeviceID = 1234567;
            // The ready test holds act back until the tree has been filled.
            Open<NetPLC>("Модем PLC (ПКУ)", "Сеть PLC", p =>
            {
                var tree = Ui.Get<TreeView>(p, "treeView");
                TreeNode root = tree.Nodes[0];
                Assert.Equal("База s/n: 1234567", root.Text);
                Assert.Equal(new[] { "id: 2  s/n: 1001", "id: 3  s/n: 1002" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("id: 4  s/n: 1003", root.Nodes[0].Nodes[0].Text);
                // Deleting id 3 leaves only id 2 under the root; delete-all and then refresh leave
                // the root with no children.
                tree.SelectedNode = root.Nodes[1];
                Click(p, "bDelete_Click");
                Assert.Single(root.Nodes);
                Click(p, "bAllDelete_Click");
                Click(p, "bRefresh_Click");
                Assert.Empty(tree.Nodes[0].Nodes);
            }, p => Ui.Get<TreeView>(p, "treeView").Nodes.Count > 0);
        }

        [Fact]
        public void LampConfigShowsTheDescriptionsAndWritesAnEditedScenarioThatReadsBack()
        {
            ushort[] table = null;
            Open<LampConfig>("Модем (BIN)", "Сценарии ключей", l =>
            {
                Assert.Equal("Вход 1", Ui.Get<DataGridView>(l, "dgvSensors").Rows[0].Cells[1].Value);
                Assert.Equal("Ключ 1", Ui.Get<DataGridView>(l, "dgvLamps").Rows[0].Cells[1].Value);
                var scenario = Ui.Get<LampSensor.LScontainer>(l, "Scenario");
                Click(l, "bAddScn_Click");
                Control row = scenario.Controls.Cast<Control>().Last();
                // SetState on the new row is reached by reflection; the table it yields must
                // differ from all zeros, which is checked after the screen closes.
                row.GetType().GetMethod("SetState").Invoke(row, new object[] { new byte[] { 3, 2, 1 }, new byte[] { 1, 0, 2 } });
                // A click on a sensor reaches it, not the lamps' container added before it.
                Control sensor = row.Controls.OfType<Label>().First();
                Assert.Same(sensor, row.GetChildAtPoint(new System.Drawing.Point(sensor.Left + 2, sensor.Top + 2)));
                table = scenario.GetTable();
                Click(l, "bWrite_Click");
                // The table is zeroed before the read so an equal table can only have come from
                // the device.
                scenario.SetTable(new ushort[256]);
                Click(l, "bRead_Click");
                Assert.Equal(table, scenario.GetTable());
            });
            Assert.NotEqual(new ushort[256], table);

            // Keys 2 and 3, key 3 two-position, and sensor 8: a click turns key 3 fully on, and
            // «either» on sensor 8 covers the indexes with its bit clear and set.
            var keys = new LampSensor.LScontainer();
            keys.SetMasks(0x06, 0x04, 0x80);
            keys.AddState();
            Control state = keys.Controls.Cast<Control>().Last();
            state.GetType().GetMethod("SetState").Invoke(state, new object[] { new byte[] { 1, 0 }, new byte[] { 2 } });
            // Lamps[1] is key 3, the second key in the mask; its OnClick is raised directly.
            Ui.Invoke(Ui.Get<object[]>(state, "Lamps")[1], "OnClick", EventArgs.Empty);
            // 1 << 2 | 3 << 4 is 4 + 48 = 52; index 128 is index 0 with bit 7, sensor 8's bit,
            // set.
            Assert.Equal(1 << 2 | 3 << 4, keys.GetTable()[0]);
            Assert.Equal(1 << 2 | 3 << 4, keys.GetTable()[128]);
        }

        [Fact]
        public void Bin2LoaderFlashesEveryBlockAndResumesFromAGivenBlock()
        {
            // Four blocks of 41 bytes, each from another seed so a block flashed out of place
            // would not match.
            byte[][] blocks = Enumerable.Range(0, 4).Select(i => Bytes(16 + 25, i)).ToArray();
            // Header of 24 bytes: FW at 0, 4 at 2 matching the four blocks, an int 64 at 3 to 6,
            // the version text at 11, every other byte zero.
            var header = new byte[24];
            Encoding.ASCII.GetBytes("FW").CopyTo(header, 0);
            header[2] = 4;
            BitConverter.GetBytes(64).CopyTo(header, 3);
            Encoding.ASCII.GetBytes("2.0").CopyTo(header, 11);
            string file = TempFile(new[] { header }.Concat(blocks).ToArray());
            Open<Bin2Loader>("Контроллер с загрузчиком (BIN)", "Переход в bin2 лоадер", b =>
            {
                Assert.Equal(Device.Bin2LoaderVersion, Ui.Get<TextBox>(b, "tbLoader").Text);
                // A file without blocks leaves the loader nothing to check, so it refuses the
                // final check and no success is reported.
                Ui.Get<TextBox>(b, "tbFileFW").Text = TempFile(header);
                // ControlFW is called after each file change and before the start.
                Ui.Invoke(b, "ControlFW");
                Click(b, "bStartFirmware_Click");
                Assert.Equal("Что-то пошло не так...", Ui.Get<ListBox>(b, "listResult").Items.Cast<string>().Last());
                Ui.Get<TextBox>(b, "tbFileFW").Text = file;
                Ui.Invoke(b, "ControlFW");
                Click(b, "bStartFirmware_Click");
                Assert.Equal(blocks, device.Device.Flashed);
                Assert.Equal("Обновление успешно завершено.", Ui.Get<ListBox>(b, "listResult").Items.Cast<string>().Last());
                // Flashed keeps what earlier runs flashed, so after resuming from block 2 it holds
                // all four blocks and then blocks 2 and 3 again.
                Ui.Get<NumericUpDown>(b, "numIndFW").Value = 2;
                Click(b, "bStartFirmware_Click");
                Assert.Equal(blocks.Concat(blocks.Skip(2)), device.Device.Flashed);
            });
        }

        [Fact]
        public void BootLoaderEuRefusesAFileOfAnotherKindAndFlashesAGoodOneToItsLastBlock()
        {
            byte[][] blocks = Enumerable.Range(0, 3).Select(i => Bytes(148, i)).ToArray();
            byte[] name = Encoding.ASCII.GetBytes("\0EU10M".PadRight(16, '\0'));   // a reserved byte, the name
            // The good file is DRAV, the 16-byte name, three 148-byte blocks and two closing
            // bytes; the bad one starts with ELSE and holds one zeroed block's worth plus two
            // bytes.
            string good = TempFile(new[] { Encoding.ASCII.GetBytes("DRAV"), name }.Concat(blocks).Concat(new[] { new byte[] { 0x34, 0x12 } }).ToArray());
            string bad = TempFile(Encoding.ASCII.GetBytes("ELSE"), name, new byte[148 + 2]);
            Open<BootLoaderEU>("Контроллер с загрузчиком (BIN)", "Переход в лоадер EU", e =>
            {
                Assert.Equal(Device.EuLoaderVersion, Ui.Get<TextBox>(e, "tbSoftVer").Text);
                Ui.Get<TextBox>(e, "tbBenFile").Text = bad;
                Click(e, "bFirmware_Click");
                // The refused file flashes nothing; the good one then flashes all three blocks.
                Assert.Empty(device.Device.Flashed);
                Ui.Get<TextBox>(e, "tbBenFile").Text = good;
                Click(e, "bFirmware_Click");
                Assert.Equal(blocks, device.Device.Flashed);
            });
            Assert.Contains("Неизвестный файл!", boxes);
        }

        /// <summary>A file of the new loaders: signature, version, block size, body and 4 closing bytes.</summary>
        static string TltFile(byte[] body, int blockSize)
        {
            // The header is 4 + 16 + 2 = 22 bytes; BitConverter writes the block size in the
            // machine's byte order.
            return TempFile(Encoding.ASCII.GetBytes("DRAV"), Encoding.ASCII.GetBytes("1.0.0.0".PadRight(16, '\0')),
                BitConverter.GetBytes((ushort)blockSize), body, new byte[4]);
        }

        /// <summary>The body in blocks, the last filled with FF, and evened with a block of FF when asked.</summary>
        static byte[][] Blocks(byte[] body, int size, bool even)
        {
            // Rounds up: an 80-byte body in 32-byte blocks gives (80 + 31) / 32 = 3 blocks, the
            // last 16 body bytes then 16 FF; with even set a fourth all-FF block is added. An
            // empty body gives no blocks.
            var blocks = Enumerable.Range(0, (body.Length + size - 1) / size)
                .Select(i => body.Skip(i * size).Take(size).Concat(Enumerable.Repeat((byte)0xFF, size)).Take(size).ToArray()).ToList();
            if (even && blocks.Count % 2 == 1) blocks.Add(Enumerable.Repeat((byte)0xFF, size).ToArray());
            return blocks.ToArray();
        }

        [Fact]
        public void BootLoaderTltSwitchesToItsLoaderAndFlashesAFileLocallyAndRemotely()
        {
            byte[] body = Bytes(80);
            // The bad file is 100 zero bytes, without the DRAV signature.
            string file = TltFile(body, 32), bad = TempFile(new byte[100]);
            Open<BootLoaderTLT>("Контроллер с загрузчиком (BIN)", "Переход в лоадер TLT", t =>
            {
                Assert.Equal(Device.TltLoaderVersion, Ui.Get<TextBox>(t, "tbLoaderVer").Text);
                // Executing the command has already put the device in its TLT loader before any
                // file is chosen.
                Assert.Equal("TLT", device.Device.Loader);
                Ui.Get<TextBox>(t, "tbBenFile").Text = bad;
                Click(t, "bFirmware_Click");
                // A refused file leaves the button as «Отмена»: the next press only puts it back.
                Click(t, "bFirmware_Click");
                Ui.Get<TextBox>(t, "tbBenFile").Text = file;
                Click(t, "bFirmware_Click");
            });
            // Only the refusal went to a box; the local success shows in the main status, and
            // after flashing the device has left the loader.
            Assert.Equal("Неправильный формат файла.", boxes.Single());
            Assert.Equal(Blocks(body, 32, false), device.Device.Flashed);
            Assert.Equal("", device.Device.Loader);
            Assert.Equal("Прошивка выполнена.", Status);

            MainForm.DeviceSets.DeviceID = 1234567;
            // The remote run uses the PLC modem type with the channel box checked; Flashed then
            // holds only this run's blocks, the file's three plus one of FF evening them to four.
            Open<BootLoaderTLT>("Модем PLC (ПКУ)", "Удалённая прошивка", t =>
            {
                Ui.Get<CheckBox>(t, "cbCanal").Checked = true;
                Assert.Equal(Device.TltLoaderVersion, Ui.Get<TextBox>(t, "tbLoaderVer").Text);
                Ui.Get<ComboBox>(t, "cbBlockSize").SelectedIndex = 0;
                Ui.Get<TextBox>(t, "tbBenFile").Text = file;
                Click(t, "bFirmware_Click");
            });
            Assert.Equal(Blocks(body, 32, true), device.Device.Flashed);
            Assert.Equal("Прошивка выполнена.", boxes.Last());
        }
    }
}

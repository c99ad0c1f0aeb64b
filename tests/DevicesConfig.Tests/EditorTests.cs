/*
 * Drives the command editor through the main window's menu handler and checks what it saves to the
 * XML descriptions in the Data folder. It also checks that a device built in the editor then works
 * against a StandIn. Because each ShowDialog blocks, dialogs are filled from timers. When queues a
 * timer that waits for a visible form of the given type, runs the steps on it and records the
 * first exception in failure; Edit uses this to run steps inside the editor and rethrows that
 * exception after the menu handler returns. The boxes timer closes every message box as soon as it
 * appears and keeps its text in shown, so Edit can require that none appeared and the structure
 * test can check the exact refusal. Dispose restores WaitTimeout and deletes the XML files the
 * tests create.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DeviceStandIn;
using Xunit;

namespace DevicesConfig.Tests
{
    /// <summary>
    /// The command editor as the menu opens it, with the dialogs it opens, on descriptions of its
    /// own in the output's Data folder.
    /// </summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// Two-byte addressing at address 7; the new-device test checks the written data at 0x22 of
        /// its memory.
        /// </summary>
        readonly StandIn device = new StandIn(new StandInOptions { AddressLength = 2, Address = 7 });
        readonly MainForm form;
        /// <summary>
        /// Path of the Data folder with a trailing backslash, built from MainForm's static paths;
        /// Dispose deletes the files the tests write here.
        /// </summary>
        readonly string data;
        /// <summary>
        /// The static WaitTimeout as it was before this test; the constructor raises it to 3000 and
        /// Dispose puts it back.
        /// </summary>
        readonly int timeout = MainForm.WaitTimeout;
        /// <summary>Closes every message box at once and keeps its text, so none blocks.</summary>
        readonly Timer boxes = new Timer { Interval = 50 };
        /// <summary>
        /// Text of every message box the timer closed, in order; Edit asserts this list is empty,
        /// and the structure test compares it to the one refusal expected.
        /// </summary>
        readonly List<string> shown = new List<string>();
        /// <summary>
        /// Timers started by When; each disposes itself once it finds its form, and Dispose also
        /// clears any that never did.
        /// </summary>
        readonly List<Timer> waiting = new List<Timer>();
        /// <summary>
        /// The first exception raised by a step or by a dialog that stayed open; the ?? keeps later
        /// ones from replacing it, so the earliest cause is reported.
        /// </summary>
        Exception failure;

        public EditorTests()
        {
            boxes.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because closing a box while enumerating OpenForms
                // would change the collection being walked.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    shown.Add(Ui.Get<string>(box, "msgbox_text"));
                    box.Close();
                }
            };
            boxes.Start();
            device.Start(0);
            MainForm.DeviceSets.DeviceID = 0xFFFFFFFF;
            form = Ui.Start();
            Ui.ConnectTo(form, device.Port);
            // Mono may spend a second in one DoEvents of the answer wait after the editor's windows.
            MainForm.WaitTimeout = 3000;
            data = MainForm.EXEPath + MainForm.sDataPath + "\\";
        }

        public void Dispose()
        {
            boxes.Dispose();
            // Disposes every timer When created, including those whose form never appeared;
            // disposing an already disposed timer has no effect.
            waiting.ForEach(t => t.Dispose());
            MainForm.WaitTimeout = timeout;
            form.SwitchConnection(false);
            form.Dispose();
            device.Dispose();
            // File.Delete does nothing for a missing file, so this cleanup holds even when a test
            // stopped before writing all three.
            foreach (string file in new[] { "EditorNew.xml", "EditorCopy.xml", "EditorCopy2.xml" })
                File.Delete(data + file);
        }

        /// <summary>Runs act on a shown form of type T from a timer, while a ShowDialog blocks.</summary>
        void When<T>(Action<T> act) where T : Form
        {
            // Each call gets its own timer, so the editor's timer and the timer of a dialog opened
            // from inside it can wait at the same time.
            var timer = new Timer { Interval = 50 };
            waiting.Add(timer);
            timer.Tick += (s, e) =>
            {
                // Finds the first visible form of type T; until one shows, the tick returns and
                // polling goes on every 50 ms.
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null) return;
                // The timer is disposed before act runs, because a step that opens a modal dialog
                // keeps pumping messages and would otherwise fire this tick again on the same
                // form.
                timer.Dispose();
                // An exception thrown in a Tick handler would surface in the message loop rather
                // than in the test, so it is stored for Edit to rethrow.
                try { act(f); }
                catch (Exception ex) { failure = failure ?? ex; }
                // A dialog left open has refused what it was given; closing it lets the test fail.
                if (f.Visible && f.DialogResult == DialogResult.None)
                {
                    failure = failure ?? new Exception(f.Text + " stayed open");
                    f.Close();
                }
            };
            timer.Start();
        }

        /// <summary>Opens the editor by the menu's handler, runs the steps in it and closes it.</summary>
        void Edit(Action<ComConfig> steps)
        {
            // The timer is queued before the click because mCommandsConfig_Click shows the editor
            // modally and returns only once it closes; the Close after the steps is what lets the
            // click return.
            When<ComConfig>(c => { steps(c); c.Close(); });
            Click(form, "mCommandsConfig_Click");
            // Checked only after the modal editor has closed, with the first recorded exception
            // kept as the inner one.
            if (failure != null) throw new Exception("In the editor: " + failure.Message, failure);
            // Any message box during the edit fails the test, with its text shown in the assertion
            // output.
            Assert.Empty(shown);
        }

        static void Click(object owner, string handler)
        {
            Ui.Invoke(owner, handler, null, EventArgs.Empty);
        }

        void AddCommand(ComConfig c, string name, string code, string send, string receive)
        {
            // Queued before bAddCom_Click opens CommandStructure; Save_Click must close the
            // dialog, or When records that it stayed open.
            When<CommandStructure>(s =>
            {
                Ui.Get<TextBox>(s, "tbName").Text = name;
                Ui.Get<TextBox>(s, "tbCodeSource").Text = code;
                Ui.Get<RichTextBox>(s, "tbDataStructSend").Text = send;
                Ui.Get<RichTextBox>(s, "tbDataStructReceive").Text = receive;
                Click(s, "Save_Click");
            });
            Click(c, "bAddCom_Click");
        }

        /// <summary>
        /// Depth-first search, with each node checked before its children; returns the first node
        /// whose text matches exactly, or null when none does.
        /// </summary>
        static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode n in nodes)
            {
                TreeNode found = n.Text == text ? n : Node(n.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Drops a command on a group with the right button.</summary>
        static void DragInto(ComConfig c, string command, string group)
        {
            var tree = Ui.Get<TreeView>(c, "tvCommands");
            // If the group is not in the tree, Node returns null and this line throws.
            Rectangle target = Node(tree.Nodes, group).Bounds;
            // The drop point is two pixels inside the group's row, converted to screen coordinates
            // as DragEventArgs carries them.
            Point at = tree.PointToScreen(new Point(target.X + 2, target.Y + 2));
            Ui.Invoke(c, "tvCommands_DragDrop", tree, new DragEventArgs(new DataObject(Node(tree.Nodes, command)),
                0, at.X, at.Y, DragDropEffects.All, DragDropEffects.Link));
        }

        /// <summary>Clicks the checkbox of the first data block for a command when it is not as wanted.</summary>
        static void Link(ComConfig c, string command, bool on)
        {
            var tree = Ui.Get<TreeView>(c, "tvCommands");
            tree.SelectedNode = Node(tree.Nodes, command);
            var grid = Ui.Get<DataGridView>(c, "DataStrGrid");
            // Column 0 of row 0 is the first data block's checkbox; its value is cast to bool, so
            // the cell must hold one.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            // Clicks only when the state differs, because a click toggles it; calling Link twice
            // with the same value leaves the checkbox as it is.
            if ((bool)grid.CurrentCell.Value != on)
                Ui.Invoke(grid, "OnCellContentClick", new DataGridViewCellEventArgs(0, 0));
        }

        [Fact]
        public void ANewDeviceGetsGroupedCommandsADataBlockAndAQueueThatRunAgainstTheStandIn()
        {
            Edit(c =>
            {
                var types = Ui.Get<ToolStripComboBox>(c, "DeviceType");
                // Items are matched by ToString; if none matches, FindIndex gives -1 and no type
                // is selected.
                types.SelectedIndex = types.Items.Cast<object>().ToList().FindIndex(t => t.ToString() == "Контроллер (BIN)");
                When<NewDeviceEdit>(d =>
                {
                    Ui.Get<TextBox>(d, "tbName").Text = "Editor device";
                    Ui.Get<TextBox>(d, "tbFile").Text = "EditorNew";
                    Click(d, "bOK_Click");
                });
                Click(c, "bNewDevice_Click");
                Assert.Equal(0, Ui.Get<NumericUpDown>(c, "numBroadband").Value);
                Click(c, "bAddGroupCom_Click");
                // The new group node is still in label editing; EndEdit(false) commits its default
                // text, which is what 'Группа команд' refers to below.
                Ui.Get<TreeView>(c, "tvCommands").SelectedNode.EndEdit(false);
                When<EditParameters>(p =>
                {
                    Ui.Get<TextBox>(p, "tbName").Text = "Block";
                    Ui.Get<NumericUpDown>(p, "numLength").Value = 4;
                    // A 4-byte block holding one HexArray value of length 4, so the four-byte
                    // image below fills it exactly and the read is given a 32-bit BitArray.
                    Ui.Get<DataGridView>(p, "gValues").Rows.Add("1", "HexArray", "length=4", "");
                    Ui.Get<DataGridView>(p, "gParams").Rows.Add("Bytes", "1", "1", "0", "11111111", false, false, false);
                    Click(p, "bOK_Click");
                });
                Click(c, "bAddData_Click");
                AddCommand(c, "Write", "23", "[DD][SS][Code][Data]", "[DD][SS][Code]");
                AddCommand(c, "Read", "22", "[DD][SS][Code]", "[DD][SS][Code][Data]");
                // Moving Write into the group is why the main window later shows only the group
                // and Read at the top level.
                DragInto(c, "Write", "Группа команд");
                Link(c, "Write", true);
                Link(c, "Read", true);
                Click(c, "bAddQueue_Click");
                // The new queue's label edit is committed the same way, which gives the name
                // 'Новая очередь' checked in the main window.
                Ui.Get<TreeView>(c, "tvQueue").SelectedNode.EndEdit(false);
                // Refreshing fills tvCommsForQueue; each node in it is selected and added in turn,
                // which gives the two queue items counted later.
                Click(c, "bRefreshCommForQueue_Click");
                var ready = Ui.Get<TreeView>(c, "tvCommsForQueue");
                foreach (TreeNode n in ready.Nodes)
                {
                    ready.SelectedNode = n;
                    Click(c, "bAddCommToQueue_Click");
                }
                // Saving writes EditorNew.xml, after which 'Editor device' can be chosen in the
                // main window.
                Click(c, "bSave_Click");
            });

            Ui.Get<ComboBox>(form, "DeviceType").SelectedItem = "Editor device";
            var tree = Ui.Get<TreeView>(form, "tvCommands");
            Assert.Equal(new[] { "Группа команд", "Read" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Write", tree.Nodes[0].Nodes[0].Text);
            Assert.Equal("Новая очередь", Ui.Get<ComboBox>(form, "cbQueues").Text);
            Assert.Equal(2, Ui.Get<ListView>(form, "lvQueueComms").Items.Count);
            int write = form.DeviceCommands.FindIndex(d => d.Name == "Write"), read = form.DeviceCommands.FindIndex(d => d.Name == "Read");

            // Four bytes written through Write must come back through Read: CopyTo packs the read
            // command's 32 bits into got as 4 bytes.
            byte[] image = { 1, 2, 3, 4 }, got = new byte[4];
            form.DeviceCommands[write].Data.EPROM = new BitArray(image);
            Assert.True(form.ExecuteCommand(write));
            Assert.Equal(image, device.Device.Read(0x22));
            form.DeviceCommands[read].Data.EPROM = new BitArray(32);
            Assert.True(form.ExecuteCommand(read));
            form.DeviceCommands[read].Data.EPROM.CopyTo(got, 0);
            Assert.Equal(image, got);
            Ui.Get<TabControl>(form, "tcExecute").SelectedIndex = 1;
            Click(form, "bExecute_Click");
            Assert.All(Ui.Get<ListView>(form, "lvQueueComms").Items.Cast<ListViewItem>(), item => Assert.Equal(0, item.ImageIndex));
        }

        [Fact]
        public void VariantsCopyApartAndARenamedDeviceIsSavedToItsNewFile()
        {
            // The test works on a copy of Controller.xml under a new name, so Controller.xml
            // itself is not saved over; CreateDevicesTypes reads the folder again so the copy
            // shows in DeviceType.
            XDocument copy = XDocument.Load(data + "Controller.xml");
            copy.Root.SetAttributeValue("name", "Editor copy");
            copy.Save(data + "EditorCopy.xml");
            form.CreateDevicesTypes();
            Ui.Get<ComboBox>(form, "DeviceType").SelectedItem = "Editor copy";
            // Variant 1 is chosen in the main window, and the editor is expected to open on the
            // same variant.
            Ui.Get<ToolStripComboBox>(form, "cbVersion").SelectedIndex = 1;
            // Loads the file from disk on every call and returns the Data text of the command with
            // this Name in the given Version element; Single throws if that name is missing or
            // repeated in the variant.
            Func<int, string, string> dataOf = (variant, name) => XDocument.Load(data + "EditorCopy.xml").Root.Elements("Version")
                .ElementAt(variant).Descendants("Name").Single(x => x.Value == name).Parent.Element("Data").Value;

            Edit(c =>
            {
                Assert.Equal("Editor copy", Ui.Get<ToolStripComboBox>(c, "DeviceType").Text);
                var variants = Ui.Get<ComboBox>(c, "cbVersions");
                Assert.Equal(1, variants.SelectedIndex);
                // A version added on the placeholder and then cleared is deleted again.
                var versions = Ui.Get<ComboBox>(c, "cbSoftVer");
                foreach (string text in new[] { "2.1.0.0", "" })
                {
                    versions.SelectedIndex = 1;
                    versions.Text = text;
                    Ui.Invoke(c, "cbSoftVer_KeyDown", versions, new KeyEventArgs(Keys.Return));
                }
                Assert.Equal(new[] { "2.0.0.0", "Добавить новую" }, versions.Items.Cast<string>());
                Assert.Equal(new[] { "2.0.0.0" }, Ui.Get<XElement>(c, "XVersion").Elements("ver").Select(v => v.Value));
                // Variant 0 is selected again before Status is added, so Status goes into that
                // variant.
                variants.SelectedIndex = 0;
                AddCommand(c, "Status", "24", "[DD][SS][Code]", "[DD][SS][Code][Data]");
                Assert.NotNull(Node(Ui.Get<TreeView>(c, "tvCommands").Nodes, "Status"));
                Click(c, "bCancel_Click");
                Click(c, "button1_Click");
                Ui.Get<ComboBox>(c, "cbSoftVer").Items.Insert(0, "3.0.0.0");
                Link(c, "Запись параметров", false);
                Click(c, "bSave_Click");
                // Variant 0 still has Data 1 while variant 2 has the 0 just set, so a copied
                // variant does not share its commands with the variant it came from.
                Assert.Equal("1", dataOf(0, "Запись параметров"));
                Assert.Equal("0", dataOf(2, "Запись параметров"));
                // Saving also selects the device and variant 1 in the main window again.
                Assert.Equal("Editor copy", Ui.Get<ComboBox>(form, "DeviceType").SelectedItem);
                Assert.Equal(1, Ui.Get<ToolStripComboBox>(form, "cbVersion").SelectedIndex);

                // Removing the current variant and saving leaves two Version elements in the file.
                Click(c, "bRemVariant_Click");
                Click(c, "bSave_Click");
                Assert.Equal(2, XDocument.Load(data + "EditorCopy.xml").Root.Elements("Version").Count());
                When<NewDeviceEdit>(d =>
                {
                    Ui.Get<TextBox>(d, "tbName").Text = "Editor copy 2";
                    Ui.Get<TextBox>(d, "tbFile").Text = "EditorCopy2.xml";
                    Click(d, "bOK_Click");
                });
                // The device is renamed through NewDeviceEdit; after the next save EditorCopy.xml
                // must be gone, and EditorCopy2.xml must hold the new name and SoftVerCode 0B.
                Click(c, "bEditDevice_Click");
                Ui.Get<TextBox>(c, "tbReadVerCode").Text = "0B";
                Click(c, "bSave_Click");
            });
            Assert.False(File.Exists(data + "EditorCopy.xml"));
            XElement root = XDocument.Load(data + "EditorCopy2.xml").Root;
            Assert.Equal("Editor copy 2", (string)root.Attribute("name"));
            Assert.Equal("0B", (string)root.Element("Settings").Attribute("SoftVerCode"));
        }

        [Fact]
        public void CommandStructureRefusesAStructureItsStructControlRejects()
        {
            var command = XElement.Parse("<Command><ID>7</ID><Code>20</Code><Name>Read</Name><Data>0</Data>" +
                "<Structure>[DD][SS][Code]</Structure><StructureReceive>[DD][SS][Code][Data]</StructureReceive><Errors /></Command>");
            string before = command.ToString();
            // Built directly with an empty Commands element; Show is modeless, so Save_Click can
            // be called and DialogResult read without a timer.
            var dialog = new CommandStructure(command, false);
            dialog.SetComms(new XElement("Commands"));
            dialog.Show();
            var send = Ui.Get<RichTextBox>(dialog, "tbDataStructSend");
            // '[' opens the token menu for the box it was typed in.
            send.Text = "";
            Ui.Invoke(dialog, "tbDataStruct_KeyPress", send, new KeyPressEventArgs('['));
            var menu = Ui.Get<ContextMenuStrip>(dialog, "cmStruct");
            // Choosing mCode from the menu fills the emptied box with '[Code]'.
            Ui.Invoke(dialog, "cmStruct_ItemClicked", menu, new ToolStripItemClickedEventArgs(Ui.Get<ToolStripMenuItem>(dialog, "mCode")));
            menu.Close();
            Assert.Equal("[Code]", send.Text);

            // '[Cod]' is not a known token: Save_Click must show the refusal, leave DialogResult
            // unset and leave the command element equal to its text from before.
            send.Text = "[DD][SS][Cod]";
            Click(dialog, "Save_Click");
            Assert.Equal(new[] { "Неверная структура команды предачи." }, shown);
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(before, command.ToString());

            // A valid structure closes the dialog with OK and is written into the command's
            // Structure element.
            send.Text = "[DD][SS][Code][Data]";
            Click(dialog, "Save_Click");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal("[DD][SS][Code][Data]", command.Element("Structure").Value);
        }
    }
}

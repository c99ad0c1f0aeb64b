/*
 * Edits the command configuration of one device, which is stored in an XML file in the data
 * folder. Choosing a device loads its file into XDoc, reads or creates its Settings and lists its
 * Version elements as variants. Choosing a variant fills the command tree, the data-structure grid
 * and the two queue trees from that Version. Command nodes carry their live XElement in Tag, grid
 * rows carry their DataStruct element, and queue entries carry a command ID string. Every edit
 * goes through SetChange, which blocks switching device or variant while changes are unsaved. Save
 * rebuilds the current Version from the views, writes the whole file and raises SaveConfig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevicesConfig
{
    public partial class ComConfig : Form
    {
        /// <summary>
        /// Folder of the device files; each file name is appended to it after a backslash.
        /// </summary>
        string sDataPath;
        /// <summary>
        /// File name of the device that is loaded now; every later save writes to this file.
        /// </summary>
        string xmlfile;
        /// <summary>
        /// The whole device document in memory; other variants and the Settings are written back
        /// from it unchanged on Save.
        /// </summary>
        XDocument XDoc;
        /// <summary>
        /// Unsaved-changes flag; change it only through SetChange so the buttons and the title stay
        /// in step with it.
        /// </summary>
        bool Changed;
        /// <summary>
        /// Highest command ID seen so far; new and copied commands take this plus one. It is reset
        /// only when a device is loaded, so switching variants keeps the largest ID already read.
        /// </summary>
        uint CommandMaxID;
        /// <summary>
        /// Variant index to select after a device loads; it holds the last variant shown, so Cancel
        /// reopens that variant.
        /// </summary>
        int version;
        /// <summary>
        /// The Version element being edited; Save clears it and refills it from the views.
        /// </summary>
        XElement XVersion;
        /// <summary>
        /// Last index selected in cbSoftVer; Validating uses it because typing changes only Text
        /// and not the selection.
        /// </summary>
        int CurVersionIndex;
        /// <summary>
        /// One-shot flag set by button1_Click so the next variant selection keeps the current views
        /// instead of clearing them.
        /// </summary>
        private bool CopyCommand;

        /// <summary>
        /// Flat list of the commands that may go into queues; saved queue IDs are resolved to names
        /// through it.
        /// </summary>
        List<CommandQueue> CommsForQueue = new List<CommandQueue>();

        public event EventHandler SaveConfig;
        public event EventHandler Save;

        /// <summary>
        /// file is an index into MainForm.Devices, which has the same order as DeviceType, and
        /// version is the variant to open. Setting SelectedIndex raises
        /// DeviceType_SelectedIndexChanged, so the device file is already loaded when the
        /// constructor returns.
        /// </summary>
        public ComConfig(int file, int version = 0)
        {
            InitializeComponent();
            sDataPath = MainForm.EXEPath + MainForm.sDataPath;
            this.version = version;
            //загрузка списка устройств
            DeviceType.Items.Clear();
            // The device list is kept in Tag; each combo item is a RefDevice holding a name and a
            // file.
            DeviceType.Tag = MainForm.Devices;
            foreach (var d in MainForm.Devices) {
                DeviceType.Items.Add(new RefDevice(d.Name, d.file));
            }
            if (DeviceType.Items.Count > 0) {
                // SelectedIndex starts at -1, so this always raises the change handler; a value of
                // file outside the list throws.
                DeviceType.SelectedIndex = file; 
            }
        }

        /// <summary>
        /// Does nothing if the state is unchanged, so the '*' is added to the title only once.
        /// While changes are pending, Save and Cancel are enabled, and Close, device switching,
        /// variant switching, new variant and new device are disabled.
        /// </summary>
        public void SetChange(bool value)
        {
            if (value == Changed) return;
            Changed = value;
            if (Changed) this.Text += "*";
            else this.Text = this.Text.TrimEnd('*');
            bSave.Enabled = Changed ;
            bCancel.Enabled = Changed ;
            bClose.Enabled  = !Changed ;
            DeviceType.Enabled = !Changed;
            cbVersions.Enabled = !Changed;
            bNewVariant.Enabled = !Changed;
            bNewDevice.Enabled = !Changed;
        }

        /// <summary>
        /// Loads the selected device from its file. The Settings attributes are copied into the
        /// controls, which fires their change handlers. Those handlers compare with the same
        /// attributes, and SetChange(false) at the end clears any change they mark.
        /// </summary>
        private void DeviceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CommandMaxID = 0;
            RefDevice dev = (RefDevice)DeviceType.Items[DeviceType.SelectedIndex];
            xmlfile = dev.file;
            XDoc = XDocument.Load(sDataPath + @"\" + xmlfile);
            if (XDoc.Element("root").Element("Settings") != null)
            {
                byte a;
                // A missing or non-byte address falls back to 1.
                if (!byte.TryParse(XDoc.Element("root").Element("Settings").Attribute("address").Value, out a)) a = 1;
                Address.Value = a;
                ProtokolType p = DeviceWork.GetProtokol(XDoc.Element("root").Element("Settings").Attribute("protocol").Value);
                // The Variable protocol is shown as "BIN/ASCII"; any other value is matched to a
                // combo item by its enum name.
                Protocol.SelectedItem = p == ProtokolType.Variable ? "BIN/ASCII" : p.ToString();
                tbReadVerCode.Text = XDoc.Root.Element("Settings").Attribute("SoftVerCode").Value;
                // A device without Broadband shows 0, not the value of the device loaded before.
                numBroadband.Value = XDoc.Root.Element("Settings").Attribute("Broadband") != null ?
                    decimal.Parse(XDoc.Root.Element("Settings").Attribute("Broadband").Value) : 0;
            }
            else
            {
                // With no Settings element, default Settings are added first and then written to
                // the file at once. The attributes exist before the controls are set, because the
                // controls' change handlers read them.
                XDoc.Element("root").AddFirst(new XElement("Settings"));
                XElement s = XDoc.Element("root").Element("Settings");
                s.SetAttributeValue("address", 1);
                s.SetAttributeValue("protocol", ProtokolType.BIN.ToString());
                s.SetAttributeValue("SoftVerCode", "0A");
                XDoc.Save(sDataPath + @"\" + xmlfile);
                Address.Value = 1;
                Protocol.SelectedIndex = 0;
                tbReadVerCode.Text = "0A";
            }


            //версии вариантов
            cbVersions.Items.Clear();
            cbSoftVer.Items.Clear();
            XVersion = null;
            // A file with no Version gets one empty Version in memory, so there is always at least
            // one variant to select.
            if (XDoc.Elements("root").Elements("Version").Count() == 0) XDoc.Root.Add(new XElement("Version"));
            int ver = 1;
            foreach (var v in XDoc.Root.Elements("Version"))
            {
                // Variants are shown as "Вариант 1", "Вариант 2", … in document order, so a combo
                // index is also the index of the Version element.
                cbVersions.Items.Add("Вариант " + (ver++));
            }
            // If the remembered variant is not in this device, for example index 2 when the device
            // has 2 variants, the first variant is opened.
            if (cbVersions.Items.Count <= version) cbVersions.SelectedIndex = 0;
            else cbVersions.SelectedIndex = version;

            SetChange(false);
        }

        /// <summary>
        /// Marks a change only when the value differs from the stored attribute, compared as
        /// strings such as "1" with "1". Going back to the stored value does not clear the mark.
        /// </summary>
        private void nAddress_ValueChanged(object sender, EventArgs e)
        {
            if (XDoc.Element("root").Element("Settings").Attribute("address").Value != Address.Value.ToString())
                SetChange(true);

        }

        /// <summary>
        /// Same rule as the address: the change is marked when the selected protocol name differs
        /// from the stored attribute.
        /// </summary>
        private void Protocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (XDoc.Element("root").Element("Settings").Attribute("protocol").Value != Protocol.SelectedItem.ToString())
                SetChange(true);
        }

        /// <summary>
        /// Recursively adds the children of Commands under Node, or at the tree root when Node is
        /// null. Elements that are neither Command nor GroupCommand are skipped, and a null
        /// Commands adds nothing.
        /// </summary>
        private void LoadCommands(XElement Commands, TreeNode Node)
        {
            if (Commands == null) return;
            foreach (XElement x in Commands.Elements())
            {
                TreeNode T;
                if (x.Name == "Command")
                {
                    // Every ID read here raises CommandMaxID, so new IDs stay above all loaded
                    // ones; an ID that is not a number throws.
                    uint ID = Convert.ToUInt32(x.Element("ID").Value);
                    if (ID > CommandMaxID) CommandMaxID = ID;
                    
                    if (Node != null) T = Node.Nodes.Add(x.Element("Name").Value);
                    else T = tvCommands.Nodes.Add(x.Element("Name").Value);
                    // The Tag is the document's own element, so edits made through it change the
                    // element that Save writes back.
                    T.Tag = x;
                }
                else if (x.Name == "GroupCommand")
                {
                    if (Node != null) T = Node.Nodes.Add(x.Attribute("name").Value);
                    else T = tvCommands.Nodes.Add(x.Attribute("name").Value);
                    LoadCommands(x, T);
                    // A group's Tag is a new empty GroupCommand element; its name lives only in
                    // the node text, and its members live only in the tree until SaveCommands
                    // rebuilds them.
                    T.Tag = new XElement("GroupCommand");
                }
            }
        }

        /// <summary>
        /// Rebuilds the XML from the tree in tree order. Commands are added from their Tag; each
        /// group is rebuilt from its node text and its child nodes, so renames and moves made in
        /// the tree are saved.
        /// </summary>
        private void SaveCommands(TreeNodeCollection Nodes, XElement Commands)
        {
            foreach (TreeNode N in Nodes)
            {
                XElement X = (XElement)N.Tag;
                switch (X.Name.ToString())
                {
                    case "Command":
                        Commands.Add(X);
                        break;
                    case "GroupCommand":
                        XElement g = new XElement("GroupCommand");
                        g.SetAttributeValue("name", N.Text);
                        SaveCommands(N.Nodes, g);
                        Commands.Add(g);
                        break;
                }
            }
        }

        /// <summary>
        /// The new command is always added at the root of the tree. XVersion must already be set by
        /// a variant selection.
        /// </summary>
        private void bAddCom_Click(object sender, EventArgs e)
        {
            XElement E = new XElement("Command");
            // The ID is max + 1 and is assigned before the dialog. CommandMaxID grows only on OK,
            // so a cancelled add reuses the same ID. Data 0 (no block) is there for SetComms.
            CommandStructure NC = new CommandStructure(E, false, Protocol.SelectedIndex);
            E.AddFirst(new XElement("ID", CommandMaxID + 1), new XElement("Data", 0));
            NC.SetComms(XVersion.Element("Commands"));
            NC.ShowDialog(this);
            if (NC.DialogResult == DialogResult.OK)
            {
                // The node text is taken from the Name that the dialog wrote into E.
                tvCommands.Nodes.Add(E.Element("Name").Value).Tag = E;
                CommandMaxID++;
                SetChange(true);
            }
        }

        private void bEditCom_Click(object sender, EventArgs e)
        {
            if (tvCommands.SelectedNode == null) return;
            // For commands the Tag is the same element the dialog receives, so after OK the new
            // name is read back from it.
            XElement X = (XElement)tvCommands.SelectedNode.Tag;
            switch (X.Name.ToString())
            {
                case "Command":
                    CommandStructure NC = new CommandStructure(X, false, Protocol.SelectedIndex);
                    NC.SetComms(XVersion.Element("Commands"));
                    NC.ShowDialog(this);
                    if (NC.DialogResult == DialogResult.OK)
                    {
                        tvCommands.SelectedNode.Text = X.Element("Name").Value;
                        SetChange(true);
                    }
                    break;
                case "GroupCommand":
                    // Groups are renamed in place; BeforeSelect has already turned on LabelEdit
                    // for a group node.
                    tvCommands.SelectedNode.BeginEdit();
                    break;
                default:
                    break;
            }
        }

        private void bDelCom_Click(object sender, EventArgs e)
        {
            if (tvCommands.SelectedNode == null) return;
            // A group is removed with all its members. Queue entries that use a removed command
            // keep its ID in tvQueue.
            tvCommands.SelectedNode.Remove();
            SetChange(true);
        }

        /// <summary>
        /// Shows the selected command's data block by checking the single grid row whose code
        /// equals the command's Data. Data 0 means no block, so every row stays unchecked.
        /// </summary>
        private void tvCommands_AfterSelect(object sender, TreeViewEventArgs e)
        {
            DataStrGridRemoveCheck();
            XElement X = (XElement)e.Node.Tag;
            if (X == null || X.Name == "GroupCommand" || DataStrGrid.Rows.Count == 0) return;
            uint itemData = Convert.ToUInt32(X.Element("Data").Value);
            if (itemData == 0) return;
            int i = 0; bool found = false;
            while (!found && i < DataStrGrid.Rows.Count)
            {
                // Codes are compared as numbers, so "05" in Data would match code "5".
                uint dataCode = Convert.ToUInt32(((XElement)DataStrGrid.Rows[i].Tag).Attribute("code").Value);
                if (itemData == dataCode) { DataStrGrid.Rows[i].Cells[0].Value = true; found = true; }
                i++;
            }
        }

        private void bAddGroupCom_Click(object sender, EventArgs e)
        {
            // A group always starts at the root with a default name, and its label is opened for
            // editing at once.
            TreeNode T = tvCommands.Nodes.Add("Группа команд");
            T.Tag = new XElement("GroupCommand");
            // LabelEdit must be on before BeginEdit; selecting the node also runs BeforeSelect,
            // which turns it on for groups.
            tvCommands.LabelEdit = true;
            tvCommands.SelectedNode = T;
            T.BeginEdit();
            SetChange(true);
        }

        private void DataStrGridEditRow(int ind, XElement DataStruct)
        {
            // Column 1 shows the structure name; the row Tag holds the element itself, and Save
            // writes the Tags of all rows.
            DataGridViewRow R = DataStrGrid.Rows[ind];
            //ячейка имени структуры
            R.Cells[1].Value = DataStruct.Attribute("name").Value;
            //всё в тег записываем
            R.Tag = DataStruct;
        }

        private void DataStrGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Every new row starts unchecked, so the (bool) casts of column 0 elsewhere never meet
            // an empty cell.
            DataStrGrid.Rows[e.RowIndex].Cells[0].Value = false;
        }

        /// <summary>
        /// The new block gets the largest code in the grid plus one: codes 1, 2 and 5 give 6, and
        /// an empty grid gives 1. The row is added only after the dialog returns OK.
        /// </summary>
        private void bAddData_Click(object sender, EventArgs e)
        {
            XElement E = new XElement("DataStruct");
            EditParameters EP = new EditParameters(E);
            EP.ShowDialog(this);
            if (EP.DialogResult != DialogResult.OK) return;
            uint datacode = 0;
            foreach (DataGridViewRow R in DataStrGrid.Rows)
            {
                // Codes are read as bytes.
                byte s = Convert.ToByte(((XElement)R.Tag).Attribute("code").Value);
                if (s > datacode) datacode = s;
            }
            datacode += 1;
            E.SetAttributeValue("code", datacode);
            int ind = DataStrGrid.Rows.Add();
            DataStrGridEditRow(ind, E);
            SetChange(true);
        }

        private void bEditData_Click(object sender, EventArgs e)
        {
            if (DataStrGrid.CurrentRow == null) return;
            // The dialog edits a copy; the row Tag is replaced only on OK, so Cancel leaves the
            // original element untouched.
            XElement E = new XElement((XElement)DataStrGrid.CurrentRow.Tag);
            EditParameters EP = new EditParameters(E);
            EP.ShowDialog(this);
            if (EP.DialogResult != DialogResult.OK) return;
            DataStrGridEditRow(DataStrGrid.CurrentRow.Index, E);
            SetChange(true);
        }

        private void bDelData_Click(object sender, EventArgs e)
        {
            if (DataStrGrid.CurrentRow == null) return;
            // Commands whose Data holds this code keep it; AfterSelect then finds no row for them
            // and checks nothing.
            DataStrGrid.Rows.Remove(DataStrGrid.CurrentRow);
            SetChange(true);
        }

        private void DataStrGridRemoveCheck()
        {
            // Clears every checkbox, so that afterwards at most one row is checked.
            foreach (DataGridViewRow Row in DataStrGrid.Rows)
                if ((bool)Row.Cells[0].Value)
                    Row.Cells[0].Value = false;
        }

        /// <summary>
        /// CommitEdit makes the checkbox's new value readable at once instead of after the cell
        /// loses focus. Only one row is checked at a time: all are cleared, then the clicked one is
        /// restored. Unchecking stores "0" as the command's Data. A checkbox click raises no
        /// CurrentCellDirtyStateChanged under Mono, so CellContentClick runs this too; a second run
        /// finds the value committed and leaves the same state.
        /// </summary>
        private void DataStrGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataStrGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            if (DataStrGrid.CurrentCell.ColumnIndex != 0 || tvCommands.SelectedNode == null) return;
            bool check = (bool)DataStrGrid.CurrentCell.Value;
            DataStrGridRemoveCheck();
            XElement Com = (XElement)tvCommands.SelectedNode.Tag;
            // Groups cannot own a data block, so the click is undone and nothing is stored.
            if (Com.Name != "Command") { DataStrGrid.CurrentCell.Value = false; return; }
            XElement Data = (XElement)DataStrGrid.CurrentRow.Tag;
            DataStrGrid.CurrentCell.Value = check;
            // Com is the command's live Tag element, so the code goes into the element that Save
            // writes.
            if (check) Com.Element("Data").Value = Data.Attribute("code").Value;
            else Com.Element("Data").Value = "0";
            SetChange(true);
        }

        /// <summary>
        /// A left-button drag reorders nodes (Move); a right-button drag moves a node into a group
        /// (Link).
        /// </summary>
        private void tvCommands_ItemDrag(object sender, ItemDragEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    DoDragDrop(e.Item, DragDropEffects.Move);
                    break;
                case MouseButtons.Right:
                     DoDragDrop(e.Item, DragDropEffects.Link);
                    break;
            }           
        }

        /// <summary>
        /// Applies a drop on tvCommands. The drop is ignored when the node is dropped on itself, on
        /// no node, or on one of its own descendants; that last check keeps a group from being
        /// moved inside itself.
        /// </summary>
        private void tvCommands_DragDrop(object sender, DragEventArgs e)
        {
            // Определяем, куда мы добавляем node. 
            // Сначала получаем указатель окна.
            Point targetPoint = tvCommands.PointToClient(new Point(e.X, e.Y));

            // Затем получаем node. 
            TreeNode targetNode = tvCommands.GetNodeAt(targetPoint);

            // Тянем мышью узел.
            TreeNode draggedNode = (TreeNode) e.Data.GetData(typeof(TreeNode));

            // Уверяем, что мы не просто трясёмся вокруг.
            if (draggedNode != null && targetNode != null && !draggedNode.Equals(targetNode) && !ContainsNode(draggedNode, targetNode))
            {
                // Получаем эффекты drop операции
                switch (e.Effect)
                {
                    // The target's index is read before the removal. Dropping A on C in A,B,C
                    // gives B,C,A; dropping C on A gives C,A,B.
                    case DragDropEffects.Move:
                        // Удаляем значение node, и добавляем его заново.
                        int index = targetNode.Index;

                        draggedNode.Remove();
                        if (targetNode.Parent == null) tvCommands.Nodes.Insert(index, draggedNode);
                        else targetNode.Parent.Nodes.Insert(index, draggedNode);
                        break;

                    // Link acts only when the target is a group. A node that is not yet inside the
                    // group is added as its last child; a node already inside it is moved out to
                    // the end of the group's own level.
                    case DragDropEffects.Link:
                        // Добавляем новый node в группу
                        if ( ((XElement)targetNode.Tag).Name == "GroupCommand")
                        {
                            if (!ContainsNode(targetNode, draggedNode))
                            {
                                draggedNode.Remove();
                                targetNode.Nodes.Add(draggedNode);
                                
                            }
                            else
                            {
                                draggedNode.Remove();
                                if (targetNode.Parent == null) tvCommands.Nodes.Add(draggedNode);
                                else targetNode.Parent.Nodes.Add(draggedNode);
                            }
                        }
                        break;
                }

                targetNode.Expand();
                SetChange(true);
            }
            // The dragged node is selected again even when the drop was ignored.
            tvCommands.SelectedNode = draggedNode;
        }

        private void tvCommands_DragEnter(object sender, DragEventArgs e)
        {
            // The effect the source allows is accepted unchanged, so DragDrop receives Move for a
            // left drag and Link for a right drag.
            e.Effect = e.AllowedEffect;
        }

        private void tvCommands_DragOver(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Walks up from ChildNode through its parents and returns true if ParentNode is among
        /// them. For group G with child C, ContainsNode(G, C) is true and ContainsNode(C, G) is
        /// false.
        /// </summary>
        private bool ContainsNode(TreeNode ParentNode, TreeNode ChildNode)
        {
            if (ChildNode.Parent == null) return false;
            if (ChildNode.Parent.Equals(ParentNode)) return true;
            return ContainsNode(ParentNode, ChildNode.Parent);
        }

        private void tvCommands_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when editing is cancelled; the change is marked only when a real new
            // name is entered.
            if (e.Label != null)
            {
                if (e.Label != e.Node.Text) 
                    SetChange(true);

            }
        }

        private void tvCommands_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node == null) return;
            // Command names change only through the edit dialog, so in-place label editing is
            // allowed for groups only.
            if (((XElement)e.Node.Tag).Name == "Command") tvCommands.LabelEdit = false;
            else tvCommands.LabelEdit = true;
        }
        #region queue
        /// <summary>
        /// Queue nodes have a null Tag, while their child nodes carry a command ID string; the
        /// other queue handlers use this to tell the two kinds apart.
        /// </summary>
        private void bAddQueue_Click(object sender, EventArgs e)
        {
            TreeNode T = tvQueue.Nodes.Add("Новая очередь");
            tvQueue.LabelEdit = true;
            tvQueue.SelectedNode = T;
            T.BeginEdit();
            SetChange(true);
        }

        private void bRenameQueue_Click(object sender, EventArgs e)
        {
            // Only queue nodes can be renamed, never the commands inside them.
            if (tvQueue.SelectedNode == null || tvQueue.SelectedNode.Tag != null) return;
            tvQueue.SelectedNode.BeginEdit();
        }

        private void bDelQueue_Click(object sender, EventArgs e)
        {
            if (tvQueue.SelectedNode == null) return;
            // Removes either a whole queue or a single command entry from a queue.
            tvQueue.SelectedNode.Remove();
            SetChange(true);
        }

        /// <summary>
        /// Moves the selected node one place down among its siblings. For A,B,C, moving A uses
        /// index 1 after the removal, which gives B,A,C.
        /// </summary>
        private void bDownQueue_Click(object sender, EventArgs e)
        {
            if (tvQueue.SelectedNode == null) return;
            TreeNode N = tvQueue.SelectedNode;
            TreeNode n = N.Parent;
            int ind = N.Index + 1;
            N.Remove();
            if (n != null) n.Nodes.Insert(ind, N);
            else tvQueue.Nodes.Insert(ind, N);
            tvQueue.SelectedNode = N;
            SetChange(true);
        }

        /// <summary>
        /// Moves the selected node one place up among its siblings. For A,B,C, moving B uses index
        /// 0, which gives B,A,C.
        /// </summary>
        private void bUpQueue_Click(object sender, EventArgs e)
        {
            if (tvQueue.SelectedNode == null) return;
            TreeNode N = tvQueue.SelectedNode;
            TreeNode n = N.Parent;
            int ind = N.Index - 1;
            N.Remove();
            if (n != null) n.Nodes.Insert(ind, N);
            else tvQueue.Nodes.Insert(ind, N);
            tvQueue.SelectedNode = N;
            SetChange(true);
        }

        private void tvQueue_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Marks a change after every label edit, even a cancelled one.
            SetChange(true);
        }

        private void tvQueue_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node == null) return;
            // The rename button and in-place editing are enabled only for queue nodes.
            if (e.Node.Tag != null) { tvQueue.LabelEdit = false; bRenameQueue.Enabled = false; }
            else { tvQueue.LabelEdit = true; bRenameQueue.Enabled = true; }
        }
        #endregion
        /// <summary>
        /// Mirrors the command tree into tvCommsForQueue and skips commands that cannot be queued.
        /// A group is added only if at least one of its members is kept, so empty groups disappear.
        /// Each kept command becomes a node tagged with its ID and a CommandQueue entry in
        /// CommsForQueue. It reads tvCommands, so unsaved edits are included.
        /// </summary>
        private void LoadCommsForQueue(TreeNodeCollection SourceNodes, TreeNode ResNode)
        {
            foreach (TreeNode source in SourceNodes)
            {
                TreeNode dest;
                XElement element = source.Tag as XElement;
                if (element.Name == "Command")
                {
                    // A command is skipped if its Structure or StructureReceive text contains any
                    // of these names anywhere, as a substring.
                    string[] exc = { "NewPass", "Loader", "LoaderEU", "LoaderTLT", "SensorKey", "InputInt", "Repeat", "RouteRMA", "RouteView", "NetPLC" };
                    bool skipCom = false;
                    foreach (var ex in exc)
                        if (element.Element("Structure")!=null && element.Element("Structure").Value.Contains(ex) ||
                            element.Element("StructureReceive").Value.Contains(ex))
                        {
                            skipCom = true;
                            break;
                        }
                    if (!skipCom)
                    {
                        CommandQueue cq = new CommandQueue(element.Element("ID").Value, source.Text);
                        CommsForQueue.Add(cq);
                        if (ResNode != null) dest = ResNode.Nodes.Add(cq.Name);
                        else dest = tvCommsForQueue.Nodes.Add(cq.Name);
                        dest.Tag = cq.ID;
                    }
                }
                else if (element.Name == "GroupCommand")
                {
                    dest = new TreeNode(source.Text);
                    LoadCommsForQueue(source.Nodes, dest);
                    if (dest.Nodes.Count > 0)
                    {
                        if (ResNode != null) ResNode.Nodes.Add(dest);
                        else tvCommsForQueue.Nodes.Add(dest);
                    }
                }
            }
        }

        /// <summary>
        /// Both the tree and the list are cleared first, so a refresh never leaves duplicates.
        /// </summary>
        private void bRefreshCommForQueue_Click(object sender, EventArgs e)
        {
            tvCommsForQueue.Nodes.Clear();
            CommsForQueue.Clear();
            LoadCommsForQueue(tvCommands.Nodes, null);
        }

        /// <summary>
        /// A command node (non-null Tag) is cloned into the selected queue; a group is walked
        /// recursively, so all of its queueable commands are added in tree order. The same command
        /// can be added more than once.
        /// </summary>
        private void AddCommandsToQueue(TreeNode Node)
        {
            if (Node.Tag != null) //если это команда
            {
                tvQueue.SelectedNode.Nodes.Add((TreeNode)Node.Clone());
            }
            else
            {//если группа команд
                foreach (TreeNode n in Node.Nodes)
                {
                    AddCommandsToQueue(n);
                }
            }
        }
        private void bAddCommToQueue_Click(object sender, EventArgs e)
        {
            if (tvCommsForQueue.SelectedNode == null || tvQueue.SelectedNode == null) return;
            // If a command inside a queue is selected, its parent queue is used instead; queues
            // have only one level.
            if (tvQueue.SelectedNode.Tag != null) tvQueue.SelectedNode = tvQueue.SelectedNode.Parent;
            AddCommandsToQueue(tvCommsForQueue.SelectedNode);
            SetChange(true);
        }

        /// <summary>
        /// Rebuilds the current Version from scratch: the software versions without the last
        /// placeholder item, then DataList from the grid rows, Commands from the tree, and
        /// CommandQueues from the queue tree. Then it writes the whole document to the device file.
        /// </summary>
        private void bSave_Click(object sender, EventArgs e)
        {
            XVersion.RemoveNodes();
            XElement Settings = XDoc.Root.Element("Settings");
            XElement dataList = new XElement("DataList");
            XElement commands = new XElement("Commands");
            XElement queue = new XElement("CommandQueues");

            Settings.SetAttributeValue("address", Address.Value);
            Settings.SetAttributeValue("protocol", Protocol.SelectedItem);
            Settings.SetAttributeValue("SoftVerCode", tbReadVerCode.Text);
            // Broadband is written only when it is above zero; a zero leaves any stored attribute
            // as it is.
            if (numBroadband.Value > 0)
                Settings.SetAttributeValue("Broadband", numBroadband.Value);

            //если их меньше 1, то вернуться к редактированию ПО
            if (cbSoftVer.Items.Count <= 1)
            {
                MessageBox.Show("Добавте поддерживаемые версии софта.");
                return;
            }
            for (int i = 0; i < cbSoftVer.Items.Count - 1; i++)
                XVersion.Add(new XElement("ver", cbSoftVer.Items[i] as string));
            //список с типами данных
            foreach (DataGridViewRow Row in DataStrGrid.Rows)
            {
                dataList.Add(Row.Tag);
            }
            //список с командами
            SaveCommands(tvCommands.Nodes, commands);

            //список очередей
            string comms;
            XElement q;
            foreach (TreeNode node in tvQueue.Nodes)
            {
                // Queues without commands are not saved.
                if (node.Nodes.Count == 0) continue;
                comms = "";
                foreach (TreeNode commnode in node.Nodes)
                    comms += commnode.Tag?.ToString() + " ";
                q = new XElement("Queue");
                q.SetAttributeValue("name", node.Text);
                q.SetAttributeValue("commands", comms.TrimEnd(' '));
                queue.Add(q);
            }

            // The new children follow the ver elements in this order: DataList, Commands,
            // CommandQueues.
            XVersion.Add(dataList);
            XVersion.Add(commands);
            XVersion.Add(queue);
            XDoc.Save(sDataPath + @"\" + xmlfile);
            SetChange(false);
            OnSaveConfig();
        }

        /// <summary>
        /// Reloads the device from its file, which drops every change held in memory, including
        /// variants that were added but never saved.
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e)
        {
            SetChange(false);
            // SetChange(false) comes first so the form is left clean before the device is
            // reloaded.
            DeviceType_SelectedIndexChanged(null, null);
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cbVersions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Removing the selected variant raises this once with no selection.
            if (cbVersions.SelectedIndex < 0) return;
            // A normal switch clears all views. After button1_Click the views are kept, so the new
            // empty variant starts with the current commands, data blocks and queues, and the flag
            // is reset.
            if (!CopyCommand)
            {
                tvCommands.Nodes.Clear();
                tvQueue.Nodes.Clear();
                tvCommsForQueue.Nodes.Clear();
                DataStrGrid.Rows.Clear();
            }
            else CopyCommand = false;
            cbSoftVer.Items.Clear();
            XVersion = XDoc.Root.Elements("Version").ElementAt(cbVersions.SelectedIndex);
            foreach (XElement v in XVersion.Elements("ver"))
            {
                cbSoftVer.Items.Add(v.Value);
            }
            // The last item is a placeholder; typing text over it adds a new version in
            // cbSoftVer_Validating.
            cbSoftVer.Items.Add("Добавить новую");
            // This sets CurVersionIndex to 0 through cbSoftVer_SelectedIndexChanged; in a variant
            // with no versions, index 0 is the placeholder itself.
            cbSoftVer.SelectedIndex = 0;
            XElement C = XVersion.Element("Commands");
            LoadCommands(C, null);
            // Data rows are loaded only when a DataList exists, and only then is the first command
            // selected so that its block is shown checked.
            if (XVersion.Elements("DataList").Count() != 0)
            {
                foreach (XElement X in XVersion.Elements("DataList").Single().Elements("DataStruct"))
                {
                    int ind = DataStrGrid.Rows.Add();
                    DataStrGridEditRow(ind, X);
                }
                if (tvCommands.Nodes.Count > 0)
                    tvCommands.SelectedNode = tvCommands.Nodes[0];
            }
            // The available-command list must be rebuilt before the queues are loaded, because
            // saved IDs are resolved through CommsForQueue.
            bRefreshCommForQueue_Click(null, null);
            if (XVersion.Elements("CommandQueues").Count() > 0)
            {
                foreach (XElement Q in XVersion.Elements("CommandQueues").Elements("Queue"))
                {
                    TreeNode T = new TreeNode(Q.Attribute("name").Value);
                    string[] commands = Q.Attribute("commands").Value.Split(' ');
                    for (int i = 0; i < commands.Length; i++)
                    {
                        string id = commands[i];
                        // Find returns the default struct when no entry matches, and its ID is
                        // null, so unknown or excluded IDs are dropped. A queue left empty is not
                        // shown.
                        var cq = CommsForQueue.Find((CommandQueue cq1) => { return cq1.ID == id; });
                        if (cq.ID != null) 
                            T.Nodes.Add(cq.Name).Tag = cq.ID;
                    }
                    if (T.Nodes.Count > 0)
                        tvQueue.Nodes.Add(T);
                }
            }
            version = cbVersions.SelectedIndex;
        }

        /// <summary>
        /// Applies the text typed into cbSoftVer to the selected entry. On a real version, empty
        /// text deletes it and other text renames it; the first version of the first variant is not
        /// changed here. On the placeholder, the text is inserted before it as a new version. The
        /// ver elements of XVersion are then overwritten to match the list, and missing ones are
        /// appended.
        /// </summary>
        private void cbSoftVer_Validating(object sender, CancelEventArgs e)
        {

            if ((CurVersionIndex > 0 || cbVersions.SelectedIndex > 0) &&
                CurVersionIndex < (cbSoftVer.Items.Count - 1) && (cbSoftVer.Items[CurVersionIndex] as string) != cbSoftVer.Text)
            {
                if (cbSoftVer.Text == "")
                {
                    int ind = CurVersionIndex;
                    XVersion.Elements("ver").ElementAt(ind).Remove();
                    cbSoftVer.Items.RemoveAt(ind);
                    // The selection is kept inside the real versions. With a, b, c and the
                    // placeholder, deleting c at index 2 leaves three items, and min(2, 1) selects
                    // b.
                    CurVersionIndex = Math.Max(0, Math.Min(ind, cbSoftVer.Items.Count - 2));
                }
                else cbSoftVer.Items[CurVersionIndex] = cbSoftVer.Text;
                SetChange(true);
            }
            else if (CurVersionIndex == (cbSoftVer.Items.Count - 1))
            {
                // With a and the placeholder, typing x on index 1 gives a, x and the placeholder,
                // and index 1 now selects x.
                cbSoftVer.Items.Insert(CurVersionIndex, cbSoftVer.Text);
                SetChange(true);
            }
            cbSoftVer.SelectedIndex = CurVersionIndex;

            for (int i = 0; i < cbSoftVer.Items.Count - 1; i++)
            {
                if (i >= XVersion.Elements("ver").Count()) XVersion.Add(new XElement("ver", (string)cbSoftVer.Items[i]));
                else XVersion.Elements("ver").ElementAt(i).Value = (string)cbSoftVer.Items[i];
            }
        }

        private void cbSoftVer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter applies the typed text at once, without waiting for the box to lose focus.
                cbSoftVer_Validating(sender, new System.ComponentModel.CancelEventArgs(false));
            }
        }

        private void cbSoftVer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also runs when Validating sets SelectedIndex, so the stored index follows that
            // selection too.
            CurVersionIndex = cbSoftVer.SelectedIndex;
        }

        private void tbReadVerCode_TextChanged(object sender, EventArgs e)
        {
            // Same rule as the address: the change is marked when the text differs from the stored
            // attribute.
            if (XDoc.Element("root").Element("Settings").Attribute("SoftVerCode").Value != tbReadVerCode.Text)
                SetChange(true);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The new Version is added to the document in memory and reaches the file only through
            // Save. The current variant gets copies of its elements, so the views, whose Tags are
            // the old ones, now edit the new variant only.
            XVersion.ReplaceNodes(new XElement(XVersion).Nodes());
            // The label uses the next number, so with 2 variants the new one is "Вариант 3".
            cbVersions.Items.Add("Вариант " + (cbVersions.Items.Count+1));
            XVersion = new XElement("Version");
            // Appended last, so its index matches the new last combo item that is selected below.
            XDoc.Root.Add(XVersion);
            // Set before the selection changes, because setting SelectedIndex runs
            // cbVersions_SelectedIndexChanged at once.
            CopyCommand = true;
            cbVersions.SelectedIndex = cbVersions.Items.Count - 1;
            SetChange(true);
        }

        private void bNewDevice_Click(object sender, EventArgs e)
        {
            NewDeviceEdit ND = new NewDeviceEdit();
            if (ND.ShowDialog() == DialogResult.OK)
            {
                // Selecting the new item loads its file, and that handler ends with
                // SetChange(false); SetChange(true) afterwards marks the new device as unsaved.
                // Owner must be the MainForm.
                MainForm.Devices.Add(ND.Device);
                //Массив с путями и наименованиями конфигурационных файлов
                DeviceType.Items.Add(new RefDevice(ND.Device.Name, ND.Device.file));
                DeviceType.SelectedIndex = DeviceType.Items.Count - 1;
                ((MainForm)Owner).CreateDevicesTypes();
                SetChange(true);
            }
        }

        private void bEditDevice_Click(object sender, EventArgs e)
        {
            // The dialog receives the selected item as a RefDevice, or null if the item is of
            // another type.
            NewDeviceEdit ND = new NewDeviceEdit(DeviceType.Items[DeviceType.SelectedIndex] as RefDevice?);
            if (ND.ShowDialog() == DialogResult.OK)
            {
                DeviceType.Items[DeviceType.SelectedIndex] = ND.Device;
                // The file may have been renamed: later saves go to the new file under the new name.
                xmlfile = ND.Device.file;
                // The new name is set only on the in-memory document; it reaches the file on the
                // next Save.
                XDoc.Root.SetAttributeValue("name", ND.Device.Name);
                ((MainForm)Owner).CreateDevicesTypes();
            }
        }

        private void bRemVariant_Click(object sender, EventArgs e)
        {
            // The first variant can never be removed.
            if (cbVersions.SelectedIndex > 0) 
            {
                XVersion.Remove();
                // Removing the selected item raises cbVersions_SelectedIndexChanged once with no
                // selection; selecting 0 then loads the first variant. Later variants keep their
                // labels, so removing the second of three leaves "Вариант 1" and "Вариант 3".
                cbVersions.Items.RemoveAt(cbVersions.SelectedIndex);
                cbVersions.SelectedIndex = 0;
                SetChange(true);
            }
        }

        private void ComConfig_Load(object sender, EventArgs e)
        {
            // The saved position of this form lives in slot 16 of MainForm.FormsPositions; a
            // rectangle at (0, 0) counts as not stored, and the form is centered instead.
            Rectangle R = MainForm.FormsPositions[16];
            if (R.X == 0 && R.Y == 0) StartPosition = FormStartPosition.CenterScreen;
            else SetDesktopBounds(R.X, R.Y, R.Width, R.Height);
        }

        private void ComConfig_LocationChanged(object sender, EventArgs e)
        {
        }

        private void ComConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds are stored only in the normal window state, so a maximized or minimized size
            // is never kept.
            if (WindowState == FormWindowState.Normal) 
                MainForm.FormsPositions[16] = DesktopBounds;
        }

        /// <summary>
        /// Copies the selected command, groups excluded, through a text round trip, so the copy
        /// shares no elements with the original. The copy gets the next ID, keeps its Data block,
        /// is added at the tree root and becomes the selected node.
        /// </summary>
        private void bCopyCommand_Click(object sender, EventArgs e)
        {
            if (tvCommands.SelectedNode == null) return;
            XElement X = (XElement)tvCommands.SelectedNode.Tag;
            if (X.Name != "Command") return;
            X = XElement.Parse(X.ToString());
            X.SetElementValue("ID", CommandMaxID + 1);
            TreeNode N = tvCommands.Nodes.Add(X.Element("Name").Value);
            N.Tag = X;
            CommandMaxID++;
            SetChange(true);
            tvCommands.SelectedNode = N;
        }

        private void bCopyData_Click(object sender, EventArgs e)
        {
            if (DataStrGrid.CurrentRow == null) return;
            // The copy takes the largest code in the grid plus one, by the same rule as
            // bAddData_Click, and is added as a new last row.
            XElement E = new XElement((XElement)DataStrGrid.CurrentRow.Tag);

            uint datacode = 0;
            foreach (DataGridViewRow R in DataStrGrid.Rows)
            {
                byte s = Convert.ToByte(((XElement)R.Tag).Attribute("code").Value);
                if (s > datacode) datacode = s;
            }
            datacode += 1;
            E.SetAttributeValue("code", datacode);
            int ind = DataStrGrid.Rows.Add();
            DataStrGridEditRow(ind, E);
            SetChange(true);
        }
        #region saving
        protected virtual void OnSaveConfig()
        {
                // Raised after every successful save.
                SaveConfig(this, EventArgs.Empty);
        }
        /// <summary>
        /// Pairs a queueable command's ID with its display name. As a struct, its default value has
        /// a null ID, and the queue loader relies on that to detect IDs that were not found.
        /// </summary>
        private struct CommandQueue
        {
            string id;
            public string ID { get {return id;} }
            string name;
            public string Name { get { return name; } }

            public CommandQueue(string ID, string Name)
            {
                id = ID;
                name = Name;
            }
        }
        #endregion
    }
}

/*
 * Edits an XML file of route types and data blocks in a window. The constructor loads the document
 * and fills a tree and a grid from it. Each top-level tree node is tagged with a RouteType element
 * holding name, address and protocol attributes, and has two children tagged with its OpenRoute
 * and CloseRoute elements. Each grid row's Tag is a DataStruct element with a numeric code. A
 * command links to a block by storing that code in its Data element, where "0" means none. Edits
 * change the tagged elements in memory and raise the change flag; only Save rebuilds the root and
 * writes the file.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevicesConfig
{
    public partial class RoutesConfig : Form
    {
        private string sDataPath; // путь к данным
        private XDocument XDoc;
        /// <summary>
        /// Joined to sDataPath with a backslash both when loading and when saving.
        /// </summary>
        private string xmlfile = "RouteTypes.xml";
        /// <summary>
        /// Changed only through SetChange, which keeps it in step with the "*" in the title and the
        /// Save button.
        /// </summary>
        private bool Changed; // признак наличия изменений в документе

        public RoutesConfig()
        {
            InitializeComponent();

            // Binds the list to the enum values, so SelectedValue is a ProtokolType that the
            // handlers below cast and compare.
            Protocol.DataSource = Enum.GetValues(typeof(ProtokolType));

            // загрузка XML-документа данных
            sDataPath = MainForm.EXEPath + MainForm.sDataPath;
            // A missing or malformed file makes XDocument.Load throw, so the form is never
            // created.
            XDoc = XDocument.Load(sDataPath + "\\" + xmlfile);

            // Runs after InitializeComponent because it fills the tree and grid that method
            // creates.
            LoadRouteTypes();
        }

        // установка признака наличия изменений
        public void SetChange(bool val)
        {
            // The early return stops the title from gaining a second "*" when SetChange(true) is
            // called twice in a row.
            if (val == Changed) return;

            Changed = val;
            // TrimEnd drops every trailing "*", restoring the plain title.
            if (Changed) Text += "*";
            else Text = Text.TrimEnd('*');

            bSave.Enabled = Changed;
        }

        void LoadRouteTypes()
        {
            tvCommands.Nodes.Clear();
            // Without a RouteTypes section this returns before the grid is cleared or filled, so
            // no data blocks are shown either.
            if (XDoc.Elements("root").Elements("RouteTypes").Count() == 0)
                return;

            // Single throws if the root holds more than one RouteTypes section.
            foreach (XElement routeType in XDoc.Elements("root").Elements("RouteTypes").Single().Elements("RouteType"))
            {
                TreeNode nd = tvCommands.Nodes.Add(routeType.Attribute("name").Value);
                // The node's Tag gets a copy carrying only the attributes; the command elements
                // are tagged on the child nodes, and Save puts the two back together.
                XElement TypeRoute = new XElement("RouteType");
                TypeRoute.ReplaceAttributes(routeType.Attributes());
                nd.Tag = TypeRoute;

                XElement routeCommand = routeType.Element("OpenRoute");
                // Each RouteType must contain OpenRoute and CloseRoute with a Name child,
                // otherwise this line throws.
                TreeNode nd2 = nd.Nodes.Add(routeCommand.Element("Name").Value);
                nd2.Tag = routeCommand;

                routeCommand = routeType.Element("CloseRoute");
                nd2 = nd.Nodes.Add(routeCommand.Element("Name").Value);
                nd2.Tag = routeCommand;
            }

            DataStrGrid.Rows.Clear();
            if (XDoc.Elements("root").Elements("DataList").Count() == 0)
                return;

            foreach (XElement dataStruct in XDoc.Elements("root").Elements("DataList").Single().Elements("DataStruct"))
            {
                // Rows.Add raises RowsAdded, which sets the checkbox to false before the name and
                // Tag are filled.
                int ind = DataStrGrid.Rows.Add();
                DataStrGridEditRow(ind, dataStruct);
            }
        }

        // Добавление типа маршрута
        private void bAddCom_Click(object sender, EventArgs e)
        {
            // The name attribute stays empty; Save takes the name from the node Text instead.
            TreeNode tn = tvCommands.Nodes.Add("Тип маршрута");
            XElement Route = new XElement("RouteType");
            Route.SetAttributeValue("name", "");
            Route.SetAttributeValue("address", 2);
            Route.SetAttributeValue("protocol", 0);
            tn.Tag = Route;

            TreeNode tn2 = tn.Nodes.Add("Открытие маршрута");
            XElement routeCommand = new XElement("OpenRoute");
            routeCommand.SetElementValue("Name", "Открытие маршрута");
            // "0" means the command is not linked to any data block.
            routeCommand.SetElementValue("Data", "0");
            tn2.Tag = routeCommand;

            tn2 = tn.Nodes.Add("Закрытие маршрута");
            routeCommand = new XElement("CloseRoute");
            routeCommand.SetElementValue("Name", "Закрытие маршрута");
            routeCommand.SetElementValue("Data", "0");
            tn2.Tag = routeCommand;

            // LabelEdit must be on before BeginEdit, otherwise the label cannot be edited.
            tvCommands.LabelEdit = true;
            tvCommands.SelectedNode = tn;
            tn.BeginEdit();

            SetChange(true);
        }

        // Редактирование комманды или типа маршрута
        private void bEditCom_Click(object sender, EventArgs e)
        {
            if (tvCommands.SelectedNode == null) return;
            XElement xelem = (XElement)tvCommands.SelectedNode.Tag;
            // Command nodes open a dialog on their element, and only an OK result marks the form
            // changed; a type node gets in-place label editing.
            if (xelem.Name != "RouteType")
            {
                CommandStructure cform = new CommandStructure(xelem, true, 0);
                cform.ShowDialog(this);

                if (cform.DialogResult == DialogResult.OK)
                    SetChange(true);
            }
            else
                tvCommands.SelectedNode.BeginEdit();
        }

        // Удаление типа маршрута
        private void bDelCom_Click(object sender, EventArgs e)
        {
            // Only top-level type nodes can be removed, so every type keeps both of its commands.
            if (tvCommands.SelectedNode == null || ((XElement)tvCommands.SelectedNode.Tag).Name != "RouteType") return;
            tvCommands.SelectedNode.Remove();
            SetChange(true);
        }

        private void tvCommands_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Clears all checks first, so a type node shows no linked block.
            DataStrGridRemoveCheck();

            XElement el = (XElement)e.Node.Tag;
            if (el == null) return;
            if (el.Name == "RouteType")
            {
                // Setting these raises tbAdrLen_TextChanged and Protocol_SelectedIndexChanged;
                // both find the value equal to the attribute, so merely selecting a node does not
                // mark a change.
                tbAdrLen.Text = el.Attribute("address").Value;
                Protocol.SelectedItem = DeviceWork.GetProtokol(Convert.ToInt32(el.Attribute("protocol").Value));

                return;
            }

            // A command node's parent holds the address and protocol it shows.
            XElement pel = (XElement)e.Node.Parent.Tag;
            tbAdrLen.Text = pel.Attribute("address").Value;
            Protocol.SelectedItem = DeviceWork.GetProtokol(Convert.ToInt32(pel.Attribute("protocol").Value));

            if (DataStrGrid.Rows.Count == 0)
                return;

            // Convert.ToByte throws on text that is not a number from 0 to 255; 0 means no linked
            // block.
            byte dataCod = Convert.ToByte(el.Element("Data").Value);
            if (dataCod == 0) return;

            // j stops the loop at the first match; for example, Data "3" checks only the first row
            // whose code is 3.
            for (int i = 0, j = 0; j == 0 && i < DataStrGrid.Rows.Count; i++)
            {
                byte dataformCod = Convert.ToByte(((XElement)DataStrGrid.Rows[i].Tag).Attribute("code").Value);
                if (dataCod == dataformCod)
                {
                    DataStrGrid.Rows[i].Cells[0].Value = true;
                    j = 1;
                }
            }
        }

        //  редактирование параметров структуры в ячейке таблицы
        private void DataStrGridEditRow(int ind, XElement DataStruct)
        {
            // Column 0 is the checkbox and column 1 the name.
            DataGridViewRow row = DataStrGrid.Rows[ind];
            row.Cells[1].Value = DataStruct.Attribute("name").Value;
            row.Tag = DataStruct;
        }

        // добавление строки в таблицу
        private void DataStrGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Starting every checkbox at false lets the later (bool) casts of the cell value work.
            DataStrGrid.Rows[e.RowIndex].Cells[0].Value = false;
        }

        // Добавление блока Data
        private void bAddData_Click(object sender, EventArgs e)
        {
            // A new element is passed to the dialog; if the dialog is cancelled it is simply
            // dropped.
            XElement DataStruct = new XElement("DataStruct");

            EditParameters pform = new EditParameters(DataStruct);
            pform.ShowDialog(this);

            if (pform.DialogResult != DialogResult.OK)
                return;

            // изменение кода
            uint cod = 0;
            // The new code is the largest existing code plus one: codes 1, 4 and 2 give 5, and an
            // empty grid gives 1, so 0 is never used as a code.
            foreach (DataGridViewRow gridRow in DataStrGrid.Rows)
            {
                byte dataCod = Convert.ToByte(((XElement)gridRow.Tag).Attribute("code").Value);
                if (dataCod > cod)
                    cod = dataCod;
            }
            cod += 1;
            DataStruct.SetAttributeValue("code", cod);

            int ind = DataStrGrid.Rows.Add();
            DataStrGridEditRow(ind, DataStruct);

            SetChange(true);
        }

        // редактирование строки в таблице
        private void bEditData_Click(object sender, EventArgs e)
        {
            // The dialog works on the row's own element, so only the name cell has to be refreshed
            // afterwards.
            if (DataStrGrid.CurrentRow == null) return;
            XElement DataStruct = (XElement)(DataStrGrid.CurrentRow.Tag);
            EditParameters pform = new EditParameters(DataStruct);
            pform.ShowDialog(this);

            if (pform.DialogResult != DialogResult.OK)
                return;

            DataStrGridEditRow(DataStrGrid.CurrentRow.Index, DataStruct);
            SetChange(true);
        }

        // удаление строки в таблице
        private void bDelData_Click(object sender, EventArgs e)
        {
            if (DataStrGrid.CurrentRow == null) return;
            // Before the row goes, each command linked to its code is reset to "0", so no command
            // keeps pointing at a removed block.
            byte delCod = Convert.ToByte(((XElement)DataStrGrid.CurrentRow.Tag).Attribute("code").Value);
            foreach (TreeNode nd in tvCommands.Nodes)
                foreach (TreeNode cnd in nd.Nodes)
                {
                    XElement cel = (XElement)cnd.Tag;
                    if (Convert.ToByte(cel.Element("Data").Value) == delCod)
                        cel.Element("Data").Value = "0";
                }
            DataStrGrid.Rows.Remove(DataStrGrid.CurrentRow);
            SetChange(true);
        }

        // подготовка таблицы блоков к редактированию.
        // снятие признаков выделения всех записей
        private void DataStrGridRemoveCheck()
        {
            // The cast needs a non-null value, which RowsAdded provides for every row.
            foreach (DataGridViewRow gridRow in DataStrGrid.Rows)
            {
                if ((bool)gridRow.Cells[0].Value == true)
                    gridRow.Cells[0].Value = false;
            }
        }

        // выделение записи чекбоксом
        private void DataStrGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // The checkbox value changes only after commit. Committing here lets the handler read
            // the clicked state at once. A checkbox click raises no CurrentCellDirtyStateChanged
            // under Mono, so CellContentClick runs this too; a second run leaves the same state.
            DataStrGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // Only clicks in the checkbox column matter, and only while a tree node is selected.
            if (DataStrGrid.CurrentCell.ColumnIndex != 0 || tvCommands.SelectedNode == null) return;

            // Read after the commit and before DataStrGridRemoveCheck clears every box.
            bool currentmark = (bool)DataStrGrid.CurrentCell.Value;
            DataStrGridRemoveCheck();

            XElement el = (XElement)tvCommands.SelectedNode.Tag;
            // A type node cannot link a block, so the click is undone.
            if (el == null || el.Name == "RouteType")
            {
                DataStrGrid.CurrentCell.Value = false;
                return;
            }

            XElement dataStruct = (XElement)DataStrGrid.CurrentRow.Tag;
            // Restores only the clicked box after all were cleared, so at most one row is ever
            // checked, like a radio button.
            DataStrGrid.CurrentCell.Value = currentmark;
            if (currentmark)
            {
                el.Element("Data").Value = dataStruct.Attribute("code").Value;
            }
            else
            {
                el.Element("Data").Value = "0";
            }

            SetChange(true);
        }

        // Сохранение конфигурации в XML-файл
        private void bSave_Click(object sender, EventArgs e)
        {
            // Everything under root is removed and rebuilt, DataList first, then RouteTypes; any
            // other section in the file is dropped.
            XDoc.Element("root").RemoveNodes();

            XElement datalist = new XElement("DataList");
            foreach (DataGridViewRow gridRow in DataStrGrid.Rows)
            {
                // The row Tags are the DataStruct elements, so grid edits and new codes are
                // written as they are.
                datalist.Add(gridRow.Tag);
            }

            XElement routetypes = new XElement("RouteTypes");
            foreach (TreeNode nd in tvCommands.Nodes)
            {
                XElement TypeRoute = new XElement("RouteType");
                XElement Route = (XElement)nd.Tag;
                TypeRoute.ReplaceAttributes(Route.Attributes());
                // The name comes from the node Text, so in-place label edits are saved.
                TypeRoute.SetAttributeValue("name", nd.Text);
                // Nodes[0] is the open command and Nodes[1] the close command, the order in which
                // loading and adding create them.
                XElement OpenRoute = (XElement)nd.Nodes[0].Tag;
                TypeRoute.Add(OpenRoute);
                OpenRoute = (XElement)nd.Nodes[1].Tag;
                TypeRoute.Add(OpenRoute);
                routetypes.Add(TypeRoute);
            }

            XDoc.Element("root").Add(datalist);
            XDoc.Element("root").Add(routetypes);

            // The flag is cleared only after the file is written, and the form then closes.
            XDoc.Save(sDataPath + "\\" + xmlfile);

            SetChange(false);

            Close();
        }

        // отмена действий и закрытие окна без сохранения
        private void bCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written, so all edits since the last save are lost.
            Close();
        }

        #region Module DRAG and DROP --------------------------------------------------
        private void tvCommands_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The TreeNode itself is the drag data; DragDrop and DragEnter read it back with
            // GetData(typeof(TreeNode)).
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void tvCommands_DragDrop(object sender, DragEventArgs e)
        {
            // Retrieve the client coordinates of the drop location.
            Point targetPoint = tvCommands.PointToClient(new Point(e.X, e.Y));

            // Retrieve the node at the drop location.
            TreeNode targetNode = tvCommands.GetNodeAt(targetPoint);

            // Retrieve the node that was dragged.
            TreeNode draggedNode = (TreeNode)(e.Data.GetData(typeof(TreeNode)));

            // Only top-level type nodes can be reordered, and only among themselves; commands stay
            // under their type.
            if (targetNode == null || draggedNode.Level > 0 || targetNode.Level > 0)
                return;

            // Confirm that the node at the drop location is not
            // the dragged node and is not its descendant
            if (!draggedNode.Equals(targetNode) && !ContainsNode(draggedNode, targetNode))
            {
                // Remove the node from its current
                // location and add it to the node at the drop location.
                if (e.Effect == DragDropEffects.Move)
                {
                    // The index is taken before Remove. Dragging the node at 0 onto the node at 2
                    // captures 2, removal shifts the target to 1, and inserting at 2 places the
                    // dragged node after it; dragging from 3 onto 1 places it before the target.
                    int targetInd = targetNode.Index;
                    draggedNode.Remove();
                    if (targetNode.Parent == null)
                        tvCommands.Nodes.Insert(targetInd, draggedNode);
                    else
                        targetNode.Parent.Nodes.Insert(targetInd, draggedNode);
                }

                // Expand the node at the location
                // to show the dropped node.
                draggedNode.Expand();
                SetChange(true);
            }
            // Selecting the dragged node refreshes the address and protocol panel through
            // AfterSelect.
            tvCommands.SelectedNode = draggedNode;
        }

        private void tvCommands_DragEnter(object sender, DragEventArgs e)
        {
            TreeNode dragNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (dragNode == null || dragNode.Level > 0) return;
            // Effect stays None for child nodes, so they cannot be dropped.
            e.Effect = e.AllowedEffect;
        }

        private void tvCommands_DragOver(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Walks up ChildNode's parents recursively and returns true if ParentNode is one of its
        /// ancestors.
        /// </summary>
        private bool ContainsNode(TreeNode ParentNode, TreeNode ChildNode)
        {
            // Check the parent node of the second node.
            if (ChildNode.Parent == null) return false;
            if (ChildNode.Parent.Equals(ParentNode)) return true;

            // If the parent node is not null or equal to the first node,
            // call the ContainsNode method recursively using the parent of
            // the second node.
            return ContainsNode(ParentNode, ChildNode.Parent);
        }

        private void tvCommands_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the edit is cancelled, so only a real rename marks a change.
            if (e.Label != null && e.Label != e.Node.Text)
            {
                SetChange(true);
            }
        }

        private void tvCommands_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node == null) return;

            // In-place editing is switched per selection, so only type names can be renamed;
            // command names are edited in the dialog.
            if (((XElement)e.Node.Tag).Name != "RouteType")
                tvCommands.LabelEdit = false;
            else
                tvCommands.LabelEdit = true;
        }
        #endregion --------------------------------------------------------------

        // изменение размера адреса
        private void OneByteAddress_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the address text into the type's address attribute, the same way
            // tbAdrLen_TextChanged does.
            if (tvCommands.SelectedNode == null) return;

            XElement el = (XElement)tvCommands.SelectedNode.Tag;
            if (el.Name != "RouteType")
                el = (XElement)tvCommands.SelectedNode.Parent.Tag;

            string AdrLen = el.Attribute("address").Value;
            if (tbAdrLen.Text != AdrLen)
            {
                el.SetAttributeValue("address", tbAdrLen.Text);
                SetChange(true);
            }
        }

        private void Protocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tvCommands.SelectedNode == null) return;

            XElement el = (XElement)tvCommands.SelectedNode.Tag;
            if (el.Name != "RouteType") 
                el = (XElement)tvCommands.SelectedNode.Parent.Tag;

            // Int32.Parse throws if the stored protocol is not a number.
            ProtokolType ptype = DeviceWork.GetProtokol(Int32.Parse(el.Attribute("protocol").Value));
            // SelectedValue is null while nothing is chosen; the comparison keeps values set from
            // AfterSelect from marking a change.
            if (Protocol.SelectedValue != null && (ProtokolType)Protocol.SelectedValue != ptype)
            {
                // Stores the enum's integer value, the form read back by GetProtokol.
                el.SetAttributeValue("protocol", (int)Protocol.SelectedValue);
                SetChange(true);
            }
        }

        private void tbAdrLen_TextChanged(object sender, EventArgs e)
        {
            if (tvCommands.SelectedNode == null) return;

            XElement el = (XElement)tvCommands.SelectedNode.Tag;
            if (el.Name != "RouteType")
                el = (XElement)tvCommands.SelectedNode.Parent.Tag;

            string AdrLen = el.Attribute("address").Value;
            // The text is stored without a numeric check; the designer's MaxLength of 1 limits it
            // to one character.
            if (tbAdrLen.Text != AdrLen)
            {
                el.SetAttributeValue("address", tbAdrLen.Text);
                SetChange(true);
            }
        }

        private void RoutesConfig_Load(object sender, EventArgs e)
        {
            // A position of (0, 0) in this slot is taken as no saved position, and the form opens
            // centered.
            Rectangle rbounds = MainForm.FormsPositions[17];
            if (rbounds.X == 0 && rbounds.Y == 0)
            {
                StartPosition = FormStartPosition.CenterScreen;
                return;
            }
            SetDesktopBounds(rbounds.X, rbounds.Y, rbounds.Width, rbounds.Height);
        }

        private void RoutesConfig_LocationChanged(object sender, EventArgs e)
        {
            // Only normal-state bounds are stored, so a minimized or maximized window does not
            // overwrite the saved position.
            if (WindowState == FormWindowState.Normal)
            {
                MainForm.FormsPositions[17] = DesktopBounds;
            }
        }
    }
}

namespace DevicesConfig
{
    partial class ComConfig
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComConfig));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsTop = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.DeviceType = new System.Windows.Forms.ToolStripComboBox();
            this.bNewDevice = new System.Windows.Forms.ToolStripButton();
            this.bEditDevice = new System.Windows.Forms.ToolStripButton();
            this.tsBottom = new System.Windows.Forms.ToolStrip();
            this.bClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.bCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.bSave = new System.Windows.Forms.ToolStripButton();
            this.tsData = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bAddData = new System.Windows.Forms.ToolStripButton();
            this.bEditData = new System.Windows.Forms.ToolStripButton();
            this.bDelData = new System.Windows.Forms.ToolStripButton();
            this.DataStrGrid = new System.Windows.Forms.DataGridView();
            this.check = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tsCommands = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bAddGroupCom = new System.Windows.Forms.ToolStripButton();
            this.bAddCom = new System.Windows.Forms.ToolStripButton();
            this.bEditCom = new System.Windows.Forms.ToolStripButton();
            this.bDelCom = new System.Windows.Forms.ToolStripButton();
            this.scCommData = new System.Windows.Forms.SplitContainer();
            this.tvCommands = new System.Windows.Forms.TreeView();
            this.tbContent = new System.Windows.Forms.TabControl();
            this.tpCommands = new System.Windows.Forms.TabPage();
            this.tpCommQueue = new System.Windows.Forms.TabPage();
            this.scCommQueue = new System.Windows.Forms.SplitContainer();
            this.tvQueue = new System.Windows.Forms.TreeView();
            this.tsQueue = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.bAddQueue = new System.Windows.Forms.ToolStripButton();
            this.bRenameQueue = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.bDelQueue = new System.Windows.Forms.ToolStripButton();
            this.bDownQueue = new System.Windows.Forms.ToolStripButton();
            this.bUpQueue = new System.Windows.Forms.ToolStripButton();
            this.tvCommsForQueue = new System.Windows.Forms.TreeView();
            this.tsCommsForQueue = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.bCommForQueue = new System.Windows.Forms.ToolStripButton();
            this.bAddCommToQueue = new System.Windows.Forms.ToolStripButton();
            this.tbReadVerCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Address = new System.Windows.Forms.NumericUpDown();
            this.lAddress = new System.Windows.Forms.Label();
            this.Protocol = new System.Windows.Forms.ComboBox();
            this.lProtocol = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numBroadband = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.bRemVariant = new System.Windows.Forms.Button();
            this.bNewVariant = new System.Windows.Forms.Button();
            this.cbSoftVer = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbVersions = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bCopyCommand = new System.Windows.Forms.ToolStripButton();
            this.bCopyData = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tsTop.SuspendLayout();
            this.tsBottom.SuspendLayout();
            this.tsData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataStrGrid)).BeginInit();
            this.tsCommands.SuspendLayout();
            this.scCommData.Panel1.SuspendLayout();
            this.scCommData.Panel2.SuspendLayout();
            this.scCommData.SuspendLayout();
            this.tbContent.SuspendLayout();
            this.tpCommands.SuspendLayout();
            this.tpCommQueue.SuspendLayout();
            this.scCommQueue.Panel1.SuspendLayout();
            this.scCommQueue.Panel2.SuspendLayout();
            this.scCommQueue.SuspendLayout();
            this.tsQueue.SuspendLayout();
            this.tsCommsForQueue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Address)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBroadband)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsTop
            // 
            this.tsTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel5,
            this.DeviceType,
            this.toolStripSeparator3,
            this.bNewDevice,
            this.bEditDevice});
            this.tsTop.Location = new System.Drawing.Point(0, 0);
            this.tsTop.Name = "tsTop";
            this.tsTop.Padding = new System.Windows.Forms.Padding(5, 0, 1, 0);
            this.tsTop.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tsTop.Size = new System.Drawing.Size(614, 25);
            this.tsTop.Stretch = true;
            this.tsTop.TabIndex = 0;
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(73, 22);
            this.toolStripLabel5.Text = "Устройство:";
            // 
            // DeviceType
            // 
            this.DeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeviceType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DeviceType.Items.AddRange(new object[] {
            "По умолчанию"});
            this.DeviceType.MaxDropDownItems = 15;
            this.DeviceType.Name = "DeviceType";
            this.DeviceType.Size = new System.Drawing.Size(250, 25);
            this.DeviceType.SelectedIndexChanged += new System.EventHandler(this.DeviceType_SelectedIndexChanged);
            // 
            // bNewDevice
            // 
            this.bNewDevice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bNewDevice.Image = ((System.Drawing.Image)(resources.GetObject("bNewDevice.Image")));
            this.bNewDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bNewDevice.Name = "bNewDevice";
            this.bNewDevice.Size = new System.Drawing.Size(23, 22);
            this.bNewDevice.Text = "toolStripButton1";
            this.bNewDevice.ToolTipText = "Добавить устройство";
            this.bNewDevice.Click += new System.EventHandler(this.bNewDevice_Click);
            // 
            // bEditDevice
            // 
            this.bEditDevice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bEditDevice.Image = ((System.Drawing.Image)(resources.GetObject("bEditDevice.Image")));
            this.bEditDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bEditDevice.Name = "bEditDevice";
            this.bEditDevice.Size = new System.Drawing.Size(23, 22);
            this.bEditDevice.Text = "toolStripButton1";
            this.bEditDevice.ToolTipText = "Редактировать устройство";
            this.bEditDevice.Click += new System.EventHandler(this.bEditDevice_Click);
            // 
            // tsBottom
            // 
            this.tsBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bClose,
            this.toolStripSeparator4,
            this.bCancel,
            this.toolStripSeparator5,
            this.bSave});
            this.tsBottom.Location = new System.Drawing.Point(0, 448);
            this.tsBottom.Name = "tsBottom";
            this.tsBottom.Size = new System.Drawing.Size(614, 25);
            this.tsBottom.TabIndex = 3;
            this.tsBottom.Text = "toolStrip3";
            // 
            // bClose
            // 
            this.bClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bClose.AutoToolTip = false;
            this.bClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bClose.Image = ((System.Drawing.Image)(resources.GetObject("bClose.Image")));
            this.bClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(57, 22);
            this.bClose.Text = "Закрыть";
            this.bClose.ToolTipText = "Закрыть окно";
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // bCancel
            // 
            this.bCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bCancel.AutoToolTip = false;
            this.bCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bCancel.Enabled = false;
            this.bCancel.Image = ((System.Drawing.Image)(resources.GetObject("bCancel.Image")));
            this.bCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(65, 22);
            this.bCancel.Text = "Отменить";
            this.bCancel.ToolTipText = "Отменить изменения";
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // bSave
            // 
            this.bSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bSave.AutoToolTip = false;
            this.bSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bSave.Enabled = false;
            this.bSave.Image = ((System.Drawing.Image)(resources.GetObject("bSave.Image")));
            this.bSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(70, 22);
            this.bSave.Text = "Сохранить";
            this.bSave.ToolTipText = "Сохранить изменения";
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // tsData
            // 
            this.tsData.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.toolStripSeparator2,
            this.bAddData,
            this.bEditData,
            this.bDelData,
            this.bCopyData});
            this.tsData.Location = new System.Drawing.Point(0, 0);
            this.tsData.Name = "tsData";
            this.tsData.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tsData.Size = new System.Drawing.Size(300, 25);
            this.tsData.Stretch = true;
            this.tsData.TabIndex = 4;
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(130, 22);
            this.toolStripLabel2.Text = "Блоки Data";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // bAddData
            // 
            this.bAddData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bAddData.Image = ((System.Drawing.Image)(resources.GetObject("bAddData.Image")));
            this.bAddData.Name = "bAddData";
            this.bAddData.RightToLeftAutoMirrorImage = true;
            this.bAddData.Size = new System.Drawing.Size(23, 22);
            this.bAddData.Text = "Добавить";
            this.bAddData.Click += new System.EventHandler(this.bAddData_Click);
            // 
            // bEditData
            // 
            this.bEditData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bEditData.Image = ((System.Drawing.Image)(resources.GetObject("bEditData.Image")));
            this.bEditData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bEditData.Name = "bEditData";
            this.bEditData.RightToLeftAutoMirrorImage = true;
            this.bEditData.Size = new System.Drawing.Size(23, 22);
            this.bEditData.Text = "Редактировать";
            this.bEditData.Click += new System.EventHandler(this.bEditData_Click);
            // 
            // bDelData
            // 
            this.bDelData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bDelData.Image = ((System.Drawing.Image)(resources.GetObject("bDelData.Image")));
            this.bDelData.Name = "bDelData";
            this.bDelData.RightToLeftAutoMirrorImage = true;
            this.bDelData.Size = new System.Drawing.Size(23, 22);
            this.bDelData.Text = "Удалить";
            this.bDelData.Click += new System.EventHandler(this.bDelData_Click);
            // 
            // DataStrGrid
            // 
            this.DataStrGrid.AllowUserToAddRows = false;
            this.DataStrGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataStrGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataStrGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataStrGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.check,
            this.DataName});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataStrGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataStrGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataStrGrid.Location = new System.Drawing.Point(0, 25);
            this.DataStrGrid.MultiSelect = false;
            this.DataStrGrid.Name = "DataStrGrid";
            this.DataStrGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataStrGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DataStrGrid.RowHeadersVisible = false;
            this.DataStrGrid.ShowEditingIcon = false;
            this.DataStrGrid.Size = new System.Drawing.Size(300, 286);
            this.DataStrGrid.TabIndex = 7;
            this.DataStrGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataStrGrid_CurrentCellDirtyStateChanged);
            this.DataStrGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataStrGrid_CurrentCellDirtyStateChanged);
            this.DataStrGrid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.DataStrGrid_RowsAdded);
            // 
            // check
            // 
            this.check.HeaderText = "";
            this.check.Name = "check";
            this.check.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.check.Width = 30;
            // 
            // tsCommands
            // 
            this.tsCommands.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsCommands.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.toolStripSeparator1,
            this.bAddGroupCom,
            this.bAddCom,
            this.bEditCom,
            this.bDelCom,
            this.bCopyCommand});
            this.tsCommands.Location = new System.Drawing.Point(0, 0);
            this.tsCommands.Name = "tsCommands";
            this.tsCommands.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tsCommands.Size = new System.Drawing.Size(292, 25);
            this.tsCommands.Stretch = true;
            this.tsCommands.TabIndex = 3;
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.AutoSize = false;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(130, 22);
            this.toolStripLabel3.Text = "Команды";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bAddGroupCom
            // 
            this.bAddGroupCom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bAddGroupCom.Image = ((System.Drawing.Image)(resources.GetObject("bAddGroupCom.Image")));
            this.bAddGroupCom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bAddGroupCom.Name = "bAddGroupCom";
            this.bAddGroupCom.Size = new System.Drawing.Size(23, 22);
            this.bAddGroupCom.Text = "Добавить группу";
            this.bAddGroupCom.Click += new System.EventHandler(this.bAddGroupCom_Click);
            // 
            // bAddCom
            // 
            this.bAddCom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bAddCom.Image = ((System.Drawing.Image)(resources.GetObject("bAddCom.Image")));
            this.bAddCom.Name = "bAddCom";
            this.bAddCom.RightToLeftAutoMirrorImage = true;
            this.bAddCom.Size = new System.Drawing.Size(23, 22);
            this.bAddCom.Text = "Добавить команду";
            this.bAddCom.Click += new System.EventHandler(this.bAddCom_Click);
            // 
            // bEditCom
            // 
            this.bEditCom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bEditCom.Image = ((System.Drawing.Image)(resources.GetObject("bEditCom.Image")));
            this.bEditCom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bEditCom.Name = "bEditCom";
            this.bEditCom.RightToLeftAutoMirrorImage = true;
            this.bEditCom.Size = new System.Drawing.Size(23, 22);
            this.bEditCom.Text = "Редактировать команду";
            this.bEditCom.Click += new System.EventHandler(this.bEditCom_Click);
            // 
            // bDelCom
            // 
            this.bDelCom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bDelCom.Image = ((System.Drawing.Image)(resources.GetObject("bDelCom.Image")));
            this.bDelCom.Name = "bDelCom";
            this.bDelCom.RightToLeftAutoMirrorImage = true;
            this.bDelCom.Size = new System.Drawing.Size(23, 22);
            this.bDelCom.Text = "Удалить";
            this.bDelCom.Click += new System.EventHandler(this.bDelCom_Click);
            // 
            // scCommData
            // 
            this.scCommData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scCommData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scCommData.Location = new System.Drawing.Point(3, 3);
            this.scCommData.Name = "scCommData";
            // 
            // scCommData.Panel1
            // 
            this.scCommData.Panel1.Controls.Add(this.tvCommands);
            this.scCommData.Panel1.Controls.Add(this.tsCommands);
            // 
            // scCommData.Panel2
            // 
            this.scCommData.Panel2.Controls.Add(this.DataStrGrid);
            this.scCommData.Panel2.Controls.Add(this.tsData);
            this.scCommData.Size = new System.Drawing.Size(600, 313);
            this.scCommData.SplitterDistance = 294;
            this.scCommData.TabIndex = 2;
            // 
            // tvCommands
            // 
            this.tvCommands.AllowDrop = true;
            this.tvCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCommands.HideSelection = false;
            this.tvCommands.Location = new System.Drawing.Point(0, 25);
            this.tvCommands.Name = "tvCommands";
            this.tvCommands.Size = new System.Drawing.Size(292, 286);
            this.tvCommands.TabIndex = 5;
            this.tvCommands.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvCommands_AfterLabelEdit);
            this.tvCommands.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvCommands_ItemDrag);
            this.tvCommands.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvCommands_BeforeSelect);
            this.tvCommands.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCommands_AfterSelect);
            this.tvCommands.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvCommands_DragDrop);
            this.tvCommands.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvCommands_DragEnter);
            this.tvCommands.DragOver += new System.Windows.Forms.DragEventHandler(this.tvCommands_DragOver);
            // 
            // tbContent
            // 
            this.tbContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbContent.Controls.Add(this.tpCommands);
            this.tbContent.Controls.Add(this.tpCommQueue);
            this.tbContent.Location = new System.Drawing.Point(0, 103);
            this.tbContent.Name = "tbContent";
            this.tbContent.SelectedIndex = 0;
            this.tbContent.Size = new System.Drawing.Size(614, 345);
            this.tbContent.TabIndex = 5;
            // 
            // tpCommands
            // 
            this.tpCommands.Controls.Add(this.scCommData);
            this.tpCommands.Location = new System.Drawing.Point(4, 22);
            this.tpCommands.Name = "tpCommands";
            this.tpCommands.Padding = new System.Windows.Forms.Padding(3);
            this.tpCommands.Size = new System.Drawing.Size(606, 319);
            this.tpCommands.TabIndex = 0;
            this.tpCommands.Text = "Команды";
            this.tpCommands.UseVisualStyleBackColor = true;
            // 
            // tpCommQueue
            // 
            this.tpCommQueue.Controls.Add(this.scCommQueue);
            this.tpCommQueue.Location = new System.Drawing.Point(4, 22);
            this.tpCommQueue.Name = "tpCommQueue";
            this.tpCommQueue.Padding = new System.Windows.Forms.Padding(3);
            this.tpCommQueue.Size = new System.Drawing.Size(606, 319);
            this.tpCommQueue.TabIndex = 1;
            this.tpCommQueue.Text = "Очереди команд";
            this.tpCommQueue.UseVisualStyleBackColor = true;
            // 
            // scCommQueue
            // 
            this.scCommQueue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scCommQueue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scCommQueue.Location = new System.Drawing.Point(3, 3);
            this.scCommQueue.Name = "scCommQueue";
            // 
            // scCommQueue.Panel1
            // 
            this.scCommQueue.Panel1.Controls.Add(this.tvQueue);
            this.scCommQueue.Panel1.Controls.Add(this.tsQueue);
            // 
            // scCommQueue.Panel2
            // 
            this.scCommQueue.Panel2.Controls.Add(this.tvCommsForQueue);
            this.scCommQueue.Panel2.Controls.Add(this.tsCommsForQueue);
            this.scCommQueue.Size = new System.Drawing.Size(600, 313);
            this.scCommQueue.SplitterDistance = 290;
            this.scCommQueue.TabIndex = 8;
            // 
            // tvQueue
            // 
            this.tvQueue.AllowDrop = true;
            this.tvQueue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvQueue.HideSelection = false;
            this.tvQueue.Location = new System.Drawing.Point(0, 25);
            this.tvQueue.Name = "tvQueue";
            this.tvQueue.Size = new System.Drawing.Size(288, 286);
            this.tvQueue.TabIndex = 7;
            this.tvQueue.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvQueue_AfterLabelEdit);
            this.tvQueue.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvQueue_BeforeSelect);
            // 
            // tsQueue
            // 
            this.tsQueue.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsQueue.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel4,
            this.toolStripSeparator7,
            this.bAddQueue,
            this.bRenameQueue,
            this.toolStripSeparator8,
            this.bDelQueue,
            this.bDownQueue,
            this.bUpQueue});
            this.tsQueue.Location = new System.Drawing.Point(0, 0);
            this.tsQueue.Name = "tsQueue";
            this.tsQueue.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tsQueue.Size = new System.Drawing.Size(288, 25);
            this.tsQueue.Stretch = true;
            this.tsQueue.TabIndex = 6;
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.AutoSize = false;
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(130, 22);
            this.toolStripLabel4.Text = "Очереди команд";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // bAddQueue
            // 
            this.bAddQueue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bAddQueue.Image = ((System.Drawing.Image)(resources.GetObject("bAddQueue.Image")));
            this.bAddQueue.Name = "bAddQueue";
            this.bAddQueue.RightToLeftAutoMirrorImage = true;
            this.bAddQueue.Size = new System.Drawing.Size(23, 22);
            this.bAddQueue.Text = "Добавить очередь";
            this.bAddQueue.Click += new System.EventHandler(this.bAddQueue_Click);
            // 
            // bRenameQueue
            // 
            this.bRenameQueue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bRenameQueue.Enabled = false;
            this.bRenameQueue.Image = ((System.Drawing.Image)(resources.GetObject("bRenameQueue.Image")));
            this.bRenameQueue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bRenameQueue.Name = "bRenameQueue";
            this.bRenameQueue.RightToLeftAutoMirrorImage = true;
            this.bRenameQueue.Size = new System.Drawing.Size(23, 22);
            this.bRenameQueue.Text = "Переименовать очередь";
            this.bRenameQueue.Click += new System.EventHandler(this.bRenameQueue_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // bDelQueue
            // 
            this.bDelQueue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bDelQueue.Image = ((System.Drawing.Image)(resources.GetObject("bDelQueue.Image")));
            this.bDelQueue.Name = "bDelQueue";
            this.bDelQueue.RightToLeftAutoMirrorImage = true;
            this.bDelQueue.Size = new System.Drawing.Size(23, 22);
            this.bDelQueue.Text = "Удалить";
            this.bDelQueue.Click += new System.EventHandler(this.bDelQueue_Click);
            // 
            // bDownQueue
            // 
            this.bDownQueue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bDownQueue.Image = ((System.Drawing.Image)(resources.GetObject("bDownQueue.Image")));
            this.bDownQueue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bDownQueue.Name = "bDownQueue";
            this.bDownQueue.Size = new System.Drawing.Size(23, 22);
            this.bDownQueue.Text = "Вниз";
            this.bDownQueue.Click += new System.EventHandler(this.bDownQueue_Click);
            // 
            // bUpQueue
            // 
            this.bUpQueue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bUpQueue.Image = ((System.Drawing.Image)(resources.GetObject("bUpQueue.Image")));
            this.bUpQueue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bUpQueue.Name = "bUpQueue";
            this.bUpQueue.Size = new System.Drawing.Size(23, 22);
            this.bUpQueue.Text = "Вверх";
            this.bUpQueue.Click += new System.EventHandler(this.bUpQueue_Click);
            // 
            // tvCommsForQueue
            // 
            this.tvCommsForQueue.AllowDrop = true;
            this.tvCommsForQueue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCommsForQueue.HideSelection = false;
            this.tvCommsForQueue.Location = new System.Drawing.Point(0, 25);
            this.tvCommsForQueue.Name = "tvCommsForQueue";
            this.tvCommsForQueue.Size = new System.Drawing.Size(304, 286);
            this.tvCommsForQueue.TabIndex = 6;
            // 
            // tsCommsForQueue
            // 
            this.tsCommsForQueue.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsCommsForQueue.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator6,
            this.bCommForQueue,
            this.bAddCommToQueue});
            this.tsCommsForQueue.Location = new System.Drawing.Point(0, 0);
            this.tsCommsForQueue.Name = "tsCommsForQueue";
            this.tsCommsForQueue.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tsCommsForQueue.Size = new System.Drawing.Size(304, 25);
            this.tsCommsForQueue.Stretch = true;
            this.tsCommsForQueue.TabIndex = 7;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(130, 22);
            this.toolStripLabel1.Text = "Доступные команды";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // bCommForQueue
            // 
            this.bCommForQueue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bCommForQueue.Image = ((System.Drawing.Image)(resources.GetObject("bCommForQueue.Image")));
            this.bCommForQueue.Name = "bCommForQueue";
            this.bCommForQueue.RightToLeftAutoMirrorImage = true;
            this.bCommForQueue.Size = new System.Drawing.Size(23, 22);
            this.bCommForQueue.Text = "Обновить";
            this.bCommForQueue.Click += new System.EventHandler(this.bRefreshCommForQueue_Click);
            // 
            // bAddCommToQueue
            // 
            this.bAddCommToQueue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bAddCommToQueue.Image = ((System.Drawing.Image)(resources.GetObject("bAddCommToQueue.Image")));
            this.bAddCommToQueue.Name = "bAddCommToQueue";
            this.bAddCommToQueue.RightToLeftAutoMirrorImage = true;
            this.bAddCommToQueue.Size = new System.Drawing.Size(23, 22);
            this.bAddCommToQueue.Text = "Добавить команду в очередь";
            this.bAddCommToQueue.Click += new System.EventHandler(this.bAddCommToQueue_Click);
            // 
            // tbReadVerCode
            // 
            this.tbReadVerCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbReadVerCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbReadVerCode.Location = new System.Drawing.Point(452, 12);
            this.tbReadVerCode.MaxLength = 2;
            this.tbReadVerCode.Name = "tbReadVerCode";
            this.tbReadVerCode.Size = new System.Drawing.Size(39, 20);
            this.tbReadVerCode.TabIndex = 12;
            this.tbReadVerCode.WordWrap = false;
            this.tbReadVerCode.TextChanged += new System.EventHandler(this.tbReadVerCode_TextChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(344, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 27);
            this.label1.TabIndex = 11;
            this.label1.Text = "Код команды\r\nчтения версии (Hex):";
            // 
            // Address
            // 
            this.Address.Location = new System.Drawing.Point(77, 12);
            this.Address.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.Address.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Address.Name = "Address";
            this.Address.Size = new System.Drawing.Size(34, 20);
            this.Address.TabIndex = 10;
            this.Address.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Address.ValueChanged += new System.EventHandler(this.nAddress_ValueChanged);
            // 
            // lAddress
            // 
            this.lAddress.AutoSize = true;
            this.lAddress.Location = new System.Drawing.Point(6, 15);
            this.lAddress.Name = "lAddress";
            this.lAddress.Size = new System.Drawing.Size(70, 13);
            this.lAddress.TabIndex = 9;
            this.lAddress.Text = "Адрес (байт)";
            // 
            // Protocol
            // 
            this.Protocol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Protocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Protocol.Items.AddRange(new object[] {
            "BIN",
            "ASCII",
            "BIN/ASCII",
            "ПКУ",
            "BIN2"});
            this.Protocol.Location = new System.Drawing.Point(170, 11);
            this.Protocol.Name = "Protocol";
            this.Protocol.Size = new System.Drawing.Size(169, 21);
            this.Protocol.TabIndex = 8;
            this.Protocol.SelectedIndexChanged += new System.EventHandler(this.Protocol_SelectedIndexChanged);
            // 
            // lProtocol
            // 
            this.lProtocol.AutoSize = true;
            this.lProtocol.Location = new System.Drawing.Point(117, 14);
            this.lProtocol.Name = "lProtocol";
            this.lProtocol.Size = new System.Drawing.Size(56, 13);
            this.lProtocol.TabIndex = 7;
            this.lProtocol.Text = "Протокол";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numBroadband);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbReadVerCode);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Address);
            this.groupBox1.Controls.Add(this.lAddress);
            this.groupBox1.Controls.Add(this.Protocol);
            this.groupBox1.Controls.Add(this.lProtocol);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(614, 41);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Настройки";
            // 
            // numBroadband
            // 
            this.numBroadband.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numBroadband.Location = new System.Drawing.Point(531, 11);
            this.numBroadband.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numBroadband.Name = "numBroadband";
            this.numBroadband.Size = new System.Drawing.Size(76, 20);
            this.numBroadband.TabIndex = 14;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(497, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 26);
            this.label4.TabIndex = 13;
            this.label4.Text = "Общ.\r\nадрес";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.bRemVariant);
            this.groupBox2.Controls.Add(this.bNewVariant);
            this.groupBox2.Controls.Add(this.cbSoftVer);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cbVersions);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 66);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(614, 38);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Версии";
            // 
            // bRemVariant
            // 
            this.bRemVariant.Image = ((System.Drawing.Image)(resources.GetObject("bRemVariant.Image")));
            this.bRemVariant.Location = new System.Drawing.Point(261, 11);
            this.bRemVariant.Name = "bRemVariant";
            this.bRemVariant.Size = new System.Drawing.Size(20, 20);
            this.bRemVariant.TabIndex = 5;
            this.bRemVariant.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bRemVariant.UseVisualStyleBackColor = true;
            this.bRemVariant.Click += new System.EventHandler(this.bRemVariant_Click);
            // 
            // bNewVariant
            // 
            this.bNewVariant.Image = ((System.Drawing.Image)(resources.GetObject("bNewVariant.Image")));
            this.bNewVariant.Location = new System.Drawing.Point(242, 11);
            this.bNewVariant.Name = "bNewVariant";
            this.bNewVariant.Size = new System.Drawing.Size(20, 20);
            this.bNewVariant.TabIndex = 4;
            this.bNewVariant.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bNewVariant.UseVisualStyleBackColor = true;
            this.bNewVariant.Click += new System.EventHandler(this.button1_Click);
            // 
            // cbSoftVer
            // 
            this.cbSoftVer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSoftVer.FormattingEnabled = true;
            this.cbSoftVer.Location = new System.Drawing.Point(330, 11);
            this.cbSoftVer.Name = "cbSoftVer";
            this.cbSoftVer.Size = new System.Drawing.Size(277, 21);
            this.cbSoftVer.TabIndex = 3;
            this.cbSoftVer.SelectedIndexChanged += new System.EventHandler(this.cbSoftVer_SelectedIndexChanged);
            this.cbSoftVer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbSoftVer_KeyDown);
            this.cbSoftVer.Validating += new System.ComponentModel.CancelEventHandler(this.cbSoftVer_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(287, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Версии ";
            // 
            // cbVersions
            // 
            this.cbVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVersions.FormattingEnabled = true;
            this.cbVersions.Location = new System.Drawing.Point(151, 11);
            this.cbVersions.Name = "cbVersions";
            this.cbVersions.Size = new System.Drawing.Size(91, 21);
            this.cbVersions.TabIndex = 1;
            this.cbVersions.SelectedIndexChanged += new System.EventHandler(this.cbVersions_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Варианты наборов команд";
            // 
            // bCopyCommand
            // 
            this.bCopyCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bCopyCommand.Image = ((System.Drawing.Image)(resources.GetObject("bCopyCommand.Image")));
            this.bCopyCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bCopyCommand.Name = "bCopyCommand";
            this.bCopyCommand.Size = new System.Drawing.Size(23, 22);
            this.bCopyCommand.Text = "toolStripButton1";
            this.bCopyCommand.ToolTipText = "Копировать команду";
            this.bCopyCommand.Click += new System.EventHandler(this.bCopyCommand_Click);
            // 
            // bCopyData
            // 
            this.bCopyData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bCopyData.Image = ((System.Drawing.Image)(resources.GetObject("bCopyData.Image")));
            this.bCopyData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bCopyData.Name = "bCopyData";
            this.bCopyData.Size = new System.Drawing.Size(23, 22);
            this.bCopyData.Text = "toolStripButton2";
            this.bCopyData.ToolTipText = "Копировать структуру данных";
            this.bCopyData.Click += new System.EventHandler(this.bCopyData_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Наименование структуры";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.Width = 250;
            // 
            // DataName
            // 
            this.DataName.HeaderText = "Наименование структуры";
            this.DataName.Name = "DataName";
            this.DataName.ReadOnly = true;
            this.DataName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DataName.Width = 250;
            // 
            // ComConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 473);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tbContent);
            this.Controls.Add(this.tsTop);
            this.Controls.Add(this.tsBottom);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "ComConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Редактирование команд";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ComConfig_FormClosing);
            this.Load += new System.EventHandler(this.ComConfig_Load);
            this.LocationChanged += new System.EventHandler(this.ComConfig_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.ComConfig_LocationChanged);
            this.tsTop.ResumeLayout(false);
            this.tsTop.PerformLayout();
            this.tsBottom.ResumeLayout(false);
            this.tsBottom.PerformLayout();
            this.tsData.ResumeLayout(false);
            this.tsData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataStrGrid)).EndInit();
            this.tsCommands.ResumeLayout(false);
            this.tsCommands.PerformLayout();
            this.scCommData.Panel1.ResumeLayout(false);
            this.scCommData.Panel1.PerformLayout();
            this.scCommData.Panel2.ResumeLayout(false);
            this.scCommData.Panel2.PerformLayout();
            this.scCommData.ResumeLayout(false);
            this.tbContent.ResumeLayout(false);
            this.tpCommands.ResumeLayout(false);
            this.tpCommQueue.ResumeLayout(false);
            this.scCommQueue.Panel1.ResumeLayout(false);
            this.scCommQueue.Panel1.PerformLayout();
            this.scCommQueue.Panel2.ResumeLayout(false);
            this.scCommQueue.Panel2.PerformLayout();
            this.scCommQueue.ResumeLayout(false);
            this.tsQueue.ResumeLayout(false);
            this.tsQueue.PerformLayout();
            this.tsCommsForQueue.ResumeLayout(false);
            this.tsCommsForQueue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Address)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBroadband)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStrip tsTop;
        private System.Windows.Forms.ToolStrip tsBottom;
        private System.Windows.Forms.ToolStripButton bClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton bSave;
        private System.Windows.Forms.ToolStripButton bCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStrip tsData;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton bAddData;
        private System.Windows.Forms.ToolStripButton bEditData;
        private System.Windows.Forms.ToolStripButton bDelData;
        private System.Windows.Forms.DataGridView DataStrGrid;
        private System.Windows.Forms.ToolStrip tsCommands;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton bAddCom;
        private System.Windows.Forms.ToolStripButton bEditCom;
        private System.Windows.Forms.ToolStripButton bDelCom;
        private System.Windows.Forms.SplitContainer scCommData;
        private System.Windows.Forms.TreeView tvCommands;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripButton bAddGroupCom;
        private System.Windows.Forms.DataGridViewCheckBoxColumn check;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataName;
        private System.Windows.Forms.TabControl tbContent;
        private System.Windows.Forms.TabPage tpCommands;
        private System.Windows.Forms.TabPage tpCommQueue;
        private System.Windows.Forms.TreeView tvCommsForQueue;
        private System.Windows.Forms.SplitContainer scCommQueue;
        private System.Windows.Forms.ToolStrip tsCommsForQueue;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton bAddCommToQueue;
        private System.Windows.Forms.ToolStripButton bCommForQueue;
        private System.Windows.Forms.TreeView tvQueue;
        private System.Windows.Forms.ToolStrip tsQueue;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton bAddQueue;
        private System.Windows.Forms.ToolStripButton bRenameQueue;
        private System.Windows.Forms.ToolStripButton bDelQueue;
        private System.Windows.Forms.ToolStripButton bUpQueue;
        private System.Windows.Forms.ToolStripButton bDownQueue;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton bNewDevice;
        private System.Windows.Forms.ToolStripComboBox DeviceType;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.TextBox tbReadVerCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown Address;
        private System.Windows.Forms.Label lAddress;
        private System.Windows.Forms.ComboBox Protocol;
        private System.Windows.Forms.Label lProtocol;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cbSoftVer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbVersions;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bNewVariant;
        private System.Windows.Forms.ToolStripButton bEditDevice;
        private System.Windows.Forms.Button bRemVariant;
        private System.Windows.Forms.NumericUpDown numBroadband;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripButton bCopyData;
        private System.Windows.Forms.ToolStripButton bCopyCommand;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    }
}

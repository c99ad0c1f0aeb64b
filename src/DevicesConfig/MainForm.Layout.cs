/*
 * Builds the main window's controls, menus and serial port, and wires their events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevicesConfig
{
	public partial class MainForm:Form
	{   
        /// <summary>
        /// Layout is suspended at the start and resumed at the end, so everything is arranged once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.lConnName = new System.Windows.Forms.ToolStripLabel();
            this.lSpeed = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.sbAutoDisconnect = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.lComPortStatus = new System.Windows.Forms.ToolStripLabel();
            this.tlModem = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.lProtocolType = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.lPassEnabled = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tlNumber = new System.Windows.Forms.ToolStripLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.splitCommands = new System.Windows.Forms.SplitContainer();
            this.tcExecute = new System.Windows.Forms.TabControl();
            this.tpCommands = new System.Windows.Forms.TabPage();
            this.tvCommands = new System.Windows.Forms.TreeView();
            this.pRepExec = new System.Windows.Forms.Panel();
            this.RepDelay = new System.Windows.Forms.NumericUpDown();
            this.cbRepeatExec = new System.Windows.Forms.CheckBox();
            this.tpQueues = new System.Windows.Forms.TabPage();
            this.lpQueue = new System.Windows.Forms.TableLayoutPanel();
            this.lvQueueComms = new System.Windows.Forms.ListView();
            this.columnHeader = new System.Windows.Forms.ColumnHeader();
            this.ilExecStatus = new System.Windows.Forms.ImageList(this.components);
            this.cbQueues = new System.Windows.Forms.ComboBox();
            this.tsComExec = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bCommandExecute = new System.Windows.Forms.ToolStripButton();
            this.bStopExecute = new System.Windows.Forms.ToolStripButton();
            this.bReadVersion = new System.Windows.Forms.ToolStripButton();
            this.cbVersion = new System.Windows.Forms.ToolStripComboBox();
            this.ParametersGrid = new DevicesConfig.ParametersDataGridView();
            this.ParName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cHex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tsParams = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bFillDefaultEprom = new System.Windows.Forms.ToolStripButton();
            this.sepTime1 = new System.Windows.Forms.ToolStripSeparator();
            this.lTimeZone = new System.Windows.Forms.ToolStripLabel();
            this.cbTimeZone = new System.Windows.Forms.ToolStripComboBox();
            this.sepTime2 = new System.Windows.Forms.ToolStripSeparator();
            this.lTime2 = new System.Windows.Forms.ToolStripLabel();
            this.cbUseSysTime = new System.Windows.Forms.ToolStripComboBox();
            this.pTop = new System.Windows.Forms.Panel();
            this.panelDevaddr = new System.Windows.Forms.Panel();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.tbDevAddr = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbTransitType = new System.Windows.Forms.ComboBox();
            this.bBreakConn = new System.Windows.Forms.Button();
            this.bDial = new System.Windows.Forms.Button();
            this.bFind = new System.Windows.Forms.Button();
            this.gbDD = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.lDDreceive = new System.Windows.Forms.TextBox();
            this.tbDDsend = new System.Windows.Forms.TextBox();
            this.cbDDinHex = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.DeviceType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.UseTransit = new System.Windows.Forms.CheckBox();
            this.lRouteStatus = new System.Windows.Forms.Label();
            this.UseRoute = new System.Windows.Forms.CheckBox();
            this.shapeContainer2 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.osSwitch = new Microsoft.VisualBasic.PowerPacks.OvalShape();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.mFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mLoadEprom = new System.Windows.Forms.ToolStripMenuItem();
            this.mSaveEprom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mService = new System.Windows.Forms.ToolStripMenuItem();
            this.mConnectRarams = new System.Windows.Forms.ToolStripMenuItem();
            this.mDevicePassword = new System.Windows.Forms.ToolStripMenuItem();
            this.mExtendMode = new System.Windows.Forms.ToolStripMenuItem();
            this.mMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.mCompressBIN = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mTransRegistrar = new System.Windows.Forms.ToolStripMenuItem();
            this.mTransSmartOn = new System.Windows.Forms.ToolStripMenuItem();
            this.mTransLora = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mRouteEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mCommandsConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.mRoutesConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.gprs_config = new System.Windows.Forms.ToolStripMenuItem();
            this.rash_config = new System.Windows.Forms.ToolStripMenuItem();
            this.bGSMRegistrar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mGsmAsuno = new System.Windows.Forms.ToolStripMenuItem();
            this.mHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mHelpFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mExpert = new System.Windows.Forms.ToolStripMenuItem();
            this.COMPort = new System.IO.Ports.SerialPort(this.components);
            this.MyTimer = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.ctxPortName = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SwitchAutoDisconnect = new System.Windows.Forms.ImageList(this.components);
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitCommands)).BeginInit();
            this.splitCommands.Panel1.SuspendLayout();
            this.splitCommands.Panel2.SuspendLayout();
            this.splitCommands.SuspendLayout();
            this.tcExecute.SuspendLayout();
            this.tpCommands.SuspendLayout();
            this.pRepExec.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RepDelay)).BeginInit();
            this.tpQueues.SuspendLayout();
            this.lpQueue.SuspendLayout();
            this.tsComExec.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ParametersGrid)).BeginInit();
            this.tsParams.SuspendLayout();
            this.pTop.SuspendLayout();
            this.panelDevaddr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.gbDD.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStripAction);
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitCommands);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pTop);
            this.toolStripContainer1.ContentPanel.Margin = new System.Windows.Forms.Padding(4);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(894, 480);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(894, 551);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuMain);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lConnName,
            this.lSpeed,
            this.toolStripSeparator7,
            this.sbAutoDisconnect,
            this.toolStripSeparator8,
            this.lComPortStatus,
            this.tlModem,
            this.toolStripSeparator9,
            this.lProtocolType,
            this.toolStripSeparator10,
            this.lPassEnabled,
            this.toolStripSeparator6,
            this.toolStripLabel2,
            this.tlNumber});
            this.toolStripAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(894, 25);
            this.toolStripAction.Stretch = true;
            this.toolStripAction.TabIndex = 0;
            // 
            // lConnName
            // 
            this.lConnName.DoubleClickEnabled = true;
            this.lConnName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lConnName.Name = "lConnName";
            this.lConnName.Size = new System.Drawing.Size(0, 22);
            this.lConnName.ToolTipText = "Имя соединения";
            this.lConnName.DoubleClick += new System.EventHandler(this.mConnectParams_Click);
            this.lConnName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lConnName_MouseDown);
            // 
            // lSpeed
            // 
            this.lSpeed.DoubleClickEnabled = true;
            this.lSpeed.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lSpeed.Name = "lSpeed";
            this.lSpeed.Size = new System.Drawing.Size(0, 22);
            this.lSpeed.DoubleClick += new System.EventHandler(this.mConnectParams_Click);
            this.lSpeed.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lSpeed_MouseDown);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // sbAutoDisconnect
            // 
            this.sbAutoDisconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbAutoDisconnect.DoubleClickEnabled = true;
            this.sbAutoDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("sbAutoDisconnect.Image")));
            this.sbAutoDisconnect.Name = "sbAutoDisconnect";
            this.sbAutoDisconnect.Size = new System.Drawing.Size(16, 22);
            this.sbAutoDisconnect.DoubleClick += new System.EventHandler(this.sbAutoDisconnect_DoubleClick);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // lComPortStatus
            // 
            this.lComPortStatus.AutoSize = false;
            this.lComPortStatus.AutoToolTip = true;
            this.lComPortStatus.BackColor = System.Drawing.SystemColors.Control;
            this.lComPortStatus.DoubleClickEnabled = true;
            this.lComPortStatus.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lComPortStatus.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.lComPortStatus.Name = "lComPortStatus";
            this.lComPortStatus.Size = new System.Drawing.Size(50, 22);
            this.lComPortStatus.Text = "Close";
            this.lComPortStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.lComPortStatus.ToolTipText = "Статус соединения";
            this.lComPortStatus.Click += new System.EventHandler(this.lComPortStatus_Click);
            this.lComPortStatus.DoubleClick += new System.EventHandler(this.StatusCom_DoubleClick);
            // 
            // tlModem
            // 
            this.tlModem.Image = ((System.Drawing.Image)(resources.GetObject("tlModem.Image")));
            this.tlModem.Name = "tlModem";
            this.tlModem.Size = new System.Drawing.Size(16, 22);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // lProtocolType
            // 
            this.lProtocolType.AutoSize = false;
            this.lProtocolType.AutoToolTip = true;
            this.lProtocolType.BackColor = System.Drawing.SystemColors.Control;
            this.lProtocolType.DoubleClickEnabled = true;
            this.lProtocolType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lProtocolType.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.lProtocolType.Name = "lProtocolType";
            this.lProtocolType.Size = new System.Drawing.Size(42, 22);
            this.lProtocolType.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.lProtocolType.ToolTipText = "Протокол";
            this.lProtocolType.Click += new System.EventHandler(this.lProtocolType_Click);
            this.lProtocolType.DoubleClick += new System.EventHandler(this.mConnectParams_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // lPassEnabled
            // 
            this.lPassEnabled.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lPassEnabled.DoubleClickEnabled = true;
            this.lPassEnabled.Name = "lPassEnabled";
            this.lPassEnabled.Size = new System.Drawing.Size(98, 22);
            this.lPassEnabled.Text = "Пароль не задан";
            this.lPassEnabled.ToolTipText = "Статус пароля";
            this.lPassEnabled.DoubleClick += new System.EventHandler(this.PassEnabled_Click);
            this.lPassEnabled.Paint += new System.Windows.Forms.PaintEventHandler(this.PassEnabled_Paint);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(0, 22);
            // 
            // tlNumber
            // 
            this.tlNumber.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tlNumber.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tlNumber.Name = "tlNumber";
            this.tlNumber.Size = new System.Drawing.Size(95, 22);
            this.tlNumber.Text = "Нет соединения";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Status,
            this.progressBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 25);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(894, 22);
            this.statusStrip1.TabIndex = 1;
            // 
            // Status
            // 
            this.Status.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(117, 17);
            this.Status.Text = "Ожидание команд...";
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 19);
            this.progressBar.Visible = false;
            // 
            // splitCommands
            // 
            this.splitCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitCommands.Location = new System.Drawing.Point(0, 81);
            this.splitCommands.Margin = new System.Windows.Forms.Padding(4);
            this.splitCommands.Name = "splitCommands";
            // 
            // splitCommands.Panel1
            // 
            this.splitCommands.Panel1.Controls.Add(this.tcExecute);
            this.splitCommands.Panel1.Controls.Add(this.tsComExec);
            this.splitCommands.Panel1MinSize = 300;
            // 
            // splitCommands.Panel2
            // 
            this.splitCommands.Panel2.AutoScroll = true;
            this.splitCommands.Panel2.Controls.Add(this.ParametersGrid);
            this.splitCommands.Panel2.Controls.Add(this.tsParams);
            this.splitCommands.Size = new System.Drawing.Size(894, 399);
            this.splitCommands.SplitterDistance = 300;
            this.splitCommands.SplitterWidth = 5;
            this.splitCommands.TabIndex = 26;
            this.splitCommands.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitCommands_SplitterMoved);
            // 
            // tcExecute
            // 
            this.tcExecute.Controls.Add(this.tpCommands);
            this.tcExecute.Controls.Add(this.tpQueues);
            this.tcExecute.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcExecute.Location = new System.Drawing.Point(0, 25);
            this.tcExecute.Margin = new System.Windows.Forms.Padding(4);
            this.tcExecute.Multiline = true;
            this.tcExecute.Name = "tcExecute";
            this.tcExecute.SelectedIndex = 0;
            this.tcExecute.Size = new System.Drawing.Size(300, 374);
            this.tcExecute.TabIndex = 3;
            this.tcExecute.SelectedIndexChanged += new System.EventHandler(this.tcExecute_SelectedIndexChanged);
            // 
            // tpCommands
            // 
            this.tpCommands.Controls.Add(this.tvCommands);
            this.tpCommands.Controls.Add(this.pRepExec);
            this.tpCommands.Location = new System.Drawing.Point(4, 22);
            this.tpCommands.Margin = new System.Windows.Forms.Padding(4);
            this.tpCommands.Name = "tpCommands";
            this.tpCommands.Padding = new System.Windows.Forms.Padding(4);
            this.tpCommands.Size = new System.Drawing.Size(292, 348);
            this.tpCommands.TabIndex = 0;
            this.tpCommands.Text = "Команды";
            this.tpCommands.UseVisualStyleBackColor = true;
            // 
            // tvCommands
            // 
            this.tvCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCommands.HideSelection = false;
            this.tvCommands.Location = new System.Drawing.Point(4, 36);
            this.tvCommands.Margin = new System.Windows.Forms.Padding(4);
            this.tvCommands.Name = "tvCommands";
            this.tvCommands.Size = new System.Drawing.Size(284, 308);
            this.tvCommands.TabIndex = 27;
            this.tvCommands.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCommands_AfterSelect);
            this.tvCommands.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvCommands_MouseDoubleClick);
            // 
            // pRepExec
            // 
            this.pRepExec.Controls.Add(this.RepDelay);
            this.pRepExec.Controls.Add(this.cbRepeatExec);
            this.pRepExec.Dock = System.Windows.Forms.DockStyle.Top;
            this.pRepExec.Location = new System.Drawing.Point(4, 4);
            this.pRepExec.Margin = new System.Windows.Forms.Padding(4);
            this.pRepExec.Name = "pRepExec";
            this.pRepExec.Size = new System.Drawing.Size(284, 32);
            this.pRepExec.TabIndex = 4;
            // 
            // RepDelay
            // 
            this.RepDelay.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.RepDelay.Location = new System.Drawing.Point(212, 4);
            this.RepDelay.Margin = new System.Windows.Forms.Padding(4);
            this.RepDelay.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.RepDelay.Name = "RepDelay";
            this.RepDelay.Size = new System.Drawing.Size(70, 20);
            this.RepDelay.TabIndex = 4;
            this.RepDelay.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            // 
            // cbRepeatExec
            // 
            this.cbRepeatExec.AutoSize = true;
            this.cbRepeatExec.Location = new System.Drawing.Point(0, 5);
            this.cbRepeatExec.Margin = new System.Windows.Forms.Padding(4);
            this.cbRepeatExec.Name = "cbRepeatExec";
            this.cbRepeatExec.Size = new System.Drawing.Size(171, 17);
            this.cbRepeatExec.TabIndex = 4;
            this.cbRepeatExec.Text = "Повторять с задержкой (мс)";
            this.cbRepeatExec.UseVisualStyleBackColor = true;
            // 
            // tpQueues
            // 
            this.tpQueues.Controls.Add(this.lpQueue);
            this.tpQueues.Location = new System.Drawing.Point(4, 22);
            this.tpQueues.Margin = new System.Windows.Forms.Padding(4);
            this.tpQueues.Name = "tpQueues";
            this.tpQueues.Padding = new System.Windows.Forms.Padding(4);
            this.tpQueues.Size = new System.Drawing.Size(292, 348);
            this.tpQueues.TabIndex = 1;
            this.tpQueues.Text = "Очереди";
            this.tpQueues.UseVisualStyleBackColor = true;
            // 
            // lpQueue
            // 
            this.lpQueue.ColumnCount = 1;
            this.lpQueue.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.lpQueue.Controls.Add(this.lvQueueComms, 0, 1);
            this.lpQueue.Controls.Add(this.cbQueues, 0, 0);
            this.lpQueue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lpQueue.Location = new System.Drawing.Point(4, 4);
            this.lpQueue.Margin = new System.Windows.Forms.Padding(4);
            this.lpQueue.Name = "lpQueue";
            this.lpQueue.RowCount = 2;
            this.lpQueue.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.lpQueue.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.lpQueue.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.lpQueue.Size = new System.Drawing.Size(284, 340);
            this.lpQueue.TabIndex = 5;
            // 
            // lvQueueComms
            // 
            this.lvQueueComms.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvQueueComms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader});
            this.lvQueueComms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvQueueComms.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvQueueComms.HideSelection = false;
            this.lvQueueComms.Location = new System.Drawing.Point(4, 34);
            this.lvQueueComms.Margin = new System.Windows.Forms.Padding(4);
            this.lvQueueComms.MultiSelect = false;
            this.lvQueueComms.Name = "lvQueueComms";
            this.lvQueueComms.ShowGroups = false;
            this.lvQueueComms.Size = new System.Drawing.Size(276, 302);
            this.lvQueueComms.SmallImageList = this.ilExecStatus;
            this.lvQueueComms.TabIndex = 3;
            this.lvQueueComms.UseCompatibleStateImageBehavior = false;
            this.lvQueueComms.View = System.Windows.Forms.View.Details;
            this.lvQueueComms.SelectedIndexChanged += new System.EventHandler(this.lvQueueComms_SelectedIndexChanged);
            this.lvQueueComms.SizeChanged += new System.EventHandler(this.lvQueueComms_SizeChanged);
            // 
            // ilExecStatus
            // 
            this.ilExecStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilExecStatus.ImageStream")));
            this.ilExecStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.ilExecStatus.Images.SetKeyName(0, "ok.bmp");
            this.ilExecStatus.Images.SetKeyName(1, "cancel.bmp");
            this.ilExecStatus.Images.SetKeyName(2, "Hungup.ico");
            this.ilExecStatus.Images.SetKeyName(3, "Dial.ico");
            // 
            // cbQueues
            // 
            this.cbQueues.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbQueues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbQueues.FormattingEnabled = true;
            this.cbQueues.Location = new System.Drawing.Point(4, 4);
            this.cbQueues.Margin = new System.Windows.Forms.Padding(4);
            this.cbQueues.Name = "cbQueues";
            this.cbQueues.Size = new System.Drawing.Size(276, 21);
            this.cbQueues.TabIndex = 4;
            this.cbQueues.SelectedIndexChanged += new System.EventHandler(this.cbQueues_SelectedIndexChanged);
            // 
            // tsComExec
            // 
            this.tsComExec.CanOverflow = false;
            this.tsComExec.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsComExec.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator1,
            this.bCommandExecute,
            this.bStopExecute,
            this.bReadVersion,
            this.cbVersion});
            this.tsComExec.Location = new System.Drawing.Point(0, 0);
            this.tsComExec.Name = "tsComExec";
            this.tsComExec.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsComExec.Size = new System.Drawing.Size(300, 25);
            this.tsComExec.Stretch = true;
            this.tsComExec.TabIndex = 26;
            this.tsComExec.Text = "toolStrip1";
            this.tsComExec.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsComExec_ItemClicked);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(62, 22);
            this.toolStripLabel1.Text = "Команды";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bCommandExecute
            // 
            this.bCommandExecute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bCommandExecute.Image = ((System.Drawing.Image)(resources.GetObject("bCommandExecute.Image")));
            this.bCommandExecute.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bCommandExecute.Name = "bCommandExecute";
            this.bCommandExecute.Size = new System.Drawing.Size(23, 22);
            this.bCommandExecute.Text = "Выполнить (F5)";
            this.bCommandExecute.ToolTipText = "F5";
            this.bCommandExecute.Click += new System.EventHandler(this.bExecute_Click);
            // 
            // bStopExecute
            // 
            this.bStopExecute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bStopExecute.Enabled = false;
            this.bStopExecute.Image = ((System.Drawing.Image)(resources.GetObject("bStopExecute.Image")));
            this.bStopExecute.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bStopExecute.Name = "bStopExecute";
            this.bStopExecute.Size = new System.Drawing.Size(23, 22);
            this.bStopExecute.Text = "Остановить выполнение";
            this.bStopExecute.Click += new System.EventHandler(this.bStopExecute_Click);
            // 
            // bReadVersion
            // 
            this.bReadVersion.BackColor = System.Drawing.SystemColors.Control;
            this.bReadVersion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bReadVersion.Image = ((System.Drawing.Image)(resources.GetObject("bReadVersion.Image")));
            this.bReadVersion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bReadVersion.Name = "bReadVersion";
            this.bReadVersion.Size = new System.Drawing.Size(23, 22);
            this.bReadVersion.Text = "Читать версию устройства";
            this.bReadVersion.Click += new System.EventHandler(this.bReadVersion_Click);
            // 
            // cbVersion
            // 
            this.cbVersion.AutoSize = false;
            this.cbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVersion.Name = "cbVersion";
            this.cbVersion.Size = new System.Drawing.Size(149, 23);
            this.cbVersion.SelectedIndexChanged += new System.EventHandler(this.cbVersion_SelectedIndexChanged);
            // 
            // ParametersGrid
            // 
            this.ParametersGrid.AllowUserToAddRows = false;
            this.ParametersGrid.AllowUserToDeleteRows = false;
            this.ParametersGrid.AllowUserToResizeRows = false;
            this.ParametersGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ParametersGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ParametersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ParametersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ParName,
            this.ParValue,
            this.Value,
            this.cHex});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ParametersGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.ParametersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ParametersGrid.Location = new System.Drawing.Point(0, 25);
            this.ParametersGrid.Margin = new System.Windows.Forms.Padding(0);
            this.ParametersGrid.MultiSelect = false;
            this.ParametersGrid.Name = "ParametersGrid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ParametersGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ParametersGrid.RowHeadersVisible = false;
            this.ParametersGrid.RowTemplate.Height = 21;
            this.ParametersGrid.ShowEditingIcon = false;
            this.ParametersGrid.Size = new System.Drawing.Size(589, 374);
            this.ParametersGrid.TabIndex = 3;
            this.ParametersGrid.TabStop = false;
            this.ParametersGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ParametersGrid_CellEndEdit);
            // 
            // ParName
            // 
            this.ParName.Frozen = true;
            this.ParName.HeaderText = "Наименование";
            this.ParName.Name = "ParName";
            this.ParName.ReadOnly = true;
            this.ParName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ParName.Width = 300;
            // 
            // ParValue
            // 
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ParValue.DefaultCellStyle = dataGridViewCellStyle4;
            this.ParValue.Frozen = true;
            this.ParValue.HeaderText = "Значение";
            this.ParValue.Name = "ParValue";
            this.ParValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ParValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ParValue.Width = 150;
            // 
            // Value
            // 
            this.Value.Frozen = true;
            this.Value.HeaderText = "Mask";
            this.Value.Name = "Value";
            this.Value.Visible = false;
            // 
            // cHex
            // 
            this.cHex.Frozen = true;
            this.cHex.HeaderText = "Hex";
            this.cHex.Name = "cHex";
            this.cHex.Visible = false;
            // 
            // tsParams
            // 
            this.tsParams.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsParams.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.toolStripSeparator2,
            this.bFillDefaultEprom,
            this.sepTime1,
            this.lTimeZone,
            this.cbTimeZone,
            this.sepTime2,
            this.lTime2,
            this.cbUseSysTime});
            this.tsParams.Location = new System.Drawing.Point(0, 0);
            this.tsParams.Name = "tsParams";
            this.tsParams.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsParams.Size = new System.Drawing.Size(589, 25);
            this.tsParams.TabIndex = 0;
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(75, 22);
            this.toolStripLabel3.Text = "Параметры";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // bFillDefaultEprom
            // 
            this.bFillDefaultEprom.AutoToolTip = false;
            this.bFillDefaultEprom.Image = ((System.Drawing.Image)(resources.GetObject("bFillDefaultEprom.Image")));
            this.bFillDefaultEprom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bFillDefaultEprom.Name = "bFillDefaultEprom";
            this.bFillDefaultEprom.Size = new System.Drawing.Size(112, 22);
            this.bFillDefaultEprom.Text = "По умолчанию";
            this.bFillDefaultEprom.ToolTipText = "Загрузить параметры по умолчанию";
            this.bFillDefaultEprom.Click += new System.EventHandler(this.bFillDefaultEprom_Click);
            // 
            // sepTime1
            // 
            this.sepTime1.Name = "sepTime1";
            this.sepTime1.Size = new System.Drawing.Size(6, 25);
            // 
            // lTimeZone
            // 
            this.lTimeZone.Name = "lTimeZone";
            this.lTimeZone.Size = new System.Drawing.Size(42, 22);
            this.lTimeZone.Text = "Время";
            // 
            // cbTimeZone
            // 
            this.cbTimeZone.AutoToolTip = true;
            this.cbTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTimeZone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbTimeZone.Items.AddRange(new object[] {
            "+2",
            "+3 (Московское)",
            "+4",
            "+5",
            "+6",
            "+7",
            "+8",
            "+9",
            "+10",
            "+11",
            "+12"});
            this.cbTimeZone.Name = "cbTimeZone";
            this.cbTimeZone.Size = new System.Drawing.Size(75, 25);
            // 
            // sepTime2
            // 
            this.sepTime2.Name = "sepTime2";
            this.sepTime2.Size = new System.Drawing.Size(6, 25);
            // 
            // lTime2
            // 
            this.lTime2.Name = "lTime2";
            this.lTime2.Size = new System.Drawing.Size(62, 22);
            this.lTime2.Text = "Передаем";
            // 
            // cbUseSysTime
            // 
            this.cbUseSysTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUseSysTime.Items.AddRange(new object[] {
            "Время системы",
            "Заданное время"});
            this.cbUseSysTime.Name = "cbUseSysTime";
            this.cbUseSysTime.Size = new System.Drawing.Size(121, 25);
            // 
            // pTop
            // 
            this.pTop.AutoSize = true;
            this.pTop.Controls.Add(this.panelDevaddr);
            this.pTop.Controls.Add(this.cbTransitType);
            this.pTop.Controls.Add(this.bBreakConn);
            this.pTop.Controls.Add(this.bDial);
            this.pTop.Controls.Add(this.bFind);
            this.pTop.Controls.Add(this.gbDD);
            this.pTop.Controls.Add(this.DeviceType);
            this.pTop.Controls.Add(this.label1);
            this.pTop.Controls.Add(this.UseTransit);
            this.pTop.Controls.Add(this.lRouteStatus);
            this.pTop.Controls.Add(this.UseRoute);
            this.pTop.Controls.Add(this.shapeContainer2);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Location = new System.Drawing.Point(0, 0);
            this.pTop.Margin = new System.Windows.Forms.Padding(4);
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(894, 81);
            this.pTop.TabIndex = 38;
            // 
            // panelDevaddr
            // 
            this.panelDevaddr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDevaddr.Controls.Add(this.numPort);
            this.panelDevaddr.Controls.Add(this.label5);
            this.panelDevaddr.Controls.Add(this.tbDevAddr);
            this.panelDevaddr.Controls.Add(this.label4);
            this.panelDevaddr.Location = new System.Drawing.Point(276, 33);
            this.panelDevaddr.Name = "panelDevaddr";
            this.panelDevaddr.Size = new System.Drawing.Size(220, 23);
            this.panelDevaddr.TabIndex = 42;
            this.panelDevaddr.Visible = false;
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(158, 1);
            this.numPort.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numPort.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(54, 20);
            this.numPort.TabIndex = 3;
            this.numPort.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(126, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(26, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Port";
            // 
            // tbDevAddr
            // 
            this.tbDevAddr.Location = new System.Drawing.Point(51, 1);
            this.tbDevAddr.MaxLength = 8;
            this.tbDevAddr.Name = "tbDevAddr";
            this.tbDevAddr.Size = new System.Drawing.Size(69, 20);
            this.tbDevAddr.TabIndex = 1;
            this.tbDevAddr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbDevAddr_KeyDown);
            this.tbDevAddr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDevAddr_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "DevAddr";
            // 
            // cbTransitType
            // 
            this.cbTransitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTransitType.FormattingEnabled = true;
            this.cbTransitType.Items.AddRange(new object[] {
            "через регистратор",
            "через SmartOn",
            "через LoRa"});
            this.cbTransitType.Location = new System.Drawing.Point(150, 33);
            this.cbTransitType.Name = "cbTransitType";
            this.cbTransitType.Size = new System.Drawing.Size(120, 21);
            this.cbTransitType.TabIndex = 41;
            this.cbTransitType.Visible = false;
            this.cbTransitType.SelectedIndexChanged += new System.EventHandler(this.cbTransitType_SelectedIndexChanged);
            // 
            // bBreakConn
            // 
            this.bBreakConn.Image = ((System.Drawing.Image)(resources.GetObject("bBreakConn.Image")));
            this.bBreakConn.Location = new System.Drawing.Point(659, 35);
            this.bBreakConn.Margin = new System.Windows.Forms.Padding(4);
            this.bBreakConn.Name = "bBreakConn";
            this.bBreakConn.Size = new System.Drawing.Size(38, 29);
            this.bBreakConn.TabIndex = 40;
            this.bBreakConn.UseVisualStyleBackColor = true;
            this.bBreakConn.Visible = false;
            this.bBreakConn.Click += new System.EventHandler(this.bBreakConn_Click);
            // 
            // bDial
            // 
            this.bDial.Image = ((System.Drawing.Image)(resources.GetObject("bDial.Image")));
            this.bDial.Location = new System.Drawing.Point(614, 35);
            this.bDial.Margin = new System.Windows.Forms.Padding(4);
            this.bDial.Name = "bDial";
            this.bDial.Size = new System.Drawing.Size(38, 29);
            this.bDial.TabIndex = 39;
            this.bDial.UseVisualStyleBackColor = true;
            this.bDial.Visible = false;
            this.bDial.Click += new System.EventHandler(this.bDial_Click);
            // 
            // bFind
            // 
            this.bFind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bFind.Location = new System.Drawing.Point(527, 35);
            this.bFind.Margin = new System.Windows.Forms.Padding(4);
            this.bFind.Name = "bFind";
            this.bFind.Size = new System.Drawing.Size(79, 29);
            this.bFind.TabIndex = 38;
            this.bFind.Text = "Поиск...";
            this.bFind.UseVisualStyleBackColor = true;
            this.bFind.Click += new System.EventHandler(this.bFind_Click);
            // 
            // gbDD
            // 
            this.gbDD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDD.Controls.Add(this.button2);
            this.gbDD.Controls.Add(this.button1);
            this.gbDD.Controls.Add(this.lDDreceive);
            this.gbDD.Controls.Add(this.tbDDsend);
            this.gbDD.Controls.Add(this.cbDDinHex);
            this.gbDD.Controls.Add(this.label3);
            this.gbDD.Controls.Add(this.label2);
            this.gbDD.Location = new System.Drawing.Point(711, -2);
            this.gbDD.Margin = new System.Windows.Forms.Padding(4);
            this.gbDD.Name = "gbDD";
            this.gbDD.Padding = new System.Windows.Forms.Padding(4);
            this.gbDD.Size = new System.Drawing.Size(181, 79);
            this.gbDD.TabIndex = 37;
            this.gbDD.TabStop = false;
            this.gbDD.Text = "Адрес устройства";
            // 
            // button2
            // 
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.Location = new System.Drawing.Point(141, 39);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(26, 21);
            this.button2.TabIndex = 35;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(141, 17);
            this.button1.Margin = new System.Windows.Forms.Padding(0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(26, 21);
            this.button1.TabIndex = 34;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lDDreceive
            // 
            this.lDDreceive.Location = new System.Drawing.Point(68, 17);
            this.lDDreceive.Margin = new System.Windows.Forms.Padding(4);
            this.lDDreceive.Name = "lDDreceive";
            this.lDDreceive.ReadOnly = true;
            this.lDDreceive.Size = new System.Drawing.Size(70, 20);
            this.lDDreceive.TabIndex = 33;
            // 
            // tbDDsend
            // 
            this.tbDDsend.Location = new System.Drawing.Point(68, 39);
            this.tbDDsend.Margin = new System.Windows.Forms.Padding(4);
            this.tbDDsend.Name = "tbDDsend";
            this.tbDDsend.Size = new System.Drawing.Size(70, 20);
            this.tbDDsend.TabIndex = 32;
            this.tbDDsend.TextChanged += new System.EventHandler(this.tbDDsend_TextChanged);
            // 
            // cbDDinHex
            // 
            this.cbDDinHex.AutoSize = true;
            this.cbDDinHex.Location = new System.Drawing.Point(8, 58);
            this.cbDDinHex.Margin = new System.Windows.Forms.Padding(4);
            this.cbDDinHex.Name = "cbDDinHex";
            this.cbDDinHex.Size = new System.Drawing.Size(45, 17);
            this.cbDDinHex.TabIndex = 31;
            this.cbDDinHex.Text = "Hex";
            this.cbDDinHex.UseVisualStyleBackColor = true;
            this.cbDDinHex.CheckedChanged += new System.EventHandler(this.cbDDinHex_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label3.Location = new System.Drawing.Point(4, 20);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "В ответе";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 41);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 29;
            this.label2.Text = "В запросе";
            // 
            // DeviceType
            // 
            this.DeviceType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeviceType.FormattingEnabled = true;
            this.DeviceType.Location = new System.Drawing.Point(108, 7);
            this.DeviceType.Margin = new System.Windows.Forms.Padding(4);
            this.DeviceType.MaxDropDownItems = 50;
            this.DeviceType.Name = "DeviceType";
            this.DeviceType.Size = new System.Drawing.Size(589, 21);
            this.DeviceType.TabIndex = 1;
            this.DeviceType.SelectedIndexChanged += new System.EventHandler(this.DeviceType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(6, 11);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Устройство";
            // 
            // UseTransit
            // 
            this.UseTransit.AutoSize = true;
            this.UseTransit.Location = new System.Drawing.Point(9, 35);
            this.UseTransit.Margin = new System.Windows.Forms.Padding(4);
            this.UseTransit.Name = "UseTransit";
            this.UseTransit.Size = new System.Drawing.Size(142, 17);
            this.UseTransit.TabIndex = 36;
            this.UseTransit.Text = "Использовать транзит";
            this.UseTransit.UseVisualStyleBackColor = true;
            this.UseTransit.CheckedChanged += new System.EventHandler(this.UseTransit_CheckedChanged);
            // 
            // lRouteStatus
            // 
            this.lRouteStatus.AutoSize = true;
            this.lRouteStatus.Location = new System.Drawing.Point(241, 58);
            this.lRouteStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lRouteStatus.Name = "lRouteStatus";
            this.lRouteStatus.Size = new System.Drawing.Size(92, 13);
            this.lRouteStatus.TabIndex = 34;
            this.lRouteStatus.Text = "Маршрут закрыт";
            // 
            // UseRoute
            // 
            this.UseRoute.AutoSize = true;
            this.UseRoute.Location = new System.Drawing.Point(9, 56);
            this.UseRoute.Margin = new System.Windows.Forms.Padding(4);
            this.UseRoute.Name = "UseRoute";
            this.UseRoute.Size = new System.Drawing.Size(146, 17);
            this.UseRoute.TabIndex = 1;
            this.UseRoute.Text = "Использовать маршрут";
            this.UseRoute.UseVisualStyleBackColor = true;
            this.UseRoute.CheckedChanged += new System.EventHandler(this.UseRoute_CheckedChanged);
            // 
            // shapeContainer2
            // 
            this.shapeContainer2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer2.Name = "shapeContainer2";
            this.shapeContainer2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.osSwitch});
            this.shapeContainer2.Size = new System.Drawing.Size(894, 81);
            this.shapeContainer2.TabIndex = 2;
            this.shapeContainer2.TabStop = false;
            // 
            // osSwitch
            // 
            this.osSwitch.FillColor = System.Drawing.SystemColors.ControlDark;
            this.osSwitch.FillGradientColor = System.Drawing.Color.White;
            this.osSwitch.FillGradientStyle = Microsoft.VisualBasic.PowerPacks.FillGradientStyle.Central;
            this.osSwitch.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.osSwitch.Location = new System.Drawing.Point(219, 55);
            this.osSwitch.Name = "ovalShape1";
            this.osSwitch.SelectionColor = System.Drawing.Color.Black;
            this.osSwitch.Size = new System.Drawing.Size(16, 18);
            this.osSwitch.Click += new System.EventHandler(this.osSwitch_Click);
            this.osSwitch.DoubleClick += new System.EventHandler(this.osSwitch_DoubleClick);
            // 
            // menuMain
            // 
            this.menuMain.Dock = System.Windows.Forms.DockStyle.None;
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFile,
            this.mService,
            this.mHelp,
            this.mExpert});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(894, 24);
            this.menuMain.TabIndex = 0;
            this.menuMain.Text = "menuStrip1";
            // 
            // mFile
            // 
            this.mFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mLoadEprom,
            this.mSaveEprom,
            this.toolStripSeparator3,
            this.mExit});
            this.mFile.Name = "mFile";
            this.mFile.Size = new System.Drawing.Size(48, 20);
            this.mFile.Text = "&Файл";
            // 
            // mLoadEprom
            // 
            this.mLoadEprom.Image = ((System.Drawing.Image)(resources.GetObject("mLoadEprom.Image")));
            this.mLoadEprom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mLoadEprom.Name = "mLoadEprom";
            this.mLoadEprom.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mLoadEprom.Size = new System.Drawing.Size(246, 22);
            this.mLoadEprom.Text = "&Загрузить параметры";
            this.mLoadEprom.Click += new System.EventHandler(this.mLoadEprom_Click);
            // 
            // mSaveEprom
            // 
            this.mSaveEprom.Image = ((System.Drawing.Image)(resources.GetObject("mSaveEprom.Image")));
            this.mSaveEprom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mSaveEprom.Name = "mSaveEprom";
            this.mSaveEprom.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mSaveEprom.Size = new System.Drawing.Size(246, 22);
            this.mSaveEprom.Text = "&Сохранить параметры";
            this.mSaveEprom.Click += new System.EventHandler(this.mSaveEprom_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(243, 6);
            // 
            // mExit
            // 
            this.mExit.Name = "mExit";
            this.mExit.Size = new System.Drawing.Size(246, 22);
            this.mExit.Text = "Вы&ход";
            this.mExit.Click += new System.EventHandler(this.mExit_Click);
            // 
            // mService
            // 
            this.mService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mConnectRarams,
            this.mDevicePassword,
            this.mExtendMode,
            this.mMonitor,
            this.mCompressBIN,
            this.toolStripSeparator4,
            this.mTransRegistrar,
            this.mTransSmartOn,
            this.mTransLora,
            this.toolStripSeparator11,
            this.mRouteEdit,
            this.toolStripSeparator5,
            this.mCommandsConfig,
            this.mRoutesConfig,
            this.toolStripMenuItem1,
            this.gprs_config,
            this.rash_config,
            this.bGSMRegistrar,
            this.toolStripMenuItem3,
            this.toolStripMenuItem2,
            this.mGsmAsuno});
            this.mService.Name = "mService";
            this.mService.Size = new System.Drawing.Size(59, 20);
            this.mService.Text = "&Сервис";
            // 
            // mConnectRarams
            // 
            this.mConnectRarams.Name = "mConnectRarams";
            this.mConnectRarams.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.mConnectRarams.Size = new System.Drawing.Size(381, 22);
            this.mConnectRarams.Text = "&Параметры соединения";
            this.mConnectRarams.ToolTipText = "F2";
            this.mConnectRarams.Click += new System.EventHandler(this.mConnectParams_Click);
            // 
            // mDevicePassword
            // 
            this.mDevicePassword.Name = "mDevicePassword";
            this.mDevicePassword.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mDevicePassword.Size = new System.Drawing.Size(381, 22);
            this.mDevicePassword.Text = "Задать пароль";
            this.mDevicePassword.Click += new System.EventHandler(this.mDevicePassword_Click);
            // 
            // mExtendMode
            // 
            this.mExtendMode.CheckOnClick = true;
            this.mExtendMode.Name = "mExtendMode";
            this.mExtendMode.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.mExtendMode.Size = new System.Drawing.Size(381, 22);
            this.mExtendMode.Text = "Расширенный режим";
            this.mExtendMode.Click += new System.EventHandler(this.mExtendMode_Click);
            // 
            // mMonitor
            // 
            this.mMonitor.CheckOnClick = true;
            this.mMonitor.Name = "mMonitor";
            this.mMonitor.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.J)));
            this.mMonitor.Size = new System.Drawing.Size(381, 22);
            this.mMonitor.Text = "Мониторинг";
            this.mMonitor.ToolTipText = "Ctrl+Alt+J";
            this.mMonitor.Click += new System.EventHandler(this.mMonitor_Click);
            // 
            // mCompressBIN
            // 
            this.mCompressBIN.Checked = true;
            this.mCompressBIN.CheckOnClick = true;
            this.mCompressBIN.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mCompressBIN.Name = "mCompressBIN";
            this.mCompressBIN.Size = new System.Drawing.Size(381, 22);
            this.mCompressBIN.Text = "Упаковка нулей в BIN-протоколе";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(378, 6);
            // 
            // mTransRegistrar
            // 
            this.mTransRegistrar.Name = "mTransRegistrar";
            this.mTransRegistrar.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.R)));
            this.mTransRegistrar.Size = new System.Drawing.Size(381, 22);
            this.mTransRegistrar.Text = "Параметры транзита через регистратор";
            this.mTransRegistrar.Click += new System.EventHandler(this.mTransitParams_Click);
            // 
            // mTransSmartOn
            // 
            this.mTransSmartOn.Name = "mTransSmartOn";
            this.mTransSmartOn.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.S)));
            this.mTransSmartOn.Size = new System.Drawing.Size(381, 22);
            this.mTransSmartOn.Text = "Параметры транзита через SmartOn";
            this.mTransSmartOn.Click += new System.EventHandler(this.mTransSmartOn_Click);
            // 
            // mTransLora
            // 
            this.mTransLora.Name = "mTransLora";
            this.mTransLora.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.L)));
            this.mTransLora.Size = new System.Drawing.Size(381, 22);
            this.mTransLora.Text = "Параметры транзита через LoRa";
            this.mTransLora.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(378, 6);
            // 
            // mRouteEdit
            // 
            this.mRouteEdit.Name = "mRouteEdit";
            this.mRouteEdit.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.mRouteEdit.Size = new System.Drawing.Size(381, 22);
            this.mRouteEdit.Text = "Задать параметры маршрутизации";
            this.mRouteEdit.Click += new System.EventHandler(this.mRouteEdit_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(378, 6);
            // 
            // mCommandsConfig
            // 
            this.mCommandsConfig.Name = "mCommandsConfig";
            this.mCommandsConfig.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.mCommandsConfig.Size = new System.Drawing.Size(381, 22);
            this.mCommandsConfig.Text = "Редактирование команд устройств";
            this.mCommandsConfig.Click += new System.EventHandler(this.mCommandsConfig_Click);
            // 
            // mRoutesConfig
            // 
            this.mRoutesConfig.Name = "mRoutesConfig";
            this.mRoutesConfig.Size = new System.Drawing.Size(381, 22);
            this.mRoutesConfig.Text = "Редактирование типов маршрутизации";
            this.mRoutesConfig.Click += new System.EventHandler(this.mRoutesConfig_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(378, 6);
            // 
            // gprs_config
            // 
            this.gprs_config.Name = "gprs_config";
            this.gprs_config.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
            this.gprs_config.Size = new System.Drawing.Size(381, 22);
            this.gprs_config.Text = "Конфигуратор GPRS модема";
            this.gprs_config.Click += new System.EventHandler(this.gprs_config_Click);
            // 
            // rash_config
            // 
            this.rash_config.Name = "rash_config";
            this.rash_config.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3)));
            this.rash_config.Size = new System.Drawing.Size(381, 22);
            this.rash_config.Text = "Конфигуратор концентратора расходомера";
            this.rash_config.Click += new System.EventHandler(this.rash_config_Click);
            // 
            // bGSMRegistrar
            // 
            this.bGSMRegistrar.Name = "bGSMRegistrar";
            this.bGSMRegistrar.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
            this.bGSMRegistrar.Size = new System.Drawing.Size(381, 22);
            this.bGSMRegistrar.Text = "Конфигуратор GSM модем/регистратора";
            this.bGSMRegistrar.Click += new System.EventHandler(this.bGSMRegistrar_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.toolStripMenuItem3.Size = new System.Drawing.Size(381, 22);
            this.toolStripMenuItem3.Text = "Работа с LED контроллером";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.mLEDController_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F6)));
            this.toolStripMenuItem2.Size = new System.Drawing.Size(381, 22);
            this.toolStripMenuItem2.Text = "Тест ЭЛЬФа";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // mGsmAsuno
            // 
            this.mGsmAsuno.Name = "mGsmAsuno";
            this.mGsmAsuno.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F7)));
            this.mGsmAsuno.Size = new System.Drawing.Size(381, 22);
            this.mGsmAsuno.Text = "Конфигуратор GSM-ASUNO";
            this.mGsmAsuno.Click += new System.EventHandler(this.mGsmAsuno_Click);
            // 
            // mHelp
            // 
            this.mHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mHelpFile,
            this.mUpdate,
            this.mAbout});
            this.mHelp.Name = "mHelp";
            this.mHelp.Size = new System.Drawing.Size(65, 20);
            this.mHelp.Text = "Спра&вка";
            // 
            // mHelpFile
            // 
            this.mHelpFile.Name = "mHelpFile";
            this.mHelpFile.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mHelpFile.Size = new System.Drawing.Size(208, 22);
            this.mHelpFile.Text = "&Вызов справки";
            this.mHelpFile.Click += new System.EventHandler(this.mHelpFile_Click);
            // 
            // mUpdate
            // 
            this.mUpdate.Name = "mUpdate";
            this.mUpdate.Size = new System.Drawing.Size(208, 22);
            this.mUpdate.Text = "Проверка обновлений...";
            this.mUpdate.Click += new System.EventHandler(this.mUpdate_Click);
            // 
            // mAbout
            // 
            this.mAbout.Name = "mAbout";
            this.mAbout.Size = new System.Drawing.Size(208, 22);
            this.mAbout.Text = "&О программе...";
            this.mAbout.Click += new System.EventHandler(this.mAbout_Click);
            // 
            // mExpert
            // 
            this.mExpert.Name = "mExpert";
            this.mExpert.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F5)));
            this.mExpert.Size = new System.Drawing.Size(146, 20);
            this.mExpert.Text = "Включен режим Expert";
            this.mExpert.Visible = false;
            this.mExpert.Click += new System.EventHandler(this.mExpert_Click);
            // 
            // COMPort
            // 
            this.COMPort.BaudRate = 19200;
            this.COMPort.ReadTimeout = 1000;
            this.COMPort.WriteTimeout = 1000;
            this.COMPort.ErrorReceived += new System.IO.Ports.SerialErrorReceivedEventHandler(this.COMPort_ErrorReceived);
            // 
            // MyTimer
            // 
            this.MyTimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Title = "Выберите файл прошивки";
            // 
            // ctxPortName
            // 
            this.ctxPortName.Name = "ctxPortName";
            this.ctxPortName.Size = new System.Drawing.Size(61, 4);
            this.ctxPortName.Opening += new System.ComponentModel.CancelEventHandler(this.ctxPortName_Opening);
            // 
            // SwitchAutoDisconnect
            // 
            this.SwitchAutoDisconnect.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SwitchAutoDisconnect.ImageStream")));
            this.SwitchAutoDisconnect.TransparentColor = System.Drawing.Color.Transparent;
            this.SwitchAutoDisconnect.Images.SetKeyName(0, "stillconnect.jpg");
            this.SwitchAutoDisconnect.Images.SetKeyName(1, "autodisconnect.jpg");
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(894, 551);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuMain;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(784, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Конфигуратор устройств";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.MainForm_LocationChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitCommands.Panel1.ResumeLayout(false);
            this.splitCommands.Panel1.PerformLayout();
            this.splitCommands.Panel2.ResumeLayout(false);
            this.splitCommands.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitCommands)).EndInit();
            this.splitCommands.ResumeLayout(false);
            this.tcExecute.ResumeLayout(false);
            this.tpCommands.ResumeLayout(false);
            this.pRepExec.ResumeLayout(false);
            this.pRepExec.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RepDelay)).EndInit();
            this.tpQueues.ResumeLayout(false);
            this.lpQueue.ResumeLayout(false);
            this.tsComExec.ResumeLayout(false);
            this.tsComExec.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ParametersGrid)).EndInit();
            this.tsParams.ResumeLayout(false);
            this.tsParams.PerformLayout();
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            this.panelDevaddr.ResumeLayout(false);
            this.panelDevaddr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.gbDD.ResumeLayout(false);
            this.gbDD.PerformLayout();
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

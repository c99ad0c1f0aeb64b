namespace DevicesConfig.GSM_ASUNO
{
    partial class FTemplateOnOff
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTemplateOnOff));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.bClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bCommit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabShift = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbTwiSetLabel = new System.Windows.Forms.CheckBox();
            this.cbSetLabel = new System.Windows.Forms.CheckBox();
            this.cbRiseLabel = new System.Windows.Forms.CheckBox();
            this.cbTwiRiseLabel = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbYear = new System.Windows.Forms.CheckBox();
            this.cbSelect = new System.Windows.Forms.CheckBox();
            this.cbMonth = new System.Windows.Forms.CheckBox();
            this.cbDay = new System.Windows.Forms.CheckBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.cbTwiSet = new System.Windows.Forms.ComboBox();
            this.cbSet = new System.Windows.Forms.ComboBox();
            this.cbRise = new System.Windows.Forms.ComboBox();
            this.cbTwiRise = new System.Windows.Forms.ComboBox();
            this.dateShiftTwiSet = new System.Windows.Forms.DateTimePicker();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lTS10 = new System.Windows.Forms.Label();
            this.bindTwiSet = new System.Windows.Forms.BindingSource(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lTS9 = new System.Windows.Forms.Label();
            this.lTS8 = new System.Windows.Forms.Label();
            this.lTS7 = new System.Windows.Forms.Label();
            this.lTS6 = new System.Windows.Forms.Label();
            this.lTS3 = new System.Windows.Forms.Label();
            this.lTS2 = new System.Windows.Forms.Label();
            this.lTS5 = new System.Windows.Forms.Label();
            this.lTS4 = new System.Windows.Forms.Label();
            this.lTS1 = new System.Windows.Forms.Label();
            this.dateShiftSet = new System.Windows.Forms.DateTimePicker();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lS10 = new System.Windows.Forms.Label();
            this.bindSet = new System.Windows.Forms.BindingSource(this.components);
            this.lS9 = new System.Windows.Forms.Label();
            this.lS8 = new System.Windows.Forms.Label();
            this.lS7 = new System.Windows.Forms.Label();
            this.lS6 = new System.Windows.Forms.Label();
            this.lS3 = new System.Windows.Forms.Label();
            this.lS2 = new System.Windows.Forms.Label();
            this.lS5 = new System.Windows.Forms.Label();
            this.lS4 = new System.Windows.Forms.Label();
            this.lS1 = new System.Windows.Forms.Label();
            this.dateShiftRise = new System.Windows.Forms.DateTimePicker();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lR10 = new System.Windows.Forms.Label();
            this.bindRise = new System.Windows.Forms.BindingSource(this.components);
            this.lR9 = new System.Windows.Forms.Label();
            this.lR8 = new System.Windows.Forms.Label();
            this.lR7 = new System.Windows.Forms.Label();
            this.lR6 = new System.Windows.Forms.Label();
            this.lR3 = new System.Windows.Forms.Label();
            this.lR2 = new System.Windows.Forms.Label();
            this.lR5 = new System.Windows.Forms.Label();
            this.lR4 = new System.Windows.Forms.Label();
            this.lR1 = new System.Windows.Forms.Label();
            this.dateShiftTwiRise = new System.Windows.Forms.DateTimePicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lTR10 = new System.Windows.Forms.Label();
            this.bindTwiRise = new System.Windows.Forms.BindingSource(this.components);
            this.lTR9 = new System.Windows.Forms.Label();
            this.lTR8 = new System.Windows.Forms.Label();
            this.lTR7 = new System.Windows.Forms.Label();
            this.lTR6 = new System.Windows.Forms.Label();
            this.lTR3 = new System.Windows.Forms.Label();
            this.lTR2 = new System.Windows.Forms.Label();
            this.lTR5 = new System.Windows.Forms.Label();
            this.lTR4 = new System.Windows.Forms.Label();
            this.lTR1 = new System.Windows.Forms.Label();
            this.buttonclose = new System.Windows.Forms.Button();
            this.tabTable = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.cbPeriodMode = new System.Windows.Forms.ComboBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.dgvPoints = new System.Windows.Forms.DataGridView();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewImageColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.bindPeriod = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.bPrevMonth = new System.Windows.Forms.ToolStripButton();
            this.bPrevPeriod = new System.Windows.Forms.ToolStripButton();
            this.labelCurPeriod = new System.Windows.Forms.ToolStripLabel();
            this.bNextPeriod = new System.Windows.Forms.ToolStripButton();
            this.bNextMonth = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.bAddPoint = new System.Windows.Forms.ToolStripButton();
            this.bRemovePoint = new System.Windows.Forms.ToolStripButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numPeriod = new System.Windows.Forms.NumericUpDown();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabShift.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindTwiSet)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindSet)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindRise)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindTwiRise)).BeginInit();
            this.tabTable.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoints)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindPeriod)).BeginInit();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriod)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabControl1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(497, 302);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(497, 327);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.bClose,
            this.toolStripSeparator1,
            this.bCommit,
            this.toolStripSeparator2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(497, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // bClose
            // 
            this.bClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bClose.Image = ((System.Drawing.Image)(resources.GetObject("bClose.Image")));
            this.bClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(57, 22);
            this.bClose.Text = "Закрыть";
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bCommit
            // 
            this.bCommit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bCommit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bCommit.Image = ((System.Drawing.Image)(resources.GetObject("bCommit.Image")));
            this.bCommit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bCommit.Name = "bCommit";
            this.bCommit.Size = new System.Drawing.Size(74, 22);
            this.bCommit.Text = "Применить";
            this.bCommit.Click += new System.EventHandler(this.bCommit_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabShift);
            this.tabControl1.Controls.Add(this.tabTable);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(497, 302);
            this.tabControl1.TabIndex = 0;
            // 
            // tabShift
            // 
            this.tabShift.Controls.Add(this.groupBox1);
            this.tabShift.Controls.Add(this.buttonclose);
            this.tabShift.Location = new System.Drawing.Point(4, 22);
            this.tabShift.Name = "tabShift";
            this.tabShift.Padding = new System.Windows.Forms.Padding(3);
            this.tabShift.Size = new System.Drawing.Size(489, 276);
            this.tabShift.TabIndex = 0;
            this.tabShift.Text = "Шаблон смещением";
            this.tabShift.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbTwiSetLabel);
            this.groupBox1.Controls.Add(this.cbSetLabel);
            this.groupBox1.Controls.Add(this.cbRiseLabel);
            this.groupBox1.Controls.Add(this.cbTwiRiseLabel);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label38);
            this.groupBox1.Controls.Add(this.label37);
            this.groupBox1.Controls.Add(this.cbTwiSet);
            this.groupBox1.Controls.Add(this.cbSet);
            this.groupBox1.Controls.Add(this.cbRise);
            this.groupBox1.Controls.Add(this.cbTwiRise);
            this.groupBox1.Controls.Add(this.dateShiftTwiSet);
            this.groupBox1.Controls.Add(this.panel4);
            this.groupBox1.Controls.Add(this.dateShiftSet);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Controls.Add(this.dateShiftRise);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.dateShiftTwiRise);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(483, 270);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Задание точек, смещением относительно сумерек, рассветов/закатов";
            // 
            // cbTwiSetLabel
            // 
            this.cbTwiSetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbTwiSetLabel.Location = new System.Drawing.Point(3, 136);
            this.cbTwiSetLabel.Name = "cbTwiSetLabel";
            this.cbTwiSetLabel.Size = new System.Drawing.Size(121, 32);
            this.cbTwiSetLabel.TabIndex = 25;
            this.cbTwiSetLabel.Text = "Смещение от вечерних сумерек";
            this.cbTwiSetLabel.UseVisualStyleBackColor = true;
            this.cbTwiSetLabel.CheckedChanged += new System.EventHandler(this.cbTwiSetLabel_CheckedChanged);
            // 
            // cbSetLabel
            // 
            this.cbSetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbSetLabel.Location = new System.Drawing.Point(3, 103);
            this.cbSetLabel.Name = "cbSetLabel";
            this.cbSetLabel.Size = new System.Drawing.Size(121, 32);
            this.cbSetLabel.TabIndex = 24;
            this.cbSetLabel.Text = "Смещение от заката";
            this.cbSetLabel.UseVisualStyleBackColor = true;
            this.cbSetLabel.CheckedChanged += new System.EventHandler(this.cbSetLabel_CheckedChanged);
            // 
            // cbRiseLabel
            // 
            this.cbRiseLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbRiseLabel.Location = new System.Drawing.Point(3, 73);
            this.cbRiseLabel.Name = "cbRiseLabel";
            this.cbRiseLabel.Size = new System.Drawing.Size(121, 32);
            this.cbRiseLabel.TabIndex = 23;
            this.cbRiseLabel.Text = "Смещение от восхода";
            this.cbRiseLabel.UseVisualStyleBackColor = true;
            this.cbRiseLabel.CheckedChanged += new System.EventHandler(this.cbRiseLabel_CheckedChanged);
            // 
            // cbTwiRiseLabel
            // 
            this.cbTwiRiseLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbTwiRiseLabel.Location = new System.Drawing.Point(3, 40);
            this.cbTwiRiseLabel.Name = "cbTwiRiseLabel";
            this.cbTwiRiseLabel.Size = new System.Drawing.Size(121, 34);
            this.cbTwiRiseLabel.TabIndex = 22;
            this.cbTwiRiseLabel.Text = "Смещение от утренних сумерек";
            this.cbTwiRiseLabel.UseVisualStyleBackColor = true;
            this.cbTwiRiseLabel.CheckedChanged += new System.EventHandler(this.cbTwiRiseLabel_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cbYear);
            this.groupBox2.Controls.Add(this.cbSelect);
            this.groupBox2.Controls.Add(this.cbMonth);
            this.groupBox2.Controls.Add(this.cbDay);
            this.groupBox2.Location = new System.Drawing.Point(1, 175);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(479, 93);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Применение шаблона";
            // 
            // cbYear
            // 
            this.cbYear.AutoSize = true;
            this.cbYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbYear.Location = new System.Drawing.Point(227, 43);
            this.cbYear.Name = "cbYear";
            this.cbYear.Size = new System.Drawing.Size(85, 17);
            this.cbYear.TabIndex = 21;
            this.cbYear.Text = "на весь год";
            this.cbYear.UseVisualStyleBackColor = true;
            this.cbYear.CheckedChanged += new System.EventHandler(this.cbYear_CheckedChanged);
            // 
            // cbSelect
            // 
            this.cbSelect.AutoSize = true;
            this.cbSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbSelect.Location = new System.Drawing.Point(227, 20);
            this.cbSelect.Name = "cbSelect";
            this.cbSelect.Size = new System.Drawing.Size(202, 17);
            this.cbSelect.TabIndex = 20;
            this.cbSelect.Text = "для текущего выделения в дереве";
            this.cbSelect.UseVisualStyleBackColor = true;
            this.cbSelect.CheckedChanged += new System.EventHandler(this.cbSelect_CheckedChanged);
            // 
            // cbMonth
            // 
            this.cbMonth.AutoSize = true;
            this.cbMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbMonth.Location = new System.Drawing.Point(6, 43);
            this.cbMonth.Name = "cbMonth";
            this.cbMonth.Size = new System.Drawing.Size(184, 17);
            this.cbMonth.TabIndex = 19;
            this.cbMonth.Text = "для текущего месяца в дереве";
            this.cbMonth.UseVisualStyleBackColor = true;
            this.cbMonth.CheckedChanged += new System.EventHandler(this.cbMonth_CheckedChanged);
            // 
            // cbDay
            // 
            this.cbDay.AutoSize = true;
            this.cbDay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbDay.Location = new System.Drawing.Point(6, 20);
            this.cbDay.Name = "cbDay";
            this.cbDay.Size = new System.Drawing.Size(164, 17);
            this.cbDay.TabIndex = 18;
            this.cbDay.Text = "для текущего дня в дереве";
            this.cbDay.UseVisualStyleBackColor = true;
            this.cbDay.CheckedChanged += new System.EventHandler(this.cbDay_CheckedChanged);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label38.Location = new System.Drawing.Point(209, 27);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(42, 13);
            this.label38.TabIndex = 17;
            this.label38.Text = "Линии:";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label37.Location = new System.Drawing.Point(258, 27);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(214, 13);
            this.label37.TabIndex = 16;
            this.label37.Text = " 1     2     3      4     5      6     7     8     9    10";
            // 
            // cbTwiSet
            // 
            this.cbTwiSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTwiSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbTwiSet.FormattingEnabled = true;
            this.cbTwiSet.Items.AddRange(new object[] {
            "до",
            "после"});
            this.cbTwiSet.Location = new System.Drawing.Point(130, 145);
            this.cbTwiSet.Name = "cbTwiSet";
            this.cbTwiSet.Size = new System.Drawing.Size(61, 21);
            this.cbTwiSet.TabIndex = 15;
            // 
            // cbSet
            // 
            this.cbSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbSet.FormattingEnabled = true;
            this.cbSet.Items.AddRange(new object[] {
            "до",
            "после"});
            this.cbSet.Location = new System.Drawing.Point(130, 112);
            this.cbSet.Name = "cbSet";
            this.cbSet.Size = new System.Drawing.Size(61, 21);
            this.cbSet.TabIndex = 14;
            // 
            // cbRise
            // 
            this.cbRise.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbRise.FormattingEnabled = true;
            this.cbRise.Items.AddRange(new object[] {
            "до",
            "после"});
            this.cbRise.Location = new System.Drawing.Point(130, 79);
            this.cbRise.Name = "cbRise";
            this.cbRise.Size = new System.Drawing.Size(61, 21);
            this.cbRise.TabIndex = 13;
            // 
            // cbTwiRise
            // 
            this.cbTwiRise.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTwiRise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbTwiRise.FormattingEnabled = true;
            this.cbTwiRise.Items.AddRange(new object[] {
            "до",
            "после"});
            this.cbTwiRise.Location = new System.Drawing.Point(130, 45);
            this.cbTwiRise.Name = "cbTwiRise";
            this.cbTwiRise.Size = new System.Drawing.Size(61, 21);
            this.cbTwiRise.TabIndex = 12;
            // 
            // dateShiftTwiSet
            // 
            this.dateShiftTwiSet.CustomFormat = "HH:mm";
            this.dateShiftTwiSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dateShiftTwiSet.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateShiftTwiSet.Location = new System.Drawing.Point(194, 146);
            this.dateShiftTwiSet.Name = "dateShiftTwiSet";
            this.dateShiftTwiSet.ShowUpDown = true;
            this.dateShiftTwiSet.Size = new System.Drawing.Size(54, 20);
            this.dateShiftTwiSet.TabIndex = 10;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.lTS10);
            this.panel4.Controls.Add(this.lTS9);
            this.panel4.Controls.Add(this.lTS8);
            this.panel4.Controls.Add(this.lTS7);
            this.panel4.Controls.Add(this.lTS6);
            this.panel4.Controls.Add(this.lTS3);
            this.panel4.Controls.Add(this.lTS2);
            this.panel4.Controls.Add(this.lTS5);
            this.panel4.Controls.Add(this.lTS4);
            this.panel4.Controls.Add(this.lTS1);
            this.panel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panel4.Location = new System.Drawing.Point(254, 143);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(226, 27);
            this.panel4.TabIndex = 9;
            // 
            // lTS10
            // 
            this.lTS10.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI10", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS10.ImageIndex = 1;
            this.lTS10.ImageList = this.imageList;
            this.lTS10.Location = new System.Drawing.Point(197, 0);
            this.lTS10.Name = "lTS10";
            this.lTS10.Size = new System.Drawing.Size(22, 23);
            this.lTS10.TabIndex = 11;
            this.lTS10.Click += new System.EventHandler(this.lTS10_Click);
            // 
            // bindTwiSet
            // 
            this.bindTwiSet.DataSource = typeof(PatternReg);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "nothing.ico");
            this.imageList.Images.SetKeyName(1, "Gray.png");
            this.imageList.Images.SetKeyName(2, "Green.png");
            // 
            // lTS9
            // 
            this.lTS9.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI9", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS9.ImageIndex = 1;
            this.lTS9.ImageList = this.imageList;
            this.lTS9.Location = new System.Drawing.Point(174, 0);
            this.lTS9.Name = "lTS9";
            this.lTS9.Size = new System.Drawing.Size(22, 23);
            this.lTS9.TabIndex = 10;
            this.lTS9.Click += new System.EventHandler(this.lTS9_Click);
            // 
            // lTS8
            // 
            this.lTS8.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI8", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS8.ImageIndex = 0;
            this.lTS8.ImageList = this.imageList;
            this.lTS8.Location = new System.Drawing.Point(153, 0);
            this.lTS8.Name = "lTS8";
            this.lTS8.Size = new System.Drawing.Size(22, 23);
            this.lTS8.TabIndex = 7;
            this.lTS8.Click += new System.EventHandler(this.lTS8_Click);
            // 
            // lTS7
            // 
            this.lTS7.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI7", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS7.ImageIndex = 0;
            this.lTS7.ImageList = this.imageList;
            this.lTS7.Location = new System.Drawing.Point(131, 0);
            this.lTS7.Name = "lTS7";
            this.lTS7.Size = new System.Drawing.Size(22, 23);
            this.lTS7.TabIndex = 6;
            this.lTS7.Click += new System.EventHandler(this.lTS7_Click);
            // 
            // lTS6
            // 
            this.lTS6.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI6", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS6.ImageIndex = 0;
            this.lTS6.ImageList = this.imageList;
            this.lTS6.Location = new System.Drawing.Point(109, 0);
            this.lTS6.Name = "lTS6";
            this.lTS6.Size = new System.Drawing.Size(22, 23);
            this.lTS6.TabIndex = 5;
            this.lTS6.Click += new System.EventHandler(this.lTS6_Click);
            // 
            // lTS3
            // 
            this.lTS3.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI3", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS3.ImageIndex = 0;
            this.lTS3.ImageList = this.imageList;
            this.lTS3.Location = new System.Drawing.Point(43, 0);
            this.lTS3.Name = "lTS3";
            this.lTS3.Size = new System.Drawing.Size(22, 23);
            this.lTS3.TabIndex = 4;
            this.lTS3.Click += new System.EventHandler(this.lTS3_Click);
            // 
            // lTS2
            // 
            this.lTS2.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI2", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS2.ImageIndex = 0;
            this.lTS2.ImageList = this.imageList;
            this.lTS2.Location = new System.Drawing.Point(21, 0);
            this.lTS2.Name = "lTS2";
            this.lTS2.Size = new System.Drawing.Size(22, 23);
            this.lTS2.TabIndex = 3;
            this.lTS2.Click += new System.EventHandler(this.lTS2_Click);
            // 
            // lTS5
            // 
            this.lTS5.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI5", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS5.ImageIndex = 0;
            this.lTS5.ImageList = this.imageList;
            this.lTS5.Location = new System.Drawing.Point(87, 0);
            this.lTS5.Name = "lTS5";
            this.lTS5.Size = new System.Drawing.Size(22, 23);
            this.lTS5.TabIndex = 2;
            this.lTS5.Click += new System.EventHandler(this.lTS5_Click);
            // 
            // lTS4
            // 
            this.lTS4.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI4", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS4.ImageIndex = 0;
            this.lTS4.ImageList = this.imageList;
            this.lTS4.Location = new System.Drawing.Point(65, 0);
            this.lTS4.Name = "lTS4";
            this.lTS4.Size = new System.Drawing.Size(22, 23);
            this.lTS4.TabIndex = 1;
            this.lTS4.Click += new System.EventHandler(this.lTS4_Click);
            // 
            // lTS1
            // 
            this.lTS1.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiSet, "RI1", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTS1.ImageIndex = 0;
            this.lTS1.ImageList = this.imageList;
            this.lTS1.Location = new System.Drawing.Point(-1, 0);
            this.lTS1.Name = "lTS1";
            this.lTS1.Size = new System.Drawing.Size(22, 23);
            this.lTS1.TabIndex = 0;
            this.lTS1.Click += new System.EventHandler(this.lTS1_Click);
            // 
            // dateShiftSet
            // 
            this.dateShiftSet.CustomFormat = "HH:mm";
            this.dateShiftSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dateShiftSet.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateShiftSet.Location = new System.Drawing.Point(194, 113);
            this.dateShiftSet.Name = "dateShiftSet";
            this.dateShiftSet.ShowUpDown = true;
            this.dateShiftSet.Size = new System.Drawing.Size(54, 20);
            this.dateShiftSet.TabIndex = 7;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.lS10);
            this.panel3.Controls.Add(this.lS9);
            this.panel3.Controls.Add(this.lS8);
            this.panel3.Controls.Add(this.lS7);
            this.panel3.Controls.Add(this.lS6);
            this.panel3.Controls.Add(this.lS3);
            this.panel3.Controls.Add(this.lS2);
            this.panel3.Controls.Add(this.lS5);
            this.panel3.Controls.Add(this.lS4);
            this.panel3.Controls.Add(this.lS1);
            this.panel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panel3.Location = new System.Drawing.Point(254, 110);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(226, 27);
            this.panel3.TabIndex = 6;
            // 
            // lS10
            // 
            this.lS10.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI10", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS10.ImageIndex = 1;
            this.lS10.ImageList = this.imageList;
            this.lS10.Location = new System.Drawing.Point(197, 0);
            this.lS10.Name = "lS10";
            this.lS10.Size = new System.Drawing.Size(22, 23);
            this.lS10.TabIndex = 11;
            this.lS10.Click += new System.EventHandler(this.lS10_Click);
            // 
            // bindSet
            // 
            this.bindSet.DataSource = typeof(PatternReg);
            // 
            // lS9
            // 
            this.lS9.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI9", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS9.ImageIndex = 1;
            this.lS9.ImageList = this.imageList;
            this.lS9.Location = new System.Drawing.Point(174, 0);
            this.lS9.Name = "lS9";
            this.lS9.Size = new System.Drawing.Size(22, 23);
            this.lS9.TabIndex = 10;
            this.lS9.Click += new System.EventHandler(this.lS9_Click);
            // 
            // lS8
            // 
            this.lS8.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI8", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS8.ImageIndex = 0;
            this.lS8.ImageList = this.imageList;
            this.lS8.Location = new System.Drawing.Point(153, 0);
            this.lS8.Name = "lS8";
            this.lS8.Size = new System.Drawing.Size(22, 23);
            this.lS8.TabIndex = 7;
            this.lS8.Click += new System.EventHandler(this.lS8_Click);
            // 
            // lS7
            // 
            this.lS7.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI7", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS7.ImageIndex = 0;
            this.lS7.ImageList = this.imageList;
            this.lS7.Location = new System.Drawing.Point(131, 0);
            this.lS7.Name = "lS7";
            this.lS7.Size = new System.Drawing.Size(22, 23);
            this.lS7.TabIndex = 6;
            this.lS7.Click += new System.EventHandler(this.lS7_Click);
            // 
            // lS6
            // 
            this.lS6.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI6", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS6.ImageIndex = 0;
            this.lS6.ImageList = this.imageList;
            this.lS6.Location = new System.Drawing.Point(109, 0);
            this.lS6.Name = "lS6";
            this.lS6.Size = new System.Drawing.Size(22, 23);
            this.lS6.TabIndex = 5;
            this.lS6.Click += new System.EventHandler(this.lS6_Click);
            // 
            // lS3
            // 
            this.lS3.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI3", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS3.ImageIndex = 0;
            this.lS3.ImageList = this.imageList;
            this.lS3.Location = new System.Drawing.Point(43, 0);
            this.lS3.Name = "lS3";
            this.lS3.Size = new System.Drawing.Size(22, 23);
            this.lS3.TabIndex = 4;
            this.lS3.Click += new System.EventHandler(this.lS3_Click);
            // 
            // lS2
            // 
            this.lS2.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI2", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS2.ImageIndex = 0;
            this.lS2.ImageList = this.imageList;
            this.lS2.Location = new System.Drawing.Point(21, 0);
            this.lS2.Name = "lS2";
            this.lS2.Size = new System.Drawing.Size(22, 23);
            this.lS2.TabIndex = 3;
            this.lS2.Click += new System.EventHandler(this.lS2_Click);
            // 
            // lS5
            // 
            this.lS5.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI5", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS5.ImageIndex = 0;
            this.lS5.ImageList = this.imageList;
            this.lS5.Location = new System.Drawing.Point(87, 0);
            this.lS5.Name = "lS5";
            this.lS5.Size = new System.Drawing.Size(22, 23);
            this.lS5.TabIndex = 2;
            this.lS5.Click += new System.EventHandler(this.lS5_Click);
            // 
            // lS4
            // 
            this.lS4.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI4", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS4.ImageIndex = 0;
            this.lS4.ImageList = this.imageList;
            this.lS4.Location = new System.Drawing.Point(65, 0);
            this.lS4.Name = "lS4";
            this.lS4.Size = new System.Drawing.Size(22, 23);
            this.lS4.TabIndex = 1;
            this.lS4.Click += new System.EventHandler(this.lS4_Click);
            // 
            // lS1
            // 
            this.lS1.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindSet, "RI1", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lS1.ImageIndex = 0;
            this.lS1.ImageList = this.imageList;
            this.lS1.Location = new System.Drawing.Point(-1, 0);
            this.lS1.Name = "lS1";
            this.lS1.Size = new System.Drawing.Size(22, 23);
            this.lS1.TabIndex = 0;
            this.lS1.Click += new System.EventHandler(this.lS1_Click);
            // 
            // dateShiftRise
            // 
            this.dateShiftRise.CustomFormat = "HH:mm";
            this.dateShiftRise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dateShiftRise.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateShiftRise.Location = new System.Drawing.Point(194, 80);
            this.dateShiftRise.Name = "dateShiftRise";
            this.dateShiftRise.ShowUpDown = true;
            this.dateShiftRise.Size = new System.Drawing.Size(54, 20);
            this.dateShiftRise.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.lR10);
            this.panel2.Controls.Add(this.lR9);
            this.panel2.Controls.Add(this.lR8);
            this.panel2.Controls.Add(this.lR7);
            this.panel2.Controls.Add(this.lR6);
            this.panel2.Controls.Add(this.lR3);
            this.panel2.Controls.Add(this.lR2);
            this.panel2.Controls.Add(this.lR5);
            this.panel2.Controls.Add(this.lR4);
            this.panel2.Controls.Add(this.lR1);
            this.panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panel2.Location = new System.Drawing.Point(254, 77);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(226, 27);
            this.panel2.TabIndex = 3;
            // 
            // lR10
            // 
            this.lR10.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI10", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR10.ImageIndex = 1;
            this.lR10.ImageList = this.imageList;
            this.lR10.Location = new System.Drawing.Point(197, 0);
            this.lR10.Name = "lR10";
            this.lR10.Size = new System.Drawing.Size(22, 23);
            this.lR10.TabIndex = 11;
            this.lR10.Click += new System.EventHandler(this.lR10_Click);
            // 
            // bindRise
            // 
            this.bindRise.DataSource = typeof(PatternReg);
            // 
            // lR9
            // 
            this.lR9.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI9", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR9.ImageIndex = 1;
            this.lR9.ImageList = this.imageList;
            this.lR9.Location = new System.Drawing.Point(174, 0);
            this.lR9.Name = "lR9";
            this.lR9.Size = new System.Drawing.Size(22, 23);
            this.lR9.TabIndex = 10;
            this.lR9.Click += new System.EventHandler(this.lR9_Click);
            // 
            // lR8
            // 
            this.lR8.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI8", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR8.ImageIndex = 0;
            this.lR8.ImageList = this.imageList;
            this.lR8.Location = new System.Drawing.Point(153, 0);
            this.lR8.Name = "lR8";
            this.lR8.Size = new System.Drawing.Size(22, 23);
            this.lR8.TabIndex = 7;
            this.lR8.Click += new System.EventHandler(this.lR8_Click);
            // 
            // lR7
            // 
            this.lR7.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI7", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR7.ImageIndex = 0;
            this.lR7.ImageList = this.imageList;
            this.lR7.Location = new System.Drawing.Point(131, 0);
            this.lR7.Name = "lR7";
            this.lR7.Size = new System.Drawing.Size(22, 23);
            this.lR7.TabIndex = 6;
            this.lR7.Click += new System.EventHandler(this.lR7_Click);
            // 
            // lR6
            // 
            this.lR6.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI6", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR6.ImageIndex = 0;
            this.lR6.ImageList = this.imageList;
            this.lR6.Location = new System.Drawing.Point(109, 0);
            this.lR6.Name = "lR6";
            this.lR6.Size = new System.Drawing.Size(22, 23);
            this.lR6.TabIndex = 5;
            this.lR6.Click += new System.EventHandler(this.lR6_Click);
            // 
            // lR3
            // 
            this.lR3.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI3", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR3.ImageIndex = 0;
            this.lR3.ImageList = this.imageList;
            this.lR3.Location = new System.Drawing.Point(42, 0);
            this.lR3.Name = "lR3";
            this.lR3.Size = new System.Drawing.Size(22, 23);
            this.lR3.TabIndex = 4;
            this.lR3.Click += new System.EventHandler(this.lR3_Click);
            // 
            // lR2
            // 
            this.lR2.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI2", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR2.ImageIndex = 0;
            this.lR2.ImageList = this.imageList;
            this.lR2.Location = new System.Drawing.Point(21, 0);
            this.lR2.Name = "lR2";
            this.lR2.Size = new System.Drawing.Size(22, 23);
            this.lR2.TabIndex = 3;
            this.lR2.Click += new System.EventHandler(this.lR2_Click);
            // 
            // lR5
            // 
            this.lR5.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI5", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR5.ImageIndex = 0;
            this.lR5.ImageList = this.imageList;
            this.lR5.Location = new System.Drawing.Point(87, 0);
            this.lR5.Name = "lR5";
            this.lR5.Size = new System.Drawing.Size(22, 23);
            this.lR5.TabIndex = 2;
            this.lR5.Click += new System.EventHandler(this.lR5_Click);
            // 
            // lR4
            // 
            this.lR4.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI4", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR4.ImageIndex = 0;
            this.lR4.ImageList = this.imageList;
            this.lR4.Location = new System.Drawing.Point(65, 0);
            this.lR4.Name = "lR4";
            this.lR4.Size = new System.Drawing.Size(22, 23);
            this.lR4.TabIndex = 1;
            this.lR4.Click += new System.EventHandler(this.lR4_Click);
            // 
            // lR1
            // 
            this.lR1.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindRise, "RI1", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lR1.ImageIndex = 0;
            this.lR1.ImageList = this.imageList;
            this.lR1.Location = new System.Drawing.Point(-1, 0);
            this.lR1.Name = "lR1";
            this.lR1.Size = new System.Drawing.Size(22, 23);
            this.lR1.TabIndex = 0;
            this.lR1.Click += new System.EventHandler(this.lR1_Click);
            // 
            // dateShiftTwiRise
            // 
            this.dateShiftTwiRise.CustomFormat = "HH:mm";
            this.dateShiftTwiRise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dateShiftTwiRise.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateShiftTwiRise.Location = new System.Drawing.Point(194, 46);
            this.dateShiftTwiRise.Name = "dateShiftTwiRise";
            this.dateShiftTwiRise.ShowUpDown = true;
            this.dateShiftTwiRise.Size = new System.Drawing.Size(54, 20);
            this.dateShiftTwiRise.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.lTR10);
            this.panel1.Controls.Add(this.lTR9);
            this.panel1.Controls.Add(this.lTR8);
            this.panel1.Controls.Add(this.lTR7);
            this.panel1.Controls.Add(this.lTR6);
            this.panel1.Controls.Add(this.lTR3);
            this.panel1.Controls.Add(this.lTR2);
            this.panel1.Controls.Add(this.lTR5);
            this.panel1.Controls.Add(this.lTR4);
            this.panel1.Controls.Add(this.lTR1);
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panel1.Location = new System.Drawing.Point(254, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 27);
            this.panel1.TabIndex = 0;
            // 
            // lTR10
            // 
            this.lTR10.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI10", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTR10.ImageIndex = 1;
            this.lTR10.ImageList = this.imageList;
            this.lTR10.Location = new System.Drawing.Point(197, 0);
            this.lTR10.Name = "lTR10";
            this.lTR10.Size = new System.Drawing.Size(22, 23);
            this.lTR10.TabIndex = 9;
            this.lTR10.Click += new System.EventHandler(this.lTR10_Click);
            // 
            // bindTwiRise
            // 
            this.bindTwiRise.DataSource = typeof(PatternReg);
            // 
            // lTR9
            // 
            this.lTR9.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI9", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTR9.ImageIndex = 1;
            this.lTR9.ImageList = this.imageList;
            this.lTR9.Location = new System.Drawing.Point(174, 0);
            this.lTR9.Name = "lTR9";
            this.lTR9.Size = new System.Drawing.Size(22, 23);
            this.lTR9.TabIndex = 8;
            this.lTR9.Click += new System.EventHandler(this.lTR9_Click);
            // 
            // lTR8
            // 
            this.lTR8.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI8", true));
            this.lTR8.ImageIndex = 1;
            this.lTR8.ImageList = this.imageList;
            this.lTR8.Location = new System.Drawing.Point(153, 0);
            this.lTR8.Name = "lTR8";
            this.lTR8.Size = new System.Drawing.Size(22, 23);
            this.lTR8.TabIndex = 7;
            this.lTR8.Click += new System.EventHandler(this.lTR8_Click);
            // 
            // lTR7
            // 
            this.lTR7.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI7", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTR7.ImageIndex = 1;
            this.lTR7.ImageList = this.imageList;
            this.lTR7.Location = new System.Drawing.Point(131, 0);
            this.lTR7.Name = "lTR7";
            this.lTR7.Size = new System.Drawing.Size(22, 23);
            this.lTR7.TabIndex = 6;
            this.lTR7.Click += new System.EventHandler(this.lTR7_Click);
            // 
            // lTR6
            // 
            this.lTR6.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI6", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTR6.ImageIndex = 1;
            this.lTR6.ImageList = this.imageList;
            this.lTR6.Location = new System.Drawing.Point(109, 0);
            this.lTR6.Name = "lTR6";
            this.lTR6.Size = new System.Drawing.Size(22, 23);
            this.lTR6.TabIndex = 5;
            this.lTR6.Click += new System.EventHandler(this.lTR6_Click);
            // 
            // lTR3
            // 
            this.lTR3.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI3", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTR3.ImageIndex = 1;
            this.lTR3.ImageList = this.imageList;
            this.lTR3.Location = new System.Drawing.Point(43, 0);
            this.lTR3.Name = "lTR3";
            this.lTR3.Size = new System.Drawing.Size(22, 23);
            this.lTR3.TabIndex = 4;
            this.lTR3.Click += new System.EventHandler(this.lTR3_Click);
            // 
            // lTR2
            // 
            this.lTR2.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI2", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTR2.ImageIndex = 1;
            this.lTR2.ImageList = this.imageList;
            this.lTR2.Location = new System.Drawing.Point(21, 0);
            this.lTR2.Name = "lTR2";
            this.lTR2.Size = new System.Drawing.Size(22, 23);
            this.lTR2.TabIndex = 3;
            this.lTR2.Click += new System.EventHandler(this.lTR2_Click);
            // 
            // lTR5
            // 
            this.lTR5.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI5", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTR5.ImageIndex = 1;
            this.lTR5.ImageList = this.imageList;
            this.lTR5.Location = new System.Drawing.Point(87, 0);
            this.lTR5.Name = "lTR5";
            this.lTR5.Size = new System.Drawing.Size(22, 23);
            this.lTR5.TabIndex = 2;
            this.lTR5.Click += new System.EventHandler(this.lTR5_Click);
            // 
            // lTR4
            // 
            this.lTR4.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI4", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTR4.ImageIndex = 1;
            this.lTR4.ImageList = this.imageList;
            this.lTR4.Location = new System.Drawing.Point(65, 0);
            this.lTR4.Name = "lTR4";
            this.lTR4.Size = new System.Drawing.Size(22, 23);
            this.lTR4.TabIndex = 1;
            this.lTR4.Click += new System.EventHandler(this.lTR4_Click);
            // 
            // lTR1
            // 
            this.lTR1.DataBindings.Add(new System.Windows.Forms.Binding("ImageIndex", this.bindTwiRise, "RI1", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lTR1.ImageIndex = 1;
            this.lTR1.ImageList = this.imageList;
            this.lTR1.Location = new System.Drawing.Point(-1, 0);
            this.lTR1.Name = "lTR1";
            this.lTR1.Size = new System.Drawing.Size(22, 23);
            this.lTR1.TabIndex = 0;
            this.lTR1.Click += new System.EventHandler(this.lTR1_Click);
            // 
            // buttonclose
            // 
            this.buttonclose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonclose.Location = new System.Drawing.Point(-4, 231);
            this.buttonclose.Name = "buttonclose";
            this.buttonclose.Size = new System.Drawing.Size(75, 23);
            this.buttonclose.TabIndex = 1;
            this.buttonclose.Text = "button1";
            this.buttonclose.UseVisualStyleBackColor = true;
            this.buttonclose.Visible = false;
            this.buttonclose.Click += new System.EventHandler(this.buttonclose_Click);
            // 
            // tabTable
            // 
            this.tabTable.Controls.Add(this.label3);
            this.tabTable.Controls.Add(this.cbPeriodMode);
            this.tabTable.Controls.Add(this.panel5);
            this.tabTable.Controls.Add(this.label2);
            this.tabTable.Controls.Add(this.label1);
            this.tabTable.Controls.Add(this.numPeriod);
            this.tabTable.Location = new System.Drawing.Point(4, 22);
            this.tabTable.Name = "tabTable";
            this.tabTable.Padding = new System.Windows.Forms.Padding(3);
            this.tabTable.Size = new System.Drawing.Size(489, 276);
            this.tabTable.TabIndex = 1;
            this.tabTable.Text = "Шаблон по заданным точкам";
            this.tabTable.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(3, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(196, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Метод формирования периодов";
            // 
            // cbPeriodMode
            // 
            this.cbPeriodMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPeriodMode.FormattingEnabled = true;
            this.cbPeriodMode.Items.AddRange(new object[] {
            "остаток до 3 дней месяца присоединяется к периоду",
            "остаток месяца выделяется в отдельный период",
            "периоды без учета месяцев последовательно"});
            this.cbPeriodMode.Location = new System.Drawing.Point(205, 35);
            this.cbPeriodMode.Name = "cbPeriodMode";
            this.cbPeriodMode.Size = new System.Drawing.Size(280, 21);
            this.cbPeriodMode.TabIndex = 5;
            this.cbPeriodMode.SelectedIndexChanged += new System.EventHandler(this.cbPeriodMode_SelectedIndexChanged);
            // 
            // panel5
            // 
            this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel5.Controls.Add(this.dgvPoints);
            this.panel5.Controls.Add(this.toolStrip2);
            this.panel5.Location = new System.Drawing.Point(0, 62);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(488, 213);
            this.panel5.TabIndex = 4;
            // 
            // dgvPoints
            // 
            this.dgvPoints.AllowUserToAddRows = false;
            this.dgvPoints.AllowUserToDeleteRows = false;
            this.dgvPoints.AllowUserToResizeColumns = false;
            this.dgvPoints.AllowUserToResizeRows = false;
            this.dgvPoints.AutoGenerateColumns = false;
            this.dgvPoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTime,
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10});
            this.dgvPoints.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvPoints.DataSource = this.bindPeriod;
            this.dgvPoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPoints.Location = new System.Drawing.Point(0, 25);
            this.dgvPoints.MultiSelect = false;
            this.dgvPoints.Name = "dgvPoints";
            this.dgvPoints.RowHeadersVisible = false;
            this.dgvPoints.Size = new System.Drawing.Size(484, 184);
            this.dgvPoints.TabIndex = 4;
            this.dgvPoints.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPoints_CellContentClick);
            this.dgvPoints.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPoints_CellEndEdit);
            this.dgvPoints.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvPoints_EditingControlShowing);
            // 
            // colTime
            // 
            this.colTime.DataPropertyName = "Time";
            dataGridViewCellStyle1.Format = "hh\\:mm";
            dataGridViewCellStyle1.NullValue = null;
            this.colTime.DefaultCellStyle = dataGridViewCellStyle1;
            this.colTime.HeaderText = "Время";
            this.colTime.MaxInputLength = 7;
            this.colTime.MinimumWidth = 50;
            this.colTime.Name = "colTime";
            this.colTime.Width = 70;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Line1";
            this.Column1.HeaderText = "1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 26;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "Line2";
            this.Column2.HeaderText = "2";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 26;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "Line3";
            this.Column3.HeaderText = "3";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Visible = false;
            this.Column3.Width = 26;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "Line4";
            this.Column4.HeaderText = "4";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Visible = false;
            this.Column4.Width = 26;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "Line5";
            this.Column5.HeaderText = "5";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Visible = false;
            this.Column5.Width = 26;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "Line6";
            this.Column6.HeaderText = "6";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Visible = false;
            this.Column6.Width = 26;
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "Line7";
            this.Column7.HeaderText = "7";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.Visible = false;
            this.Column7.Width = 26;
            // 
            // Column8
            // 
            this.Column8.DataPropertyName = "Line8";
            this.Column8.HeaderText = "8";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.Visible = false;
            this.Column8.Width = 26;
            // 
            // Column9
            // 
            this.Column9.DataPropertyName = "Line9";
            this.Column9.HeaderText = "9";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.Visible = false;
            this.Column9.Width = 26;
            // 
            // Column10
            // 
            this.Column10.DataPropertyName = "Line10";
            this.Column10.HeaderText = "10";
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            this.Column10.Visible = false;
            this.Column10.Width = 26;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowItemToolTips = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(246, 136);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.toolStripMenuItem1.Size = new System.Drawing.Size(245, 22);
            this.toolStripMenuItem1.Text = "toolStripMenuItem1";
            this.toolStripMenuItem1.Visible = false;
            this.toolStripMenuItem1.Click += new System.EventHandler(this.bAddPoint_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
            this.toolStripMenuItem2.Size = new System.Drawing.Size(245, 22);
            this.toolStripMenuItem2.Text = "toolStripMenuItem2";
            this.toolStripMenuItem2.Visible = false;
            this.toolStripMenuItem2.Click += new System.EventHandler(this.bRemovePoint_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Left)));
            this.toolStripMenuItem3.Size = new System.Drawing.Size(245, 22);
            this.toolStripMenuItem3.Text = "toolStripMenuItem3";
            this.toolStripMenuItem3.Visible = false;
            this.toolStripMenuItem3.Click += new System.EventHandler(this.bPrevPeriod_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Right)));
            this.toolStripMenuItem4.Size = new System.Drawing.Size(245, 22);
            this.toolStripMenuItem4.Text = "toolStripMenuItem4";
            this.toolStripMenuItem4.Visible = false;
            this.toolStripMenuItem4.Click += new System.EventHandler(this.bNextPeriod_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up)));
            this.toolStripMenuItem5.Size = new System.Drawing.Size(245, 22);
            this.toolStripMenuItem5.Text = "toolStripMenuItem5";
            this.toolStripMenuItem5.Visible = false;
            this.toolStripMenuItem5.Click += new System.EventHandler(this.bPrevMonth_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down)));
            this.toolStripMenuItem6.Size = new System.Drawing.Size(245, 22);
            this.toolStripMenuItem6.Text = "toolStripMenuItem6";
            this.toolStripMenuItem6.Visible = false;
            this.toolStripMenuItem6.Click += new System.EventHandler(this.bNextMonth_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bPrevMonth,
            this.bPrevPeriod,
            this.labelCurPeriod,
            this.bNextPeriod,
            this.bNextMonth,
            this.toolStripSeparator4,
            this.bAddPoint,
            this.bRemovePoint});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(484, 25);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // bPrevMonth
            // 
            this.bPrevMonth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bPrevMonth.Image = ((System.Drawing.Image)(resources.GetObject("bPrevMonth.Image")));
            this.bPrevMonth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bPrevMonth.Name = "bPrevMonth";
            this.bPrevMonth.Size = new System.Drawing.Size(23, 22);
            this.bPrevMonth.Text = "toolStripButton3";
            this.bPrevMonth.ToolTipText = "Предыдущий месяц (Ctrl+Up)";
            this.bPrevMonth.Click += new System.EventHandler(this.bPrevMonth_Click);
            // 
            // bPrevPeriod
            // 
            this.bPrevPeriod.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bPrevPeriod.Image = ((System.Drawing.Image)(resources.GetObject("bPrevPeriod.Image")));
            this.bPrevPeriod.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bPrevPeriod.Name = "bPrevPeriod";
            this.bPrevPeriod.Size = new System.Drawing.Size(23, 22);
            this.bPrevPeriod.Text = "toolStripButton1";
            this.bPrevPeriod.ToolTipText = "Предыдущий период (Ctrl+Left)";
            this.bPrevPeriod.Click += new System.EventHandler(this.bPrevPeriod_Click);
            // 
            // labelCurPeriod
            // 
            this.labelCurPeriod.Name = "labelCurPeriod";
            this.labelCurPeriod.Size = new System.Drawing.Size(49, 22);
            this.labelCurPeriod.Text = "Период";
            // 
            // bNextPeriod
            // 
            this.bNextPeriod.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bNextPeriod.Image = ((System.Drawing.Image)(resources.GetObject("bNextPeriod.Image")));
            this.bNextPeriod.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bNextPeriod.Name = "bNextPeriod";
            this.bNextPeriod.Size = new System.Drawing.Size(23, 22);
            this.bNextPeriod.Text = "toolStripButton2";
            this.bNextPeriod.ToolTipText = "Следующий период (Ctrl+Right)";
            this.bNextPeriod.Click += new System.EventHandler(this.bNextPeriod_Click);
            // 
            // bNextMonth
            // 
            this.bNextMonth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bNextMonth.Image = ((System.Drawing.Image)(resources.GetObject("bNextMonth.Image")));
            this.bNextMonth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bNextMonth.Name = "bNextMonth";
            this.bNextMonth.Size = new System.Drawing.Size(23, 22);
            this.bNextMonth.Text = "toolStripButton4";
            this.bNextMonth.ToolTipText = "Следующий месяц (Ctrl+Down)";
            this.bNextMonth.Click += new System.EventHandler(this.bNextMonth_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // bAddPoint
            // 
            this.bAddPoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bAddPoint.Image = ((System.Drawing.Image)(resources.GetObject("bAddPoint.Image")));
            this.bAddPoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bAddPoint.Name = "bAddPoint";
            this.bAddPoint.Size = new System.Drawing.Size(23, 22);
            this.bAddPoint.Text = "toolStripButton1";
            this.bAddPoint.ToolTipText = "Добавить точку (Ctrl+Ins)";
            this.bAddPoint.Click += new System.EventHandler(this.bAddPoint_Click);
            // 
            // bRemovePoint
            // 
            this.bRemovePoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bRemovePoint.Image = ((System.Drawing.Image)(resources.GetObject("bRemovePoint.Image")));
            this.bRemovePoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bRemovePoint.Name = "bRemovePoint";
            this.bRemovePoint.Size = new System.Drawing.Size(23, 22);
            this.bRemovePoint.Text = "toolStripButton2";
            this.bRemovePoint.ToolTipText = "Удалить точку (Ctrl+Del)";
            this.bRemovePoint.Click += new System.EventHandler(this.bRemovePoint_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(343, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "дневный период.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(289, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Шаблон утвержденных точек переключения на ";
            // 
            // numPeriod
            // 
            this.numPeriod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.numPeriod.Location = new System.Drawing.Point(298, 7);
            this.numPeriod.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPeriod.Name = "numPeriod";
            this.numPeriod.Size = new System.Drawing.Size(39, 20);
            this.numPeriod.TabIndex = 0;
            this.numPeriod.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numPeriod.ValueChanged += new System.EventHandler(this.numPeriod_ValueChanged);
            // 
            // FTemplateOnOff
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonclose;
            this.ClientSize = new System.Drawing.Size(497, 327);
            this.ControlBox = false;
            this.Controls.Add(this.toolStripContainer1);
            this.MinimumSize = new System.Drawing.Size(513, 343);
            this.Name = "FTemplateOnOff";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Шаблоны заполнения";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.FTemplateOnOff_Shown);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabShift.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindTwiSet)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindSet)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindRise)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindTwiRise)).EndInit();
            this.tabTable.ResumeLayout(false);
            this.tabTable.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoints)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindPeriod)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriod)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton bClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton bCommit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabShift;
        private System.Windows.Forms.TabPage tabTable;
        private System.Windows.Forms.Button buttonclose;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DateTimePicker dateShiftTwiRise;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lTR8;
        private System.Windows.Forms.Label lTR7;
        private System.Windows.Forms.Label lTR6;
        private System.Windows.Forms.Label lTR3;
        private System.Windows.Forms.Label lTR2;
        private System.Windows.Forms.Label lTR5;
        private System.Windows.Forms.Label lTR4;
        private System.Windows.Forms.Label lTR1;
        private System.Windows.Forms.ComboBox cbTwiSet;
        private System.Windows.Forms.ComboBox cbSet;
        private System.Windows.Forms.ComboBox cbRise;
        private System.Windows.Forms.ComboBox cbTwiRise;
        private System.Windows.Forms.DateTimePicker dateShiftTwiSet;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lTS8;
        private System.Windows.Forms.Label lTS7;
        private System.Windows.Forms.Label lTS6;
        private System.Windows.Forms.Label lTS3;
        private System.Windows.Forms.Label lTS2;
        private System.Windows.Forms.Label lTS5;
        private System.Windows.Forms.Label lTS4;
        private System.Windows.Forms.Label lTS1;
        private System.Windows.Forms.DateTimePicker dateShiftSet;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lS8;
        private System.Windows.Forms.Label lS7;
        private System.Windows.Forms.Label lS6;
        private System.Windows.Forms.Label lS3;
        private System.Windows.Forms.Label lS2;
        private System.Windows.Forms.Label lS5;
        private System.Windows.Forms.Label lS4;
        private System.Windows.Forms.Label lS1;
        private System.Windows.Forms.DateTimePicker dateShiftRise;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lR8;
        private System.Windows.Forms.Label lR7;
        private System.Windows.Forms.Label lR6;
        private System.Windows.Forms.Label lR3;
        private System.Windows.Forms.Label lR2;
        private System.Windows.Forms.Label lR5;
        private System.Windows.Forms.Label lR4;
        private System.Windows.Forms.Label lR1;
        private System.Windows.Forms.CheckBox cbYear;
        private System.Windows.Forms.CheckBox cbSelect;
        private System.Windows.Forms.CheckBox cbMonth;
        private System.Windows.Forms.CheckBox cbDay;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label lTR10;
        private System.Windows.Forms.Label lTR9;
        private System.Windows.Forms.BindingSource bindPeriod;
        private System.Windows.Forms.Label lTS10;
        private System.Windows.Forms.Label lTS9;
        private System.Windows.Forms.Label lS10;
        private System.Windows.Forms.Label lS9;
        private System.Windows.Forms.Label lR10;
        private System.Windows.Forms.Label lR9;
        private System.Windows.Forms.BindingSource bindTwiSet;
        private System.Windows.Forms.BindingSource bindSet;
        private System.Windows.Forms.BindingSource bindRise;
        private System.Windows.Forms.BindingSource bindTwiRise;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.DataGridView dgvPoints;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton bPrevMonth;
        private System.Windows.Forms.ToolStripButton bPrevPeriod;
        private System.Windows.Forms.ToolStripLabel labelCurPeriod;
        private System.Windows.Forms.ToolStripButton bNextPeriod;
        private System.Windows.Forms.ToolStripButton bNextMonth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numPeriod;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbPeriodMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton bAddPoint;
        private System.Windows.Forms.ToolStripButton bRemovePoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTime;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewImageColumn Column2;
        private System.Windows.Forms.DataGridViewImageColumn Column3;
        private System.Windows.Forms.DataGridViewImageColumn Column4;
        private System.Windows.Forms.DataGridViewImageColumn Column5;
        private System.Windows.Forms.DataGridViewImageColumn Column6;
        private System.Windows.Forms.DataGridViewImageColumn Column7;
        private System.Windows.Forms.DataGridViewImageColumn Column8;
        private System.Windows.Forms.DataGridViewImageColumn Column9;
        private System.Windows.Forms.DataGridViewImageColumn Column10;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.CheckBox cbTwiSetLabel;
        private System.Windows.Forms.CheckBox cbSetLabel;
        private System.Windows.Forms.CheckBox cbRiseLabel;
        private System.Windows.Forms.CheckBox cbTwiRiseLabel;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}

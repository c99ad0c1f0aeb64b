namespace DevicesConfig
{
    partial class RoutesConfig
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutesConfig));
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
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
            this.DataName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tsCommands = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bAddCom = new System.Windows.Forms.ToolStripButton();
            this.bEditCom = new System.Windows.Forms.ToolStripButton();
            this.bDelCom = new System.Windows.Forms.ToolStripButton();
            this.scComData = new System.Windows.Forms.SplitContainer();
            this.tvCommands = new System.Windows.Forms.TreeView();
            this.pRouteParams = new System.Windows.Forms.Panel();
            this.tbAdrLen = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Protocol = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip3.SuspendLayout();
            this.tsData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataStrGrid)).BeginInit();
            this.tsCommands.SuspendLayout();
            this.scComData.Panel1.SuspendLayout();
            this.scComData.Panel2.SuspendLayout();
            this.scComData.SuspendLayout();
            this.pRouteParams.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bCancel,
            this.toolStripSeparator5,
            this.bSave});
            this.toolStrip3.Location = new System.Drawing.Point(0, 348);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(592, 25);
            this.toolStrip3.TabIndex = 3;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // bCancel
            // 
            this.bCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bCancel.AutoToolTip = false;
            this.bCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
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
            this.bDelData});
            this.tsData.Location = new System.Drawing.Point(0, 0);
            this.tsData.Name = "tsData";
            this.tsData.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tsData.Size = new System.Drawing.Size(286, 25);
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
            this.DataStrGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataStrGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.check,
            this.DataName});
            this.DataStrGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataStrGrid.Location = new System.Drawing.Point(0, 25);
            this.DataStrGrid.MultiSelect = false;
            this.DataStrGrid.Name = "DataStrGrid";
            this.DataStrGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.DataStrGrid.RowHeadersVisible = false;
            this.DataStrGrid.ShowEditingIcon = false;
            this.DataStrGrid.Size = new System.Drawing.Size(286, 299);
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
            // DataName
            // 
            this.DataName.HeaderText = "Наименование структуры";
            this.DataName.Name = "DataName";
            this.DataName.ReadOnly = true;
            this.DataName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DataName.Width = 250;
            // 
            // tsCommands
            // 
            this.tsCommands.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsCommands.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.toolStripSeparator1,
            this.bAddCom,
            this.bEditCom,
            this.bDelCom});
            this.tsCommands.Location = new System.Drawing.Point(0, 0);
            this.tsCommands.Name = "tsCommands";
            this.tsCommands.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tsCommands.Size = new System.Drawing.Size(302, 25);
            this.tsCommands.Stretch = true;
            this.tsCommands.TabIndex = 3;
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.AutoSize = false;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(130, 22);
            this.toolStripLabel3.Text = "Типы маршрутизации";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bAddCom
            // 
            this.bAddCom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bAddCom.Image = ((System.Drawing.Image)(resources.GetObject("bAddCom.Image")));
            this.bAddCom.Name = "bAddCom";
            this.bAddCom.RightToLeftAutoMirrorImage = true;
            this.bAddCom.Size = new System.Drawing.Size(23, 22);
            this.bAddCom.Text = "Добавить";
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
            this.bEditCom.Text = "Редактировать";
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
            // scComData
            // 
            this.scComData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scComData.Location = new System.Drawing.Point(0, 0);
            this.scComData.Name = "scComData";
            // 
            // scComData.Panel1
            // 
            this.scComData.Panel1.Controls.Add(this.tvCommands);
            this.scComData.Panel1.Controls.Add(this.tsCommands);
            this.scComData.Panel1MinSize = 0;
            // 
            // scComData.Panel2
            // 
            this.scComData.Panel2.AutoScroll = true;
            this.scComData.Panel2.Controls.Add(this.DataStrGrid);
            this.scComData.Panel2.Controls.Add(this.pRouteParams);
            this.scComData.Panel2.Controls.Add(this.tsData);
            this.scComData.Panel2MinSize = 0;
            this.scComData.Size = new System.Drawing.Size(592, 348);
            this.scComData.SplitterDistance = 302;
            this.scComData.TabIndex = 2;
            // 
            // tvCommands
            // 
            this.tvCommands.AllowDrop = true;
            this.tvCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCommands.HideSelection = false;
            this.tvCommands.Location = new System.Drawing.Point(0, 25);
            this.tvCommands.Name = "tvCommands";
            this.tvCommands.Size = new System.Drawing.Size(302, 323);
            this.tvCommands.TabIndex = 5;
            this.tvCommands.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvCommands_AfterLabelEdit);
            this.tvCommands.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvCommands_ItemDrag);
            this.tvCommands.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvCommands_BeforeSelect);
            this.tvCommands.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCommands_AfterSelect);
            this.tvCommands.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvCommands_DragDrop);
            this.tvCommands.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvCommands_DragEnter);
            this.tvCommands.DragOver += new System.Windows.Forms.DragEventHandler(this.tvCommands_DragOver);
            // 
            // pRouteParams
            // 
            this.pRouteParams.BackColor = System.Drawing.SystemColors.Control;
            this.pRouteParams.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pRouteParams.Controls.Add(this.tbAdrLen);
            this.pRouteParams.Controls.Add(this.label2);
            this.pRouteParams.Controls.Add(this.Protocol);
            this.pRouteParams.Controls.Add(this.label1);
            this.pRouteParams.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pRouteParams.Location = new System.Drawing.Point(0, 324);
            this.pRouteParams.Name = "pRouteParams";
            this.pRouteParams.Size = new System.Drawing.Size(286, 24);
            this.pRouteParams.TabIndex = 8;
            // 
            // tbAdrLen
            // 
            this.tbAdrLen.Location = new System.Drawing.Point(83, 2);
            this.tbAdrLen.MaxLength = 1;
            this.tbAdrLen.Name = "tbAdrLen";
            this.tbAdrLen.Size = new System.Drawing.Size(29, 20);
            this.tbAdrLen.TabIndex = 4;
            this.tbAdrLen.WordWrap = false;
            this.tbAdrLen.TextChanged += new System.EventHandler(this.tbAdrLen_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Длина адреса";
            // 
            // Protocol
            // 
            this.Protocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Protocol.Items.AddRange(new object[] {
            "BIN",
            "ASCII",
            "BIN/ASCII"});
            this.Protocol.Location = new System.Drawing.Point(199, 1);
            this.Protocol.Name = "Protocol";
            this.Protocol.Size = new System.Drawing.Size(76, 21);
            this.Protocol.TabIndex = 2;
            this.Protocol.SelectedIndexChanged += new System.EventHandler(this.Protocol_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(137, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Протокол";
            // 
            // RoutesConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 373);
            this.Controls.Add(this.scComData);
            this.Controls.Add(this.toolStrip3);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "RoutesConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Редактирование типов маршрутизации";
            this.Load += new System.EventHandler(this.RoutesConfig_Load);
            this.LocationChanged += new System.EventHandler(this.RoutesConfig_LocationChanged);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tsData.ResumeLayout(false);
            this.tsData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataStrGrid)).EndInit();
            this.tsCommands.ResumeLayout(false);
            this.tsCommands.PerformLayout();
            this.scComData.Panel1.ResumeLayout(false);
            this.scComData.Panel1.PerformLayout();
            this.scComData.Panel2.ResumeLayout(false);
            this.scComData.Panel2.PerformLayout();
            this.scComData.ResumeLayout(false);
            this.pRouteParams.ResumeLayout(false);
            this.pRouteParams.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStrip toolStrip3;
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
        private System.Windows.Forms.SplitContainer scComData;
        private System.Windows.Forms.TreeView tvCommands;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn check;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataName;
        private System.Windows.Forms.Panel pRouteParams;
        private System.Windows.Forms.ComboBox Protocol;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbAdrLen;
        private System.Windows.Forms.Label label2;
    }
}

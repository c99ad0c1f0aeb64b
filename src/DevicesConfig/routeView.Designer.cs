namespace DevicesConfig
{
    partial class RouteView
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
            this.label2 = new System.Windows.Forms.Label();
            this.bRead = new System.Windows.Forms.Button();
            this.bWrite = new System.Windows.Forms.Button();
            this.tbAddress = new System.Windows.Forms.MaskedTextBox();
            this.bDelete = new System.Windows.Forms.Button();
            this.cbEmptyRoute = new System.Windows.Forms.CheckBox();
            this.Devices = new System.Windows.Forms.DataGridView();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmDevices = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mInsertBefore = new System.Windows.Forms.ToolStripMenuItem();
            this.mInsertAfter = new System.Windows.Forms.ToolStripMenuItem();
            this.mDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.bClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.Devices)).BeginInit();
            this.cmDevices.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 26);
            this.label2.TabIndex = 23;
            this.label2.Text = "Адрес удалённого\r\nмодема";
            this.label2.UseMnemonic = false;
            // 
            // bRead
            // 
            this.bRead.Location = new System.Drawing.Point(4, 255);
            this.bRead.Name = "bRead";
            this.bRead.Size = new System.Drawing.Size(80, 23);
            this.bRead.TabIndex = 24;
            this.bRead.Text = "Считать";
            this.bRead.UseVisualStyleBackColor = true;
            this.bRead.Click += new System.EventHandler(this.bRead_Click);
            // 
            // bWrite
            // 
            this.bWrite.Location = new System.Drawing.Point(89, 255);
            this.bWrite.Name = "bWrite";
            this.bWrite.Size = new System.Drawing.Size(80, 23);
            this.bWrite.TabIndex = 25;
            this.bWrite.Text = "Записать";
            this.bWrite.UseVisualStyleBackColor = true;
            this.bWrite.Click += new System.EventHandler(this.bWrite_Click);
            // 
            // tbAddress
            // 
            this.tbAddress.Location = new System.Drawing.Point(124, 6);
            this.tbAddress.Mask = "00000";
            this.tbAddress.Name = "tbAddress";
            this.tbAddress.Size = new System.Drawing.Size(45, 20);
            this.tbAddress.TabIndex = 26;
            this.tbAddress.Text = "0";
            this.tbAddress.ValidatingType = typeof(int);
            this.tbAddress.TextChanged += new System.EventHandler(this.tbAddress_TextChanged);
            // 
            // bDelete
            // 
            this.bDelete.Location = new System.Drawing.Point(4, 284);
            this.bDelete.Name = "bDelete";
            this.bDelete.Size = new System.Drawing.Size(80, 23);
            this.bDelete.TabIndex = 27;
            this.bDelete.Text = "Удалить";
            this.bDelete.UseVisualStyleBackColor = true;
            this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
            // 
            // cbEmptyRoute
            // 
            this.cbEmptyRoute.AutoSize = true;
            this.cbEmptyRoute.Location = new System.Drawing.Point(4, 65);
            this.cbEmptyRoute.Name = "cbEmptyRoute";
            this.cbEmptyRoute.Size = new System.Drawing.Size(170, 17);
            this.cbEmptyRoute.TabIndex = 29;
            this.cbEmptyRoute.Text = "Установить пустой маршрут";
            this.cbEmptyRoute.UseVisualStyleBackColor = true;
            this.cbEmptyRoute.CheckedChanged += new System.EventHandler(this.cbEmptyRoute_CheckedChanged);
            // 
            // Devices
            // 
            this.Devices.AllowUserToAddRows = false;
            this.Devices.AllowUserToDeleteRows = false;
            this.Devices.AllowUserToResizeColumns = false;
            this.Devices.AllowUserToResizeRows = false;
            this.Devices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.Devices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Devices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id});
            this.Devices.ContextMenuStrip = this.cmDevices;
            this.Devices.Location = new System.Drawing.Point(4, 88);
            this.Devices.MultiSelect = false;
            this.Devices.Name = "Devices";
            this.Devices.RowHeadersVisible = false;
            this.Devices.Size = new System.Drawing.Size(165, 161);
            this.Devices.TabIndex = 30;
            this.Devices.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.Devices_CellEndEdit);
            this.Devices.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.Devices_EditingControlShowing);
            // 
            // Id
            // 
            this.Id.Frozen = true;
            this.Id.HeaderText = "Id устройства (0-65534)";
            this.Id.MaxInputLength = 5;
            this.Id.Name = "Id";
            this.Id.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Id.Width = 160;
            // 
            // cmDevices
            // 
            this.cmDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mInsertBefore,
            this.mInsertAfter,
            this.mDelete});
            this.cmDevices.Name = "cmDevices";
            this.cmDevices.Size = new System.Drawing.Size(202, 70);
            this.cmDevices.Opening += new System.ComponentModel.CancelEventHandler(this.cmDevices_Opening);
            // 
            // mInsertBefore
            // 
            this.mInsertBefore.Name = "mInsertBefore";
            this.mInsertBefore.Size = new System.Drawing.Size(201, 22);
            this.mInsertBefore.Text = "Добавить строку выше";
            this.mInsertBefore.Click += new System.EventHandler(this.mInsert_Click);
            // 
            // mInsertAfter
            // 
            this.mInsertAfter.Name = "mInsertAfter";
            this.mInsertAfter.Size = new System.Drawing.Size(201, 22);
            this.mInsertAfter.Text = "Добавить строку ниже";
            this.mInsertAfter.Click += new System.EventHandler(this.mInsert_Click);
            // 
            // mDelete
            // 
            this.mDelete.Name = "mDelete";
            this.mDelete.Size = new System.Drawing.Size(201, 22);
            this.mDelete.Text = "Удалить строку";
            this.mDelete.Click += new System.EventHandler(this.mDelete_Click);
            // 
            // bClose
            // 
            this.bClose.Location = new System.Drawing.Point(89, 284);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(80, 23);
            this.bClose.TabIndex = 31;
            this.bClose.Text = "Закрыть";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 35;
            this.label1.Text = "Статус";
            // 
            // lStatus
            // 
            this.lStatus.Location = new System.Drawing.Point(121, 38);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(45, 20);
            this.lStatus.TabIndex = 36;
            this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RouteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(173, 308);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lStatus);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.Devices);
            this.Controls.Add(this.tbAddress);
            this.Controls.Add(this.bDelete);
            this.Controls.Add(this.cbEmptyRoute);
            this.Controls.Add(this.bWrite);
            this.Controls.Add(this.bRead);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RouteView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Маршрут";
            ((System.ComponentModel.ISupportInitialize)(this.Devices)).EndInit();
            this.cmDevices.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bRead;
        private System.Windows.Forms.Button bWrite;
        private System.Windows.Forms.MaskedTextBox tbAddress;
        private System.Windows.Forms.Button bDelete;
        private System.Windows.Forms.CheckBox cbEmptyRoute;
        private System.Windows.Forms.ContextMenuStrip cmDevices;
        private System.Windows.Forms.ToolStripMenuItem mInsertBefore;
        private System.Windows.Forms.ToolStripMenuItem mInsertAfter;
        private System.Windows.Forms.ToolStripMenuItem mDelete;
        private System.Windows.Forms.DataGridView Devices;
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lStatus;
    }
}

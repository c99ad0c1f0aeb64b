namespace DevicesConfig
{
    partial class Monitor
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox tbView;
        private System.Windows.Forms.ToolStrip tsView;
        private System.Windows.Forms.Panel panelView;
        private System.Windows.Forms.ToolStripButton bClear;
        private System.Windows.Forms.Panel pSendCom;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bSendCom;
        public System.Windows.Forms.NumericUpDown Timeout;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox tbCom;
        private System.Windows.Forms.Button bCS;
        private System.Windows.Forms.ContextMenuStrip cmTextEdit;
        private System.Windows.Forms.ToolStripMenuItem mCopy;
        private System.Windows.Forms.ToolStripMenuItem mPaste;
        private System.Windows.Forms.ToolStripMenuItem mCut;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbProtokol;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem bSend;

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
        /// Обязательный метод для поддержки конструктора
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Monitor));
            this.tbView = new System.Windows.Forms.RichTextBox();
            this.cmTextEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsView = new System.Windows.Forms.ToolStrip();
            this.bClear = new System.Windows.Forms.ToolStripButton();
            this.panelView = new System.Windows.Forms.Panel();
            this.pSendCom = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cbProtokol = new System.Windows.Forms.ComboBox();
            this.bCS = new System.Windows.Forms.Button();
            this.tbCom = new System.Windows.Forms.RichTextBox();
            this.Timeout = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.bSendCom = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.bSend = new System.Windows.Forms.ToolStripMenuItem();
            this.cmTextEdit.SuspendLayout();
            this.tsView.SuspendLayout();
            this.panelView.SuspendLayout();
            this.pSendCom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Timeout)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbView
            // 
            this.tbView.BackColor = System.Drawing.SystemColors.Window;
            this.tbView.ContextMenuStrip = this.cmTextEdit;
            this.tbView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbView.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbView.Location = new System.Drawing.Point(0, 0);
            this.tbView.Name = "tbView";
            this.tbView.ReadOnly = true;
            this.tbView.Size = new System.Drawing.Size(592, 280);
            this.tbView.TabIndex = 0;
            this.tbView.Text = "";
            // 
            // cmTextEdit
            // 
            this.cmTextEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mCut,
            this.mCopy,
            this.mPaste});
            this.cmTextEdit.Name = "contextMenuStrip1";
            this.cmTextEdit.Size = new System.Drawing.Size(140, 70);
            this.cmTextEdit.Opening += new System.ComponentModel.CancelEventHandler(this.cmTextEdit_Opening);
            // 
            // mCut
            // 
            this.mCut.Name = "mCut";
            this.mCut.Size = new System.Drawing.Size(139, 22);
            this.mCut.Text = "Вырезать";
            this.mCut.Click += new System.EventHandler(this.сmTextEdit_Click);
            // 
            // mCopy
            // 
            this.mCopy.Name = "mCopy";
            this.mCopy.Size = new System.Drawing.Size(139, 22);
            this.mCopy.Text = "Копировать";
            this.mCopy.Click += new System.EventHandler(this.сmTextEdit_Click);
            // 
            // mPaste
            // 
            this.mPaste.Name = "mPaste";
            this.mPaste.Size = new System.Drawing.Size(139, 22);
            this.mPaste.Text = "Вставить";
            this.mPaste.Click += new System.EventHandler(this.сmTextEdit_Click);
            // 
            // tsView
            // 
            this.tsView.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bClear});
            this.tsView.Location = new System.Drawing.Point(0, 0);
            this.tsView.Name = "tsView";
            this.tsView.Size = new System.Drawing.Size(592, 25);
            this.tsView.TabIndex = 3;
            this.tsView.Text = "toolStrip1";
            // 
            // bClear
            // 
            this.bClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bClear.Image = ((System.Drawing.Image)(resources.GetObject("bClear.Image")));
            this.bClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bClear.Name = "bClear";
            this.bClear.Size = new System.Drawing.Size(23, 22);
            this.bClear.Text = "Очистить";
            this.bClear.Click += new System.EventHandler(this.bClear_Click);
            // 
            // panelView
            // 
            this.panelView.Controls.Add(this.tbView);
            this.panelView.Controls.Add(this.pSendCom);
            this.panelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelView.Location = new System.Drawing.Point(0, 25);
            this.panelView.Name = "panelView";
            this.panelView.Size = new System.Drawing.Size(592, 341);
            this.panelView.TabIndex = 4;
            // 
            // pSendCom
            // 
            this.pSendCom.Controls.Add(this.label2);
            this.pSendCom.Controls.Add(this.cbProtokol);
            this.pSendCom.Controls.Add(this.bCS);
            this.pSendCom.Controls.Add(this.tbCom);
            this.pSendCom.Controls.Add(this.Timeout);
            this.pSendCom.Controls.Add(this.label3);
            this.pSendCom.Controls.Add(this.bSendCom);
            this.pSendCom.Controls.Add(this.label1);
            this.pSendCom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pSendCom.Location = new System.Drawing.Point(0, 280);
            this.pSendCom.Name = "pSendCom";
            this.pSendCom.Size = new System.Drawing.Size(592, 61);
            this.pSendCom.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(252, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Протокол";
            // 
            // cbProtokol
            // 
            this.cbProtokol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbProtokol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProtokol.FormattingEnabled = true;
            this.cbProtokol.Location = new System.Drawing.Point(311, 3);
            this.cbProtokol.Name = "cbProtokol";
            this.cbProtokol.Size = new System.Drawing.Size(121, 21);
            this.cbProtokol.TabIndex = 13;
            // 
            // bCS
            // 
            this.bCS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCS.Location = new System.Drawing.Point(444, 34);
            this.bCS.Name = "bCS";
            this.bCS.Size = new System.Drawing.Size(38, 23);
            this.bCS.TabIndex = 12;
            this.bCS.Text = "CS";
            this.bCS.UseVisualStyleBackColor = true;
            this.bCS.Click += new System.EventHandler(this.bCS_Click);
            // 
            // tbCom
            // 
            this.tbCom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCom.ContextMenuStrip = this.cmTextEdit;
            this.tbCom.DetectUrls = false;
            this.tbCom.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbCom.Location = new System.Drawing.Point(3, 35);
            this.tbCom.Multiline = false;
            this.tbCom.Name = "tbCom";
            this.tbCom.Size = new System.Drawing.Size(440, 23);
            this.tbCom.TabIndex = 11;
            this.tbCom.Text = "";
            this.tbCom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCom_KeyPress);
            this.tbCom.Leave += new System.EventHandler(this.tbCom_Leave);
            // 
            // Timeout
            // 
            this.Timeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Timeout.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.Timeout.Location = new System.Drawing.Point(528, 4);
            this.Timeout.Maximum = new decimal(new int[] {
            600000,
            0,
            0,
            0});
            this.Timeout.Name = "Timeout";
            this.Timeout.Size = new System.Drawing.Size(61, 20);
            this.Timeout.TabIndex = 10;
            this.Timeout.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(449, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Таймаут (мс)";
            // 
            // bSendCom
            // 
            this.bSendCom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSendCom.Location = new System.Drawing.Point(483, 34);
            this.bSendCom.Name = "bSendCom";
            this.bSendCom.Size = new System.Drawing.Size(106, 23);
            this.bSendCom.TabIndex = 2;
            this.bSendCom.Text = "Отправить (F5)";
            this.bSendCom.UseMnemonic = false;
            this.bSendCom.UseVisualStyleBackColor = true;
            this.bSendCom.Click += new System.EventHandler(this.bSendCom_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Команда";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bSend});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(592, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // bSend
            // 
            this.bSend.AutoToolTip = true;
            this.bSend.Name = "bSend";
            this.bSend.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.bSend.Size = new System.Drawing.Size(77, 20);
            this.bSend.Text = "Отправить";
            this.bSend.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.bSend.Click += new System.EventHandler(this.bSendCom_Click);
            // 
            // Monitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 366);
            this.Controls.Add(this.panelView);
            this.Controls.Add(this.tsView);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "Monitor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Монитор";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PortMonitor_FormClosed);
            this.Load += new System.EventHandler(this.Monitor_Load);
            this.LocationChanged += new System.EventHandler(this.Monitor_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.Monitor_LocationChanged);
            this.cmTextEdit.ResumeLayout(false);
            this.tsView.ResumeLayout(false);
            this.tsView.PerformLayout();
            this.panelView.ResumeLayout(false);
            this.pSendCom.ResumeLayout(false);
            this.pSendCom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Timeout)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}

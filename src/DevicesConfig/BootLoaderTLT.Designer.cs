namespace DevicesConfig
{
    partial class BootLoaderTLT
    {
        /// <summary>
        /// Требуется переменная конструктора.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BootLoaderTLT));
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.cbUART = new System.Windows.Forms.CheckBox();
            this.tbBenFile = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bOpenFile = new System.Windows.Forms.Button();
            this.bFirmware = new System.Windows.Forms.Button();
            this.pbFirmware = new System.Windows.Forms.ProgressBar();
            this.gbFirmware = new System.Windows.Forms.GroupBox();
            this.lIndic = new System.Windows.Forms.Label();
            this.lErrorCount = new System.Windows.Forms.Label();
            this.numErrorCount = new System.Windows.Forms.NumericUpDown();
            this.cbAutoReWrite = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nudTimeout = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.tbNumBadBlock = new System.Windows.Forms.TextBox();
            this.bContinue = new System.Windows.Forms.Button();
            this.bExit = new System.Windows.Forms.Button();
            this.lPhone = new System.Windows.Forms.Label();
            this.tbPhone = new System.Windows.Forms.MaskedTextBox();
            this.bConnect = new System.Windows.Forms.Button();
            this.tbLoaderVer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbSoftVer = new System.Windows.Forms.TextBox();
            this.lStatus = new System.Windows.Forms.Label();
            this.bLoader = new System.Windows.Forms.Button();
            this.cbCanal = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mFirmware = new System.Windows.Forms.ToolStripMenuItem();
            this.cbBlockSize = new System.Windows.Forms.ComboBox();
            this.lBlockSize = new System.Windows.Forms.Label();
            this.gbFirmware.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numErrorCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "BEN - файлы (*.ben)|*.ben|FW файлы (*.fw)|*.fw";
            this.openFileDialog.RestoreDirectory = true;
            // 
            // cbUART
            // 
            this.cbUART.AutoSize = true;
            this.cbUART.Location = new System.Drawing.Point(5, 19);
            this.cbUART.Name = "cbUART";
            this.cbUART.Size = new System.Drawing.Size(183, 17);
            this.cbUART.TabIndex = 0;
            this.cbUART.Text = "Увеличить скорость прошивки";
            this.cbUART.UseVisualStyleBackColor = true;
            this.cbUART.CheckedChanged += new System.EventHandler(this.cbUART_CheckedChanged);
            // 
            // tbBenFile
            // 
            this.tbBenFile.Location = new System.Drawing.Point(6, 57);
            this.tbBenFile.Name = "tbBenFile";
            this.tbBenFile.Size = new System.Drawing.Size(355, 20);
            this.tbBenFile.TabIndex = 1;
            this.tbBenFile.TextChanged += new System.EventHandler(this.tbBenFile_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Имя файла";
            // 
            // bOpenFile
            // 
            this.bOpenFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("bOpenFile.Image")));
            this.bOpenFile.Location = new System.Drawing.Point(360, 55);
            this.bOpenFile.Name = "bOpenFile";
            this.bOpenFile.Size = new System.Drawing.Size(27, 23);
            this.bOpenFile.TabIndex = 3;
            this.bOpenFile.UseVisualStyleBackColor = true;
            this.bOpenFile.Click += new System.EventHandler(this.bOpenFile_Click);
            // 
            // bFirmware
            // 
            this.bFirmware.Location = new System.Drawing.Point(5, 124);
            this.bFirmware.Name = "bFirmware";
            this.bFirmware.Size = new System.Drawing.Size(81, 23);
            this.bFirmware.TabIndex = 4;
            this.bFirmware.Text = "Прошить (F5)";
            this.bFirmware.UseVisualStyleBackColor = true;
            this.bFirmware.Click += new System.EventHandler(this.bFirmware_Click);
            // 
            // pbFirmware
            // 
            this.pbFirmware.Location = new System.Drawing.Point(87, 124);
            this.pbFirmware.Name = "pbFirmware";
            this.pbFirmware.Size = new System.Drawing.Size(300, 23);
            this.pbFirmware.Step = 1;
            this.pbFirmware.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbFirmware.TabIndex = 3;
            this.pbFirmware.Value = 50;
            this.pbFirmware.Visible = false;
            // 
            // gbFirmware
            // 
            this.gbFirmware.Controls.Add(this.lBlockSize);
            this.gbFirmware.Controls.Add(this.cbBlockSize);
            this.gbFirmware.Controls.Add(this.lIndic);
            this.gbFirmware.Controls.Add(this.lErrorCount);
            this.gbFirmware.Controls.Add(this.numErrorCount);
            this.gbFirmware.Controls.Add(this.cbAutoReWrite);
            this.gbFirmware.Controls.Add(this.label5);
            this.gbFirmware.Controls.Add(this.nudTimeout);
            this.gbFirmware.Controls.Add(this.label4);
            this.gbFirmware.Controls.Add(this.tbNumBadBlock);
            this.gbFirmware.Controls.Add(this.bContinue);
            this.gbFirmware.Controls.Add(this.pbFirmware);
            this.gbFirmware.Controls.Add(this.bFirmware);
            this.gbFirmware.Controls.Add(this.bOpenFile);
            this.gbFirmware.Controls.Add(this.label2);
            this.gbFirmware.Controls.Add(this.tbBenFile);
            this.gbFirmware.Controls.Add(this.cbUART);
            this.gbFirmware.Location = new System.Drawing.Point(12, 114);
            this.gbFirmware.Name = "gbFirmware";
            this.gbFirmware.Size = new System.Drawing.Size(393, 153);
            this.gbFirmware.TabIndex = 2;
            this.gbFirmware.TabStop = false;
            this.gbFirmware.Text = "Прошивка";
            // 
            // lIndic
            // 
            this.lIndic.AutoSize = true;
            this.lIndic.ForeColor = System.Drawing.Color.ForestGreen;
            this.lIndic.Location = new System.Drawing.Point(90, 109);
            this.lIndic.Name = "lIndic";
            this.lIndic.Size = new System.Drawing.Size(32, 13);
            this.lIndic.TabIndex = 13;
            this.lIndic.Text = "lIndic";
            this.lIndic.Visible = false;
            // 
            // lErrorCount
            // 
            this.lErrorCount.AutoSize = true;
            this.lErrorCount.Location = new System.Drawing.Point(230, 104);
            this.lErrorCount.Name = "lErrorCount";
            this.lErrorCount.Size = new System.Drawing.Size(91, 13);
            this.lErrorCount.TabIndex = 12;
            this.lErrorCount.Text = "Кол-во повторов";
            // 
            // numErrorCount
            // 
            this.numErrorCount.Location = new System.Drawing.Point(323, 102);
            this.numErrorCount.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numErrorCount.Name = "numErrorCount";
            this.numErrorCount.Size = new System.Drawing.Size(64, 20);
            this.numErrorCount.TabIndex = 11;
            this.numErrorCount.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // cbAutoReWrite
            // 
            this.cbAutoReWrite.AutoSize = true;
            this.cbAutoReWrite.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbAutoReWrite.Location = new System.Drawing.Point(237, 83);
            this.cbAutoReWrite.Name = "cbAutoReWrite";
            this.cbAutoReWrite.Size = new System.Drawing.Size(150, 17);
            this.cbAutoReWrite.TabIndex = 10;
            this.cbAutoReWrite.Text = "Авто повтор при ошибке";
            this.cbAutoReWrite.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(360, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "сек.";
            // 
            // nudTimeout
            // 
            this.nudTimeout.Location = new System.Drawing.Point(317, 34);
            this.nudTimeout.Name = "nudTimeout";
            this.nudTimeout.Size = new System.Drawing.Size(44, 20);
            this.nudTimeout.TabIndex = 8;
            this.nudTimeout.ValueChanged += new System.EventHandler(this.nudTimeout_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(170, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(140, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Таймаут ожидания ответа";
            // 
            // tbNumBadBlock
            // 
            this.tbNumBadBlock.Location = new System.Drawing.Point(146, 82);
            this.tbNumBadBlock.Name = "tbNumBadBlock";
            this.tbNumBadBlock.Size = new System.Drawing.Size(56, 20);
            this.tbNumBadBlock.TabIndex = 6;
            // 
            // bContinue
            // 
            this.bContinue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bContinue.Location = new System.Drawing.Point(7, 80);
            this.bContinue.Name = "bContinue";
            this.bContinue.Size = new System.Drawing.Size(133, 23);
            this.bContinue.TabIndex = 5;
            this.bContinue.Text = "Продолжить с блока";
            this.bContinue.UseVisualStyleBackColor = true;
            this.bContinue.Click += new System.EventHandler(this.bContinue_Click);
            // 
            // bExit
            // 
            this.bExit.Location = new System.Drawing.Point(296, 273);
            this.bExit.Name = "bExit";
            this.bExit.Size = new System.Drawing.Size(109, 23);
            this.bExit.TabIndex = 3;
            this.bExit.Text = "Выйти из лоадера";
            this.bExit.UseVisualStyleBackColor = true;
            this.bExit.Click += new System.EventHandler(this.bExit_Click);
            // 
            // lPhone
            // 
            this.lPhone.AutoSize = true;
            this.lPhone.Location = new System.Drawing.Point(226, 33);
            this.lPhone.Name = "lPhone";
            this.lPhone.Size = new System.Drawing.Size(96, 13);
            this.lPhone.TabIndex = 4;
            this.lPhone.Text = "Номер телефона:";
            // 
            // tbPhone
            // 
            this.tbPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbPhone.Location = new System.Drawing.Point(229, 49);
            this.tbPhone.Mask = "8(999) 000-00-00";
            this.tbPhone.Name = "tbPhone";
            this.tbPhone.Size = new System.Drawing.Size(108, 21);
            this.tbPhone.TabIndex = 5;
            this.tbPhone.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // bConnect
            // 
            this.bConnect.Location = new System.Drawing.Point(343, 49);
            this.bConnect.Name = "bConnect";
            this.bConnect.Size = new System.Drawing.Size(62, 23);
            this.bConnect.TabIndex = 6;
            this.bConnect.Text = "Набрать";
            this.bConnect.UseVisualStyleBackColor = true;
            this.bConnect.Click += new System.EventHandler(this.bConnect_Click);
            // 
            // tbLoaderVer
            // 
            this.tbLoaderVer.Location = new System.Drawing.Point(12, 62);
            this.tbLoaderVer.MaxLength = 25;
            this.tbLoaderVer.Name = "tbLoaderVer";
            this.tbLoaderVer.ReadOnly = true;
            this.tbLoaderVer.Size = new System.Drawing.Size(208, 20);
            this.tbLoaderVer.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Версия ПО загрузчика";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Версия ПО";
            // 
            // tbSoftVer
            // 
            this.tbSoftVer.Location = new System.Drawing.Point(12, 23);
            this.tbSoftVer.MaxLength = 25;
            this.tbSoftVer.Name = "tbSoftVer";
            this.tbSoftVer.ReadOnly = true;
            this.tbSoftVer.Size = new System.Drawing.Size(208, 20);
            this.tbSoftVer.TabIndex = 7;
            // 
            // lStatus
            // 
            this.lStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lStatus.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lStatus.Location = new System.Drawing.Point(229, 75);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(176, 36);
            this.lStatus.TabIndex = 9;
            this.lStatus.Text = "Не соединено";
            // 
            // bLoader
            // 
            this.bLoader.Location = new System.Drawing.Point(12, 88);
            this.bLoader.Name = "bLoader";
            this.bLoader.Size = new System.Drawing.Size(166, 23);
            this.bLoader.TabIndex = 10;
            this.bLoader.Text = "Перейти в загрузчик";
            this.bLoader.UseVisualStyleBackColor = true;
            this.bLoader.Click += new System.EventHandler(this.bLoader_Click);
            // 
            // cbCanal
            // 
            this.cbCanal.AutoSize = true;
            this.cbCanal.Location = new System.Drawing.Point(229, 12);
            this.cbCanal.Name = "cbCanal";
            this.cbCanal.Size = new System.Drawing.Size(96, 17);
            this.cbCanal.TabIndex = 11;
            this.cbCanal.Text = "Канал открыт";
            this.cbCanal.UseVisualStyleBackColor = true;
            this.cbCanal.CheckedChanged += new System.EventHandler(this.cbCanal_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFirmware});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(417, 24);
            this.menuStrip1.TabIndex = 12;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // mFirmware
            // 
            this.mFirmware.Name = "mFirmware";
            this.mFirmware.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mFirmware.ShowShortcutKeys = false;
            this.mFirmware.Size = new System.Drawing.Size(125, 20);
            this.mFirmware.Text = "toolStripMenuItem1";
            this.mFirmware.Click += new System.EventHandler(this.bFirmware_Click);
            // 
            // cbBlockSize
            // 
            this.cbBlockSize.FormattingEnabled = true;
            this.cbBlockSize.Items.AddRange(new object[] {
            "32",
            "64",
            "128"});
            this.cbBlockSize.Location = new System.Drawing.Point(319, 9);
            this.cbBlockSize.Name = "cbBlockSize";
            this.cbBlockSize.Size = new System.Drawing.Size(65, 21);
            this.cbBlockSize.TabIndex = 14;
            // 
            // lBlockSize
            // 
            this.lBlockSize.AutoSize = true;
            this.lBlockSize.Location = new System.Drawing.Point(230, 12);
            this.lBlockSize.Name = "lBlockSize";
            this.lBlockSize.Size = new System.Drawing.Size(79, 13);
            this.lBlockSize.TabIndex = 15;
            this.lBlockSize.Text = "Размер блока";
            // 
            // BootLoaderTLT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 302);
            this.Controls.Add(this.cbCanal);
            this.Controls.Add(this.bLoader);
            this.Controls.Add(this.lStatus);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbSoftVer);
            this.Controls.Add(this.bConnect);
            this.Controls.Add(this.tbPhone);
            this.Controls.Add(this.lPhone);
            this.Controls.Add(this.bExit);
            this.Controls.Add(this.gbFirmware);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbLoaderVer);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BootLoaderTLT";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BootLoaderTLT";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BootLoaderTLT_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BootLoaderTLT_FormClosed);
            this.Load += new System.EventHandler(this.BootLoader_Load);
            this.LocationChanged += new System.EventHandler(this.BootLoaderTLT_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.BootLoaderTLT_LocationChanged);
            this.gbFirmware.ResumeLayout(false);
            this.gbFirmware.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numErrorCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.CheckBox cbUART;
        private System.Windows.Forms.TextBox tbBenFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bOpenFile;
        private System.Windows.Forms.Button bFirmware;
        private System.Windows.Forms.ProgressBar pbFirmware;
        private System.Windows.Forms.GroupBox gbFirmware;
        private System.Windows.Forms.Button bExit;
        private System.Windows.Forms.Label lPhone;
        private System.Windows.Forms.MaskedTextBox tbPhone;
        private System.Windows.Forms.Button bConnect;
        private System.Windows.Forms.TextBox tbLoaderVer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbSoftVer;
        private System.Windows.Forms.Label lStatus;
        private System.Windows.Forms.Button bLoader;
        private System.Windows.Forms.CheckBox cbCanal;
        private System.Windows.Forms.TextBox tbNumBadBlock;
        private System.Windows.Forms.Button bContinue;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudTimeout;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mFirmware;
        private System.Windows.Forms.Label lErrorCount;
        private System.Windows.Forms.NumericUpDown numErrorCount;
        private System.Windows.Forms.CheckBox cbAutoReWrite;
        private System.Windows.Forms.Label lIndic;
        private System.Windows.Forms.Label lBlockSize;
        private System.Windows.Forms.ComboBox cbBlockSize;
    }
}

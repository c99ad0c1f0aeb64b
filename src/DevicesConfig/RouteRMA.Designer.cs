using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DevicesConfig
{
    partial class RouteRMA
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private IContainer components = null;
        public DataGridView Devices;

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
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.Devices = new System.Windows.Forms.DataGridView();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RetrCount = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bRead = new System.Windows.Forms.Button();
            this.bWrite = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Devices)).BeginInit();
            this.SuspendLayout();
            // 
            // Devices
            // 
            this.Devices.AllowUserToAddRows = false;
            this.Devices.AllowUserToDeleteRows = false;
            this.Devices.AllowUserToOrderColumns = true;
            this.Devices.AllowUserToResizeColumns = false;
            this.Devices.AllowUserToResizeRows = false;
            this.Devices.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left)));
            this.Devices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Devices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {this.Id});
            this.Devices.Location = new System.Drawing.Point(6, 31);
            this.Devices.Name = "Devices";
            this.Devices.RowHeadersVisible = false;
            this.Devices.Size = new System.Drawing.Size(143, 247);
            this.Devices.TabIndex = 6;
            this.Devices.CellValueChanged += Devices_CellValueChanged;
            // 
            // Id
            // 
            this.Id.Frozen = true;
            this.Id.HeaderText = "Id устройства (0-65534)";
            this.Id.MaxInputLength = 5;
            this.Id.Name = "Id";
            this.Id.Width = 150;
            // 
            // RetrCount
            // 
            this.RetrCount.AsciiOnly = true;
            this.RetrCount.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.RetrCount.Location = new System.Drawing.Point(105, 4);
            this.RetrCount.Mask = "00";
            this.RetrCount.Name = "RetrCount";
            this.RetrCount.PromptChar = ' ';
            this.RetrCount.Size = new System.Drawing.Size(45, 21);
            this.RetrCount.TabIndex = 5;
            this.RetrCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RetrCount.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.RetrCount.KeyPress += RetrCount_KeyPress;
            this.RetrCount.Validated += RetrCount_Validated;
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Длина канала";
            this.label2.UseMnemonic = false;
            // 
            // bRead
            // 
            this.bRead.Location = new System.Drawing.Point(4, 284);
            this.bRead.Name = "bRead";
            this.bRead.Size = new System.Drawing.Size(70, 23);
            this.bRead.TabIndex = 24;
            this.bRead.Text = "Чтение";
            this.bRead.UseVisualStyleBackColor = true;
            this.bRead.Click += bRead_Click;
            // 
            // bWrite
            // 
            this.bWrite.Location = new System.Drawing.Point(80, 284);
            this.bWrite.Name = "bWrite";
            this.bWrite.Size = new System.Drawing.Size(70, 23);
            this.bWrite.TabIndex = 25;
            this.bWrite.Text = "Запись";
            this.bWrite.UseVisualStyleBackColor = true;
            this.bWrite.Click += bWrite_Click;
            // 
            // RouteRMA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(154, 308);
            this.Controls.Add(this.bWrite);
            this.Controls.Add(this.bRead);
            this.Controls.Add(this.Devices);
            this.Controls.Add(this.RetrCount);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RouteRMA";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Сквозной канал";
            ((System.ComponentModel.ISupportInitialize)(this.Devices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DataGridViewTextBoxColumn Id;
        private MaskedTextBox RetrCount;
        private Label label2;
        private Button bRead;
        private Button bWrite;
    }
}

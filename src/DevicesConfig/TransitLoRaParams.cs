using System;
using System.Linq;
using System.Windows.Forms;

namespace DevicesConfig
{
    /// <summary>
    /// Edits the settings of transit through a LoRa server: the bytes put before the command, as
    /// hex text. The settings are changed only on OK.
    /// </summary>
    public partial class TransitLoRaParams : Form
    {
        private readonly TransitSetsLoRa settings;

        public TransitLoRaParams(TransitSetsLoRa settings)
        {
            InitializeComponent();
            this.settings = settings;
            tbStartBytes.Text = DeviceWork.BytesToHexString(settings.StartBytes, ' ');
        }

        private void tbStartBytes_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && e.KeyChar != ' ' && !Uri.IsHexDigit(e.KeyChar))
                e.Handled = true;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Spaces only separate bytes; each byte needs both of its digits.
            string hex = new string(tbStartBytes.Text.Where(c => !char.IsWhiteSpace(c)).ToArray());
            if (!hex.All(Uri.IsHexDigit) || hex.Length % 2 != 0)
            {
                MessageBox.Show("Введите байты шестнадцатеричными цифрами, по две цифры на байт.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbStartBytes.Focus();
                return;
            }
            settings.StartBytes = DeviceWork.HexStringToBytes(hex);
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lStartBytes = new System.Windows.Forms.Label();
            this.tbStartBytes = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lStartBytes
            // 
            this.lStartBytes.AutoSize = true;
            this.lStartBytes.Location = new System.Drawing.Point(12, 9);
            this.lStartBytes.Name = "lStartBytes";
            this.lStartBytes.Size = new System.Drawing.Size(260, 13);
            this.lStartBytes.TabIndex = 0;
            this.lStartBytes.Text = "Байты перед командой (Hex, через пробел):";
            // 
            // tbStartBytes
            // 
            this.tbStartBytes.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbStartBytes.Location = new System.Drawing.Point(12, 27);
            this.tbStartBytes.Name = "tbStartBytes";
            this.tbStartBytes.Size = new System.Drawing.Size(330, 20);
            this.tbStartBytes.TabIndex = 1;
            this.tbStartBytes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbStartBytes_KeyPress);
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(186, 58);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 2;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(267, 58);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // TransitLoRaParams
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(354, 93);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.tbStartBytes);
            this.Controls.Add(this.lStartBytes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TransitLoRaParams";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Параметры транзита через сервер LoRa";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lStartBytes;
        private System.Windows.Forms.TextBox tbStartBytes;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
    }
}

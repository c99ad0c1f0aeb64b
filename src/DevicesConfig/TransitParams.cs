/*
 * Dialog that copies a TransitSettings object into its controls, clamping each number into its
 * box's range, and writes every value back into that same object only when OK is clicked. The baud
 * list comes from DeviceWork's rate codes and the protocol list from ProtokolType's values, so a
 * list position maps back to a code or enum value. The caller reads the edits from the object it
 * passed in.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DevicesConfig
{
    /// <summary>
    /// Edits the settings of transit through a registrar (the header PrepareToTransit puts
    /// before a command). The settings are changed only on OK.
    /// </summary>
    public partial class TransitParams : Form
    {
        /// <summary>
        /// Changed only in bOK_Click, so the caller sees the edits through its own reference.
        /// </summary>
        private readonly TransitSettings settings;
        /// <summary>
        /// All ProtokolType values in declaration order; cbProtocol gets its items in the same
        /// order, so an item index is also an index into this array.
        /// </summary>
        private readonly ProtokolType[] protocols = (ProtokolType[])Enum.GetValues(typeof(ProtokolType));

        public TransitParams(TransitSettings settings)
        {
            InitializeComponent();
            this.settings = settings;

            // Baud codes run from 0 while GetBaudRateID gives the code back; past the last rate
            // GetBaudRate falls back to a rate of a lower code.
            for (byte code = 0; code < byte.MaxValue && DeviceWork.GetBaudRateID(DeviceWork.GetBaudRate(code)) == code; code++)
                cbBaudRate.Items.Add(DeviceWork.GetBaudRate(code));
            // The Variable protocol is shown as "BIN/ASCII", as in the command editor.
            foreach (ProtokolType p in protocols)
                cbProtocol.Items.Add(p == ProtokolType.Variable ? "BIN/ASCII" : p.ToString());

            // Assigning a value outside Minimum..Maximum to a NumericUpDown throws, so each stored
            // value is clamped first.
            SetValue(numTranslatorId, settings.TranslatorId);
            SetValue(numChannel, settings.Channel);
            // If no list item equals this rate, nothing is selected and bOK_Click then leaves
            // BaudRate unchanged.
            cbBaudRate.SelectedItem = DeviceWork.GetBaudRate(settings.BaudRate);
            SetValue(numInterBite, settings.InterBite);
            SetValue(numFormat, settings.Format);
            SetValue(numTimeout, settings.Timeout);
            // An unknown protocol gives IndexOf -1, so the first item is selected instead.
            cbProtocol.SelectedIndex = Math.Max(0, Array.IndexOf(protocols, settings.Protocol));
        }

        /// <summary>
        /// A stored InterBite of 40 shows as 31, the box's Maximum.
        /// </summary>
        private static void SetValue(NumericUpDown box, decimal value)
        {
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // These casts cannot overflow, because no box's Maximum is above 255.
            settings.TranslatorId = (byte)numTranslatorId.Value;
            settings.Channel = (byte)numChannel.Value;
            if (cbBaudRate.SelectedItem != null)
                settings.BaudRate = DeviceWork.GetBaudRateID((int)cbBaudRate.SelectedItem);
            settings.InterBite = (byte)numInterBite.Value;
            settings.Format = (byte)numFormat.Value;
            settings.Timeout = (int)numTimeout.Value;
            // SelectedIndex is never -1 here: the constructor always selects an item and a
            // drop-down list cannot be cleared.
            settings.Protocol = protocols[cbProtocol.SelectedIndex];
            // Closes the modal dialog with OK.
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
            this.lTranslatorId = new System.Windows.Forms.Label();
            this.numTranslatorId = new System.Windows.Forms.NumericUpDown();
            this.lChannel = new System.Windows.Forms.Label();
            this.numChannel = new System.Windows.Forms.NumericUpDown();
            this.lBaudRate = new System.Windows.Forms.Label();
            this.cbBaudRate = new System.Windows.Forms.ComboBox();
            this.lInterBite = new System.Windows.Forms.Label();
            this.numInterBite = new System.Windows.Forms.NumericUpDown();
            this.lFormat = new System.Windows.Forms.Label();
            this.numFormat = new System.Windows.Forms.NumericUpDown();
            this.lTimeout = new System.Windows.Forms.Label();
            this.numTimeout = new System.Windows.Forms.NumericUpDown();
            this.lProtocol = new System.Windows.Forms.Label();
            this.cbProtocol = new System.Windows.Forms.ComboBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numTranslatorId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInterBite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // lTranslatorId
            // 
            this.lTranslatorId.AutoSize = true;
            this.lTranslatorId.Location = new System.Drawing.Point(12, 14);
            this.lTranslatorId.Name = "lTranslatorId";
            this.lTranslatorId.Size = new System.Drawing.Size(108, 13);
            this.lTranslatorId.TabIndex = 0;
            this.lTranslatorId.Text = "Адрес транслятора:";
            // 
            // numTranslatorId
            // 
            this.numTranslatorId.Location = new System.Drawing.Point(150, 12);
            this.numTranslatorId.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numTranslatorId.Name = "numTranslatorId";
            this.numTranslatorId.Size = new System.Drawing.Size(120, 20);
            this.numTranslatorId.TabIndex = 1;
            // 
            // lChannel
            // 
            this.lChannel.AutoSize = true;
            this.lChannel.Location = new System.Drawing.Point(12, 40);
            this.lChannel.Name = "lChannel";
            this.lChannel.Size = new System.Drawing.Size(41, 13);
            this.lChannel.TabIndex = 2;
            this.lChannel.Text = "Канал:";
            // 
            // numChannel
            // 
            this.numChannel.Location = new System.Drawing.Point(150, 38);
            this.numChannel.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numChannel.Name = "numChannel";
            this.numChannel.Size = new System.Drawing.Size(120, 20);
            this.numChannel.TabIndex = 3;
            // 
            // lBaudRate
            // 
            this.lBaudRate.AutoSize = true;
            this.lBaudRate.Location = new System.Drawing.Point(12, 67);
            this.lBaudRate.Name = "lBaudRate";
            this.lBaudRate.Size = new System.Drawing.Size(83, 13);
            this.lBaudRate.TabIndex = 4;
            this.lBaudRate.Text = "Скорость, бод:";
            // 
            // cbBaudRate
            // 
            this.cbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaudRate.Location = new System.Drawing.Point(150, 64);
            this.cbBaudRate.Name = "cbBaudRate";
            this.cbBaudRate.Size = new System.Drawing.Size(120, 21);
            this.cbBaudRate.TabIndex = 5;
            // 
            // lInterBite
            // 
            this.lInterBite.AutoSize = true;
            this.lInterBite.Location = new System.Drawing.Point(12, 94);
            this.lInterBite.Name = "lInterBite";
            this.lInterBite.Size = new System.Drawing.Size(126, 13);
            this.lInterBite.TabIndex = 6;
            this.lInterBite.Text = "Межбайтовый интервал:";
            // 
            // numInterBite
            // 
            // The value goes into bits 2..6 of one header byte, so it is at most 31.
            this.numInterBite.Location = new System.Drawing.Point(150, 92);
            this.numInterBite.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numInterBite.Name = "numInterBite";
            this.numInterBite.Size = new System.Drawing.Size(120, 20);
            this.numInterBite.TabIndex = 7;
            // 
            // lFormat
            // 
            this.lFormat.AutoSize = true;
            this.lFormat.Location = new System.Drawing.Point(12, 120);
            this.lFormat.Name = "lFormat";
            this.lFormat.Size = new System.Drawing.Size(52, 13);
            this.lFormat.TabIndex = 8;
            this.lFormat.Text = "Формат:";
            // 
            // numFormat
            // 
            // The value goes into bits 0..1 of the same header byte, so it is at most 3.
            this.numFormat.Location = new System.Drawing.Point(150, 118);
            this.numFormat.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numFormat.Name = "numFormat";
            this.numFormat.Size = new System.Drawing.Size(120, 20);
            this.numFormat.TabIndex = 9;
            // 
            // lTimeout
            // 
            this.lTimeout.AutoSize = true;
            this.lTimeout.Location = new System.Drawing.Point(12, 146);
            this.lTimeout.Name = "lTimeout";
            this.lTimeout.Size = new System.Drawing.Size(74, 13);
            this.lTimeout.TabIndex = 10;
            this.lTimeout.Text = "Таймаут, мс:";
            // 
            // numTimeout
            // 
            // The registrar receives the timeout in 50 ms steps.
            this.numTimeout.Increment = new decimal(new int[] { 50, 0, 0, 0 });
            this.numTimeout.Location = new System.Drawing.Point(150, 144);
            this.numTimeout.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
            this.numTimeout.Name = "numTimeout";
            this.numTimeout.Size = new System.Drawing.Size(120, 20);
            this.numTimeout.TabIndex = 11;
            // 
            // lProtocol
            // 
            this.lProtocol.AutoSize = true;
            this.lProtocol.Location = new System.Drawing.Point(12, 173);
            this.lProtocol.Name = "lProtocol";
            this.lProtocol.Size = new System.Drawing.Size(60, 13);
            this.lProtocol.TabIndex = 12;
            this.lProtocol.Text = "Протокол:";
            // 
            // cbProtocol
            // 
            this.cbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProtocol.Location = new System.Drawing.Point(150, 170);
            this.cbProtocol.Name = "cbProtocol";
            this.cbProtocol.Size = new System.Drawing.Size(120, 21);
            this.cbProtocol.TabIndex = 13;
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(114, 205);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 14;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(195, 205);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 15;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // TransitParams
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(284, 240);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.cbProtocol);
            this.Controls.Add(this.lProtocol);
            this.Controls.Add(this.numTimeout);
            this.Controls.Add(this.lTimeout);
            this.Controls.Add(this.numFormat);
            this.Controls.Add(this.lFormat);
            this.Controls.Add(this.numInterBite);
            this.Controls.Add(this.lInterBite);
            this.Controls.Add(this.cbBaudRate);
            this.Controls.Add(this.lBaudRate);
            this.Controls.Add(this.numChannel);
            this.Controls.Add(this.lChannel);
            this.Controls.Add(this.numTranslatorId);
            this.Controls.Add(this.lTranslatorId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TransitParams";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Параметры транзита через регистратор";
            ((System.ComponentModel.ISupportInitialize)(this.numTranslatorId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInterBite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lTranslatorId;
        private System.Windows.Forms.NumericUpDown numTranslatorId;
        private System.Windows.Forms.Label lChannel;
        private System.Windows.Forms.NumericUpDown numChannel;
        private System.Windows.Forms.Label lBaudRate;
        private System.Windows.Forms.ComboBox cbBaudRate;
        private System.Windows.Forms.Label lInterBite;
        private System.Windows.Forms.NumericUpDown numInterBite;
        private System.Windows.Forms.Label lFormat;
        private System.Windows.Forms.NumericUpDown numFormat;
        private System.Windows.Forms.Label lTimeout;
        private System.Windows.Forms.NumericUpDown numTimeout;
        private System.Windows.Forms.Label lProtocol;
        private System.Windows.Forms.ComboBox cbProtocol;
        private System.Windows.Forms.Button bOK;
        /// <summary>
        /// Closes the dialog through its DialogResult without touching the settings.
        /// </summary>
        private System.Windows.Forms.Button bCancel;
    }
}

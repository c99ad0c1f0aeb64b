/*
 * Prompts for a hex string. Keystrokes other than hex digits and control keys are dropped, and OK
 * checks the trimmed text again before storing it upper-cased in Password.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DevicesConfig
{
    /// <summary>
    /// Asks for the device password as hex digits. Password holds the entered text after OK and
    /// the given password otherwise.
    /// </summary>
    public partial class PasswordForm : Form
    {
        public string Password { get; private set; }

        public PasswordForm(string password)
        {
            InitializeComponent();
            // A null password is shown and kept as an empty string.
            Password = password ?? "";
            tbPassword.Text = Password;
        }

        private void tbPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !Uri.IsHexDigit(e.KeyChar))
                e.Handled = true;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Pasted text is not filtered by KeyPress, so it is checked here.
            string text = tbPassword.Text.Trim();
            // All is true for an empty string, so an empty entry is accepted.
            if (!text.All(Uri.IsHexDigit))
            {
                MessageBox.Show("Пароль должен содержать только шестнадцатеричные цифры (0-9, A-F).", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbPassword.Focus();
                return;
            }
            // For example, " 0a1b " is stored as "0A1B".
            Password = text.ToUpper();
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
            this.lPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lPassword
            // 
            this.lPassword.AutoSize = true;
            this.lPassword.Location = new System.Drawing.Point(12, 15);
            this.lPassword.Name = "lPassword";
            this.lPassword.Size = new System.Drawing.Size(78, 13);
            this.lPassword.TabIndex = 0;
            this.lPassword.Text = "Пароль (Hex):";
            // 
            // tbPassword
            // 
            this.tbPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbPassword.Location = new System.Drawing.Point(100, 12);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(160, 20);
            this.tbPassword.TabIndex = 1;
            this.tbPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPassword_KeyPress);
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(104, 45);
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
            this.bCancel.Location = new System.Drawing.Point(185, 45);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // PasswordForm
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(272, 80);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Пароль устройства";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The label is internal, so other forms can relabel the prompt when they reuse it for
        /// other hex values.
        /// </summary>
        internal System.Windows.Forms.Label lPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
    }
}

/*
 * Shows a memory dump in a read-only, monospaced hex box filling the window, with a close button
 * in a bottom panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevicesConfig
{
    /// <summary>
    /// Read-only hex view of a memory dump. The caller fills it through hexEditBox.LoadData.
    /// </summary>
    public partial class DumpView : Form
    {
        public DumpView()
        {
            InitializeComponent();
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            // The view is shown modeless, so the button's DialogResult alone would not close it.
            Close();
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
            this.hexEditBox = new HexEdit.HexEditBox();
            this.pBottom = new System.Windows.Forms.Panel();
            this.bClose = new System.Windows.Forms.Button();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // hexEditBox
            // 
            this.hexEditBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hexEditBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hexEditBox.Name = "hexEditBox";
            this.hexEditBox.ReadOnly = true;
            this.hexEditBox.BackColor = System.Drawing.SystemColors.Window;
            this.hexEditBox.TabIndex = 0;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bClose);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(470, 36);
            this.pBottom.TabIndex = 1;
            // 
            // bClose
            // 
            this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bClose.Location = new System.Drawing.Point(383, 7);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 0;
            this.bClose.Text = "Закрыть";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // DumpView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bClose;
            this.ClientSize = new System.Drawing.Size(470, 400);
            this.Controls.Add(this.hexEditBox);
            this.Controls.Add(this.pBottom);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "DumpView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Просмотр дампа";
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Public, so the code that opens the view can call LoadData on it before showing it.
        /// </summary>
        public HexEdit.HexEditBox hexEditBox;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Button bClose;
    }
}

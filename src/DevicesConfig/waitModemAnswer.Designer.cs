namespace DevicesConfig
{
    partial class WaitModemAnswer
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
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.bCancel = new System.Windows.Forms.Button();
            this.lStatus = new System.Windows.Forms.Label();
            this.bckgrnd = new System.ComponentModel.BackgroundWorker();
            this.lAnswer = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tmr
            // 
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(68, 38);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 0;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // lStatus
            // 
            this.lStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lStatus.Location = new System.Drawing.Point(12, 1);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(186, 18);
            this.lStatus.TabIndex = 1;
            this.lStatus.Text = "Ожидание";
            this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bckgrnd
            // 
            this.bckgrnd.WorkerReportsProgress = true;
            this.bckgrnd.WorkerSupportsCancellation = true;
            this.bckgrnd.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgrnd_DoWork);
            this.bckgrnd.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgrnd_ProgressChanged);
            this.bckgrnd.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgrnd_RunWorkerCompleted);
            // 
            // lAnswer
            // 
            this.lAnswer.Location = new System.Drawing.Point(3, 22);
            this.lAnswer.Name = "lAnswer";
            this.lAnswer.Size = new System.Drawing.Size(205, 13);
            this.lAnswer.TabIndex = 2;
            this.lAnswer.Text = "...";
            this.lAnswer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitModemAnswer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(210, 64);
            this.Controls.Add(this.lAnswer);
            this.Controls.Add(this.lStatus);
            this.Controls.Add(this.bCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitModemAnswer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ожидание соединения...";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WaitModemAnswer_FormClosing);
            this.Load += new System.EventHandler(this.WaitModemAnswer_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Timer tmr;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Label lStatus;
        private System.ComponentModel.BackgroundWorker bckgrnd;
        private System.Windows.Forms.Label lAnswer;
    }
}

/*
 * Shows a modal wait window whose height, progress bar and Cancel button are set by the
 * constructor. When the window is shown, a stopwatch and a 100 ms timer start. Each tick fills the
 * bar from the elapsed time and, once the given seconds have passed, closes the window with
 * DialogResult.OK, while the Cancel button closes it with DialogResult.Cancel. Status changes and
 * close requests from other threads are posted to the window's thread with BeginInvoke, and a
 * close that comes before the handle exists is kept in a flag that the Shown handler honours.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DevicesConfig
{
    /// <summary>
    /// Modal wait window with a status line and an optional progress bar that fills over the
    /// given number of seconds; the window closes itself when the time is up. With 0 seconds or
    /// less it has no time limit and the bar runs as a marquee until the caller closes it.
    /// ChangeStatus and Close may be called from any thread, because the window may be shown on
    /// a thread of its own.
    /// </summary>
    public partial class WaitForm : Form
    {
        private readonly int seconds;
        private readonly Stopwatch elapsed = new Stopwatch();
        /// <summary>
        /// Written by Close on the caller's thread and read by WaitForm_Shown on the window's
        /// thread, hence volatile.
        /// </summary>
        private volatile bool closeRequested;

        public WaitForm(int seconds, bool showProgress, bool canCancel)
        {
            InitializeComponent();
            this.seconds = seconds;
            pbWait.Visible = showProgress;
            if (seconds <= 0)
                pbWait.Style = ProgressBarStyle.Marquee;
            bCancel.Visible = canCancel;
            if (canCancel)
                CancelButton = bCancel;
            // The window shrinks by the rows that are hidden.
            int height = lStatus.Bottom + 8;
            if (showProgress)
            {
                pbWait.Top = height;
                height = pbWait.Bottom + 8;
            }
            if (canCancel)
            {
                bCancel.Top = height;
                height = bCancel.Bottom + 8;
            }
            ClientSize = new Size(ClientSize.Width, height);
        }

        /// <summary>Shows the text in the status line; safe from any thread.</summary>
        public void ChangeStatus(string text)
        {
            if (IsDisposed) return;
            // Before the handle exists there is nothing to marshal to, so the text is set directly
            // and shows up once the window appears.
            if (IsHandleCreated && InvokeRequired)
            {
                // BeginInvoke does not wait for the window's thread; if the handle has gone in the
                // meantime it throws InvalidOperationException and the update is dropped.
                try { BeginInvoke(new Action<string>(ChangeStatus), text); }
                catch (InvalidOperationException) { }
                return;
            }
            lStatus.Text = text;
        }

        /// <summary>
        /// Closes the window from any thread. A close asked before the window appears closes it
        /// as soon as it is shown.
        /// </summary>
        public new void Close()
        {
            if (IsDisposed) return;
            if (!IsHandleCreated)
            {
                closeRequested = true;
                return;
            }
            if (InvokeRequired)
            {
                try { BeginInvoke(new MethodInvoker(base.Close)); }
                catch (InvalidOperationException) { }
                return;
            }
            base.Close();
        }

        private void WaitForm_Shown(object sender, EventArgs e)
        {
            if (closeRequested)
            {
                base.Close();
                return;
            }
            // Time is counted from the moment the window appears, not from when it was
            // constructed.
            elapsed.Start();
            tmr.Start();
        }

        private void tmr_Tick(object sender, EventArgs e)
        {
            if (seconds <= 0) return;
            long total = seconds * 1000L;
            long ms = elapsed.ElapsedMilliseconds;
            // Maximum is 1000, so with 5 seconds and 2500 ms elapsed the value is 2500 * 1000 /
            // 5000 = 500; Min keeps a late tick from going past Maximum.
            pbWait.Value = (int)Math.Min(pbWait.Maximum, ms * pbWait.Maximum / total);
            if (ms >= total)
            {
                tmr.Stop();
                DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        private void WaitForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the timer whichever way the window closed, so no tick runs on a closed window.
            tmr.Stop();
            elapsed.Stop();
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
            this.components = new System.ComponentModel.Container();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.lStatus = new System.Windows.Forms.Label();
            this.pbWait = new System.Windows.Forms.ProgressBar();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tmr
            // 
            this.tmr.Interval = 100;
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // lStatus
            // 
            this.lStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lStatus.Location = new System.Drawing.Point(12, 9);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(316, 40);
            this.lStatus.TabIndex = 0;
            this.lStatus.Text = "Подождите...";
            this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbWait
            // 
            this.pbWait.Location = new System.Drawing.Point(12, 57);
            this.pbWait.Maximum = 1000;
            this.pbWait.MarqueeAnimationSpeed = 30;
            this.pbWait.Name = "pbWait";
            this.pbWait.Size = new System.Drawing.Size(316, 20);
            this.pbWait.TabIndex = 1;
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(132, 85);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // WaitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 116);
            this.ControlBox = false;
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.pbWait);
            this.Controls.Add(this.lStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ожидание";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.WaitForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WaitForm_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Timer tmr;
        private System.Windows.Forms.Label lStatus;
        private System.Windows.Forms.ProgressBar pbWait;
        private System.Windows.Forms.Button bCancel;
    }
}

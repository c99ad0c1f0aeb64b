using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevicesConfig.GSM_ASUNO
{
    /// <summary>
    /// Small dialog that edits the time of a switch point. ResultValue is DateTime.MinValue when the
    /// dialog is cancelled.
    /// </summary>
    internal class DateTimeEdit : Form
    {
        private DateTimePicker dtpValue;

        public DateTime ResultValue { get; private set; }

        public DateTimeEdit(DateTime value)
        {
            ResultValue = DateTime.MinValue;
            Text = "Время";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ClientSize = new Size(180, 70);

            dtpValue = new DateTimePicker();
            dtpValue.Format = DateTimePickerFormat.Custom;
            dtpValue.CustomFormat = "HH:mm";
            dtpValue.ShowUpDown = true;
            dtpValue.Location = new Point(10, 10);
            dtpValue.Width = 160;
            // The picker cannot hold dates before 1753 and the points keep only the time of day,
            // so the time is edited on today's date.
            dtpValue.Value = DateTime.Today + value.TimeOfDay;

            Button bOk = new Button();
            bOk.Text = "OK";
            bOk.Location = new Point(10, 40);
            bOk.Width = 75;
            bOk.DialogResult = DialogResult.OK;
            bOk.Click += delegate { ResultValue = dtpValue.Value; };

            Button bCancel = new Button();
            bCancel.Text = "Отмена";
            bCancel.Location = new Point(95, 40);
            bCancel.Width = 75;
            bCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { dtpValue, bOk, bCancel });
            AcceptButton = bOk;
            CancelButton = bCancel;
        }
    }
}

/*
 * Builds a fixed-size modal dialog that shows a status value twice: as an eight-digit hexadecimal
 * caption and as one check box per bit, laid out in two columns of sixteen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevicesConfig.GSMRegistrar
{
    /// <summary>
    /// Shows the 32 bits of a status word as check boxes; with readOnly they cannot be changed.
    /// </summary>
    class StatusForm : Form
    {
        public StatusForm(Status status, bool readOnly)
        {
            Text = "Статус: " + ((uint)status).ToString("X8");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 400);

            for (int i = 0; i < 32; i++)
            {
                CheckBox cb = new CheckBox();
                cb.Text = "Бит " + i.ToString();
                // A bit is shown checked when masking the value with 1u << i leaves a non-zero
                // result; for example, status 0x00000005 checks bits 0 and 2.
                cb.Checked = ((uint)status & (1u << i)) != 0;
                // With AutoCheck off, clicks do not toggle the box, so the display keeps the value
                // as it was passed in.
                cb.AutoCheck = !readOnly;
                // Bits 0–15 fill the left column and bits 16–31 the right, 22 pixels apart; bit 17
                // lands at (135, 32).
                cb.Location = new Point(10 + (i / 16) * 125, 10 + (i % 16) * 22);
                cb.Size = new Size(115, 20);
                Controls.Add(cb);
            }

            Button bClose = new Button();
            bClose.Text = "Закрыть";
            bClose.Location = new Point(175, 368);
            bClose.DialogResult = DialogResult.Cancel;
            Controls.Add(bClose);
            CancelButton = bClose;
        }
    }
}

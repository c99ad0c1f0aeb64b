/*
 * Edits four place parameters held in a GeoSettings object: latitude, longitude, time zone and
 * twilight angle. The constructor builds one label and spin box row per value through AddRow, each
 * seeded from the object and held within a fixed range. The OK click handler copies the spin box
 * values back into that same object before the dialog closes with OK. Cancel closes without
 * touching it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevicesConfig.GSM_ASUNO
{
    /// <summary>
    /// Dialog of the place used to fill the lighting points. OK writes the values back into the
    /// GeoSettings passed in; Cancel leaves it unchanged.
    /// </summary>
    internal class FLightingSettings : Form
    {
        /// <summary>
        /// Held by reference to the caller's object, so the assignments in bOk_Click are what the
        /// caller sees after an OK result.
        /// </summary>
        private readonly GeoSettings _geo;
        private NumericUpDown numLatitude;
        private NumericUpDown numLongitude;
        private NumericUpDown numZone;
        private NumericUpDown numTwilight;

        public FLightingSettings(GeoSettings geo)
        {
            _geo = geo;
            Text = "Параметры заполнения точек освещения";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 160);

            numLatitude = AddRow(0, "Широта, град.", -90, 90, 2, (decimal)geo.Latitude);
            numLongitude = AddRow(1, "Долгота, град.", -180, 180, 2, (decimal)geo.Longitude);
            numZone = AddRow(2, "Часовой пояс, ч", -12, 14, 0, geo.Zone);
            numTwilight = AddRow(3, "Угол сумерек, град.", -18, 0, 0, geo.TwilightCorner);

            Button bOk = new Button();
            bOk.Text = "OK";
            bOk.Location = new Point(130, 125);
            bOk.DialogResult = DialogResult.OK;
            bOk.Click += bOk_Click;

            Button bCancel = new Button();
            bCancel.Text = "Отмена";
            bCancel.Location = new Point(215, 125);
            bCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { bOk, bCancel });
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Puts a label and a spin box on the given row, with rows 28 pixels apart; a spin box with
        /// decimal places steps by 0.01, otherwise by 1.
        /// </summary>
        private NumericUpDown AddRow(int row, string text, int min, int max, int decimals, decimal value)
        {
            Label l = new Label();
            l.Text = text;
            l.AutoSize = true;
            l.Location = new Point(10, 14 + row * 28);
            NumericUpDown n = new NumericUpDown();
            n.Minimum = min;
            n.Maximum = max;
            n.DecimalPlaces = decimals;
            n.Increment = decimals > 0 ? 0.01m : 1;
            n.Location = new Point(160, 10 + row * 28);
            n.Width = 130;
            // Clamped first because NumericUpDown throws when Value falls outside
            // Minimum..Maximum; for example, a stored zone of 20 shows as 14 and is written back
            // as 14 on OK.
            n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, value));
            Controls.AddRange(new Control[] { l, n });
            return n;
        }

        /// <summary>
        /// Runs on OK or Enter, since AcceptButton is bOk; Cancel and Escape skip it.
        /// </summary>
        private void bOk_Click(object sender, EventArgs e)
        {
            _geo.Latitude = (float)numLatitude.Value;
            _geo.Longitude = (float)numLongitude.Value;
            // The zone range −12..14 and twilight range −18..0 both fit in sbyte, and with zero
            // decimal places the values are whole numbers.
            _geo.Zone = (sbyte)numZone.Value;
            _geo.TwilightCorner = (sbyte)numTwilight.Value;
        }
    }
}

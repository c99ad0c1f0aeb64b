/*
 * Edits a routing list of 16-bit device ids in a grid, reads it from the device and writes it
 * back. The Route property converts between the grid rows and a byte buffer of low/high byte
 * pairs, and the constructor and the read and write handlers go through it. The count box and the
 * cell handler keep the number of rows and each id within range. The write handler builds a frame
 * from the command code, the password bytes, a length/count header, the route and a final check
 * byte.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DevicesConfig
{
    partial class RouteRMA : DeviceForm
    {
        private const byte CodeR = 25;
        private const byte CodeW = 26;
        private const string NoError = "Команда выполнена";
        private const string ErrNoAnsw = "Устройство не отвечает";
        private const string ErrNoRead = "Не удалось считать данные";
        private const string ErrNoWrite = "Не удалось записать данные";
        private const string ErrNoData = "Получены некорректные данные";
        private readonly byte[] Pass;

        /// <summary>
        /// Getter packs each row's id as two bytes, low byte first. For example, rows 5 and 300
        /// give {5,0,44,1}.
        /// </summary>
        private byte[] Route
        {
            get
            {
                var ret = new byte[Devices.Rows.Count*2];
                var count = 0;
                foreach (DataGridViewRow row in Devices.Rows)
                {
                    ret[count++] = (byte) Convert.ToUInt16(row.Cells[0].Value);
                    ret[count++] = (byte) (Convert.ToUInt16(row.Cells[0].Value)>>8);
                }
                return ret;
            }
            set
            {
                // An odd trailing byte is dropped, because only whole pairs become rows.
                var del = value.Length/2;
                RetrCount.Text = del.ToString();
                Devices.Rows.Clear();
                if (del < 1)
                    return;
                Devices.Rows.Add(del);
                var count = 0;
                // C# evaluates left to right, so the first count++ reads the low byte and the
                // second reads the high byte. For example, {44,1} gives 44 + 256 = 300.
                foreach (DataGridViewRow row in Devices.Rows)
                    row.Cells[0].Value =
                        (int)(value[count++] + (value[count++] << 8));
            }
        }

        public RouteRMA(byte[] Data)
        {
            InitializeComponent();
            // A blank password leaves the form open for reading only, with the write button
            // disabled.
            if (MainForm.Password.Trim() == "")
            {
                bWrite.Enabled = false;
                MessageBox.Show(@"Пароль не задан. Только чтение.");
            }
            Pass = DeviceWork.HexStringToBytes(MainForm.Password);
            // Data[0] is the declared row count, and the payload after it may hold at most that
            // many pairs. Otherwise the grid is left empty and an error status is shown.
            if (Data.Length == 0 || Data[0]*2 < Data.Length-1)
            {
                MainForm.ChangeStatus(ErrNoData, StatusType.Error);
                return;
            }
            var cut = new byte[Data.Length-1];
            Array.Copy(Data, 1, cut, 0, cut.Length);
            Route = cut;
        }

        private void RetrCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                Devices.Focus();
        }

        /// <summary>
        /// Grows or shrinks the grid to the typed count. The mask "00" limits this to 0–99, and an
        /// empty box means zero rows.
        /// </summary>
        private void RetrCount_Validated(object sender, EventArgs e)
        {
            ushort del = 0;
            if (RetrCount.Text != "")
                del = ushort.Parse(RetrCount.Text);
            if (Devices.RowCount < del)
            {
                while (Devices.RowCount < del)
                    Devices.Rows.Add();
                return;
            }
            if (Devices.RowCount > del)
            {
                while (Devices.RowCount > del)
                    Devices.Rows.RemoveAt(Devices.RowCount - 1);
            }
        }

        /// <summary>
        /// Checks the current cell rather than the cell in e. Anything that is not a number from 0
        /// to 65534 becomes 0.
        /// </summary>
        private void Devices_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (Devices.CurrentCell == null || Devices.Rows.Count == 0)
                return;
            ushort val = 0;
            if (Devices.CurrentCell.Value == null ||
                !ushort.TryParse(Devices.CurrentCell.Value.ToString(), out val) || val > 65534)
                Devices.CurrentCell.Value = 0;
        }

        private void bRead_Click(object sender, EventArgs e)
        {
            if (!WriteCommand(new byte[] {CodeR}))
            {
                MainForm.ChangeStatus(ErrNoAnsw, StatusType.Error);
                return;
            }
            byte[] Data;
            if (ReadAnswer(out Data) != 0)
            {
                MainForm.ChangeStatus(ErrNoRead, StatusType.Error);
                return;
            }
            // Byte 1 is the row count. The route starts at byte 2, and the final byte is left out
            // of the copy.
            if (Data[1]*2 < Data.Length - 3)
            {
                MainForm.ChangeStatus(ErrNoData, StatusType.Error);
                return;
            }
            var cut = new byte[Data.Length-3];
            Array.Copy(Data, 2, cut, 0, cut.Length);
            Route = cut;
            MainForm.ChangeStatus(NoError, StatusType.Ok);
        }

        private void bWrite_Click(object sender, EventArgs e)
        {
            uint did = 0;
            var device = MainForm.DDreceive;
            // Assembles the current device address from DDreceive, least significant byte first.
            for (var i = 0; i < device.Length; i++)
                did += (uint) device[i] << i*8;

            var dSettings = new DeviceWork.DeviceSettings {DeviceID = did};
            // The route must start with the current device's own id, or nothing is sent.
            if (Devices.Rows.Count == 0 || Convert.ToUInt16(Devices.Rows[0].Cells[0].Value) != dSettings.DeviceID)
            {
                MessageBox.Show(string.Format("Значение первого id не совпадает с адресом текущего устройства ({0})",
                    dSettings.DeviceID));
                return;
            }
            var cut = Route;
            // Prefixes the route with a length byte and the row count. For example, two rows give
            // {6,2,5,0,44,1}, where 6 is the four route bytes plus the two header bytes.
            cut =
                new byte[] {(byte) (cut.Length + 2), (byte) Devices.Rows.Count}.Concat(cut)
                    .ToArray();

            // The two extra bytes hold the leading command code and the trailing check byte.
            var data = new byte[Pass.Length + cut.Length + 2];
            var count = 0;
            data[count++] = CodeW;
            Array.Copy(Pass, 0, data, count, Pass.Length);
            count += Pass.Length;
            Array.Copy(cut, 0, data, count, cut.Length);
            // The check byte is the bitwise complement of CS1byte over the header and route only,
            // not the code or the password.
            data[data.Length - 1] = (byte) ~(DeviceWork.CS1byte(cut));
            if (!WriteCommand(data))
            {
                MainForm.ChangeStatus(ErrNoAnsw, StatusType.Error);
                return;
            }
            if (ReadAnswer(out cut) != 0)
            {
                MainForm.ChangeStatus(ErrNoWrite, StatusType.Error);
                return;
            }
            MainForm.ChangeStatus(NoError, StatusType.Ok);
        }
    }
}

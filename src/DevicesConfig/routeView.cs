using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevicesConfig
{
    internal partial class RouteView : DeviceForm
    {
        /// <summary>
        /// Password bytes from the main form. They go right after the command code in write and
        /// delete frames; the read frame carries none.
        /// </summary>
        private byte[] Pass = null;

        #region Характеристики полей класса

        /// <summary>
        /// Код команды чтения маршрута
        /// </summary>
        private const byte CodeR = 0xBB;
        /// <summary>
        /// Код команды записи маршрута
        /// </summary>
        private const byte CodeW = 0xBC;
        /// <summary>
        /// Код команды удаления маршрута
        /// </summary>
        private const byte CodeD = 0xBA;

        /// <summary>
        /// Сопроводительное сообщение об успешном прочтении данных
        /// </summary>
        private const string NoError = "Команда выполнена";
        /// <summary>
        /// Сопроводительное сообщение об ошибке ответа
        /// </summary>
        private const string ErrNoAnsw = "Устройство не отвечает";
        /// <summary>
        /// Сопроводительное сообщение об ошибке чтения данных
        /// </summary>
        private const string ErrNoData = "Получены некорректные данные";
        /// <summary>
        /// Сопроводительное сообщение об ошибке чтения маршрута
        /// </summary>
        private const string ErrNoRouter = "Модем не является маршрутизатором";

        /// <summary>
        /// Indexed by the code ReadAnswer returns, so the order must follow the device's codes. 0
        /// means success and is never shown as an error.
        /// </summary>
        private readonly string[] Errors = new string[] { "Команда выполнена", "Ошибка в команде", "Запись невозможна", "Нет такого модема" };
        #endregion

        #region Функционал

        public RouteView(byte[] Data, out bool isOK)
        {
            InitializeComponent();
            // isOK stays false unless Data has at least 8 bytes and the top bit of Data[7] is set.
            // The length check must come first because Data[7] is read next.
            isOK = false;
            //Если ошибка 
            if (Data.Length < 8)
            {
                MainForm.ChangeStatus(ErrNoData, StatusType.Error);
                return;
            }
            // если тип устройства - не модем 
            if ((Data[7] >> 7) != 1)
            {
                MainForm.ChangeStatus(ErrNoRouter, StatusType.Error);
                return;
            }
            // With a blank password the route can still be read, but writing and deleting are
            // disabled.
            if (MainForm.Password.Trim() == "")
            {
                bWrite.Enabled = bDelete.Enabled = false;
            }
            this.Pass = DeviceWork.HexStringToBytes(MainForm.Password);
            isOK = true;
            InitRoute();
        }

        /// <summary>
        /// Запрет редактирования первой и последней строк
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void Devices_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            TextBox txtDigit = e.Control as TextBox;
            // The first and last rows are the route's end points filled by InitRoute: this
            // device's id and the remote address. Only rows between them can be edited.
            if ((Devices.CurrentCell.RowIndex > 0) && (Devices.CurrentCell.RowIndex < Devices.RowCount - 1))
            {
                txtDigit.ReadOnly = false;
            }
            else
            {
                txtDigit.ReadOnly = true;
            }
        }

        /// <summary>
        /// Проверка значения при окончании редактирования
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void Devices_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if ((Devices.CurrentCell == null) || (Devices.Rows.Count == 0)) return;
            // Clearing a cell removes its row instead of keeping an empty hop.
            if ((Devices.CurrentCell.Value == null) || (Devices.CurrentCell.Value.ToString() == ""))
            {
                mDelete_Click(null, null);
                return;
            }
            ushort id = 0;
            // Ids must fit 0..65534, as the column header says. 65535 and anything that does not
            // parse become 0.
            if ((Devices.CurrentCell.Value == null) || !UInt16.TryParse(Devices.CurrentCell.Value.ToString(), out id) || (id > 65534))
            {
                Devices.CurrentCell.Value = 0;
            }
        }

        /// <summary>
        /// Чтение маршрута
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void bRead_Click(object sender, EventArgs e)
        {
            ushort address;
            UInt16.TryParse(tbAddress.Text, out address);
            // The read frame is the code, then the remote address low byte first, e.g. address 300
            // gives BB 2C 01. TryParse leaves address at 0 when the text does not parse.
            if (!WriteCommand(new[] { CodeR, (byte)address, (byte)(address >> 8) }))
            {
                MainForm.ChangeStatus(ErrNoAnsw, StatusType.Error);
                return;
            }

            byte[] buf;
            int error = ReadAnswer(out buf);
            if (error != 0)
            {
                MainForm.ChangeStatus(Errors[error], StatusType.Error);
                return;
            }
            // In the reply, buf[2] is the link status and buf[3] the number of hops, with two
            // bytes per hop from buf[4]. A reply whose hop bytes differ from what buf[3] accounts
            // for is rejected, e.g. buf[3] = 3 requires exactly 10 bytes in all.
            if (buf[3] * 2 != buf.Length - 4)
            {
                MainForm.ChangeStatus(ErrNoData, StatusType.Error);
                return;
            }

            int line = buf[2];
            lStatus.Text = line.ToString();
            // Status 0 shows green. Higher values move from yellow toward red, e.g. 4 gives (250,
            // 150, 0) and 10 gives (250, 0, 0).
            lStatus.BackColor = line == 0 ? Color.FromArgb(0, 250, 0) : Color.FromArgb(250, 250 - 25 * line, 0);

            //Запись полученного маршрута и вывод окна редактирования
            byte[] route = new byte[buf[3] * 2];
            Array.Copy(buf, 4, route, 0, route.Length);
            Route = route;
            MainForm.ChangeStatus(NoError, StatusType.Ok);
        }

        /// <summary>
        /// Запись маршрута в устройство
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void bWrite_Click(object sender, EventArgs e)
        {
            ushort address;
            UInt16.TryParse(tbAddress.Text, out address);
            // With the empty-route box checked, the hop count sent is 0 and no hop bytes follow.
            byte[] route = (cbEmptyRoute.Checked) ? new byte[] { } : Route;

            // The frame is code, password, address low and high, hop count, then the hops. A
            // 2-byte password and 3 hops give 1 + 2 + 2 + 1 + 6 = 12 bytes, that is Pass + route +
            // 4.
            byte[] buf = new byte[Pass.Length + route.Length + 4];
            int index = 0;
            buf[index++] = CodeW;
            Array.Copy(Pass, 0, buf, index, Pass.Length);
            index += Pass.Length;
            buf[index++] = (byte)address;
            buf[index++] = (byte)(address >> 8);
            buf[index++] = (byte)(route.Length / 2);
            Array.Copy(route, 0, buf, index, route.Length);


            if (!WriteCommand(buf))
            {
                MainForm.ChangeStatus(ErrNoAnsw, StatusType.Error);
                return;
            }
            int error = ReadAnswer(out route);
            if (error != 0)
            {
                MainForm.ChangeStatus(Errors[error], StatusType.Error);
                return;
            }
            MainForm.ChangeStatus(NoError, StatusType.Ok);
        }

        /// <summary>
        /// Удаление маршрута
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void bDelete_Click(object sender, EventArgs e)
        {
            ushort address;
            UInt16.TryParse(tbAddress.Text, out address);
            // The frame is code, password, then address low and high, so Pass + 3 bytes.
            byte[] buf = new byte[Pass.Length + 3];
            int index = 0;
            buf[index++] = CodeD;
            Pass.CopyTo(buf, index);
            index += Pass.Length;
            buf[index++] = (byte)address;
            buf[index++] = (byte)(address >> 8);
            if (!WriteCommand(buf))
            {
                MainForm.ChangeStatus(ErrNoAnsw, StatusType.Error);
                return;
            }
            int error = ReadAnswer(out buf);
            if (error != 0)
            {
                MainForm.ChangeStatus(Errors[error], StatusType.Error);
                return;
            }
            MainForm.ChangeStatus(NoError, StatusType.Ok);
        }

        /// <summary>
        /// Переключение возможности редактирования маршрута
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void cbEmptyRoute_CheckedChanged(object sender, EventArgs e)
        {
            Devices.Enabled = !cbEmptyRoute.Checked;
            Devices.Rows.Clear();
            // Unchecking restores only the two end points. Hops entered before checking are not
            // kept.
            if (!cbEmptyRoute.Checked) InitRoute();
        }

        /// <summary>
        /// Открытие контекстного меню 
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void cmDevices_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Devices.Rows.Count == 0)
            {
                mInsertBefore.Visible = mInsertAfter.Visible = mDelete.Visible = false;
                return;
            }
            // isFirst is true for any row but the first, and isLast for any row but the last.
            // Inserting above the first row, inserting below the last row and deleting either end
            // point are therefore never offered.
            bool isFirst = (Devices.CurrentRow.Index != 0);
            bool isLast = (Devices.CurrentRow.Index != Devices.Rows.Count - 1);
            mInsertBefore.Visible = isFirst;
            mInsertAfter.Visible = isLast;
            mDelete.Visible = isFirst && isLast;
        }

        /// <summary>
        /// Формирование первой и последней строки в таблице маршрута при первом вызове окна редактирования - первая и последняя точки маршрута
        /// </summary>
        private void InitRoute()
        {
            Devices.Rows.Clear();
            // The id is built from DDreceive low byte first, e.g. {0x10, 0x27} gives 10000.
            UInt32 id = 0;
            byte[] ddata = MainForm.DDreceive;
            for (int i = 0; i < ddata.Length; i++)
            {
                id += (UInt32)ddata[i] << (i * 8);
            }
            Devices.Rows.Add(new object[] { id.ToString() });
            Devices.Rows.Add(new object[] { tbAddress.Text.TrimEnd(tbAddress.PromptChar) });
        }

        /// <summary>
        /// Вставка строки в таблицу маршрута до или после текущей строки
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void mInsert_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem itemContext = sender as ToolStripMenuItem;
            int index = 0;
            switch (itemContext.Name)
            {
                case "mInsertBefore":
                    index = Devices.CurrentRow.Index;
                    break;
                case "mInsertAfter":
                    index = Devices.CurrentRow.Index + 1;
                    break;
            }
            // The menu hides the options that would place a row outside the end points, so the new
            // row always lands between them.
            Devices.Rows.Insert(index);
            Devices.CurrentCell = Devices.Rows[index].Cells[0];
            Devices.BeginEdit(true);
        }

        /// <summary>
        /// Удаление текущей строки из таблици маршрута
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void mDelete_Click(object sender, EventArgs e)
        {
            if (Devices.CurrentRow == null) return;
            // When Delete is chosen during an edit, the cell is emptied and the edit ended.
            // CellEndEdit then removes the row through this method.
            if (Devices.EditingControl != null)
            {
                Devices.EditingControl.Text = "";
                Devices.EndEdit();
                return;
            }
            Devices.Rows.Remove(Devices.CurrentRow);
        }

        /// <summary>
        /// Each row is two bytes, low byte first, e.g. rows 1 and 300 give 01 00 2C 01. The setter
        /// rebuilds the grid from such bytes, ignores a trailing odd byte and leaves the grid empty
        /// for fewer than two bytes.
        /// </summary>
        private byte[] Route
        {
            get
            {
                byte[] route = new byte[Devices.Rows.Count * 2];
                int i = 0;
                foreach (DataGridViewRow row in Devices.Rows)
                {
                    route[i++] = (byte)(UInt16.Parse(row.Cells[0].Value.ToString()));
                    route[i++] = (byte)(UInt16.Parse(row.Cells[0].Value.ToString()) >> 8);
                }
                return route;
            }
            set
            {
                int hopCount = value.Length / 2;
                Devices.Rows.Clear();
                if (hopCount < 1) return;
                Devices.Rows.Add(hopCount);
                int i = 0;
                foreach (DataGridViewRow row in Devices.Rows)
                {
                    row.Cells[0].Value = value[i++] + (value[i++] << 8);
                }
            }
        }

        private void tbAddress_TextChanged(object sender, EventArgs e)
        {
            ushort address;
            // An address that does not parse is replaced by 65535, e.g. empty text or a five-digit
            // value above 65535 that the mask lets through. The replacement raises this event
            // again, this time with a valid value. Under Mono the text read here still holds the
            // prompt characters of the empty places, so they are trimmed.
            if (!UInt16.TryParse(tbAddress.Text.TrimEnd(tbAddress.PromptChar), out address)) tbAddress.Text = "65535";
            // Rebuilding the end points clears any hops already entered.
            if (!cbEmptyRoute.Checked) InitRoute();
        }

        /// <summary>
        /// Закрытие окна
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void bClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}

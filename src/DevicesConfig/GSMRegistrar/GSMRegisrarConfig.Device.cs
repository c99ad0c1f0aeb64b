using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dravonex.Protocols;
using DevicesConfig.GSM_ASUNO;

namespace DevicesConfig.GSMRegistrar
{
    // Команды регистратора (BIN2: SS = 1, DS = адрес устройства; все числа little-endian;
    // в ответе Code = 0 - выполнено, 1..9 - код ошибки, см. Error()):
    //   0x21 чтение памяти       запрос: адрес u32, длина u16            ответ: <длина> байт памяти с адреса
    //   0x24 запись памяти       запрос: адрес u32, данные               ответ: пусто
    //   0xA3 текущее состояние   запрос: пусто                           ответ: статус u32, сенсоры u16, счетчики 1..4 по u32 (22 байта)
    //   0x22 установка времени   запрос: год-2000, месяц, день, час, минута, секунда (6 байт, двоичные)   ответ: пусто
    //   0x23 запись счетчиков    запрос: счетчики 1..4 по u32 (16 байт)  ответ: пусто
    //   0x25 текущий индекс БД   запрос: пусто                           ответ: номер последней записи u16 (0xFFFF - записей нет)
    //   0x26 чтение записей БД   запрос: номер первой записи u16, количество u16
    //                            ответ: записи подряд, по MainParams.DbRowLength байт
    //                            (метка времени BCD, статус u32, [сенсоры u16], [счетчики u32], 1 байт)
    // Образ памяти: блок MainParams (128 байт + строка инициализации + таблица периодов) с адреса 0,
    // за ним образы InitModem и Dispatch по адресам, записанным в MainParams (InitGSMAdress, DispatchTableAdress).
    public partial class GSMRegisrarConfig
    {
        const byte cmdReadMem = 0x21;
        const byte cmdWriteMem = 0x24;
        const byte cmdState = 0xA3;
        const byte cmdSetTime = 0x22;
        const byte cmdSetCounters = 0x23;
        const byte cmdDBIndex = 0x25;
        const byte cmdReadDB = 0x26;

        MainParams _MP;
        bool changed;
        bool _startRead;
        int iBegin, iEnd, iData;
        Bin2 comm;

        /// <summary>
        /// Адрес устройства для следующего запроса: 255 - локальное устройство, иначе адрес из tbNet.
        /// </summary>
        bool SetDevId()
        {
            if (rbLocal.Checked)
            {
                _devid = 255;
                return true;
            }
            if (byte.TryParse(tbNet.Text, out _devid))
                return true;
            StatusChange("Неверный сетевой адрес", true);
            return false;
        }

        void StatusChange(string text, bool isError)
        {
            lStatus.Text = text;
            lStatus.ForeColor = isError ? Color.Red : SystemColors.ControlText;
            if (isError && !backgroundStatus.IsBusy)
                backgroundStatus.RunWorkerAsync();
        }

        /// <summary>
        /// Мигание текста ошибки в строке состояния (выполняется в backgroundStatus).
        /// </summary>
        void StatusBlink(object sender, DoWorkEventArgs e)
        {
            for (int i = 0; i < 6; i++)
            {
                Thread.Sleep(300);
                // A message without error (ControlText) written meanwhile stops the blinking.
                Invoke((MethodInvoker)delegate
                {
                    if (lStatus.ForeColor != SystemColors.ControlText)
                        lStatus.ForeColor = lStatus.ForeColor == Color.Red ? statusStrip.BackColor : Color.Red;
                });
            }
        }

        void SelectVariant(int index)
        {
            InitModem im = initModemBS.DataSource as InitModem;
            if (im != null && index >= 0 && index < im.InitVariantCount)
                frameBS.DataSource = im.VariantFrames(index);
        }

        /// <summary>
        /// Длина записи БД в подсказке настроек БД; чтение DbRowLength заодно обновляет длину,
        /// которую MainParams.GetData пишет в заголовок.
        /// </summary>
        void RecalcTipMem4DB()
        {
            MainParams m = mainParamsBS.DataSource as MainParams;
            if (m == null)
                return;
            string tip = "Длина записи БД: " + m.DbRowLength.ToString() + " байт";
            toolTip.SetToolTip(DBKind, tip);
            toolTip.SetToolTip(tbDBAdress, tip);
        }

        /// <summary>
        /// The response list shows the responses of the current frame of its frame list.
        /// </summary>
        private void frames_CurrentChanged(object sender, EventArgs e)
        {
            Frame f = ((BindingSource)sender).Current as Frame;
            // The dispatch lists are paired in bindings/respBindings once the constructor fills them.
            BindingSource resp = sender == frameBS ? frameRespBS : respBindings.ElementAtOrDefault(Array.IndexOf(bindings, sender));
            if (resp != null)
                resp.DataSource = f == null ? (object)typeof(Response) : f.Responses;
        }

        private void tcInitFrames_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectVariant(tcInitFrames.SelectedIndex);
        }

        private void tcDispatch_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgvDispResponse.DataSource = respBindings[tcDispatch.SelectedIndex];
        }

        private void bReadDevice_Click(object sender, EventArgs e)
        {
            if (!SetDevId())
                return;
            MainParams mp = new MainParams();
            string error;
            if (!mp.LoadData(ReadData(cmdReadMem, 0, MainParams.BlockLength), out error))
            {
                StatusChange(error == "" ? "Основные параметры не прочитаны" : error, true);
                return;
            }
            bool ok = true;
            if (mp.StartInitAdress > 0 && mp.StartInitLength > 1)
            {
                // The stored text is followed by its CRC byte.
                byte[] text = ReadData(cmdReadMem, mp.StartInitAdress, mp.StartInitLength);
                if (text.Length > 1)
                    mp.StartInit = Encoding.ASCII.GetString(text, 0, text.Length - 1);
            }
            if (mp.PeriodsOnTable)
            {
                // The type and point count give the table length.
                byte[] head = ReadData(cmdReadMem, mp.CycleTableAdress, 2);
                DispatchTable table = new DispatchTable();
                if (head.Length == 2)
                {
                    table.TypeTable = (TypeTable)head[0];
                    table.PointsCount = head[1];
                }
                if (head.Length == 2 && table.LoadData(ReadData(cmdReadMem, mp.CycleTableAdress, (ushort)table.Length)))
                    mp.CycleTable = table;
                else
                    ok = false;
            }
            InitModem im = new InitModem();
            if (!mp.NoInit && !im.LoadBytes(ReadData(cmdReadMem, mp.InitGSMAdress, mp.InitGSMLength)))
            {
                StatusChange("Параметры инициализации не прочитаны. " + im.ErrorMessage, true);
                im = new InitModem();
                ok = false;
            }
            Dispatch dsp = new Dispatch();
            if (!mp.NoDispatch && !dsp.LoadBytes(ReadData(cmdReadMem, mp.DispatchTableAdress, mp.DispatchTableLength)))
            {
                StatusChange("Параметры рассылки не прочитаны. " + dsp.ErrorMessage, true);
                dsp = new Dispatch();
                ok = false;
            }
            _MP = mp;
            mainParamsBS.DataSource = _MP;
            initModemBS.DataSource = im;
            dispatchBS.DataSource = dsp;
            if (ok)
                StatusChange("Параметры прочитаны", false);
        }

        private void bWriteDevice_Click(object sender, EventArgs e)
        {
            if (!SetDevId())
                return;
            if (_MP.TableProblem)
            {
                StatusChange("Включена запись по таблице, но таблица не задана", true);
                return;
            }
            InitModem im = initModemBS.DataSource as InitModem;
            Dispatch dsp = dispatchBS.DataSource as Dispatch;
            bool noInit = cbInitDisabled.Checked, noDisp = cbNoDispatch.Checked;
            // The first pass only measures the settings block. The init and dispatch images follow
            // it, and their addresses go into the header of the second pass.
            im.Address = (ushort)_MP.GetData(noInit, noDisp, 0).Length;
            byte[] init = noInit ? new byte[0] : im.GetBytes();
            dsp.Address = (ushort)(im.Address + init.Length);
            byte[] disp = noDisp ? new byte[0] : dsp.GetBytes();
            if (!noInit)
            {
                _MP.InitGSMAdress = im.Address;
                _MP.InitGSMLength = (ushort)init.Length;
            }
            if (!noDisp)
            {
                _MP.DispatchTableAdress = dsp.Address;
                _MP.DispatchTableLength = (ushort)disp.Length;
            }
            if (WriteData(cmdWriteMem, 0, _MP.GetData(noInit, noDisp, 0))
                && (noInit || WriteData(cmdWriteMem, im.Address, init))
                && (noDisp || WriteData(cmdWriteMem, dsp.Address, disp)))
                StatusChange("Параметры записаны", false);
        }

        private void bStatus_Click(object sender, EventArgs e)
        {
            if (!SetDevId())
                return;
            byte[] data = ReadDB(cmdState, new byte[0], out comm);
            if (comm.Code != 0 || data.Length < 22)
            {
                if (comm.Code == 0)
                    StatusChange("Неверный ответ на запрос состояния", true);
                return;
            }
            record.LoadCurrent(data);
            DBRecordBS.DataSource = new List<DBRecord>() { record };
            StatusChange("Состояние прочитано", false);
        }

        private void bSetDateTime_Click(object sender, EventArgs e)
        {
            if (!SetDevId())
                return;
            DateTime now = DateTime.Now;
            byte[] data = { (byte)(now.Year - 2000), (byte)now.Month, (byte)now.Day, (byte)now.Hour, (byte)now.Minute, (byte)now.Second };
            if (WriteParam(cmdSetTime, data))
                StatusChange("Время установлено: " + now.ToString("dd.MM.yyyy HH:mm:ss"), false);
        }

        private void bSaveInitValues_Click(object sender, EventArgs e)
        {
            if (!SetDevId())
                return;
            DBRecord r = DBRecordBS.Current as DBRecord ?? record;
            List<byte> data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(r.Value1));
            data.AddRange(BitConverter.GetBytes(r.Value2));
            data.AddRange(BitConverter.GetBytes(r.Value3));
            data.AddRange(BitConverter.GetBytes(r.Value4));
            if (WriteParam(cmdSetCounters, data.ToArray()))
                StatusChange("Начальные значения счетчиков записаны", false);
        }

        private void bCurIndex_Click(object sender, EventArgs e)
        {
            if (!SetDevId())
                return;
            curRow = -1;
            byte[] data = ReadDB(cmdDBIndex, new byte[0], out comm);
            if (comm.Code != 0 || data.Length < 2)
            {
                if (comm.Code == 0)
                    StatusChange("Неверный ответ на запрос индекса", true);
                return;
            }
            ushort index = BitConverter.ToUInt16(data, 0);
            if (index == 0xFFFF)
            {
                StatusChange("В базе данных нет записей", false);
                return;
            }
            curRow = index;
            StatusChange("Текущий индекс записи: " + curRow.ToString(), false);
        }

        private void bReadDB_Click(object sender, EventArgs e)
        {
            if (!SetDevId())
                return;
            int first = 0, count = _MP.DBRowCount, rowLength = _MP.DbRowLength;
            if (rbLast.Checked)
            {
                bCurIndex_Click(sender, e);
                if (curRow < 0)
                    return;
                first = curRow;
                count = 1;
            }
            // Rows are requested in blocks of at most blockSize bytes.
            int perRequest = Math.Max(1, blockSize / rowLength);
            List<DBRecord> recs = new List<DBRecord>();
            bool ok = true;
            startReadCurrent = true;
            progressBar.Maximum = Math.Max(1, count);
            progressBar.Value = 0;
            for (int i = 0; i < count && ok; i += perRequest)
            {
                int n = Math.Min(perRequest, count - i);
                List<byte> req = new List<byte>();
                req.AddRange(BitConverter.GetBytes((ushort)(first + i)));
                req.AddRange(BitConverter.GetBytes((ushort)n));
                byte[] data = ReadDB(cmdReadDB, req.ToArray(), out comm);
                ok = comm.Code == 0 && data.Length >= n * rowLength;
                for (int k = 0; ok && k < n; k++)
                {
                    DBRecord r = new DBRecord(_MP.DbRowHeaderLength, _MP.IncludeParams) { index = first + i + k };
                    r.Load(data.Skip(k * rowLength).Take(rowLength).ToArray());
                    recs.Add(r);
                }
                progressBar.Value = Math.Min(progressBar.Maximum, i + n);
                Application.DoEvents();
            }
            startReadCurrent = false;
            DBRecordBS.DataSource = recs;
            if (ok)
                StatusChange("Прочитано записей: " + recs.Count.ToString(), false);
            else if (comm.Code == 0)
                StatusChange("Неверный ответ на чтение записей", true);
        }
    }
}

using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace DevicesConfig
{
    public partial class WaitModemAnswer : Form
    {
        /// <summary>
        /// Отправляемая команда
        /// </summary>
        public string sendCommand = "";

        /// <summary>
        /// Ответ, который необходимо получить для закрытия окна
        /// </summary>
        public AT_Answer_index AnswerToExit;

        /// <summary>
        /// Результат соединения
        /// </summary>
        public volatile AT_Answer_index Result = AT_Answer_index.timeout;

        /// <summary>
        /// Поток для чтения
        /// </summary>
        public BinaryReader Reader;

        /// <summary>
        /// Поток для записи
        /// </summary>
        public BinaryWriter Writer;

        /// <summary>
        /// Статус соединения
        /// </summary>
        public string status = "Набор номера...";

        /// <summary>
        /// Таймаут для отмены соединения Общее время ожидания
        /// </summary>
        public int Timeout = 60000;

        /// <summary>
        /// Флаг ожидания соединения
        /// </summary>
        public bool WaitAnswer = true;

        /// <summary>
        /// Флаг необходимости получить в ответ AnswerToExit или timeout
        /// </summary>
        private bool cancel = false;

        /// <summary>
        /// Флаг окончания работы метода bgWorker_doWork
        /// </summary>
        private bool EndWork = false;

        /// <summary>
        /// Хранение изначальной длительности таймаута при чтении из COM-порта
        /// </summary>
        private int oldTimeout;

        /// <summary>
        /// Тики, тик 1/10 секунды - интервал таймера
        /// </summary>
        private int ticks;

        /// <summary>
        /// флаг окончания ожидания (закончилось время ожидания) 
        /// </summary>
        private bool timeout = false;

        /// <summary>
        /// Доступные ответы модема
        /// </summary>
        private readonly string[] AT_Answer = new string[]{ "CONNECT", "OK", "NO CARRIER", "NO DIALTONE", "NO ANSWER", "BUSY", "ERROR"};

        public string Status
        {
            get { return lStatus.Text; }
            set { lStatus.Text = value; }
        }

        /// <summary>
        /// Повтроение для получения результатов
        /// </summary>
        public int Repeat { get; set; }

        private struct CommAnswer
        {
            public string command;
            public AT_Answer_index AnswerToExit;
        }

        public WaitModemAnswer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Проверка ответа от компьютера до модема
        /// </summary>
        /// <param name="buf"> </param>
        /// <returns> </returns>
        private bool IsOkATAnswer(byte[] buf)
        {
            AT_Answer_index res = ATAnswer(buf);
            // Index 0 is CONNECT, so a connect reply also counts as success here.
            return (res == 0) || (res == AT_Answer_index.OK);
        }

        /// <summary>
        /// Нахождение ответа из списка возможным в ответе
        /// </summary>
        /// <param name="buf">ответ</param>
        /// <returns>индекс ответа из списка возможных</returns>
        private AT_Answer_index ATAnswer(byte[] buf)
        {
            string answer = Encoding.ASCII.GetString(buf);
            // The found index is cast straight to AT_Answer_index, so that enum must list the
            // answers in the same order as AT_Answer. The first entry in list order that occurs
            // anywhere in the line wins, not the one earliest in the text.
            return (AT_Answer_index)Array.FindIndex(AT_Answer, (s) => { return answer.Contains(s); });
        }

        /// <summary>
        /// Отправка команды и запуск ожидания ответа
        /// </summary>
        public void Execute()
        {
            string scmdLine = this.sendCommand;
            oldTimeout = Reader.BaseStream.ReadTimeout;
            lStatus.Text = status;
            if ((Reader == null) || (Writer == null))
            {
                Close();
                throw new Exception("Не указаны потоки ввода и вывода.");
            }
            // With a 100 ms read timeout, bytes already waiting are read and dropped until a read
            // times out or the stream ends. This keeps a stale reply from being taken as the
            // answer to this command.
            Reader.BaseStream.ReadTimeout = 100;
            int d;
            do
                try
                {
                    d = Reader.BaseStream.ReadByte();
                }
                catch { d = -1; }
            while (d > -1);
            if (!string.IsNullOrEmpty(scmdLine))
            {
                byte[] cmd = Encoding.ASCII.GetBytes(scmdLine.ToUpper());
                // Commands are sent upper-case and ended with CR LF. The escape sequence "+++"
                // must go out bare and gets only 15 ticks, about 1.5 s, to answer.
                if (scmdLine != "+++") cmd = cmd.Concat(new byte[] { 13, 10 }).ToArray();
                else Repeat = 15;
                Writer.Write(cmd);
            }
            if (WaitAnswer)
            {
                // The timer keeps the default 100 ms interval, so Repeat counts tenths of a second
                // and the default 600 gives 60 s.
                ticks = 0;
                tmr.Start();
                bckgrnd.RunWorkerAsync();
            }
            else Reader.BaseStream.ReadTimeout = oldTimeout;
        }

        /// <summary>
        /// Кнопка отмены
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void bCancel_Click(object sender, EventArgs e)
        {
            if ((Reader == null) || (Writer == null))
            {
                Close();
                return;
            }
            cancel = true;
            Close();
        }


        /// <summary>
        /// Процедура работы в потоке ожидания ответа
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void bckgrnd_DoWork(object sender, DoWorkEventArgs e)
        {
            byte[] buf = new byte[] { };
            byte b = 0;
            byte pb = 0;
            do
            {
                pb = b;
                try
                {
                    b = this.Reader.ReadByte();
                }
                catch { }
                // A CR followed by LF ends one reply line. CR and LF themselves are never stored
                // in buf.
                if ((pb == 13) && (b == 10))
                {
                    AT_Answer_index ans = ATAnswer(buf);
                    string ansString = Encoding.ASCII.GetString(buf);
                    if (!string.IsNullOrEmpty(ansString))
                    {
                        status = ansString;
                        bckgrnd.ReportProgress(0);
                    }
                    // Lines matching no known answer, such as the command echo, are dropped and
                    // reading goes on.
                    if (ans == AT_Answer_index.notfound)
                    {
                        buf = new byte[0];
                        b = pb = 0;
                        continue;
                    }
                    // NO CARRIER and BUSY end the wait at once, with the answer name shown as
                    // status.
                    if ((ans == AT_Answer_index.NOCARRIER) || (ans == AT_Answer_index.BUZY))
                    {
                        status = ans.ToString();
                        bckgrnd.ReportProgress(100);
                        e.Result = ans;
                        break;
                    }
                    e.Result = Result = ans;
                    break;
                }
                if ((b != 13) && (b != 10)) buf = buf.Concat(new byte[] { b }).ToArray();
            } while ((!timeout) && (!cancel));
            Reader.BaseStream.ReadTimeout = oldTimeout;
            EndWork = true;
            tmr.Stop();
            // A timeout replaces whatever result was set before it.
            if (timeout)
            {
                e.Result = AT_Answer_index.timeout;
            }
        }

        /// <summary>
        /// поверяет, является ли полученное сообщение окончательным
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void bckgrnd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.EndWork = true;
            // No result means the loop ended by cancel before any answer or timeout.
            if (e.Result == null)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            this.Result = (AT_Answer_index)e.Result;
            if (sendCommand == "+++")
            {
                // After "+++", whatever it returned, the modem is hung up with "ath0". The pause
                // keeps the escape sequence separate from the next command.
                Thread.Sleep(1500);
                sendCommand = "ath0";
                AnswerToExit = AT_Answer_index.OK;
                // cancel is cleared before each new Execute, otherwise the new wait would stop on
                // its first pass.
                this.cancel = false;
                this.Execute();
                return;
            }
            else if (sendCommand == "ath0")
            {
                // The hang-up finishes the dialog as OK whatever the modem answered.
                this.DialogResult = DialogResult.OK;
            }
            else if (Result == AnswerToExit)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // A cancelled wait that got some other answer hangs up through "+++" and "ath0"
                // before closing. Execute raises Repeat to 15 for "+++".
                if (cancel)
                {
                    sendCommand = "+++";
                    this.Repeat = 1;
                    AnswerToExit = AT_Answer_index.OK;
                    this.cancel = false;
                    this.Execute();
                    return;
                }
                this.DialogResult = DialogResult.No;
            }
            this.Close();
        }

        private void WaitModemAnswer_Load(object sender, EventArgs e)
        {
            Thread.Sleep(100);
            Execute();
        }

        private void WaitModemAnswer_FormClosing(object sender, FormClosingEventArgs e)
        {
            bckgrnd.Dispose();
        }

        private void bckgrnd_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lAnswer.Text = status;
        }

        /// <summary>
        /// открытие окна с ожиданием ответа
        /// </summary>
        /// <param name="sbuf"> посылаемая команда</param>
        /// <param name="Answer_index">ответ, который необходимо получить</param>
        /// <param name="binaryReader">потоко для чтения</param>
        /// <param name="binaryWriter">потоко для записи</param>
        /// <param name="repeate"></param>
        /// <returns></returns>
        public DialogResult ShowDialog(string sbuf, AT_Answer_index Answer_index, BinaryReader binaryReader, BinaryWriter binaryWriter, int repeate = 600)
        {
            // The fields are set before showing because Load runs Execute, which uses them.
            this.sendCommand = sbuf;
            this.AnswerToExit = Answer_index;
            this.Reader = binaryReader;
            this.Writer = binaryWriter;
            this.Repeat = repeate;
            return base.ShowDialog();
        }

        private void tmr_Tick(object sender, EventArgs e)
        {
            if (++ticks >= Repeat) timeout = true;
        }
    }
}

/*
 * Talks to one electricity meter over an IOStream by building Bin2 request frames, each carrying a
 * command code, the destination network address and the DefPass key. Most reads go through
 * Query_Execution; when an expected reply is missing, it pauses, reopens the channel with
 * OpenConnect and sends the request again. OpenConnect reads the software version if none is
 * known, then sends command 161 with the access level and answers the returned challenge with a
 * value from CalcOpenPass. NetAdress, NetOnSerial, Serial, Revision and OpenExchange are shared
 * state that several methods read and overwrite, and a one-shot timer clears OpenExchange after
 * AutoCloseAccess milliseconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Dravonex.Protocols;
using System.Timers;
using System.Windows.Forms;


namespace Dravonex.Devices.SmartOn
{
    /// <summary>
    /// Holds the connection settings and the last read identity of one meter; the fields marked
    /// NonSerialized (map, open flag, key text, timer and journals) are left out of serialization.
    /// </summary>
    [Serializable]
    public class SmartOn
    {
        #region Поля и свойства

        [NonSerialized]
        private Map _deviceMap;
        private Map DeviceMap
        {
            get
            {
                var r = _deviceMap;
                return r;
            }
            set
            {
                _deviceMap = value;
            }
        }

        //Общие
        public ProtocolType Protocol { get; set; }
        public UInt32 Serial { get; set; }

        [NonSerialized]
        bool _openExchange;
        AccessType? _accType;
        /// <summary>
        /// Assigning a different level, including a change to or from null, sets OpenExchange to
        /// false so the next OpenConnect negotiates again with the new level; assigning the same
        /// value leaves the channel state alone.
        /// </summary>
        public AccessType? AccType
        {
            get
            {
                var boffset = _accType;
                return boffset;
            }
            set
            {
                var loffset = _accType;
                if (loffset != value)
                    OpenExchange = false;
                _accType = value;
            }
        }
        /// <summary>
        /// When true, the OpenConnect methods keep NetAdress at 0xFF instead of adopting the source
        /// address from the meter's reply.
        /// </summary>
        public bool AlwaysFF { get; set; }
        /// <summary>
        /// Filled by ReadNet from the reply to command 0x05, or set to 0 when that read fails;
        /// Restart and UnuseSecondaryAddress switch NetAdress to it.
        /// </summary>
        public byte NetOnSerial { get; private set; }
        public byte NetAdress { get; set; }
        public String Version { get; set; }
        /// <summary>
        /// Reset to 0 and then set by ReadOSVersion from the extended version reply; GetFi needs at
        /// least 341 and ReadStatus at least 362.
        /// </summary>
        public uint Revision { get; private set; }
        /// <summary>
        /// Setting true starts the one-shot timer and false stops it; the timer is created on first
        /// use with the current AutoCloseAccess interval, and its Elapsed handler sets the flag
        /// back to false, so an open channel counts as closed once that interval runs out.
        /// </summary>
        public bool OpenExchange
        {
            get
            {
                var r = _openExchange;
                return r;
            }
            set
            {
                _openExchange = value;
                if (_OpenCloseTimer == null)
                {
                    _OpenCloseTimer = new System.Timers.Timer() { AutoReset = false };
                    _OpenCloseTimer.Interval = _autoCloseAccess;
                    _OpenCloseTimer.Elapsed += new ElapsedEventHandler(_OpenCloseTimer_Elapsed);
                }
                if (_openExchange)
                    _OpenCloseTimer.Start();
                else
                    _OpenCloseTimer.Stop();
            }
        }
        /// <summary>
        /// Kind and Have_IT are set only by InitMeter, from bits of the reply to command 0x44.
        /// </summary>
        public DeviceKind Kind { get; private set; }
        public bool Have_IT { get; private set; }

        //OpenConnecting
        [NonSerialized]
        private string _passwords = String.Empty;
        [NonSerialized]
        private System.Timers.Timer _OpenCloseTimer = null;
        /// <summary>
        /// Timer interval in milliseconds; the default of 58000 is also assigned again by the
        /// constructor.
        /// </summary>
        private uint _autoCloseAccess = 58000;
        /// <summary>
        /// The setter creates the timer if needed and applies the new interval to it;
        /// System.Timers.Timer rejects an interval of zero with an ArgumentException, so 0 cannot
        /// be stored through this property.
        /// </summary>
        public uint AutoCloseAccess 
        {
            get
            {
                var boffset = _autoCloseAccess;
                return boffset;
            }
            set
            {
                _autoCloseAccess = value;
                if (_OpenCloseTimer == null)
                {
                    _OpenCloseTimer = new System.Timers.Timer() { AutoReset = false };
                    _OpenCloseTimer.Elapsed += new ElapsedEventHandler(_OpenCloseTimer_Elapsed);
                }
                _OpenCloseTimer.Interval = _autoCloseAccess;
            }
        }
        /// <summary>
        /// Hex text copied into every request's CryptoKey and parsed by CalcOpenPass, which needs
        /// four bytes from it: a length of 8 works (9 also does, with the last character ignored),
        /// and any other length gives an empty result.
        /// </summary>
        public string DefPass
        {
            get
            {
                var boffset = _passwords;
                return boffset;
            }
            set
            {
                _passwords = value;
            }
        }

        #endregion

        
        /// <summary>
        /// Raised through callDebugMsg with the message text and the current Serial.
        /// </summary>
        public delegate void DebugMsg(Object sender, EventMsgArgs e);
        public event DebugMsg OnDebugMsg;

        [Serializable]
        public enum AccessType : byte
        {
            Пользователь = 0x00
            , Администратор = 0x01
        }

        [Serializable]
        public enum DeviceKind : int
        {
            variant_60A
            , variant_100A
        }

        /// <summary>
        /// Holds 32 display names; the array reference is readonly, but its elements can still be
        /// reassigned.
        /// </summary>
        public readonly string[] IndicatorItems = new string[]      // наименования элементов индикатора
        {
            "Активная энергия (прямое направление)",
            "Активная энергия (прямое направление, тариф 1)",
            "Активная энергия (прямое направление, тариф 2)",
            "Активная энергия (прямое направление, тариф 3)",
            "Активная энергия (прямое направление, тариф 4)",
            "Активная энергия (обратное направление)",
            "Активная энергия (обратное направление, тариф 1)",
            "Активная энергия (обратное направление, тариф 2)",
            "Активная энергия (обратное направление, тариф 3)",
            "Активная энергия (обратное направление, тариф 4)",
            "Реактивная энергия (прямое направление)",
            "Реактивная энергия (прямое направление, тариф 1)",
            "Реактивная энергия (прямое направление, тариф 2)",
            "Реактивная энергия (прямое направление, тариф 3)",
            "Реактивная энергия (прямое направление, тариф 4)",
            "Реактивная энергия (обратное направление)",
            "Реактивная энергия (обратное направление, тариф 1)",
            "Реактивная энергия (обратное направление, тариф 2)",
            "Реактивная энергия (обратное направление, тариф 3)",
            "Реактивная энергия (обратное направление, тариф 4)",
            "Напряжение",
            "Ток",
            "Активная мощность",
            "Реактивная мощность",
            "Полная мощность",
            "Коэффициент мощности",
            "Частота",
            "Дата",
            "Время",
            "Текущий тариф",
            "Состояние датчиков безопасности",
            "Статус"
        };

        [NonSerialized]
        Journal[] _journals = new Journal[0];
        /// <summary>
        /// Assigning AccType runs its setter, which moves it from null to Пользователь and so sets
        /// OpenExchange to false; that creates the timer with the 58000 ms interval before
        /// AutoCloseAccess assigns the same interval again.
        /// </summary>
        public SmartOn()
        {
            Protocol = ProtocolType.BIN2;
            Kind = DeviceKind.variant_60A;
            Have_IT = false;

            AccType = AccessType.Пользователь;
            AutoCloseAccess = 58000;
        }

        /// <summary>
        /// Copies one map block description into a Journal; AccuracyOf is taken as one below
        /// LenHead and cast to Periods, so a LenHead of 1 gives the Periods member whose value is
        /// 0.
        /// </summary>
        private Journal CreateJournal(Map.BD bd)
        {
            Journal jrn = new Journal();
            jrn.BasePeriod = (Periods)bd.Type_Per;
            jrn.CountInBasePeriod = bd.CountByPer;
            jrn.RecLength = bd.LenRec;
            jrn.AccuracyOf = (Periods)(bd.LenHead - 1);
            jrn.Address = bd.Adr;
            jrn.RecCount = bd.CountAll;
            jrn.AddParameters(bd.BString);
            return jrn;
        }

        public enum ErrorCode : byte
        {
            Ok = 0x00
            , UnknownCommand = 0x01
            , IncorrectData = 0x02
            , ImpossibleRun = 0x03
            , DataNot = 0x04
            , ImpossibleRunOnThisTime = 0x05
            , BrokenDevice = 0x06
            , IncorrectCommand = 0x07
            , InsufficientAccess = 0x08
            , Unsupported = 0x09
        }

        /// <summary>
        /// Mode byte read and written with command 0x42; Normal (0) is the value UnSetCalibration
        /// writes.
        /// </summary>
        [Serializable]
        public enum CalibrType : byte
        {
            Normal = 0
            , Active = 1
            , Reactive = 2
            , Rtc = 3
        }

        #region Специфичные методы

        /// <summary>
        /// Builds the 4-byte challenge answer by folding the meter's four challenge bytes and the
        /// four DefPass bytes into one 32-bit value; the type argument does not enter the
        /// computation.
        /// </summary>
        protected byte[] CalcOpenPass(SmartOn.AccessType type, byte[] key)
        {
            // With no key text, or a length that does not give exactly four bytes, an empty array
            // is returned; callers index ps[0] to ps[3], so OpenConnect(IOStream) ends up in its
            // catch block and reports a failed attempt.
            if (_passwords.Length == 0)
                return new byte[0];
            byte[] bt = new byte[_passwords.Length / 2];
            if (bt.Length != 4)
                return new byte[0];
            for (int i = 0; i < bt.Length; i++)
            {
                // Each pair of hex characters becomes one byte, e.g. "0A0B0C0D" gives 0x0A, 0x0B,
                // 0x0C, 0x0D; a non-hex pair makes Convert.ToByte throw a FormatException.
                bt[i] = Convert.ToByte(_passwords.Substring(i * 2, 2), 16);
            }
            // Challenge bytes come first in received order, then the key bytes reversed, so the
            // example key contributes 0x0D, 0x0C, 0x0B, 0x0A.
            var vl = new byte[] { key[0], key[1], key[2], key[3], bt[3], bt[2], bt[1], bt[0] };
            uint buf = 0;
            for (int i = 0; i < vl.Length; i++)
            {
                // Each step rotates the running value left by 9 bits and adds the next byte;
                // starting from 0 with bytes 1 and 2, the first step gives 1 and the second gives
                // 2 + (1 << 9) = 514.
                buf = vl[i] + (((uint)buf << 9) | ((uint)buf >> (32 - 9)));
            }
            // The result is returned in the machine's byte order (BitConverter.IsLittleEndian),
            // and the callers send those four bytes in that order.
            return BitConverter.GetBytes(buf);
        }

        /// <summary>
        /// No SynchronizingObject is set on the timer, so this runs on a thread-pool thread and can
        /// clear OpenExchange while another thread is using the channel.
        /// </summary>
        private void _OpenCloseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            OpenExchange = false;
        }

        /// <summary>
        /// Sends a request and, when an expected reply is missing, retries after reopening the
        /// channel; the retry is marked by passing doIt as true on every attempt after the first.
        /// </summary>
        public virtual IDravonexProtocol Query_Execution
            (
            IOStream io
            , Bin2 query
            , bool wait_answer = true
            , bool anotherNet = false
            , int destAdr = -1
            )
        {
            bool doIt = false;
            do
            {
                Bin2 result;
                // Locking on the stream object serializes requests made through this wrapper from
                // different threads or from other SmartOn instances that share the same stream.
                lock (io)
                //пробная версия
                {
                    result = (Bin2)io.Query_Execution
                        (
                            query
                            , wait_answer
                            , anotherNet
                            , destAdr
                            , doIt
                        );
                }

                // No reply while one is expected leads to a 5 s pause, a fresh OpenConnect and
                // another attempt; this repeats for as long as OpenConnect succeeds and the meter
                // stays silent, and null comes back once OpenConnect fails. With wait_answer false
                // the result is returned as is, even when it is null.
                if (result == null & wait_answer)
                {
                    callDebugMsg($"{DateTime.Now:O} Пробуем открыть канал");
                    Thread.Sleep(5000);
                    if (!OpenConnect(io, out var sMess))
                        return null;
                    doIt = true;
                }
                else
                    return result;
            } while (true);
        }

        #region Новая Роза

        /// <summary>
        /// Создать соединение со счетчиком
        /// </summary>
        /// <param name="answer">Ответ с ПУ</param>
        /// <returns></returns>
        public IEnumerable<byte[]> OpenConnect(Dravonex.Protocols.IDravonexProtocol answer)
        {
            // The reply checks below run on this same object each time the enumerator is resumed
            // after a yield.
            var r = answer as Bin2;
            // Nothing is yielded when the channel already counts as open or the answer is not a
            // Bin2.
            if (OpenExchange)
                yield break;
            if (r == null)
                yield break;

            Bin2 query;
            query = new Bin2();
            query.CryptoKey = DefPass;
            query.DS = NetAdress;
            query.Code = 161;
            query.Data = new byte[] { (byte)AccType.Value };
            // The first frame is command 161 carrying the access level byte; AccType must not be
            // null here, or .Value throws.
            yield return query.GetBytes4Send();

            // The reply must have no error code and at least five data bytes (a flag byte and four
            // challenge bytes); otherwise the channel is marked closed.
            if ((r.Len < 5) || (r.Code > 0) || (r.Data == null) || (r.Data.Length < 5))
            {
                OpenExchange = false;
                yield break;
            }
            // While addressing by 0xFF, the meter's own source address is adopted for later frames
            // unless AlwaysFF is set.
            if ((NetAdress == 0xFF) && (r.SS != 0xFF) && !AlwaysFF)
                NetAdress = r.SS;

            // Bit 0 of the flag byte means the channel is already open; e.g. 0x01 becomes
            // "00000001", whose last character s[7] is '1', so no password frame is sent.
            var s = Convert.ToString(r.Data[0], 2).PadLeft(8, '0');
            if (s[7] == '1')
            {
                OpenExchange = true;
                yield break;
            }

            // Bytes 1 to 4 of the reply are the challenge that CalcOpenPass combines with the key.
            var ps = CalcOpenPass(AccType.Value, new byte[] { r.Data[1], r.Data[2], r.Data[3], r.Data[4] });
            query.DS = NetAdress;
            query.Code = 161;
            query.Data = new byte[] { ps[0], ps[1], ps[2], ps[3] };
            yield return query.GetBytes4Send();

            // Code 0 after the password frame marks the channel open, followed by a 100 ms pause
            // before further traffic.
            if (r.Code == 0)
            {
                OpenExchange = true;
                Thread.Sleep(100);
            }
            else
                OpenExchange = false;
        }

        #endregion

        /// <summary>
        /// Открыть канал обмена с прибором учета
        /// </summary>
        /// <param name="IOS"></param>
        /// <param name="sMess">Результат подключения</param>
        /// <returns></returns>
        public virtual bool OpenConnect(IOStream IOS, out string sMess)
        {
            // Returns true only when the meter reports the channel as open, either straight away
            // or after the password exchange; sMess carries the outcome text that is also sent to
            // OnDebugMsg.
            sMess = String.Empty;
            // Version is read first only when it is empty; ReadOSVersion can itself run secondary
            // addressing, which changes NetAdress.
            if (String.IsNullOrEmpty(Version) && !ReadOSVersion(IOS))
            {
                sMess = "Соединение не установлено. Не прочитал версию.";
                callDebugMsg($"{DateTime.Now:O} -SmartOn- {sMess} - {AccType?.ToString() ?? "Разраб."}");
                return false;
            }

            while (true)
            {
                // Each pass, including a retry after secondary addressing, starts with a 100 ms
                // pause and a new frame built from the current NetAdress.
                Thread.Sleep(100);
                var q = new Bin2();
                q.CryptoKey = DefPass;
                q.DS = NetAdress;
                q.Code = 161;
                try
                {
                    // With no access level set, reading it fails and the attempt ends below.
                    q.Data = new byte[] { (byte)AccType.Value };
                    // This request goes straight to the stream rather than through
                    // Query_Execution, so a missing reply is handled below instead of by that
                    // method's reopen-and-retry loop.
                    var r = (Bin2)IOS.Query_Execution(q, true, false, -1, false);
                    if ((r != null) && (r.Len > 0))
                    {
                        // A valid reply is exactly five bytes: the flag byte followed by the
                        // 4-byte challenge.
                        if (r.Data.Length != 5)
                        {
                            sMess = "Соединение не установлено. Неверная длина ответа.";
                            callDebugMsg($"{DateTime.Now:O} -SmartOn- {sMess} - {AccType?.ToString() ?? "Разраб."}");
                            OpenExchange = false;
                            return false;
                        }
                        if ((NetAdress == 0xFF) && (r.SS != 0xFF) && !AlwaysFF)
                            NetAdress = r.SS;

                        // BitArray index 0 is the least significant bit of the flag byte, e.g.
                        // 0x03 gives true, so the channel is already open and no password frame is
                        // needed.
                        if (new BitArray(new byte[] { r.Data[0] })[0])
                        {
                            sMess = "Соединение установлено";
                            callDebugMsg($"{DateTime.Now:O} -SmartOn- уже открыт - {AccType?.ToString() ?? "Разраб."}");
                            OpenExchange = true;
                            return true;
                        }

                        // The challenge answer is sent as a second 161 frame to the address that
                        // may have been adopted just above.
                        var ps = CalcOpenPass(AccType.Value, new byte[] { r.Data[1], r.Data[2], r.Data[3], r.Data[4] });
                        q.DS = NetAdress;
                        q.Code = 161;
                        q.Data = new byte[] { ps[0], ps[1], ps[2], ps[3] };
                        Thread.Sleep(100);
                        r = (Bin2)IOS.Query_Execution(q, true, false, -1, false);
                        if (r == null)
                        {
                            sMess = "Соединение не установлено.";
                            callDebugMsg($"{DateTime.Now:O} -SmartOn- {sMess} - {AccType?.ToString() ?? "Разраб."}");
                            return false;
                        }
                        // Code 0 accepts the password; after a 100 ms pause, ReadNet refreshes
                        // NetOnSerial before returning true.
                        if (r.Code == 0)
                        {
                            sMess = "Соединение установлено";
                            callDebugMsg($"{DateTime.Now:O} -SmartOn- открыт - {AccType?.ToString() ?? "Разраб."}");
                            OpenExchange = true;
                            Thread.Sleep(100);
                            ReadNet(IOS);
                            return true;
                        }
                        sMess = "Соединение не установлено. Пароль неверный.";
                        callDebugMsg($"{DateTime.Now:O} -SmartOn- {sMess} - {AccType?.ToString() ?? "Разраб."}");
                        OpenExchange = false;
                        return false;
                    }

                    // With no reply, addresses 0xF8 to 0xFD get secondary addressing by Serial and
                    // then another pass of the loop; any other address ends the attempt as
                    // unanswered.
                    if ((NetAdress > 0xF7) && (NetAdress < 0xFE))
                    {
                        if (!UseSecondaryAddress(IOS, Serial, NetAdress))
                        {
                            sMess = "Запрос на подключение - ошибка вторичной адресации";
                            callDebugMsg($"{DateTime.Now:O} -SmartOn- {sMess} - {AccType?.ToString() ?? "Разраб."}");
                            OpenExchange = false;
                            return false;
                        }
                        continue;
                    }

                    sMess = "Нет ответа от устройства.";
                    callDebugMsg($"{DateTime.Now:O} -SmartOn- {sMess} - {AccType?.ToString() ?? "Разраб."}");
                    OpenExchange = false;
                    return false;
                }
                catch
                {
                    // Any exception in the exchange, such as a null AccType or an empty
                    // CalcOpenPass result, ends here as a failed attempt with the channel marked
                    // closed.
                    sMess = "Запрос на подключение - ошибка!!!";
                    callDebugMsg($"{DateTime.Now:O} -SmartOn- {sMess} - {AccType?.ToString() ?? "Разраб."}");
                    OpenExchange = false;
                    return false;
                }
            }
        }

        /// <summary>
        /// Чтение короткой версии ПО
        /// </summary>
        /// <param name="io"></param>
        /// <returns></returns>
        public virtual bool ReadOSVersion(IOStream io)
        {
            // Reads the short version text and then the 4-byte revision; it returns true only when
            // both reads succeed, while Version stays set even if the second read fails.
            string version = null;
            Thread.Sleep(100);

            Bin2 q, r;
            // The short read is retried only after a successful secondary addressing, which
            // happens solely for addresses 0xF8 to 0xFD; any other failed read returns false.
            while (true)
            {
                q = new Bin2();
                q.Code = 0x0A;                            //Код команды чтения версий ПО
                q.CryptoKey = DefPass;
                q.DestAddress = (uint)NetAdress;          //Сетевой адрес прибора      //"0xfd"
                q.SourceAddress = 0;

                // This request also goes straight to the stream, so no OpenConnect is triggered
                // while the version is still unknown.
                r = (Bin2)io.Query_Execution(q, true);
                if ((r != null) && !r.ErrorOnLoad && (r.Code == 0))
                    break;

                if (!((NetAdress > 0xF7) && (NetAdress < 0xFE)))
                    return false;

                if (!UseSecondaryAddress(io, Serial, NetAdress))
                {
                    var mess = $"Запрос на подключение - ошибка вторичной адресации";
                    callDebugMsg($"{DateTime.Now:O} -SmartOn- {mess} - {AccType?.ToString() ?? "Разраб."}");

                    OpenExchange = false;
                    return false;
                }
            }
            // The reply data bytes are taken as ASCII text and become Version; Revision is cleared
            // so that a failed extended read leaves it at 0.
            version = System.Text.Encoding.ASCII.GetString(r.Data);
            Version = version;
            Revision = 0;


            #region Чтение развернутой версии ПО

            Thread.Sleep(100);

            // The same frame object is reused, now with a data byte that asks for the extended
            // version.
            q.Code = 0x0A;                            //Код команды чтения версий ПО
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;          //Сетевой адрес прибора      //"0xfd"
            q.SourceAddress = 0;
            q.Data = new byte[] { 0x01 };             //Тип запроса - расширенная версия ПО

            // This read uses Query_Execution, so a missing reply can trigger OpenConnect; Version
            // is already set by then, so OpenConnect does not call back into this method.
            r = (Bin2)Query_Execution(io, q);
            if ((r == null) || r.ErrorOnLoad || (r.Code > 0) || (r.Data.Length < 4))
                return false;

            // The first four reply bytes give Revision in the machine's byte order.
            Revision = BitConverter.ToUInt32(r.Data, 0);
            #endregion
            return true;
        }

        /// <summary>
        /// Sends command 0x05 with one zero data byte and stores the first reply byte as
        /// NetOnSerial, or 0 on any failure or empty reply.
        /// </summary>
        public virtual void ReadNet(IOStream io)
        {
            var q = new Bin2();
            q.Code = 0x05;
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;
            q.SourceAddress = 0;
            q.Data = new byte[1];
            Thread.Sleep(200);
            var r = (Bin2)Query_Execution(io, q);
            if ((r == null) || r.ErrorOnLoad || (r.Code > 0) || (r.Data.Length == 0))
                NetOnSerial = 0;
            else
                NetOnSerial = r.Data[0];
        }

        /// <summary>
        /// Чтение серийного номера
        /// </summary>
        /// <returns></returns>
        public virtual bool ReadSerial(IOStream io)
        {
            Thread.Sleep(100);
            var q = new Bin2();
            q.Code = 0x03;                            //Код команды чтения серийного номера
            q.SourceAddress = 0;
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;          //Сетевой адрес прибора      //"0xfd"

            var r = (Bin2)Query_Execution(io, q);
            if ((r == null) || r.ErrorOnLoad || (r.Code > 0) || (r.Data.Length < 4))
                return false;

            // The meter's source address replaces NetAdress when the two differ, and the first
            // four data bytes give Serial.
            if (r.SourceAddress != NetAdress)
                NetAdress = (byte)r.SourceAddress;
            Serial = BitConverter.ToUInt32(r.Data, 0);
            return true;
        }

        /// <summary>
        /// Внутренняя работа.
        /// Определить страну, в которой сертифицировался прибор учета.
        /// Определить встроенный интерфейс ПУ.
        /// </summary>
        /// <param name="io"></param>
        /// <returns></returns>
        public bool InitMeter(IOStream io)
        {
            // Runs ReadOSVersion and ReadSerial first, so Version, Revision, Serial and possibly
            // NetAdress are refreshed before the type query.
            if (!ReadOSVersion(io))
                return false;
            if (!ReadSerial(io))
                return false;

            Thread.Sleep(100);

            var q = new Bin2();
            q.Code = 0x44;                            //Код команды чтения занятых интерфейсов и типа ПУ    
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;          //Сетевой адрес прибора      //"0xfd"     
            q.SourceAddress = 0;

            var r = (Bin2)Query_Execution(io, q);

            if ((r == null) || r.ErrorOnLoad || (r.Code > 0) || (r.Data.Length == 0))
                return false;

            // Bit 0x08 selects the 100 A variant and bit 0x04 sets Have_IT; e.g. 0x0C gives
            // variant_100A with Have_IT true, while 0x04 gives variant_60A with Have_IT true.
            Kind = (r.Data[0] & 0x08) > 0 ? DeviceKind.variant_100A : DeviceKind.variant_60A;
            Have_IT = (r.Data[0] & 0x04) > 0;
            return true;
        }

        /// <summary>
        /// Определить в каком режиме работает счетчик перед чтением!
        /// </summary>
        /// <param name="io"></param>
        /// <returns></returns>
        public virtual CalibrType? GetCalibration(IOStream io)
        {
            var passFail = String.Empty;
            Thread.Sleep(100);

            var r = (Bin2)Query_Execution
                (
                    io
                    , new()
                    { Code = 0x42, SourceAddress = 0, CryptoKey = DefPass, DestAddress = (uint)NetAdress }
                    , true
                );
            if (((r == null) || r.ErrorOnLoad || (r.Code > 0) || (r.Data.Length == 0)))
                return null;

            // The byte is cast without a range check, so values above 3 come back as unnamed
            // CalibrType values; null means the read failed.
            return (CalibrType)r.Data[0];
        }

        /// <summary>
        /// Перевод в режим калибровки
        /// </summary>
        /// <param name="io"></param>
        /// <param name="calibr"></param>
        /// <returns></returns>
        public virtual bool SetCalibration(IOStream io, CalibrType calibr)
        {
            var result = false;
            var passFail = String.Empty;
            Thread.Sleep(100);
            var q = new Bin2();
            q.Code = 0x42;
            q.SourceAddress = 0;
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;
            var crb = (int)calibr;
            // A 0x42 frame with no data reads the current mode; nothing is written when the meter
            // already reports the requested one.
            var r = (Bin2)Query_Execution(io, q);
            if ((r == null) || r.ErrorOnLoad || (r.Code > 0) || (r.Data.Length == 0))
                return false;
            if (r.Data[0] == crb)
                result = true;
            else
            {
                // The same command with one data byte writes the mode; a reply without an error
                // code counts as success, and the mode is not read back.
                q.Data = new byte[] { (byte)crb };                        //ПУ отвечает, ошибок нет, нужного режима нет
                r = (Bin2)Query_Execution(io, q);
                if ((r == null) || r.ErrorOnLoad || r.Code > 0)
                    return false;

                result = true;
            }
            return result;
        }

        /// <summary>
        /// Выйти из режима калибровки
        /// </summary>
        /// <param name="io"></param>
        /// <returns></returns>
        public virtual bool UnSetCalibration(IOStream io)
        {
            var result = false;

            var owner = false;
            // With no access level chosen, Администратор is used for this call and the key text is
            // replaced; AccType is set back to null at the end, but DefPass keeps the new value,
            // and each AccType change also drops OpenExchange.
            if (AccType == null)
            {
                owner = true;
                AccType = AccessType.Администратор;
                DefPass = "02020202";
            }

            var passFail = String.Empty;
            Thread.Sleep(100);
            var q = new Bin2
            {
                Code = 0x42,
                SourceAddress = 0,
                CryptoKey = DefPass,
                DestAddress = (uint)NetAdress
            };

            var r = (Bin2)Query_Execution(io, q);
            if (!((r == null) || r.ErrorOnLoad || (r.Code > 0) || (r.Data.Length == 0)))
            {
                if (r.Data[0] == (int)CalibrType.Normal)
                    result = true;
                else
                {
                    // A single zero byte writes CalibrType.Normal; the method returns true when
                    // the mode was already Normal or the write reply has no error code.
                    q.Data = new byte[1];                  //ПУ отвечает, ошибок нет, нужного режима нет
                    Thread.Sleep(100);
                    r = (Bin2)Query_Execution(io, q);
                    if (!((r == null) || r.ErrorOnLoad || (r.Code > 0)))
                        result = true;
                }
            }

            if (owner)
            {
                AccType = null;
            }
            return result;
        }

        /// <summary>
        /// Аналог NIKA_ACTUAL_READINGS
        /// </summary>
        /// <param name="io"></param>
        /// <param name="pars"></param>
        /// <returns></returns>
        public virtual Dictionary<ActualReadings, decimal> ActualReadings(IOStream io, params ActualReadings[] pars)
        {
            // Returns null on a failed request or a malformed reply; otherwise the dictionary maps
            // each reading flagged in the reply's mask to its scaled value.
            Dictionary<ActualReadings, decimal> result = null;

            var passFail = String.Empty;
            //Формирование запроса
            var maskBa = new BitArray(33);
            var maxPos = -1;
            foreach (var t in pars)
            {
                maskBa[(int)t] = true;
                maxPos = Math.Max((int)t, maxPos);
            }
            maskBa.Length = maxPos + 1;
            var mask = maskBa.ToByteArray();

            var q = new Bin2();
            q.Code = 0xC2;                 //чтение актуальных показаний
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;          //Сетевой адрес прибора
            q.SourceAddress = 0;
            q.Data = mask;

            var r = (Bin2)Query_Execution(io, q);
            if ((r == null) || r.ErrorOnLoad || (r.Code > 0))
                return result;

            //Разбор ответа
            if (r.Data.Length < 7)
                return null;
            // Byte 6 of the reply is the mask length in bytes, the mask follows from byte 7, and
            // the values start right after it; the values are read in the order of the reply's
            // mask, not of the request.
            maxPos = r.Data[6];
            if (r.Data.Length < 7 + maxPos)
                return null;
            mask = new byte[maxPos];
            Array.Copy(r.Data, 7, mask, 0, maxPos);
            var rp0 = 7 + maxPos;

            maskBa = new BitArray(mask);
            result = new Dictionary<ActualReadings, decimal>();

            for (int i = 0; i < maskBa.Length; i++)
            {
                if (!maskBa[i])
                    continue;
                decimal buf = 0;
                int cntret;
                // Indexes 0 to 20 take 4 bytes each, 21 to 28 take 2 and anything higher takes 1;
                // a reply too short for the next value makes the whole result null.
                if (i < 21)
                    cntret = 4;
                else if (i < 29)
                    cntret = 2;
                else
                    cntret = 1;
                var readed = new byte[cntret];
                if (r.Data.Length < rp0 + cntret)
                    return null;
                Array.Copy(r.Data, rp0, readed, 0, cntret);

                if (cntret == 4)
                {
                    // Index 0 is kept as the raw unsigned count and the other 4-byte values are
                    // scaled by 0.001, e.g. bytes E8 03 00 00 at index 5 give 1000 × 0.001 =
                    // 1.000.
                    buf = BitConverter.ToUInt32(readed, 0);
                    if (i > 0)
                        buf *= 0.001M;

                }
                else if (cntret == 2)
                {
                    // Indexes 21 and 24 use a 0.01 step (23000 gives 230.00); 22 and 23 use a step
                    // that depends on Kind; 25, 26 and 28 are signed with a 0.001 step, and the
                    // rest of the 2-byte values are unsigned with a 0.001 step.
                    if ((i == 21) || (i == 24))        //Напряжение по фазам
                        buf = BitConverter.ToUInt16(readed, 0) * 0.01M;
                    else if ((i == 22) || (i == 23))        //Ток по фазам
                    {
                        decimal quant;
                        if (Kind == DeviceKind.variant_100A)			//100-амперный НЕ-калибровочный
                            quant = 0.002M;							// Кванты = 1грамм на 100А
                        else
                            quant = 0.001M;							// Кванты = 1грамм на 60А
                        // The same raw 1000 gives 2.000 on variant_100A and 1.000 on variant_60A,
                        // so InitMeter must have set Kind beforehand.
                        buf = BitConverter.ToUInt16(readed, 0) * quant;
                    }
                    else if (i == 25 || i == 26 || i == 28)          //Моментальное значение напряжения, частоты и коэфф. мощности по текущей фазе
                        buf = BitConverter.ToInt16(readed, 0) * 0.001M;
                    else
                        buf = BitConverter.ToUInt16(readed, 0) * 0.001M;
                }
                else if (cntret == 1)
                {
                    buf = readed[0];
                }
                rp0 += cntret;
                result.Add((ActualReadings)i, buf);
            }
            return result;
        }

        /// <summary>
        /// Чтение излома и скорости
        /// </summary>
        /// <param name="io"></param>
        /// <returns></returns>
        public float[] GetFi(IOStream io)
        {
            if (Revision < 341)									//В старых версия нету такой команды
                return null;

            var passFail = String.Empty;
            Thread.Sleep(100);

            var q = new Bin2();
            q.Code = 0xC5;
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;
            q.SourceAddress = 0;

            var r = (Bin2)Query_Execution(io, q);

            if ((r == null) || r.ErrorOnLoad || (r.Code > 0) || (r.Data.Length < 6))
                return null;

            var buf = new float[2];
            // The first value is a signed 16-bit integer taken as is; the second is a signed
            // 32-bit integer from byte 2, divided by 1000 and rounded to 4 places, e.g. 12345
            // gives 12.345.
            buf[0] = BitConverter.ToInt16(r.Data, 0);
            buf[1] = (float)Math.Round((BitConverter.ToInt32(r.Data, 2) / 1000f), 4);

            return buf;
        }

        /// <summary>
        /// Аналог EffectVS = CPMMReset;
        /// </summary>
        /// <param name="io"></param>
        /// <returns></returns>
        public virtual bool Restart(IOStream io)
        {
            var q = new Bin2();
            q.Code = 0xA5;
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;
            q.SourceAddress = 0;

            var r = (Bin2)Query_Execution(io, q);
            // Only a reply without an error code continues; after the restart command the meter is
            // expected to answer on NetOnSerial when that is nonzero.
            if ((r == null) || r.ErrorOnLoad || (r.Code > 0))
                return false;

            //смена ресетевого на сетевой
            if (NetOnSerial > 0)
                NetAdress = NetOnSerial;

            // After a fixed 5 s wait the channel is marked closed, and Application.DoEvents lets
            // the UI thread process pending messages during this blocking wait.
            Thread.Sleep(5000);
            OpenExchange = false;
            Application.DoEvents();

            var timeStart = DateTime.Now;
            // ReadOSVersion is called repeatedly, with its own 100 ms pause each time, until it
            // succeeds or more than 55 s have passed since the 5 s wait ended.
            while (true)
            {
                if (ReadOSVersion(io))
                    return true;
                var totalTime = DateTime.Now - timeStart;
                if (totalTime.TotalMilliseconds > 55000)
                    return false;
            }
        }

        /// <summary>
        /// Чтение статуса прибора учета
        /// </summary>
        /// <param name="io"></param>
        /// <param name="status"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        public uint ReadStatus(IOStream io, out byte[] status, out byte reason)
        {
            status = new byte[4];
            reason = 0;
            // Revisions below 362 and a failed OpenConnect both return 0 with a zeroed status, as
            // does a reply shorter than 9 bytes.
            if (Revision < 362)					//В старых версия нету такой команды
                return 0;
            if (!OpenConnect(io, out var passFail))
                return 0;

            var q = new Bin2();
            q.Code = 0xC6;						//Код команды получения статуса
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;
            q.SourceAddress = 0;

            var r = (Bin2)Query_Execution(io, q);

            if ((r == null) || r.ErrorOnLoad || (r.Code > 0) || (r.Data.Length < 9))
                return 0;

            // Bytes 0 to 3 are copied into status, bytes 4 to 7 give the return value in the
            // machine's byte order, and byte 8 becomes reason.
            Array.Copy(r.Data, 0, status, 0, 4);
            var result = BitConverter.ToUInt32(r.Data, 4);
            reason = r.Data[8];

            return result;
        }

        /// <summary>
        /// Вторичная адресация
        /// </summary>
        /// <param name="io"></param>
        /// <param name="serial"></param>
        /// <returns></returns>
        public bool UseSecondaryAddress(IOStream io, uint serial, byte net = 0xFD)
        {
            var secondTry = false;
            Bin2 answer;
            do
            {
                // Each attempt is sent to 0xFF with anotherNet set, carrying the target address,
                // the byte 0x32 and the four Serial bytes in the machine's byte order.
                var q = new Bin2();
                q.Code = 0x04;                                        //Код команды вторичной адресации
                q.CryptoKey = DefPass;
                q.DestAddress = 0xFF;
                q.SourceAddress = 0;
                var data = new List<byte>();
                data.Add(net);								 //Сетевой адрес для программы
                data.Add(0x32);                              //Кол-во цифр серийника 8
                data.AddRange(BitConverter.GetBytes(serial)); //Серийный номер
                q.Data = data.ToArray();
                answer = (Bin2)io.Query_Execution(q, true, true);
                if ((answer == null) || answer.ErrorOnLoad ||
                    ((answer.Code != 0) && (answer.Code != 2)))     //Если нет ответа или ошибка формата
                {
                    // On a missing reply or any code other than 0 or 2, the first failure releases
                    // the current address through UnuseSecondaryAddress and tries once more; a
                    // second failure returns false.
                    if (secondTry)
                        return false;
                    UnuseSecondaryAddress(io);                      //Обнуляем вторичную адресацию
                    secondTry = true;												//Еще одна попытка
                    continue;
                }

                break;
            } while (true);

            // Code 2 is accepted only when the reply's source address already equals the requested
            // address.
            if (answer.Code == 2 && answer.SS != net)          //Код 0x02 - превышен лимит ошибок для данной концигурации адреса. Занятый адрес применять запрещено
                return false;

            // The requested address becomes NetAdress, and InitMeter then re-reads version, serial
            // and meter type; its failure makes the whole call fail.
            NetAdress = net;                                  //Заменяем ресетиевой адрес на сетевой
            Thread.Sleep(100);
            if (!InitMeter(io))         //Повторное определение сетевого адреса... серийника... кое-что с платой...
                return false;

            return true;
        }

        /// <summary>
        /// Освободить все сетевые адреса
        /// </summary>
        /// <param name="io"></param>
        public static void UnuseAllSecondaryAddress(IOStream io)
        {
            // Sent to 0xFF with no key and no data, with anotherNet set, and without waiting for
            // any reply.
            var q = new Bin2();
            q.Code = 0x04;                       //Код команды вторичной адресации
            q.CryptoKey = null;
            q.DestAddress = 0xFF;
            q.SourceAddress = 0;
            io.Query_Execution(q, false, true);
        }

        /// <summary>
        /// Освободить сетевой адрес прибора
        /// </summary>
        /// <param name="io"></param>
        public void UnuseSecondaryAddress(IOStream io)
        {
            var q = new Bin2();
            q.Code = 0x04;                      //Код команды вторичной адресации
            q.CryptoKey = DefPass;
            q.DestAddress = (uint)NetAdress;
            q.SourceAddress = 0;
            var answer = (Bin2)io.Query_Execution(q, true, true, -1);
            // When the release fails, NetAdress falls back to NetOnSerial if that is in 1 to 0xF7;
            // otherwise NetAdress is left unchanged.
            if ((answer == null) || answer.ErrorOnLoad || answer.Code != 0)
            {
                if (NetOnSerial > 0 && NetOnSerial < 0xF8)
                    NetAdress = NetOnSerial;        //Подключаемся к ПУ по его ресетевому адресу
            }
            else
            {
                // On success the reply's source address becomes NetAdress and the channel counts
                // as closed, so the next exchange must open it again.
                NetAdress = (byte)answer.SS;        //Этот адрес будет действующим
                OpenExchange = false;
            }
        }

        /// <summary>
        /// Задать дату и время. Возвращает записанную дату и время или NULL в случае неудачи
        /// </summary>
        /// <param name="io"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public DateTime? SetDateTime(IOStream io, string pass = "")
        {
            // Returns the time that was sent, or null when the channel cannot be opened or the
            // meter reports an error.
            if (!OpenConnect(io, out var passFail))
                return null;

            var q = new Bin2
            {
                Code = 0x002,
                DestAddress = (uint)NetAdress
            };

            // One second is added to the local time before sending it; the year is stored as an
            // offset from 2000 in one byte, so only years 2000 to 2255 fit.
            var now = DateTime.Now.AddSeconds(1);
            // The six fields (year offset, month, day, hour, minute, second) are converted to BCD
            // by Utils.BytesToBCD in that order.
            q.Data = Utils.BytesToBCD(new[]
            {
                (byte)(now.Year - 2000),
                (byte)now.Month,
                (byte)now.Day,
                (byte)now.Hour,
                (byte)now.Minute,
                (byte)now.Second
            });

            Bin2 a = (Bin2)Query_Execution(io, q);
            if ((a == null) || a.ErrorOnLoad || a.Code != 0)
                return null;

            return now;
        }
        protected virtual void callDebugMsg(String msg)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var eh = OnDebugMsg;
            if (eh == null)
                return;
            eh(this, new EventMsgArgs(msg, Serial));
        }
        #endregion
    }
}

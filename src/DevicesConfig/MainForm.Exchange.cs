using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dravonex.Protocols;

namespace DevicesConfig
{
    /// <summary>
    /// The exchange with the device: a request framed in its protocol (and wrapped for transit)
    /// goes out, the answer frame is read back, unwrapped and parsed.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>The last frame ReadCommand read, as it came from the line.</summary>
        internal byte[] InpData = new byte[0];
        internal bool RouteWasOpen;
        /// <summary>Bytes read from the line that do not belong to a frame yet.</summary>
        private readonly List<byte> lineBuffer = new List<byte>();

        public static bool WritingComm(byte[] Comm, ProtokolType Protokol, bool AsIs, bool AddHeader, byte TransactionId)
        {
            return mainForm.WriteCommand(Comm, Protokol, AsIs, AddHeader, TransactionId);
        }

        public static IDravonexProtocol ReadingAnswer(int Timeout)
        {
            return mainForm.ReadAnswer(Timeout);
        }

        public static IDravonexProtocol ReadingAnswer(int Timeout, ProtokolType Protokol, byte AddressLen, byte TransactionId)
        {
            return mainForm.ReadAnswer(Timeout, Protokol, AddressLen, TransactionId);
        }

        /// <summary>
        /// Frames Comm in the protocol unless AsIs (AddHeader puts the device's address, or the
        /// ПКУ header, before it), wraps it for transit when transit is on and sends it.
        /// </summary>
        public bool WriteCommand(byte[] Comm, ProtokolType Protokol, bool AsIs, bool AddHeader, byte TransactionId)
        {
            if (!IsConnected && !SwitchConnection(true)) return false;
            byte[] frame = AsIs ? Comm : MakeFrame(Comm, Protokol, AddHeader, TransactionId);
            // The LoRa server takes a BIN command's code and data from its unpacked body.
            if (UseTransit.Checked && TransitType == ETransitType.LoRaServer && (Protokol == ProtokolType.BIN || Protokol == ProtokolType.Variable))
                frame = DeviceWork.UnPackCommand(frame, ProtokolType.BIN, mCompressBIN.Checked);
            if (UseTransit.Checked) frame = PrepareToTransit(frame);
            if (frame == null) return false;
            try
            {
                // What is left on the line from earlier exchanges is not an answer to this request.
                while (BytesAvailable() > 0) ComReader.ReadBytes(BytesAvailable());
                lineBuffer.Clear();
                ComWriter.Write(frame);
                ComWriter.Flush();
            }
            catch (Exception e)
            {
                WriteStatus("Ошибка записи: " + e.Message, StatusType.Error);
                SwitchConnection(false);
                return false;
            }
            ToMonitor(frame, false);
            return true;
        }

        private byte[] MakeFrame(byte[] Comm, ProtokolType Protokol, bool AddHeader, byte TransactionId)
        {
            switch (Protokol)
            {
                case ProtokolType.BIN:
                case ProtokolType.Variable:
                    if (AddHeader) Comm = DeviceSets.DD.Concat(DeviceSets.SS).Concat(Comm).ToArray();
                    return DeviceWork.PackCommand(Comm, ProtokolType.BIN, mCompressBIN.Checked, true);
                case ProtokolType.ASCII:
                    if (AddHeader) Comm = DeviceSets.DD.Concat(DeviceSets.SS).Concat(Comm).ToArray();
                    return Encoding.ASCII.GetBytes("/" + DeviceWork.BytesToHexString(Comm) + "!"
                        + DeviceWork.CS1byte(Comm).ToString("X2") + "\r\n");
                case ProtokolType.ПКУ:
                    if (!AddHeader) return Comm;
                    var pku = new PKU { AdrLen = DeviceSets.AddressLen, DestAddress = DeviceSets.DeviceID, Id = TransactionId,
                        Code = Comm[0], Data = Comm.Skip(1).ToArray() };
                    return pku.GetBytes(true);
                case ProtokolType.BIN2:
                    if (!AddHeader) return Comm;
                    var bin2 = new Bin2 { DS = DeviceSets.DD[0], SS = 1, Code = Comm[0], Data = Comm.Skip(1).ToArray() };
                    return bin2.GetBytes4Send(true);
                default:
                    return Comm;
            }
        }

        public IDravonexProtocol ReadAnswer(int Timeout)
        {
            return ReadAnswer(Timeout, DeviceSets.Protokol, DeviceSets.AddressLen, DeviceSets.TransactionId);
        }

        /// <summary>
        /// Reads the answer frame, unwraps it from transit and parses it. Without an answer the
        /// result is empty (FullBytes empty, ErrorOnLoad set). A BIN2 answer's transaction is kept
        /// in DeviceSets.TransactionId.
        /// </summary>
        public IDravonexProtocol ReadAnswer(int Timeout, ProtokolType Protokol, byte AddressLen, byte TransactionId,
            bool AnotherNet = false, int StartChar = 47, object Sender = null)
        {
            ProtokolType lineProtokol = UseTransit.Checked && TransitType == ETransitType.Registrar ? TransSet.Protocol : Protokol;
            var watch = Stopwatch.StartNew();
            while (ReadCommand(lineProtokol, Math.Max(1, Timeout - (int)watch.ElapsedMilliseconds), AnotherNet, StartChar, Sender))
            {
                byte[] frame = InpData;
                if (UseTransit.Checked)
                {
                    frame = ResultFromTransit(frame, Protokol);
                    if (frame == null || frame.Length == 0) continue;
                }
                IDravonexProtocol answer = ParseFrame(frame, Protokol, AddressLen, UseTransit.Checked && TransitType == ETransitType.Registrar);
                if (answer == null || answer.ErrorOnLoad) continue;
                if (answer is PKU && ((PKU)answer).Id != TransactionId && TransactionId != 0) continue;
                if (answer is Bin2)
                {
                    if (!((Bin2)answer).IsReply) continue;
                    DeviceSets.TransactionId = ((Bin2)answer).Transaction;
                }
                if (autoDisconnect) SwitchConnection(false);
                return answer;
            }
            if (autoDisconnect) SwitchConnection(false);
            WriteStatus("Устройство не отвечает", StatusType.Error);
            return new Bin(new byte[0], 1);
        }

        /// <summary>
        /// Parses one frame as read from the line (a BIN frame that transit already unpacked comes
        /// without brackets); null when it is damaged.
        /// </summary>
        private IDravonexProtocol ParseFrame(byte[] frame, ProtokolType Protokol, byte AddressLen, bool unpacked)
        {
            switch (Protokol)
            {
                case ProtokolType.BIN2:
                    var bin2 = new Bin2();
                    bin2.LoadCommand(frame);
                    return bin2;
                case ProtokolType.ПКУ:
                case ProtokolType.Продавец:
                    var pku = new PKU();
                    pku.FillPKU(frame, false);
                    return pku;
                case ProtokolType.ASCII:
                    var ascii = new Ascii(frame, AddressLen);
                    if (ascii.ErrorOnLoad || ascii.CRC.Length != 1 || ascii.CRC[0] != DeviceWork.CS1byte(ascii.FullBytes)) return null;
                    return ascii;
                default:
                    byte[] body = unpacked ? frame : DeviceWork.UnPackCommand(frame, ProtokolType.BIN, mCompressBIN.Checked);
                    if (body.Length < 2 || DeviceWork.CRC(body.Take(body.Length - 1).ToArray()) != body[body.Length - 1]) return null;
                    return new Bin(body, AddressLen);
            }
        }

        /// <summary>
        /// Reads one whole frame of the protocol from the line into InpData, waiting up to Timeout
        /// ms (0: the answer timeout). False when none came.
        /// </summary>
        internal bool ReadCommand(ProtokolType Protokol, int Timeout, bool AnotherNet, int StartChar, object Sender)
        {
            if (Timeout <= 0) Timeout = WaitTimeout;
            var watch = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    int n = ComReader == null ? 0 : BytesAvailable();
                    if (n > 0) lineBuffer.AddRange(ComReader.ReadBytes(n));
                }
                catch (Exception e)
                {
                    WriteStatus("Ошибка чтения: " + e.Message, StatusType.Error);
                    return false;
                }
                int start, length;
                if (FindFrame(lineBuffer, Protokol, (byte)StartChar, out start, out length))
                {
                    InpData = lineBuffer.Skip(start).Take(length).ToArray();
                    lineBuffer.RemoveRange(0, start + length);
                    ToMonitor(InpData, true);
                    return true;
                }
                // What came in during the last wait is still read before giving up.
                if (watch.ElapsedMilliseconds >= Timeout) return false;
                Thread.Sleep(10);
                Application.DoEvents();
            }
        }

        /// <summary>Finds the first whole frame of the protocol in the bytes read.</summary>
        internal static bool FindFrame(List<byte> buf, ProtokolType Protokol, byte StartChar, out int start, out int length)
        {
            start = length = 0;
            switch (Protokol)
            {
                case ProtokolType.ASCII:
                    start = buf.IndexOf(StartChar);
                    if (start < 0) return false;
                    for (int i = start; i < buf.Count - 1; i++)
                        if (buf[i] == 0x0D && buf[i + 1] == 0x0A)
                        {
                            length = i + 2 - start;
                            return true;
                        }
                    return false;
                case ProtokolType.ПКУ:
                case ProtokolType.Продавец:
                    // An answer header has bit 7 set and the address length in its low bits.
                    for (start = 0; start < buf.Count; start++)
                    {
                        int al = buf[start] & 0x1F;
                        if ((buf[start] & 0x80) == 0 || al == 0 || buf.Count < start + al + 3) continue;
                        length = al + 4 + (buf[start + al + 1] | buf[start + al + 2] << 8);
                        return buf.Count >= start + length;
                    }
                    return false;
                default:
                    // BIN and BIN2: from 1B 01 (or 1B 02) to 1B 00; 1B 1B inside is an escaped 1B.
                    for (start = 0; start < buf.Count - 1; start++)
                        if (buf[start] == 0x1B && (buf[start + 1] == 1 || buf[start + 1] == 2)) break;
                    for (int i = start + 2; i < buf.Count - 1; i++)
                        if (buf[i] == 0x1B)
                        {
                            if (buf[i + 1] == 0x00)
                            {
                                length = i + 2 - start;
                                return true;
                            }
                            i++;
                        }
                    return false;
            }
        }

        /// <summary>Sends the current route's opening command and waits for its answer.</summary>
        public static bool OpeningRoute()
        {
            return mainForm.SendRouteCommand(mainForm.CurrentRoute.OpenRoute, true);
        }

        public static bool ClosingRoute()
        {
            return mainForm.SendRouteCommand(mainForm.CurrentRoute.CloseRoute, false);
        }

        private bool SendRouteCommand(byte[] command, bool open)
        {
            if (CurrentRoute == null || command == null || command.Length == 0)
            {
                WriteStatus("Маршрут не задан", StatusType.Error);
                return false;
            }
            bool ok = WriteCommand(command, CurrentRoute.Protokol, false, false, 170);
            if (ok)
            {
                IDravonexProtocol answer = ReadAnswer(CurrentRoute.Timeout + WaitTimeout, CurrentRoute.Protokol, (byte)CurrentRoute.AddressLen, 170);
                ok = answer.FullBytes.Length > 0 && !answer.ErrorOnLoad && answer.Code == 0;
            }
            if (ok) RouteWasOpen = open;
            lRouteStatus.Text = RouteWasOpen ? "Маршрут открыт" : "Маршрут закрыт";
            lRouteStatus.Visible = UseRoute.Checked;
            return ok;
        }
    }
}

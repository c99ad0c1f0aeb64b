/*
 * Persists the main form's state in the Windows registry, builds the list of device types from XML
 * description files, applies connection settings and wraps or unwraps commands sent through a
 * transit device. LoadProgramSettings reads the per-user key and calls either OpenFile or
 * CreateDevicesTypes to fill DeviceType. SaveProgramSettings writes the same values back and
 * deletes DevicesXML, so the next start rescans the data folder. Commands go out through
 * PrepareToTransit, and replies come back through ResultFromTransit; both branch on TransitType.
 * LoadCommands gives each tree node an index into DeviceCommands, and GetCurrentCommandID,
 * FillGridFromEPROM and CreateEprom read that index back.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.IO.Ports;
using System.IO.Pipes;
using System.Security;
using System.Net;
using System.Net.Sockets;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using System.Timers;
using System.Drawing.Imaging;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using Newtonsoft.Json;
using Dravonex;
using Dravonex.Protocols;


namespace DevicesConfig
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Every step sits inside one try block, so the first exception shows its message and
        /// leaves the remaining settings unloaded. Missing values fall back to defaults, and stored
        /// objects that fail to deserialize are replaced by new instances.
        /// </summary>
        public void LoadProgramSettings()
        {
            try {
                // The machine-wide key is read only for the update date. Creating it normally
                // needs elevated rights, so a failure is swallowed and updateDate becomes
                // DateTime.MinValue.
                RegistryKey Settings = Registry.LocalMachine.OpenSubKey(@"Software\НТЦ Арго\Конфигуратор устройств");
                if (Settings == null) {
                    try {
                        Settings = Registry.LocalMachine.CreateSubKey(@"Software\НТЦ Арго\Конфигуратор устройств");
                    } catch { }
                }
                // The stored value must be a 64-bit registry value, because it is unboxed straight
                // to Int64 before DateTime.FromBinary.
                updateDate = Settings == null ? DateTime.MinValue : DateTime.FromBinary((Int64)Settings.GetValue("Update", DateTime.MinValue.ToBinary()));

                // All other settings come from the per-user key, which is created when it is
                // absent.
                Settings = Registry.CurrentUser.OpenSubKey(@"Software\НТЦ Арго\Конфигуратор устройств");
                if (Settings == null) {
                    Settings = Registry.CurrentUser.CreateSubKey(@"Software\НТЦ Арго\Конфигуратор устройств");
                }

                XElement conn = null;
                // A stored connection string that does not parse as XML is ignored, which leaves
                // ConnectionSettings null.
                if (Settings.GetValue("Connection") != null && !String.IsNullOrEmpty((String)Settings.GetValue("Connection"))) {
                    try {
                        conn = XElement.Parse((String)Settings.GetValue("Connection"));
                    } catch { }
                }
                this.ConnectionSettings = conn;

                // DataPath is relative and is appended to EXEPath; the default gives EXEPath +
                // "\Data". The folder is created so that the later scans and saves have a target.
                sDataPath = Settings.GetValue("DataPath") == null ? @"\Data" : (String)Settings.GetValue("DataPath");
                if (!Directory.Exists(EXEPath + sDataPath)) {
                    Directory.CreateDirectory(EXEPath + sDataPath);
                }

                // SaveProgramSettings removes DevicesXML, so this branch only runs for keys
                // written elsewhere. Otherwise the device types are rebuilt by scanning the data
                // folder.
                String s = (String)Settings.GetValue("DevicesXML");
                if (s != null) {
                    OpenFile(s);
                } else
                    CreateDevicesTypes();

                // Size values are unboxed as int, so they must be stored as DWORDs, which is how
                // SaveProgramSettings writes them.
                if (Settings.GetValue("FormWidth") != null)
                    Width = (int)Settings.GetValue("FormWidth");
                if (Settings.GetValue("FormHeight") != null)
                    Height = (int)Settings.GetValue("FormHeight");

                WaitTimeout = Settings.GetValue("WaitTimeout") == null ? 1000 : (int)Settings.GetValue("WaitTimeout");

                if (Settings.GetValue("Protocol") != null)
                {
                    // The protocol is stored as the enum's ToString text and is turned back into a
                    // ProtokolType by DeviceWork.GetProtokol. BIN is the default.
                    SetProtocol(DeviceWork.GetProtokol(Settings.GetValue("Protocol")));
                }
                else SetProtocol(ProtokolType.BIN);

                // One formatter serves all four binary blobs, each read from its own MemoryStream
                // over the stored byte array.
                BinaryFormatter bin = new BinaryFormatter();
                if (Settings.GetValue("TransitSettings") != null)
                {
                    MemoryStream ms = new MemoryStream((byte[])Settings.GetValue("TransitSettings"));
                    try
                    {
                        TransSet = (TransitSettings)bin.Deserialize(ms);
                    }
                    catch
                    {
                        TransSet = new TransitSettings();
                    };
                }
                else
                {
                    TransSet = new TransitSettings();
                }
                if (Settings.GetValue("SmartonTransitSettings") != null)
                {
                    MemoryStream ms = new MemoryStream((byte[])Settings.GetValue("SmartonTransitSettings"));
                    try
                    {
                        SmartonTransSet = (TransitSetsSmartOn)bin.Deserialize(ms);
                    }
                    catch
                    {
                        SmartonTransSet = new TransitSetsSmartOn();
                    };
                }
                else
                {
                    SmartonTransSet = new TransitSetsSmartOn();
                }
                if (Settings.GetValue("LoraTransitSettings") != null)
                {
                    MemoryStream ms = new MemoryStream((byte[])Settings.GetValue("LoraTransitSettings"));
                    try {
                        LoraTransSet = (TransitSetsLoRa)bin.Deserialize(ms);
                    }
                    catch {
                        LoraTransSet = new TransitSetsLoRa();
                    };
                }
                else {
                    LoraTransSet = new TransitSetsLoRa();
                }
                if (Settings.GetValue("CurrentRoute") != null) {
                    MemoryStream ms = new MemoryStream((byte[])Settings.GetValue("CurrentRoute"));
                    try {
                        CurrentRoute = (RouteSet.RouteSettings)bin.Deserialize(ms);
                    } catch {
                        CurrentRoute = new RouteSet.RouteSettings();
                    };
                    // Deserialization can yield null without throwing, so CurrentRoute is checked
                    // again. This keeps later uses such as CurrentRoute.Timeout from failing.
                    if (CurrentRoute == null) {
                        CurrentRoute = new RouteSet.RouteSettings();
                    }
                }
                else {
                    CurrentRoute = new RouteSet.RouteSettings();
                }
                // Firmware file paths default to empty strings rather than null.
                FirmFileRMA = Settings.GetValue("FirmFileRMA") != null ? (String)Settings.GetValue("FirmFileRMA") : "";
                FirmFileEU = Settings.GetValue("FirmFileEU") != null ? (String)Settings.GetValue("FirmFileEU") : "";
                FirmFileTLT = Settings.GetValue("FirmFileTLT") != null ? (String)Settings.GetValue("FirmFileTLT") : "";
                FirmFileBin = Settings.GetValue("FirmFileBin") != null ? (String)Settings.GetValue("FirmFileBin") : "";
                FirmFileBin2 = Settings.GetValue("FirmFileBin2") != null ? (String)Settings.GetValue("FirmFileBin2") : "";

                Settings.Close();
            } catch (Exception e) {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Rebuilds DeviceType and Devices from every top-level *.xml file in the data folder,
        /// except files whose path contains routetypes.xml or maindata.xml. The current selection
        /// is kept by matching its display name. XDocument.Load throws on malformed XML, which
        /// aborts the rebuild.
        /// </summary>
        internal void CreateDevicesTypes() {
            String[] descriptionFiles = Directory.GetFiles(EXEPath + sDataPath, "*.xml", SearchOption.TopDirectoryOnly).Where(s => !s.ToLower().Contains("routetypes.xml") && !s.ToLower().Contains("maindata.xml")).ToArray();

            var selectedDevice = "";
            if (DeviceType.SelectedIndex >= 0)
            {
                // The selected name is captured before Items is cleared, so it can be selected
                // again after the rebuild.
                selectedDevice = (string) DeviceType.Items[DeviceType.SelectedIndex];
            }


            DeviceType.Items.Clear();
            Devices.Clear();

            int selectedIndex = -1;
            List<XElement> typeElements = new List<XElement>();
            foreach (String path in descriptionFiles) {
                XElement root = XDocument.Load(path).Element("root");
                if (root != null) {

                    // Strips the leading characters that match the data-folder prefix, which
                    // leaves the file name. For example, with EXEPath "C:\App" and sDataPath
                    // "\Data", the path "C:\App\Data\meter.xml" gives "meter.xml".
                    String fileName = new String(path.SkipWhile((ch, i) => i < (EXEPath + sDataPath + "\\").Length && ch == (EXEPath + sDataPath + "\\")[i]).ToArray());

                    // A root without attributes is in the older layout. ConvertFile migrates it,
                    // using the file name as the device name, and the file is reloaded.
                    if (!root.HasAttributes) {
                        ConvertFile(path, fileName);
                        root = XDocument.Load(path).Element("root");
                    }
                    XElement type = new XElement("Type", new XAttribute("name", root.Attribute("name").Value), new XAttribute("xmlfile", fileName));
                    RefDevice device = new RefDevice();
                    device.Name = root.Attribute("name").Value;
                    device.file = fileName;
                    if (!string.IsNullOrEmpty(selectedDevice))
                    {
                        if (device.Name == selectedDevice)
                        {
                            // Items.Count before the Add is the index the new item will get.
                            selectedIndex = DeviceType.Items.Count;
                        }
                    }

                    Devices.Add(device);
                    typeElements.Add(type);
                    DeviceType.Items.Add(root.Attribute("name").Value);
                }
            }
            // Tag holds Type elements parallel to Items and Devices, so one index addresses all
            // three.
            DeviceType.Tag = typeElements;

            // If the old name is no longer found, the index stays -1 and the selection is cleared.
            DeviceType.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Writes to the same per-user key that LoadProgramSettings reads, creating it when needed.
        /// </summary>
        public void SaveProgramSettings()
        {
            RegistryKey Settings = Registry.CurrentUser.CreateSubKey(@"Software\НТЦ Арго\Конфигуратор устройств");

            Settings.SetValue("DataPath", sDataPath);
            // Removing DevicesXML makes the next LoadProgramSettings call CreateDevicesTypes
            // instead of OpenFile.
            if (Settings.GetValueNames().Contains("DevicesXML")) Settings.DeleteValue("DevicesXML");

            XElement cn = ConnectionSettings;
            // A null ConnectionSettings does not clear the stored value, so an older connection
            // string survives.
            if (cn != null) {
                Settings.SetValue("Connection", cn.ToString());
            }
            Settings.SetValue("FormWidth", Width);
            Settings.SetValue("FormHeight", Height);
            Settings.SetValue("WaitTimeout", WaitTimeout);
            Settings.SetValue("Protocol", DeviceSets.Protokol.ToString());
            BinaryFormatter bin = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bin.Serialize(ms, TransSet);
            Settings.SetValue("TransitSettings", ms.ToArray());
            ms.Close();

            ms = new MemoryStream();
            bin.Serialize(ms, SmartonTransSet);
            Settings.SetValue("SmartonTransitSettings", ms.ToArray());
            ms.Close();

            ms = new MemoryStream();
            bin.Serialize(ms, LoraTransSet);
            Settings.SetValue("LoraTransitSettings", ms.ToArray());
            ms.Close();

            // CurrentRoute is saved only when it is set; otherwise the previously stored route is
            // kept.
            if (CurrentRoute != null) {
                ms = new MemoryStream();
                bin.Serialize(ms, CurrentRoute);
                Settings.SetValue("CurrentRoute", ms.ToArray());
                ms.Close();
            }
            Settings.SetValue("FirmFileRMA", FirmFileRMA);
            Settings.SetValue("FirmFileEU", FirmFileEU);
            Settings.SetValue("FirmFileTLT", FirmFileTLT);
            Settings.SetValue("FirmFileBin", FirmFileBin);
            Settings.SetValue("FirmFileBin2", FirmFileBin2);
            Settings.Close();
        }
       
        /// <summary>
        /// Parses the device address typed by the user and stores it in DeviceSets.DeviceID, then
        /// redraws it with ShowDD.
        /// </summary>
        private void tbDDsend_LostFocus(object sender, EventArgs e)
        {
            if (!cbDDinHex.Checked)
            {
                uint d;
                // A decimal entry is accepted only if it fits in DD.Length bytes; with two bytes
                // the maximum is 65535. An invalid entry stores -1 cast to uint, which is
                // uint.MaxValue.
                DeviceSets.DeviceID = (uint)(uint.TryParse(tbDDsend.Text, out d) && d < Math.Pow(256, DeviceSets.DD.Length) ? (int)d : -1);
            }
            else {
                Byte[] bb = DeviceWork.HexStringToBytes(tbDDsend.Text);
                // Hex text is read most significant byte first, so it is reversed into the
                // little-endian order that BitConverter expects. For example, "01 02" becomes
                // {02,01,00,00} after resizing, which is 258. With more than four bytes, the
                // resize drops the most significant ones.
                bb = bb.Reverse().ToArray();
                Array.Resize(ref bb, 4);
                DeviceSets.DeviceID = (uint)(bb.Length > 0 ? (int)BitConverter.ToUInt32(bb, 0) : -1);
            }
            ShowDD(true);
        }

        internal void SetProtocol(ProtokolType Protokol)
        {
            DeviceSets.Protokol = Protokol;
            lProtocolType.Text = Protokol.ToString();
        }

        internal void SetTimeout(int timeout)
        {
            WaitTimeout = timeout;
        }

        internal void SetUseModem(bool use, String number, bool useCD)
        {
            DeviceSets.UseModem = use;
            DeviceSets.TelephoneNumber = number;
            DeviceSets.UseCD = useCD;

            // The carrier-detect handler is attached only when both the modem and CD are used.
            // Removing a handler that is not attached has no effect.
            if (use && useCD) {
                COMPort.PinChanged += COMPort_PinChanged;
            } else
                COMPort.PinChanged -= COMPort_PinChanged;

            // The modem-related controls are shown or hidden together.
            tlModem.Visible = tlNumber.Visible = bBreakConn.Visible = bDial.Visible = DeviceSets.UseModem;
        }

        /// <summary>
        /// Copies the choices from the connection dialog into the form's connection state. Pipe is
        /// used when neither the COM-port nor the socket option is checked.
        /// </summary>
        internal void SetSettings(ConnectParams fPar)
        {
            ConnectionType t = ConnectionType.Pipe;
            if (fPar.rbCOMport.Checked) {
                t = ConnectionType.COMPort;
            }
            if (fPar.rbSocket.Checked) {
                t = ConnectionType.Socket;
            }
            // SwitchConnection(false) is called with the old type still set, before CType changes.
            if (CType != t) {
                SwitchConnection(false);
                CType = t;
            }

            if (CType == ConnectionType.COMPort) {

                COMPortName = fPar.cbPortName.Text;
                Parity p = Parity.None;
                // Indexes 0–3 use 8 data bits and indexes 4–7 use 7. Within each group the order
                // is no parity, odd, even, then no parity with two stop bits. Any other index
                // keeps the previous data and stop bits and sets no parity.
                switch (fPar.cbParity.SelectedIndex) {
                    case 0: COMPortDataBits = 8; p = Parity.None; COMPortStopBits = StopBits.One;
                        break;
                    case 1: COMPortDataBits = 8; p = Parity.Odd; COMPortStopBits = StopBits.One;
                        break;
                    case 2: COMPortDataBits = 8; p = Parity.Even; COMPortStopBits = StopBits.One;
                        break;
                    case 3: COMPortDataBits = 8; p = Parity.None; COMPortStopBits = StopBits.Two;
                        break;
                    case 4: COMPortDataBits = 7; p = Parity.None; COMPortStopBits = StopBits.One;
                        break;
                    case 5: COMPortDataBits = 7; p = Parity.Odd; COMPortStopBits = StopBits.One;
                        break;
                    case 6: COMPortDataBits = 7; p = Parity.Even; COMPortStopBits = StopBits.One;
                        break;
                    case 7: COMPortDataBits = 7; p = Parity.None; COMPortStopBits = StopBits.Two;
                        break;
                }
                COMPortParity = p;
                // Int32.Parse throws when the baud-rate text is not a number.
                COMPortBaudRate(Int32.Parse(fPar.BaudRate.Text));
                COMPortDtrRts = fPar.DtrRts.Checked;

                Handshake h;
                switch (fPar.HandShake.SelectedIndex){
                    case 1: h = Handshake.XOnXOff; break;
                    case 2: h = Handshake.RequestToSend; break;
                    case 3: h = Handshake.RequestToSendXOnXOff; break;
                    default: h = Handshake.None; break;
                }
                COMPortHandshake = h;
                StatusRefresh();

                // Assigning XConnectSettings from ConnectionSettings records the updated port
                // parameters.
                XConnectSettings = ConnectionSettings;
            } else
            if (CType == ConnectionType.Socket) {

                // The connection is switched off only when the address or port actually changes.
                if (IPAddress != fPar.tbIPaddress.Text || tcpPort != (int)fPar.tbPort.Value) SwitchConnection(false);
                IPAddress = fPar.tbIPaddress.Text;
                tcpPort = (int)fPar.tbPort.Value;
                lConnName.Text = IPAddress + ":";
                lSpeed.Text = tcpPort.ToString();
            }
        }

        private void COMPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            if (e.EventType == SerialPinChange.CDChanged) {//Порт занят:true-да, false-нет
                // CDHolding tells whether the carrier-detect line is active when it changes.
                if (COMPort.CDHolding) {
                    StatusText("Open");
                } else {
                    StatusText("Close");
                }
            }
        }

        internal int COMPortBaudRate()
        {
            // Formats the speed label as rate:bits, the first letter of the parity name and the
            // stop-bit count. For example, 9600 baud, 8 bits, no parity and one stop bit gives
            // "9600:8N1".
            lSpeed.Text = COMPort.BaudRate.ToString()+":"+COMPort.DataBits.ToString()+COMPort.Parity.ToString("G")[0]+((int)COMPort.StopBits).ToString("D");
            return COMPort.BaudRate;
        }
        /// <summary>
        /// Returns the rate in effect before the change, so a caller can restore it later. While a
        /// pipe is in use, nothing changes and the method returns 0.
        /// </summary>
        internal int COMPortBaudRate(int BaudRate)
        {
            if (pipe != null) return 0;
            int Result = COMPortBaudRate();
            COMPort.BaudRate = BaudRate;
            lSpeed.Text = COMPort.BaudRate.ToString() + ":" + COMPort.DataBits.ToString() + COMPort.Parity.ToString("G")[0] + ((int)COMPort.StopBits).ToString("D");
            XConnectSettings = ConnectionSettings;
            return Result;
        }
        /// <summary>
        /// Returns the previous rate. In transit mode the rate is stored in TransSet as an ID, so
        /// the old ID is converted to a rate and the new rate to an ID. Otherwise the local COM
        /// port is changed.
        /// </summary>
        internal int ChangeBaudRate(int BaudRate)
        {
            int result;
            if (UseTransit.Checked)
            {
                result = DeviceWork.GetBaudRate(TransSet.BaudRate);
                TransSet.BaudRate = DeviceWork.GetBaudRateID(BaudRate);
            }
            else
            {
                result = COMPortBaudRate(BaudRate);
            }
            return result;
        }

        /// <summary>
        /// Ignores empty text. Otherwise it colours the status red for errors, lime for Ok and
        /// yellow for anything else, and starts MyTimer at 250 ms with Tag set to 2.
        /// </summary>
        private void WriteStatus(string Text, StatusType Error)
        {
            if (Text != "")
            {
                Status.Text = Text;
                if (Error == StatusType.Error)
                {
                    StatusColor = Color.Red;
                }
                else if (Error == StatusType.Ok)
                {
                    StatusColor = Color.Lime;
                }
                else
                {
                    StatusColor = Color.Yellow;
                }
                MyTimer.Tag = 2;
                MyTimer.Interval = 250;
                MyTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the device type list from a single index file in the data folder. If the file is
        /// missing, it is created with an empty DeviceTypes root.
        /// </summary>
        public void OpenFile(String MainData)
        {
            if (File.Exists(EXEPath + sDataPath + "\\" + MainData))
                InterData = XDocument.Load(EXEPath + sDataPath + "\\" + MainData);
            else {
                InterData = new XDocument();
                InterData.Add(new XElement("DeviceTypes"));
                InterData.Save(EXEPath + sDataPath + "\\" + MainData);
            }

            DeviceType.SelectedIndex = -1;
            if (InterData != null)
            {
                // Each child element of DeviceTypes must have name and xmlfile attributes. Each
                // referenced description file is migrated to the current layout as it is listed.
                IEnumerable<XElement> address = from el in InterData.Elements("DeviceTypes").Elements()
                                                select el;

                DeviceType.Items.Clear();
                // As in CreateDevicesTypes, Tag keeps the elements in the same order as Items.
                DeviceType.Tag = address.ToList();
                foreach (XElement device in address) {
                    DeviceType.Items.Add(device.Attribute("name").Value);

                    String fname = device.Attribute("xmlfile").Value;
                    ConvertFile(EXEPath + sDataPath + "\\" + fname, device.Attribute("name").Value);
                }
            }
        }

        /// <summary>
        /// Migrates a description file whose root has no attributes. The root gets a name attribute
        /// and its Settings element, or a default one, gains SoftVerCode. All other children move
        /// into a Version element, and the root is rebuilt as Settings followed by Version. Missing
        /// files and files that already have root attributes are left alone.
        /// </summary>
        internal static void ConvertFile(String fname, String name)
        {
            if (File.Exists(fname)){ 
                XDocument doc = XDocument.Load(fname);
                XElement root = doc.Element("root");
                if (!doc.Root.HasAttributes)
                {
                    root.Add(new XAttribute("name", name));
                    XElement sets = root.Element("Settings");
                    // Settings is detached first so that the loop below does not move it into
                    // Version.
                    if (sets != null) sets.Remove();
                    else
                        sets = new XElement("Settings", new XAttribute("address", "2"), new XAttribute("protocol", "BIN"));

                    sets.Add(new XAttribute("SoftVerCode", "0A"));

                    XElement ver = new XElement("Version");
                    ver.Add(new XElement("ver", "1.0.0.0"));

                    // LINQ to XML clones an element that already has a parent when it is added
                    // elsewhere. Version therefore receives copies, and RemoveNodes then drops the
                    // originals.
                    foreach (XElement el in root.Elements())
                    {

                        ver.Add(el);
                    }

                    root.RemoveNodes();
                    root.Add(sets);
                    root.Add(ver);
                    doc.Save(fname);
                }
            }
        }

        /// <summary>
        /// Adapts an outgoing command to the current transit type. For Registrar it builds a
        /// wrapped frame, SmartOn passes the command unchanged, and LoRaServer rebuilds it from its
        /// parsed parts. The method returns null when the command cannot be parsed or the type is
        /// unknown.
        /// </summary>
        private Byte[] PrepareToTransit(Byte[] Comm)
        {
            switch (TransitType)
            {
                case ETransitType.Registrar:
                    // The header before the command takes 10 bytes, so the one extra byte at the
                    // end stays zero.
                    Byte[] wrapped = new Byte[Comm.Length + 11];
                    int i = 0;
                    wrapped[i++] = TransSet.TranslatorId;
                    wrapped[i++] = 0x00;
                    wrapped[i++] = 0x19;
                    wrapped[i++] = TransSet.Channel;
                    wrapped[i++] = TransSet.BaudRate;
                    wrapped[i++] = TransSet.BaudRate;
                    { // Вспомогат. параметры
                        // InterBite is shifted into bits 2 and up, and Format is added below it.
                        // For example, InterBite 1 and Format 2 give 0x80 + 4 + 2 = 0x86.
                        Byte formatByte = (Byte)(0x80 + (TransSet.InterBite << 2));
                        wrapped[i++] = (Byte)(formatByte + TransSet.Format);
                    }
                    { // Таймаут
                        // The route timeout is added when a route is open or selected. The sum is
                        // sent in units of 50 and capped at 255; for example, 1000 + 500 gives 30.
                        int timeoutUnits = RouteWasOpen || this.UseRoute.Checked ? TransSet.Timeout + CurrentRoute.Timeout : TransSet.Timeout;
                        timeoutUnits = timeoutUnits / 50;
                        if (timeoutUnits > 255) timeoutUnits = 255;
                        wrapped[i++] = (Byte)timeoutUnits;
                    }
                    wrapped[i++] = 0xFF;
                    wrapped[i++] = 0xF9;
                    wrapped[i++] = (Byte)Comm.Length;
                    Comm.CopyTo(wrapped, i);
                    // The wrapped frame is then packed in the transit device's own protocol,
                    // compressed when the compression menu item is checked.
                    wrapped = DeviceWork.PackCommand(wrapped, TransSet.Protocol, mCompressBIN.Checked, true);

                    return wrapped;

                case ETransitType.SmartOn:
                    return Comm;

                case ETransitType.LoRaServer:
                    List<byte> loraFrame = new List<byte>();
                    switch (DeviceSets.Protokol) {
                        case ProtokolType.BIN:
                            Bin b = new Bin(Comm, (byte) DeviceSets.AddressLen);
                            if (b.ErrorOnLoad) return null;
                            // A new list is built from StartBytes, so LoraTransSet.StartBytes is
                            // not changed. The frame is the start bytes, then the command code,
                            // then the data.
                            loraFrame = new List<byte>(LoraTransSet.StartBytes);
                            loraFrame.Add(b.Code);
                            loraFrame.AddRange(b.Data);
                            break;
                        case ProtokolType.ПКУ:
                            PKU pku = new PKU();
                            pku.FillPKU(Comm, false);
                            if (pku.ErrorOnLoad) return null;
                            loraFrame = new List<byte>(LoraTransSet.StartBytes);
                            loraFrame.Add(pku.Code);
                            loraFrame.AddRange(pku.Data);
                            break;
                        case ProtokolType.BIN2:
                            Bin2 b2 = new Bin2();
                            b2.LoadCommand(Comm);
                            if (b2.ErrorOnLoad) return null;
                            loraFrame = new List<byte>(LoraTransSet.StartBytes);
                            loraFrame.Add(b2.Code);
                            loraFrame.AddRange(b2.Data);
                            break;
                        default:
                            return null;
                    }

                    return loraFrame.ToArray();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reverses PrepareToTransit for a reply. For Registrar it unpacks the transit frame and
        /// cuts the device's reply out of its payload. SmartOn and LoRaServer replies pass through
        /// unchanged. An empty array means no usable reply, and null means the transit type is
        /// unknown.
        /// </summary>
        private Byte[] ResultFromTransit(Byte[] source, ProtokolType Protokol)
        {
            switch (TransitType)
            {
                case ETransitType.Registrar:
                    int start = 0;
                    int end = 0;
                    Byte[] reply = new Byte[0];

                    source = DeviceWork.UnPackCommand(source, TransSet.Protocol, true);
                    // In BIN, a reply whose destination address is not 0 is skipped. Further
                    // frames are read until one is addressed to 0, and if none arrives an empty
                    // reply is returned.
                    if (Protokol == ProtokolType.BIN && TransSet.Protocol == Protokol && new Bin(source, 1).DestAddress != 0)
                    {
                        source = null;
                        while (ReadCommand(TransSet.Protocol, 0, false, 47, null)) {
                            if (new Bin(DeviceWork.UnPackCommand(InpData, TransSet.Protocol, true), 1).DestAddress == 0)
                            {
                                source = DeviceWork.UnPackCommand(InpData, TransSet.Protocol, true);
                                break;
                            }
                        }
                        if (source == null) return reply;
                    }

                    // source[4] holds the payload length, and the payload starts at offset 5.
                    // Frames too short to hold it, or with a zero length, give an empty reply.
                    if (!(source.Length > 5 && source[4] > 0)) return reply;

                    { // Выделение посылки из пинговых 055b посылок
                        int length = source[4];
                        Byte[] payload = new Byte[length];
                        Array.Copy(source, 5, payload, 0, length);
                        
                        start = 0;
                        end = payload.Length - 1;

                        // In ASCII, start moves to the first 0x2F byte. end moves back until it
                        // finds 0x21, a checksum byte, 0x0D and 0x0A in that order, where the
                        // checksum equals the byte sum of payload[start..end-4].
                        if (Protokol == ProtokolType.ASCII) {
                            while (start < payload.Length - 1 && payload[start] != 0x2F) start++;
                            while (end >= 3 && (payload[end - 3] != 0x21 || payload[end - 1] != 0x0D || payload[end] != 0x0A || asciiSum(new List<byte>(payload.Where((by, index) => index >= start && index <= end - 4))) != payload[end - 2])) end--;

                        } else if (Protokol == ProtokolType.BIN) {
                            while (start < payload.Length - 1 && !(payload[start] == 0x1B && payload[start + 1] == 0x01)) start++;
                            // In BIN, the scan above moves start to the first 0x1B 0x01 pair. If
                            // no such pair exists, an empty reply is returned.
                            if (start >= payload.Length - 1 || !(payload[start] == 0x1B && payload[start + 1] == 0x01)) return reply;
                            while (end > 0 && !(payload[end - 1] == 0x1B && payload[end] == 0x00)) end--;
                            // end must rest on the second byte of the last 0x1B 0x00 pair;
                            // otherwise an empty reply is returned.
                            if (end < 1 || !(payload[end - 1] == 0x1B && payload[end] == 0x00)) return reply;

                        }

                        // конец Выделения посылки из пинговых 055b посылок
                    
                        if (start < end)
                        {
                            // The bytes from start to end inclusive are copied and then unpacked
                            // in the device protocol. If start is not below end, the reply stays
                            // empty.
                            reply = new Byte[end - start + 1];
                            Array.Copy(payload, start, reply, 0, end - start + 1);
                            reply = DeviceWork.UnPackCommand(reply, Protokol, true);
                        }
                    }
                    return reply;

                case ETransitType.SmartOn:
                case ETransitType.LoRaServer:
                    return source;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Byte addition wraps modulo 256, so the checksum is the low byte of the sum; for example,
        /// 0xF0 + 0x20 gives 0x10.
        /// </summary>
        private Byte asciiSum(List<byte> list) {
            Byte res = 0;
            foreach (var cell in list) {
                res += cell;
            }
            return res;
        }

        /// <summary>
        /// Returns the index into DeviceCommands for the command selected on the active tab. Tab 0
        /// uses the tree's node Tag and tab 1 the queue list's item Tag. It returns -1 when nothing
        /// is selected, when the node is a group without a Tag, or on any other tab.
        /// </summary>
        internal int GetCurrentCommandID()
        {
            int i = -1;
            switch (tcExecute.SelectedIndex)
            {
                case 0:
                    if (tvCommands.SelectedNode != null && tvCommands.SelectedNode.Tag != null)
                    {
                        i = (int)tvCommands.SelectedNode.Tag;
                    }
                    break;
                case 1:
                    if (lvQueueComms.SelectedItems.Count != 0 && lvQueueComms.SelectedItems[0].Tag != null)
                    {
                        i = (int)lvQueueComms.SelectedItems[0].Tag;
                    }
                    break;
            }
            return i;
        }

        /// <summary>
        /// Shows a command's parameters in the grid. With no eprom argument the grid is cleared and
        /// filled from the command's stored EPROM; a passed eprom is used instead and flagged
        /// through the last argument.
        /// </summary>
        private void FillGridFromEPROM(bool setDefEprom, BitArray eprom = null)
        {
            ParametersGrid.EndEdit();
            if (eprom == null) ParametersGrid.Rows.Clear();

            int cid = GetCurrentCommandID();
            if (cid == -1) return;
            // The value column is read-only for read-only commands.
            ParametersGrid.Columns[1].ReadOnly = DeviceCommands[cid].ReadOnly;
            DataStruct data = DeviceCommands[cid].Data;
            if (data == null) return;
            // setDefEprom replaces the current bits with a new BitArray copied from defEPROM, so
            // later edits do not change the defaults.
            if (setDefEprom) data.EPROM = new BitArray(data.defEPROM);
            if (data != null )
                this.ParametersGrid.FillEpromParameters(eprom ?? data.EPROM, data, mExtendMode.Checked, eprom != null);
        }

        /// <summary>
        /// Builds EPROM bytes from the grid for the selected command. It returns an empty array
        /// when no command is selected or the command has no data.
        /// </summary>
        private Byte[] CreateEprom()
        {
            Byte[] eprom = new Byte[] { };
            int cid = GetCurrentCommandID();
            if (cid != -1) {
                DataStruct data = DeviceCommands[cid].Data;
                if (data != null)
                eprom = this.ParametersGrid.CreateEprom(data, mExtendMode.Checked);
            }
            return eprom;
        }

        /// <summary>
        /// Walks an XML command tree recursively. Command elements become leaf nodes whose Tag is
        /// their index in DeviceCommands, and GroupCommand elements become untagged nodes. Other
        /// elements are skipped.
        /// </summary>
        private void LoadCommands(XElement Commands, TreeNode Node)
        {
            foreach(XElement xe in Commands.Elements())
            {
                if (xe.Name == "Command") {
                    DeviceCommand dc = new DeviceCommand(xe);
                    DeviceCommands.Add(dc);
                    TreeNode n;
                    if (Node != null)
                        n = Node.Nodes.Add(dc.Name);
                    else
                        n = tvCommands.Nodes.Add(dc.Name);
                    // DeviceCommands is not cleared here, so Count - 1 is the index of the command
                    // just added, continuing from any earlier entries.
                    n.Tag = DeviceCommands.Count - 1;
                } else
                    if (xe.Name == "GroupCommand") {
                        TreeNode n;
                        if (Node != null)
                            n = Node.Nodes.Add(xe.Attribute("name").Value);
                        else
                            n = tvCommands.Nodes.Add(xe.Attribute("name").Value);
                        LoadCommands(xe, n);
                    }
            }
        }

    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Dravonex.Protocols;
using Xunit;

namespace DevicesConfig.Tests
{
    public class RouteTransitTests
    {
        [Fact]
        public void RouteParametersBuildTheOpenAndCloseCommands()
        {
            var settings = new RouteSet.RouteSettings { Type = 0, idDevice = 0x0102, Route = new uint[] { 0x0304, 0x0506 }, Data = new BitArray(new byte[] { 9 }) };
            // bApply_Click fills OpenRoute and CloseRoute on the settings passed by ref; it is run
            // while a main window exists.
            using (Ui.Start())
                Ui.Invoke(new RouteSet(ref settings), "bApply_Click", null, EventArgs.Empty);
            // DD 02 01, SS 00 00, code 42, channel 9, route length 2, hops 04 03 06 05.
            Assert.Equal(new byte[] { 0x02, 0x01, 0, 0, 0x42, 9, 2, 0x04, 0x03, 0x06, 0x05 }, settings.OpenRoute);
            // The close command has the same destination and source bytes as the open command,
            // then 43, and carries no channel or hops.
            Assert.Equal(new byte[] { 0x02, 0x01, 0, 0, 0x43 }, settings.CloseRoute);
        }

        /// <summary>Sends a request through the transit and answers it from the line as the gateway would.</summary>
        static byte[] Exchange(ETransitType transit, byte[] reply, out IDravonexProtocol answer)
        {
            // Port 0 lets the OS choose a free port; the window is connected to the port read back
            // from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var form = Ui.Start())
            {
                Ui.ConnectTo(form, ((IPEndPoint)listener.LocalEndpoint).Port);
                MainForm.DeviceSets.AddressLen = 1;
                MainForm.DeviceSets.DeviceID = 3;
                MainForm.DeviceSets.Protokol = ProtokolType.BIN;
                form.LoraTransSet.StartBytes = new byte[] { 0xA1, 0xA2, 0x05 };
                Ui.Get<CheckBox>(form, "UseTransit").Checked = true;
                Ui.Get<ComboBox>(form, "cbTransitType").SelectedIndex = (int)transit;
                // The request is written first and the gateway connection is accepted afterwards;
                // the listener has already been started, so the connection waits in its backlog
                // until then.
                Assert.True(MainForm.WritingComm(new byte[] { 0x0A, 0x01 }, ProtokolType.BIN, false, true, 170));
                using (var client = listener.AcceptTcpClient())
                {
                    // The pause lets the whole request arrive before Available is read; a shorter
                    // wait could read only part of it.
                    System.Threading.Thread.Sleep(200);
                    var sent = new byte[client.Available];
                    client.GetStream().Read(sent, 0, sent.Length);
                    client.GetStream().Write(reply, 0, reply.Length);
                    answer = MainForm.ReadingAnswer(2000, ProtokolType.BIN, 1, 170);
                    // The transit is switched off and the line closed before returning, so the
                    // next test starts with no transit.
                    Ui.Get<CheckBox>(form, "UseTransit").Checked = false;
                    form.SwitchConnection(false);
                    listener.Stop();
                    return sent;
                }
            }
        }

        [Theory]
        [InlineData(ETransitType.SmartOn)]
        [InlineData(ETransitType.LoRaServer)]
        public void SmartOnAndLoRaTransitsWrapTheRequestAndPassTheAnswer(ETransitType transit)
        {
            // The gateway's reply frame carries the single answer byte 41 inside its wrapping.
            byte[] reply = { 0x1B, 0x01, 0x00, 0x03, 0x00, 0x41, 0xBD, 0x1B, 0x00 };
            IDravonexProtocol answer;
            byte[] sent = Exchange(transit, reply, out answer);
            if (transit == ETransitType.SmartOn)
                Assert.Equal(new byte[] { 0x1B, 0x01, 0x03, 0x00, 0x0A, 0x01, 0xF7, 0x1B, 0x00 }, sent);
            else
                Assert.Equal(new byte[] { 0xA1, 0xA2, 0x05, 0x0A, 0x01 }, sent);
            Assert.False(answer.ErrorOnLoad);
            Assert.Equal(new byte[] { 0x41 }, answer.Data);
        }
    
        [Theory]
        [InlineData(ETransitType.Registrar)]
        [InlineData(ETransitType.SmartOn)]
        [InlineData(ETransitType.LoRaServer)]
        public void ACommandThroughEachTransitReachesTheDeviceAndItsAnswerFillsTheGrid(ETransitType transit)
        {
            var log = new List<string>();
            using (var device = new DeviceStandIn.StandIn(new DeviceStandIn.StandInOptions { LoraStart = new byte[] { 0xA1, 0xA2, 0x05 } }))
            using (var form = Ui.Start())
            {
                device.Log = line => { lock (log) log.Add(line); };
                device.Start(0);
                Ui.ConnectTo(form, device.Port);
                MainForm.DeviceSets.DeviceID = 0xFFFFFFFF;
                Ui.Get<ComboBox>(form, "DeviceType").SelectedItem = "Контроллер (BIN)";
                form.LoraTransSet.StartBytes = new byte[] { 0xA1, 0xA2, 0x05 };
                Ui.Get<CheckBox>(form, "UseTransit").Checked = true;
                Ui.Get<ComboBox>(form, "cbTransitType").SelectedIndex = (int)transit;
                byte[] image = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
                device.Device.Handle(0x21, image);
                int read = form.DeviceCommands.FindIndex(c => c.Name == "Чтение параметров");
                Assert.True(form.ExecuteCommand(read));
                Assert.Equal(image, ParametersDataGridView.BitArrayToBytes(form.DeviceCommands[read].Data.EPROM));
                Assert.StartsWith(transit == ETransitType.Registrar ? "TRANS" : transit == ETransitType.LoRaServer ? "LORA" : "BIN", log.Last());
                Ui.Get<CheckBox>(form, "UseTransit").Checked = false;
                form.SwitchConnection(false);
            }
        }

        [Fact]
        public void ACommandWithTheRouteOnGoesBetweenTheRoutesOpenAndClose()
        {
            var log = new List<string>();
            using (var device = new DeviceStandIn.StandIn())
            using (var form = Ui.Start())
            {
                device.Log = line => { lock (log) log.Add(line); };
                device.Start(0);
                Ui.ConnectTo(form, device.Port);
                Ui.Get<ComboBox>(form, "DeviceType").SelectedItem = "Контроллер (BIN)";
                // The route dialog fills the open and close commands into CurrentRoute through ref
                // before the route is switched on.
                form.CurrentRoute = new RouteSet.RouteSettings { Type = 0, idDevice = 1, Data = new BitArray(8) };
                Ui.Invoke(new RouteSet(ref form.CurrentRoute), "bApply_Click", null, EventArgs.Empty);
                Ui.Get<CheckBox>(form, "UseRoute").Checked = true;
                Assert.True(form.ExecuteCommand(form.DeviceCommands.FindIndex(c => c.Name == "Чтение версии")));
                // After the command the route must have been closed again.
                Assert.False(form.RouteWasOpen);
                // Route open (42), the command (0A), route close (43), as the stand-in received them.
                string[] requests = log.Where(l => l.Contains(" rx ")).Select(l => l.Substring(0, l.IndexOf('|'))).ToArray();
                Assert.Equal(3, requests.Length);
                Assert.Contains(" 42 ", requests[0]);
                Assert.Contains(" 0A ", requests[1]);
                Assert.Contains(" 43 ", requests[2]);
                Ui.Get<CheckBox>(form, "UseRoute").Checked = false;
                form.SwitchConnection(false);
            }
        }
    
        [Fact]
        public void ARouteTypeAddedInTheEditorIsSavedAndOfferedByTheRouteParameters()
        {
            string file = MainForm.EXEPath + MainForm.sDataPath + @"\RouteTypes.xml";
            // The route types file is kept in memory and restored in finally, so the type the
            // editor saves does not stay for later runs or tests.
            string kept = System.IO.File.ReadAllText(file);
            try
            {
                using (Ui.Start())
                {
                    var editor = new RoutesConfig();
                    Ui.Invoke(editor, "bAddCom_Click", null, EventArgs.Empty);
                    Ui.Get<ComboBox>(editor, "Protocol").SelectedItem = ProtokolType.Variable;
                    Ui.Invoke(editor, "bSave_Click", null, EventArgs.Empty);
                    var settings = new RouteSet.RouteSettings();
                    var routes = Ui.Get<ComboBox>(new RouteSet(ref settings), "cbRouteType");
                    // The added type is listed after the existing one under its default name.
                    Assert.Equal(new[] { "Ретранслятор", "Тип маршрута" }, routes.Items.Cast<string>());
                    // A route of the new type, whose protocol is chosen per route, keeps its own.
                    settings = new RouteSet.RouteSettings { Type = 1, Protokol = ProtokolType.ASCII };
                    var route = new RouteSet(ref settings);
                    Assert.Equal(ProtokolType.ASCII, Ui.Get<ComboBox>(route, "Protocol").SelectedItem);
                    Assert.True(Ui.Get<ComboBox>(route, "Protocol").Enabled);
                }
            }
            finally
            {
                System.IO.File.WriteAllText(file, kept);
            }
        }
    }
}

/*
 * Checks MainForm's exchange over loopback TCP: where connection choices are stored, how a request
 * is framed on the line, how answers are read back in each protocol, transit wrapping, the
 * monitor, a change of address while connected, and modem dialing. Tests that need to see raw
 * bytes listen with a TcpListener and read them with ReceiveFrame, which passes the bytes one at a
 * time to MainForm.FindFrame until a whole BIN frame is found. The other tests talk to a StandIn.
 * Each WritingComm call is matched by a ReadingAnswer call with the same last argument, a timeout
 * and the address length. Each test switches the connection off before its form is disposed.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using DeviceStandIn;
using Dravonex;
using Dravonex.Protocols;
using Xunit;

namespace DevicesConfig.Tests
{
    public class ExchangeTests
    {
        /// <summary>Reads one BIN frame, up to its closing 1B 00.</summary>
        static byte[] ReceiveFrame(TcpClient client)
        {
            // A three-second receive timeout makes ReadByte throw instead of waiting forever when
            // a frame never arrives.
            client.ReceiveTimeout = 3000;
            var frame = new System.Collections.Generic.List<byte>();
            int start, length;
            // FindFrame runs again after every byte, so the loop stops on the byte that completes
            // the frame and returns exactly that frame; start and length go unused.
            while (!MainForm.FindFrame(frame, ProtokolType.BIN, 0, out start, out length))
                frame.Add((byte)client.GetStream().ReadByte());
            return frame.ToArray();
        }

        [Fact]
        public void ConnectionDialogChoicesLandInTheSettings()
        {
            using (var form = Ui.Start())
            {
                Ui.ConnectTo(form, 4555);
                Assert.Equal(ConnectionType.Socket, MainForm.CType);
                Assert.Equal("127.0.0.1", form.IPAddress);
                Assert.Equal(4555, form.tcpPort);
                Assert.Equal("127.0.0.1:", Ui.Get<ToolStripLabel>(form, "lConnName").Text);
            }
        }

        [Fact]
        public void BinRequestReachesTheLineFramedAndSilenceGivesAnEmptyAnswer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var form = Ui.Start())
            {
                Ui.ConnectTo(form, ((IPEndPoint)listener.LocalEndpoint).Port);
                MainForm.DeviceSets.AddressLen = 2;
                MainForm.DeviceSets.DeviceID = 5;
                // Sends a one-byte request 0A to DeviceID 5 with two-byte addresses; nothing
                // answers on this listener.
                Assert.True(MainForm.WritingComm(new byte[] { 0x0A }, ProtokolType.BIN, false, true, 170));
                using (var client = listener.AcceptTcpClient())
                {
                    // DD 05 00, SS 00 00, code 0A, XOR sum from FF, three zeros packed as 1B 03.
                    Assert.Equal(new byte[] { 0x1B, 0x01, 0x05, 0x1B, 0x03, 0x0A, 0xF0, 0x1B, 0x00 }, ReceiveFrame(client));
                    // The listener never writes, so after 300 ms the answer must be empty and
                    // flagged ErrorOnLoad instead of throwing.
                    IDravonexProtocol answer = MainForm.ReadingAnswer(300, ProtokolType.BIN, 2, 170);
                    Assert.Empty(answer.FullBytes);
                    Assert.True(answer.ErrorOnLoad);
                }
                form.SwitchConnection(false);
            }
            listener.Stop();
        }

        [Theory]
        [InlineData(ProtokolType.BIN)]
        [InlineData(ProtokolType.ПКУ)]
        [InlineData(ProtokolType.ASCII)]
        [InlineData(ProtokolType.BIN2)]
        public void AnswerOfTheDeviceIsReadBackWithItsDataOrItsErrorCode(ProtokolType protokol)
        {
            using (var device = new StandIn(new StandInOptions { AddressLength = 1, Version = "2.0.0.0" }))
            using (var form = Ui.Start())
            {
                device.Start(0);
                Ui.ConnectTo(form, device.Port);
                MainForm.DeviceSets.AddressLen = 1;
                MainForm.DeviceSets.DeviceID = 1;
                Assert.True(MainForm.WritingComm(new byte[] { 0x0A }, protokol, false, true, 7));
                IDravonexProtocol answer = MainForm.ReadingAnswer(2000, protokol, 1, 7);
                Assert.False(answer.ErrorOnLoad);
                Assert.Equal(0, answer.Code);
                Assert.Equal("2.0.0.0", Encoding.ASCII.GetString(answer.Data));

                // Request 7F is expected to come back with code 1 instead of data.
                Assert.True(MainForm.WritingComm(new byte[] { 0x7F }, protokol, false, true, 8));
                Assert.Equal(1, MainForm.ReadingAnswer(2000, protokol, 1, 8).Code);
                form.SwitchConnection(false);
            }
        }

        [Fact]
        public void RegistrarTransitWrapsTheRequestAndUnwrapsTheAnswer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var form = Ui.Start())
            {
                Ui.ConnectTo(form, ((IPEndPoint)listener.LocalEndpoint).Port);
                MainForm.DeviceSets.AddressLen = 1;
                MainForm.DeviceSets.DeviceID = 3;
                // TranslatorId 9 appears as 09 00 at the start of the expected header, and the
                // last header byte is the inner frame's length, 8.
                form.TransSet = new TransitSettings { TranslatorId = 9, Channel = 2, BaudRate = 5, Timeout = 1000, Protocol = ProtokolType.BIN };
                // Both the checkbox and the transit type turn transit on; only the checkbox is
                // cleared at the end.
                Ui.Get<CheckBox>(form, "UseTransit").Checked = true;
                form.TransitType = ETransitType.Registrar;
                Assert.True(MainForm.WritingComm(new byte[] { 0x0A }, ProtokolType.BIN, false, true, 170));
                using (var client = listener.AcceptTcpClient())
                {
                    // The device frame inside the wrapper has DD 03, SS 00 and code 0A; the
                    // checksum F6 is FF XOR 03 XOR 00 XOR 0A.
                    byte[] inner = { 0x1B, 0x01, 0x03, 0x00, 0x0A, 0xF6, 0x1B, 0x00 };
                    byte[] head = { 0x09, 0x00, 0x19, 0x02, 0x05, 0x05, 0x80, 20, 0xFF, 0xF9, (byte)inner.Length };
                    // The received frame is unpacked first, and then only the header and inner
                    // frame are compared, so any bytes after them are not checked.
                    byte[] sent = Bin.UnPackCommand(ReceiveFrame(client), Dravonex.Protocols.ProtocolType.BIN);
                    Assert.Equal(head.Concat(inner).ToArray(), sent.Take(head.Length + inner.Length).ToArray());

                    // The registrar answers to the computer (DD 0) with the device's frame inside.
                    byte[] reply = { 0x1B, 0x01, 0x00, 0x03, 0x00, 0x41, 0x42, 0xFF, 0x1B, 0x00 };
                    // The reply's checksum FF is FF XOR 00 XOR 03 XOR 00 XOR 41 XOR 42, since 03,
                    // 41 and 42 XOR to zero; body is 00 09 00 00 and the reply's length, 10,
                    // followed by the reply, and PackCommand adds the outer framing.
                    byte[] body = new byte[] { 0x00, 0x09, 0x00, 0x00, (byte)reply.Length }.Concat(reply).ToArray();
                    byte[] packed = Bin.PackCommand(body, Dravonex.Protocols.ProtocolType.BIN, true, true);
                    client.GetStream().Write(packed, 0, packed.Length);
                    IDravonexProtocol answer = MainForm.ReadingAnswer(2000, ProtokolType.BIN, 1, 170);
                    Assert.False(answer.ErrorOnLoad);
                    // Data of 41 42 means both the registrar's wrapper and the device's inner
                    // frame were taken off.
                    Assert.Equal(new byte[] { 0x41, 0x42 }, answer.Data);
                }
                Ui.Get<CheckBox>(form, "UseTransit").Checked = false;
                form.SwitchConnection(false);
            }
            listener.Stop();
        }
    
        [Fact]
        public void TheMonitorShowsRequestAndAnswerAndARefusedConnectionShowsInTheStatusLine()
        {
            using (var device = new StandIn(new StandInOptions { AddressLength = 2 }))
            using (var form = Ui.Start())
            {
                device.Start(0);
                Ui.ConnectTo(form, device.Port);
                var menu = Ui.Get<ToolStripMenuItem>(form, "mMonitor");
                // Checked is set by hand before the handler is called, and closing the monitor
                // must clear it again.
                menu.Checked = true;
                Ui.Invoke(form, "mMonitor_Click", menu, EventArgs.Empty);
                MainForm.WritingComm(new byte[] { 0x0A }, ProtokolType.BIN, false, true, 170);
                MainForm.ReadingAnswer(2000, ProtokolType.BIN, 2, 170);
                var monitor = Application.OpenForms.OfType<Monitor>().Single();
                string log = Ui.Get<RichTextBox>(monitor, "tbView").Text;
                Assert.Contains("Запрос:", log);
                Assert.Contains("Ответ:", log);
                monitor.Close();
                Assert.False(menu.Checked);

                form.SwitchConnection(false);
                // With the StandIn stopped, reconnecting must fail and the status line must start
                // with 'Нет соединения'.
                device.Stop();
                Assert.False(form.SwitchConnection(true));
                Assert.StartsWith("Нет соединения", Ui.Get<ToolStripStatusLabel>(form, "Status").Text);
            }
        }

        [Fact]
        public void AWindowScrollsWhileALinkIsOpen()
        {
            using (var device = new StandIn())
            using (var form = new Form { ClientSize = new System.Drawing.Size(200, 200) })
            {
                device.Start(0);
                // The reader runs in a BackgroundWorker; under xunit's context it would post its end
                // to a loop that stands still.
                System.Threading.SynchronizationContext.SetSynchronizationContext(null);
                var panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
                panel.Controls.Add(new Label { Size = new System.Drawing.Size(100, 5000) });
                form.Controls.Add(panel);
                form.Show();
                // Opens an IOStream straight to the device, which stays open while the panel is
                // scrolled 300 times.
                using (var io = new IOStream(ConnectionType.Socket, "127.0.0.1", device.Port, 2000))
                {
                    Assert.True(io.Open());
                    // A reader that pumped messages took the X events a scroll waits for, and hung it.
                    for (int i = 0; i < 300; i++)
                    {
                        // (i % 50) * 60 moves the position from 0 to 2940 in steps of 60, inside
                        // the 5000-pixel label.
                        panel.AutoScrollPosition = new System.Drawing.Point(0, (i % 50) * 60);
                        Application.DoEvents();
                    }
                }
            }
        }

        [Fact]
        public void ANewSocketAddressIsUsedByTheNextExchangeWhileConnected()
        {
            // The two StandIns report different versions so their answers can be told apart; the
            // second ConnectTo happens without switching off, and the next exchange must reach the
            // new port.
            using (var first = new StandIn(new StandInOptions { AddressLength = 1, Version = "1.1" }))
            using (var second = new StandIn(new StandInOptions { AddressLength = 1, Version = "2.2" }))
            using (var form = Ui.Start())
            {
                first.Start(0);
                second.Start(0);
                MainForm.DeviceSets.AddressLen = 1;
                MainForm.DeviceSets.DeviceID = 1;
                foreach (var device in new[] { first, second })
                {
                    Ui.ConnectTo(form, device.Port);
                    Assert.True(MainForm.WritingComm(new byte[] { 0x0A }, ProtokolType.BIN, false, true, 170));
                    Assert.Equal(device == first ? "1.1" : "2.2", Encoding.ASCII.GetString(MainForm.ReadingAnswer(2000, ProtokolType.BIN, 1, 170).Data));
                }
                form.SwitchConnection(false);
            }
        }

        [Fact]
        public void ABusyModemEndsTheDialAtOnce()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var form = Ui.Start())
            {
                Ui.ConnectTo(form, ((IPEndPoint)listener.LocalEndpoint).Port);
                // Turns modem mode on with a number; the thread below answers the dial in place of
                // a modem.
                form.SetUseModem(true, "84951234567", false);
                var modem = new System.Threading.Thread(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        // Reads the dial line up to its carriage return, replies BUSY, then keeps
                        // the socket open for three seconds, so only the BUSY reply can end the
                        // dial early.
                        while (client.GetStream().ReadByte() != '\r') { }
                        byte[] busy = Encoding.ASCII.GetBytes("\r\nBUSY\r\n");
                        client.GetStream().Write(busy, 0, busy.Length);
                        System.Threading.Thread.Sleep(3000);
                    }
                });
                modem.Start();
                var watch = System.Diagnostics.Stopwatch.StartNew();
                Ui.Invoke(form, "bDial_Click", null, EventArgs.Empty);
                // Finishing in under three seconds shows that the dial stopped on BUSY rather than
                // waiting for the socket to close.
                Assert.True(watch.ElapsedMilliseconds < 3000);
                Assert.StartsWith("Соединение не установлено", Ui.Get<ToolStripStatusLabel>(form, "Status").Text);
                // Join waits for the thread's three-second hold to end before the listener is
                // stopped.
                modem.Join();
                form.SetUseModem(false, "", false);
                form.SwitchConnection(false);
            }
            listener.Stop();
        }

        [Fact]
        public void DialAndHangUpRunTheModemDialogue()
        {
            using (var device = new StandIn())
            using (var form = Ui.Start())
            {
                device.Start(0);
                Ui.ConnectTo(form, device.Port);
                form.SetUseModem(true, "84951234567", false);
                Ui.Invoke(form, "bDial_Click", null, EventArgs.Empty);
                // After dialing, tlNumber shows the number, and hanging up must restore 'Нет
                // соединения'.
                Assert.Equal("84951234567", Ui.Get<ToolStripLabel>(form, "tlNumber").Text);
                Ui.Invoke(form, "bBreakConn_Click", null, EventArgs.Empty);
                Assert.Equal("Нет соединения", Ui.Get<ToolStripLabel>(form, "tlNumber").Text);
                form.SetUseModem(false, "", false);
                form.SwitchConnection(false);
            }
        }
    }
}

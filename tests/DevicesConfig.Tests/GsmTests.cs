using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevicesConfig.GSM_ASUNO;
using DevicesConfig.GSMRegistrar;
using Dravonex;
using Xunit;

namespace DevicesConfig.Tests
{
    /// <summary>The memory images of the GSM registrar and GSM-ASUNO and the sunrise table, without a line.</summary>
    public class GsmImageTests
    {
        internal static Frame Step(string query, string answer)
        {
            // A modem step used as test data: one query with its timing and repeat settings, and
            // one expected response added below.
            var f = new Frame { PowerOnPause = 2, Timeout4Answer = 3000, AfterAnswerPause = 100, RepeatCount = 3, UseEndLimiter = true, QueryString = query };
            // SuccessFrame 2 is carried through every image round trip unchanged.
            f.Responses.Add(new Response { SuccessFrame = 2, BodyString = answer });
            return f;
        }

        [Fact]
        public void RegistrarImagesRoundTripThroughMainParamsFrameAndDBRecord()
        {
            var mp = new MainParams { NetAdress = "7", DBRowCount = 100, DBMemKind = DBMemKinds.RAM, DbRowHeaderLength = 6, Koeff1 = 0.25, PeriodsOnTable = true,
                IncludeParams = IncludeParameters.Сенсоры | IncludeParameters.Счетчик1, InitGSMAdress = 300, InitGSMLength = 40,
                DispatchTableAdress = 340, DispatchTableLength = 30, StartInit = "ATE0\r\nAT+CREG=1" };
            mp.CycleTable = new DispatchTable { TypeTable = TypeTable.Суточная, PointsCount = 2 };
            mp.CycleTable.Points[1].Hour = "21";
            mp.CycleTable.Points[1].Minute = "15";
            // Checks that the setter keeps the count of 100 before the image is built from it.
            Assert.Equal(100, mp.DBRowCount);
            byte[] image = mp.GetData(false, false, 0);
            var back = new MainParams();
            string error;
            Assert.True(back.LoadData(image, out error), error);
            // LoadData leaves the start text to the caller: it is taken from the image at its
            // address, without the last byte of its length.
            back.StartInit = Encoding.ASCII.GetString(image, back.StartInitAdress, back.StartInitLength - 1);
            // Same for the cycle table: it is rebuilt from the type and point-count bytes at its
            // address and then loads its points from there.
            back.CycleTable = new DispatchTable { TypeTable = (TypeTable)image[back.CycleTableAdress], PointsCount = image[back.CycleTableAdress + 1] };
            Assert.True(back.CycleTable.LoadData(image.Skip(back.CycleTableAdress).ToArray()));
            // The parameters rebuilt this way must give back every byte of the first image.
            Assert.Equal(image, back.GetData(false, false, 0));
            Assert.Equal(DBMemKinds.RAM, back.DBMemKind);

            byte[] step = Step("AT+CIPSTART=\"TCP\",\"10.0.0.1\",5000$0D", "CONNECT$0D").GetData();
            // A frame read from its own bytes by BinaryReader must write the same bytes again.
            Assert.Equal(step, new Frame(new BinaryReader(new MemoryStream(step))).GetData());
            var dollar = new Frame { Query = Encoding.ASCII.GetBytes("AT$12") };
            // Assigning QueryString its own value must leave the raw bytes "AT$12" as they were,
            // even though the text holds a '$'.
            dollar.QueryString = dollar.QueryString;
            Assert.Equal("AT$12", Encoding.ASCII.GetString(dollar.Query));

            // BCD time, status, sensors (input 1 current, input 2 front), counter 1, one spare byte.
            byte[] row = { 0x26, 0x06, 0x21, 0x12, 0x34, 0x56, 0x01, 0, 0, 0x80, 0x21, 0x00, 0x40, 0xE2, 0x01, 0x00, 0x00 };
            var rec = new DBRecord(6, IncludeParameters.Сенсоры | IncludeParameters.Счетчик1);
            rec.Load(row);
            // The first six bytes are BCD: 26 06 21 12 34 56 is 21.06.2026 12:34:56.
            Assert.Equal(new DateTime(2026, 6, 21, 12, 34, 56), rec.Header);
            // Status bytes 01 00 00 80 read low byte first give 80000001.
            Assert.Equal("80000001", rec.StatusHex);
            Assert.Equal(new[] { true, false, false, true }, new[] { rec.Cur1, rec.Cur2, rec.Front1, rec.Front2 });
            // Bytes 0x40 0xE2 0x01 0x00 read low byte first are 0x0001E240 = 123456.
            Assert.Equal(123456u, rec.Value1);
        }

        /// <summary>Sunset on, sunrise off, for every day of a leap year at the given place.</summary>
        internal static void FillSunsetSunrise(LightingControl lc, float latitude, float longitude, byte zone)
        {
            var sun = new SunRiseSet(latitude, longitude, zone, -6);
            foreach (LightingDay day in lc)
            {
                // 2024 is a leap year, so the table's 29 February gets a real date.
                sun.Calc(new DateTime(2024, day.PointMonth, day.PointDay));
                // The sunset item sets the first two register bits; the sunrise item sets none.
                day.Items.Add(new LightingItem { Time = sun.SunSet, Register = new BitArray(new[] { true, true, false, false, false, false, false, false }) });
                day.Items.Add(new LightingItem { Time = sun.SunRise });
            }
        }

        [Fact]
        public void LightingTableRoundTripsThroughLightingControl()
        {
            var lc = new LightingControl(1, 4);
            FillSunsetSunrise(lc, 55.75f, 37.62f, 3);
            byte[] image = lc.GetBytes();
            // Length must agree with the number of bytes GetBytes produces.
            Assert.Equal(lc.Length, image.Length);
            var back = new LightingControl(1, 4);
            Assert.True(back.LoadBytes(image), back.ErrorMessage);
            Assert.Equal(image, back.GetBytes());
        }

        /// <summary>
        /// Moscow (55.75 N, 37.62 E, zone 3). Expectations from NOAA's general solar position
        /// formula (zenith 90.833°) at UTC+3; the class adds a summer hour from the last Sunday of
        /// March to the last Sunday of October, so the June times are one hour later.
        /// </summary>
        [Theory]
        [InlineData("2026-06-21", "04:43", "22:17")]
        [InlineData("2026-12-21", "08:56", "15:57")]
        [InlineData("2026-03-20", "06:35", "18:41")]   // the Sun's right ascension passes 0h
        public void SunriseAndSunsetAreFilledForAPlaceAndDate(string date, string rise, string set)
        {
            var sun = new SunRiseSet(55.75f, 37.62f, 3, -6);
            DateTime day = DateTime.Parse(date);
            sun.Calc(day);
            // Times are measured from midnight of the date and must be within 4 minutes of the
            // expected ones.
            Assert.InRange((sun.SunRise - day - TimeSpan.Parse(rise)).TotalMinutes, -4, 4);
            Assert.InRange((sun.SunSet - day - TimeSpan.Parse(set)).TotalMinutes, -4, 4);
            // Twilight must begin before sunrise and end after sunset.
            Assert.True(sun.TwilightBegin < sun.SunRise && sun.SunSet < sun.TwilightEnd);
        }
    }

    /// <summary>
    /// Both configurators against the stand-in's memory device: GSM-ASUNO's model through its own
    /// stream, the registrar window through the main window's connection.
    /// </summary>
    public class GsmExchangeTests : IDisposable
    {
        readonly DeviceStandIn.StandIn device = new DeviceStandIn.StandIn();
        readonly List<IOStream> streams = new List<IOStream>();
        readonly MainForm form;

        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
        /// <summary>
        /// WaitTimeout is static; its value is saved here and restored in Dispose.
        /// </summary>
        readonly int timeout = MainForm.WaitTimeout;

        public GsmExchangeTests()
        {
            device.Start(0);
            form = Ui.Start();
            Ui.ConnectTo(form, device.Port);
            // A loaded machine may stall the exchange loop for a second; a message box that a
            // failing exchange shows is closed, so the test fails instead of waiting.
            MainForm.WaitTimeout = 3000;
            closer.Tick += (s, e) =>
            {
                // Message boxes are found by their type name, and every one open on a tick is
                // closed.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    f.Close();
            };
            closer.Start();
        }

        public void Dispose()
        {
            closer.Dispose();
            MainForm.WaitTimeout = timeout;
            streams.ForEach(s => s.Dispose());
            form.SwitchConnection(false);
            form.Dispose();
            device.Dispose();
        }

        byte[] Memory(int address, int length)
        {
            return device.Device.Memory.Handle(0x21, BitConverter.GetBytes(address).Concat(BitConverter.GetBytes((ushort)length)).ToArray()).Data;
        }

        // ---- GSM-ASUNO model ----

        GSM_ASUNO.GSM_ASUNO Asuno(List<string> errors)
        {
            // The stream's reader runs in a BackgroundWorker. Started under xunit's context, it would
            // post its end to the window's message loop, which stands still while xunit waits for it.
            SynchronizationContext.SetSynchronizationContext(null);
            var io = new IOStream(ConnectionType.Socket, "127.0.0.1", device.Port, 2000);
            // Added to streams so that Dispose closes it.
            streams.Add(io);
            var model = new GSM_ASUNO.GSM_ASUNO(io);
            // Errors are collected rather than shown, so a test can assert that there were none.
            model.ErrorMessage += (s, e) => errors.Add(e.Message);
            return model;
        }

        /// <summary>A start text, one init variant, a dispatch step and the lighting table, as the window leaves them.</summary>
        static void Configure(GSM_ASUNO.GSM_ASUNO model)
        {
            model.BaseParams.NetAdress = 5;
            model.BaseParams.StartInit = "ATE0\r\nAT+CREG=1";
            model.BaseParams.HaveInit = model.BaseParams.HaveDispatch = true;
            // The two signed values are taken as they stand; IsControlOnOff turns them on.
            model.BaseParams.ControlOnOff = new sbyte[] { 1, -1 };
            model.BaseParams.IsControlOnOff = true;
            model.InitModem.NewVariant().Add(GsmImageTests.Step("AT+CSQ$0D", "OK$0D"));
            // Renumbers the frames after the new variant's step is added.
            model.InitModem.RenumFrames();
            model.DispatchParams.Connect.Add(GsmImageTests.Step("ATD*99#$0D", "CONNECT$0D"));
            GsmImageTests.FillSunsetSunrise(model.LightingControl, 55.75f, 37.62f, 3);
            // Set after the table is filled, when it holds one sunset and one sunrise for each
            // day.
            model.BaseParams.MaxSwitchInDay = model.LightingControl.MaxSwitch;
        }

        static byte[] Image(GSM_ASUNO.GSM_ASUNO model)
        {
            // GetParamsBytes returns the image in parts; joining them gives the bytes held in the
            // device.
            return model.GetParamsBytes().SelectMany(b => b).ToArray();
        }

        [Fact]
        public void AsunoReadStatusGetsTheWorkMode()
        {
            var errors = new List<string>();
            WorkModes? mode = Asuno(errors).ReadStatus();
            Assert.Equal(WorkModes.Auto, mode);
            Assert.Empty(errors);
        }

        [Fact]
        public void AsunoReadParamsLoadsAnEmptyDeviceAndAWrittenImage()
        {
            var errors = new List<string>();
            // Reading a device that was never written must still succeed.
            Assert.True(Asuno(errors).ReadParams());
            var source = Asuno(errors);
            Configure(source);
            byte[] image = Image(source);
            device.Device.Memory.Handle(0x24, BitConverter.GetBytes(32).Concat(image).ToArray());
            var model = Asuno(errors);
            Assert.True(model.ReadParams());
            Assert.Empty(errors);
            Assert.Equal(image, Image(model));
        }

        [Fact]
        public void AsunoWriteParamsPutsTheImageAt32()
        {
            var errors = new List<string>();
            var model = Asuno(errors);
            Configure(model);
            model.WriteParams();
            Assert.Empty(errors);
            byte[] image = Image(model);
            Assert.Equal(image, Memory(32, image.Length));
        }

        [Fact]
        public void AsunoImageRoundTripsThroughGetParamsBytesAndLoadParams()
        {
            var errors = new List<string>();
            var source = Asuno(errors);
            Configure(source);
            // The image used here is GetParamsBytes(true); the same form is rebuilt below and
            // compared with it.
            byte[] image = source.GetParamsBytes(true).SelectMany(b => b).ToArray();
            var model = Asuno(errors);
            using (var read = new BinaryReader(new MemoryStream(image)))
            {
                // LoadParams reads from the current position, so the reader is moved to
                // BeginOffset first.
                read.BaseStream.Position = model.BeginOffset;
                model.LoadParams(read);
            }
            Assert.Empty(errors);
            Assert.Equal(image, model.GetParamsBytes(true).SelectMany(b => b).ToArray());

            // A file cut inside the dispatch frames is refused with a message.
            using (var read = new BinaryReader(new MemoryStream(image.Take(source.BaseParams.DispatchAddress + 30).ToArray())))
            {
                read.BaseStream.Position = model.BeginOffset;
                Asuno(errors).LoadParams(read);
            }
            Assert.Contains("Недостаточный размер массива основных параметров.", errors);
        }

        GsmAsunoForm AsunoWindow()
        {
            var w = new GsmAsunoForm();
            // Creating the window installs a Windows Forms synchronization context, so it is
            // cleared after construction rather than before.
            SynchronizationContext.SetSynchronizationContext(null);
            // The window's own stream is added to streams so that Dispose closes it.
            streams.Add(Ui.Get<IOStream>(w, "_io"));
            return w;
        }

        [Fact]
        public void AsunoWindowWritesATableFilledOverABlankDeviceThatReadsBackTheSame()
        {
            byte[] written;
            using (var w = AsunoWindow())
            {
                Ui.Invoke(w, "bRead_Click", null, EventArgs.Empty);   // one switch a day
                Ui.Get<LightingControlView>(w, "lcv").FillRiseSetTwilight(1);
                Ui.Invoke(w, "bWrite_Click", null, EventArgs.Empty);
                // The table is taken after the write, to compare with what a second window reads
                // from the same device.
                written = Ui.Get<LightingControlView>(w, "lcv").Lighting.GetBytes();
            }
            using (var w = AsunoWindow())
            {
                Ui.Invoke(w, "bRead_Click", null, EventArgs.Empty);
                Assert.Equal(written, Ui.Get<LightingControlView>(w, "lcv").Lighting.GetBytes());
            }
        }

        [Fact]
        public void ATemplatePointTimeSetInItsPickerIsKeptSortedAndAddedToItsPeriodsDays()
        {
            using (var w = AsunoWindow())
            {
                // The window is shown so its controls can take the focus that the picker is
                // checked for below.
                w.Show(form);
                var lcv = Ui.Get<LightingControlView>(w, "lcv");
                lcv.FillRiseSetTwilight(1);
                Ui.Invoke(lcv, "bPatterns_Click", null, EventArgs.Empty);
                var template = Application.OpenForms.OfType<FTemplateOnOff>().Single();
                Ui.Get<TabControl>(template, "tabControl1").SelectedIndex = 1;
                var grid = Ui.Get<DataGridView>(template, "dgvPoints");
                // Column 0 of the second point; the time set there is later than the other points,
                // so sorting moves it to the end of the list.
                grid.CurrentCell = grid[0, 1];
                grid.BeginEdit(true);
                Application.DoEvents();
                var picker = grid.EditingControl.Controls.OfType<DateTimePicker>().Single();
                Assert.True(picker.Focused);
                // Only the time of day counts; the date part is ignored by the Time comparison
                // below.
                picker.Value = new DateTime(1980, 1, 1, 6, 30, 0);
                grid.CurrentCell = grid[0, 0];
                Application.DoEvents();
                var points = (PatternPoints)Ui.Get<BindingSource>(template, "bindPeriod").DataSource;
                Assert.Equal(new TimeSpan(6, 30, 0), points.Last().Time);
                Ui.Invoke(template, "bCommit_Click", null, EventArgs.Empty);
                // The first period runs from 1 to 5 January.
                Assert.Contains(lcv.Lighting[5, 1].Items, i => i.Time.ToString("HH:mm") == "06:30");
                // Lighting is indexed by day, then month: 6 January falls outside the first
                // period.
                Assert.DoesNotContain(lcv.Lighting[6, 1].Items, i => i.Time.ToString("HH:mm") == "06:30");

                // Periods of 8 days that run on across months: the fourth runs from 25 January to
                // 1 February, the last from 26 to 31 December.
                Ui.Get<ComboBox>(template, "cbPeriodMode").SelectedIndex = 2;
                Ui.Get<NumericUpDown>(template, "numPeriod").Value = 8;
                var table = Ui.Get<PatternTable>(template, "_table");
                // Eight-day periods are 1–8, 9–16 and 17–24 January, so the fourth, table[3], is
                // 25 January to 1 February. That is why 26 January and 1 February get 07:10 and 2
                // February does not.
                table[3][0].Time = new TimeSpan(7, 10, 0);
                // In a 366-day year, 45 eight-day periods cover 360 days, so the last period is
                // the six days from 26 to 31 December.
                table.Last()[0].Time = new TimeSpan(7, 20, 0);
                Ui.Invoke(template, "bCommit_Click", null, EventArgs.Empty);
                Assert.Contains(lcv.Lighting[26, 1].Items, i => i.Time.ToString("HH:mm") == "07:10");
                Assert.Contains(lcv.Lighting[1, 2].Items, i => i.Time.ToString("HH:mm") == "07:10");
                Assert.DoesNotContain(lcv.Lighting[2, 2].Items, i => i.Time.ToString("HH:mm") == "07:10");
                Assert.Contains(lcv.Lighting[31, 12].Items, i => i.Time.ToString("HH:mm") == "07:20");
                template.Close();
            }
        }

        // ---- GSM registrar window ----

        GSMRegisrarConfig Registrar()
        {
            var r = new GSMRegisrarConfig();
            r.Show(form);
            // Lets the shown window finish loading before a handler is invoked.
            Application.DoEvents();
            return r;
        }

        /// <summary>
        /// Returns the status text each handler leaves, which is what the tests compare.
        /// </summary>
        static string Click(GSMRegisrarConfig r, string handler)
        {
            Ui.Invoke(r, handler, null, EventArgs.Empty);
            return Ui.Get<ToolStripStatusLabel>(r, "lStatus").Text;
        }

        /// <summary>
        /// Returns the object a named BindingSource is bound to, so tests can change the window's
        /// model directly.
        /// </summary>
        static T Bound<T>(GSMRegisrarConfig r, string source)
        {
            return (T)Ui.Get<BindingSource>(r, source).DataSource;
        }

        [Fact]
        public void RegistrarReadDeviceAndWriteDeviceKeepTheImages()
        {
            using (var r = Registrar())
            {
                Assert.Equal("Параметры прочитаны", Click(r, "bReadDevice_Click"));
                var mp = Ui.Get<MainParams>(r, "_MP");
                mp.NetAdress = "9";
                mp.StartInit = "ATE0\r\nAT+CREG=1";
                Bound<InitModem>(r, "initModemBS").NewVariant().Add(GsmImageTests.Step("AT+CSQ$0D", "OK$0D"));
                Bound<InitModem>(r, "initModemBS").RenumFrames();
                Bound<Dispatch>(r, "dispatchBS").Connect.Add(GsmImageTests.Step("ATD*99#$0D", "CONNECT$0D"));
                // Both boxes are cleared so that the init and dispatch frames added above are
                // written as well.
                Ui.Get<CheckBox>(r, "cbInitDisabled").Checked = Ui.Get<CheckBox>(r, "cbNoDispatch").Checked = false;
                // Index 1 is read back below as "RAM", and cbPeriod's index 3 as "Час".
                Ui.Get<ComboBox>(r, "DBKind").SelectedIndex = 1;
                Ui.Get<TextBox>(r, "tbDBAdress").Text = "0400";
                Ui.Get<ComboBox>(r, "cbPeriod").SelectedIndex = 3;
                Assert.Equal("Параметры записаны", Click(r, "bWriteDevice_Click"));
                // Only the first head.Length bytes of the 512 read back are compared with the
                // parameters' own image.
                byte[] head = mp.GetData(false, false, 0), written = Memory(0, 512);
                Assert.Equal(head, written.Take(head.Length));
                using (var again = Registrar())
                {
                    Assert.Equal("Параметры прочитаны", Click(again, "bReadDevice_Click"));
                    // The start text comes back with a trailing "\r\n" that was not in the text
                    // set.
                    Assert.Equal(new object[] { "9", "ATE0\r\nAT+CREG=1\r\n" }, new object[] { Ui.Get<MainParams>(again, "_MP").NetAdress, Ui.Get<MainParams>(again, "_MP").StartInit });
                    Assert.Equal(new object[] { "RAM", "0400", "Час" }, new[] { Ui.Get<ComboBox>(again, "DBKind").SelectedItem,
                        Ui.Get<TextBox>(again, "tbDBAdress").Text, Ui.Get<ComboBox>(again, "cbPeriod").SelectedItem });
                    Assert.Equal("AT+CSQ$0D", Bound<InitModem>(again, "initModemBS").VariantFrames(1).Single().QueryString);
                    Assert.Equal("CONNECT$0D", Bound<Dispatch>(again, "dispatchBS").Connect.Single().Responses.Single().BodyString);
                    Assert.Equal("Параметры записаны", Click(again, "bWriteDevice_Click"));
                    // Writing what was read must reproduce the same 512 bytes.
                    Assert.Equal(written, Memory(0, 512));
                }
                // Parameters with a shorter row header shown after longer ones clear the boxes of
                // the parts they lack.
                Ui.Get<BindingSource>(r, "mainParamsBS").DataSource = new MainParams { DbRowHeaderLength = 6 };
                Ui.Get<BindingSource>(r, "mainParamsBS").DataSource = new MainParams { DbRowHeaderLength = 3 };
                Assert.Equal(new[] { true, false, false, false }, new[] { "cbDay", "cbHour", "cbMin", "cbSec" }.Select(n => Ui.Get<CheckBox>(r, n).Checked));
                Assert.Equal(3, Bound<MainParams>(r, "mainParamsBS").DbRowHeaderLength);
            }
        }

        [Fact]
        public void RegistrarSaveInitValuesSetsTheCountersThatStatusReads()
        {
            using (var r = Registrar())
            {
                var rec = Ui.Get<DBRecord>(r, "record");
                rec.Value1 = 11; rec.Value2 = 22; rec.Value3 = 33; rec.Value4 = 44;
                Assert.Equal("Начальные значения счетчиков записаны", Click(r, "bSaveInitValues_Click"));
                // Zeroed so that the values seen after reading the status can only come from the
                // device.
                rec.Value1 = rec.Value2 = rec.Value3 = rec.Value4 = 0;
                Assert.Equal("Состояние прочитано", Click(r, "bStatus_Click"));
                Assert.Equal(new uint[] { 11, 22, 33, 44 }, new[] { rec.Value1, rec.Value2, rec.Value3, rec.Value4 });
            }
        }

        [Fact]
        public void RegistrarSetDateTimeCurIndexAndReadDBShowTheLoggedRecords()
        {
            using (var r = Registrar())
            {
                var mp = Ui.Get<MainParams>(r, "_MP");
                mp.DBRowCount = 3;
                mp.DbRowHeaderLength = 6;
                mp.IncludeParams = IncludeParameters.Счетчик1 | IncludeParameters.Счетчик4;
                Assert.Equal("Параметры записаны", Click(r, "bWriteDevice_Click"));
                // A freshly written database holds no records.
                Assert.Equal("В базе данных нет записей", Click(r, "bCurIndex_Click"));
                device.Device.Memory.Handle(0x22, new byte[] { 10, 1, 1, 0, 0, 0 });
                Assert.StartsWith("Время установлено", Click(r, "bSetDateTime_Click"));
                var rec = Ui.Get<DBRecord>(r, "record");
                // Each save of start values is expected to log one record, so the two saves leave
                // the current index at 1.
                foreach (uint v in new uint[] { 5, 7 })
                {
                    rec.Value1 = v; rec.Value4 = v * 100;
                    Click(r, "bSaveInitValues_Click");
                }
                Assert.Equal("Текущий индекс записи: 1", Click(r, "bCurIndex_Click"));

                // By default only the last record is read: index 1 with the second pair, 7 and
                // 700.
                Assert.Equal("Прочитано записей: 1", Click(r, "bReadDB_Click"));
                var last = Bound<List<DBRecord>>(r, "DBRecordBS").Single();
                Assert.Equal(new uint[] { 1, 7, 700 }, new[] { (uint)last.index, last.Value1, last.Value4 });
                // The record's time must be within a minute of now, after bSetDateTime_Click set
                // the time.
                Assert.InRange(last.Header, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

                Ui.Get<RadioButton>(r, "rbAll").Checked = true;
                Assert.Equal("Прочитано записей: 3", Click(r, "bReadDB_Click"));
                // With rbAll all three rows are read; the third was never logged and holds 0.
                Assert.Equal(new uint[] { 5, 7, 0 }, Bound<List<DBRecord>>(r, "DBRecordBS").Select(x => x.Value1));
            }
        }
    }
}

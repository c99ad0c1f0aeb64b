/*
 * Edits a GSM registrar's configuration in a Windows Forms dialog and exchanges it with the device
 * over the BIN2 protocol. Three binding sources hold the main parameters, the modem initialization
 * and the dispatch settings. Their CurrentItemChanged handlers copy model values into checkboxes,
 * combo boxes, radio buttons and tabs. The controls' change handlers write edits back into the
 * current model, mostly by setting or clearing single bits of flag enums. A shared `changed` flag
 * is raised while controls are being filled, so cascading CheckedChanged events do not rewrite the
 * model. WriteParam, WriteData, ReadDB and ReadData each send one command through MainForm and
 * wait for a reply with the matching transaction id; a nonzero reply code is reported through
 * Error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net.Configuration;
using System.Text;
using Dravonex;
using Dravonex.Protocols;
using DevicesConfig.GSM_ASUNO;
using System.Windows.Forms;


namespace DevicesConfig.GSMRegistrar
{
    public partial class GSMRegisrarConfig : Form
    {
        #region private

        /// <summary>
        /// Destination address placed in DS of every command sent by the exchange methods below;
        /// the constructor shows its starting value in tbNet.
        /// </summary>
        byte _devid = 255;
        byte[] _dump = new byte[0];
        uint _len = 1;

        /// <summary>
        /// The four dispatch frame lists, always in the order connect, send, disconnect, break;
        /// index i here pairs with index i in respBindings.
        /// </summary>
        readonly BindingSource[] bindings = new BindingSource[4];
        ushort blockSize = 153;
        int curRow = -1;
        /// <summary>
        /// Casting 255 to the byte-based IncludeParameters enum sets all eight flag bits.
        /// </summary>
        DBRecord record = new DBRecord(0, (IncludeParameters)255);
        /// <summary>
        /// Response-side binding sources, in the same connect, send, disconnect, break order as
        /// bindings.
        /// </summary>
        readonly BindingSource[] respBindings = new BindingSource[4];
        int indError = -1;
        #endregion

        /// <summary>
        /// Fills the list controls and binds default models before any device data exists; a later
        /// device read replaces the models behind the binding sources.
        /// </summary>
        public GSMRegisrarConfig()
        {

            InitializeComponent();
            // The status blink routine is only attached to the worker here; the worker is not
            // started in the constructor.
            backgroundStatus.DoWork += StatusBlink;
            progressBar.DoubleClickEnabled = true;
            // _MP and mainParamsBS point to the same MainParams object, so edits made through the
            // binding source are visible through the field.
            _MP = new MainParams();
            mainParamsBS.DataSource = _MP;
            initModemBS.DataSource = new InitModem();
            dispatchBS.DataSource = new Dispatch();
            // The order of these items fixes the index of each start mode in the modeOnStart combo
            // box.
            List<object> l = new List<object>()
            {
                new ModesOnStartStru(ModesOnStart.УСПД),
                new ModesOnStartStru(ModesOnStart.Master_модем),
                new ModesOnStartStru(ModesOnStart.Slave_модем),
                new ModesOnStartStru(ModesOnStart.Шлюз),
                new ModesOnStartStru(ModesOnStart.Технологический),

            };
            modeOnStart.Items.AddRange(l.ToArray());

            dgvFrameInit.AutoGenerateColumns = false;

            // Each timeout combo column gets the same four ICTimeouts values and the enum as
            // ValueType, so a bound cell value must equal one of these items. Otherwise the grid
            // raises DataError.
            colICTimeout.ValueType = typeof(ICTimeouts);
            colICTimeout.Items.AddRange(new object[] { ICTimeouts.Off, ICTimeouts._10b, ICTimeouts._50b, ICTimeouts._100b });

            (dgvConnect.Columns[6] as DataGridViewComboBoxColumn).Items.AddRange(new object[] { ICTimeouts.Off, ICTimeouts._10b, ICTimeouts._50b, ICTimeouts._100b });

            (dgvSend.Columns[6] as DataGridViewComboBoxColumn).Items.AddRange(new object[] { ICTimeouts.Off, ICTimeouts._10b, ICTimeouts._50b, ICTimeouts._100b });

            // Column 6 is the timeout column in each of the four dispatch grids; the chained
            // assignment gives all four the enum value type in one statement.
            dgvConnect.Columns[6].ValueType = (dgvSend.Columns[6].ValueType = (dgvDisconnect.Columns[6].ValueType = (dgvBreak.Columns[6].ValueType = typeof(ICTimeouts))));
            (dgvDisconnect.Columns[6] as DataGridViewComboBoxColumn).Items.AddRange(new object[] { ICTimeouts.Off, ICTimeouts._10b, ICTimeouts._50b, ICTimeouts._100b });

            (dgvBreak.Columns[6] as DataGridViewComboBoxColumn).Items.AddRange(new object[] { ICTimeouts.Off, ICTimeouts._10b, ICTimeouts._50b, ICTimeouts._100b });

            dgvFrameInit.DataSource = frameBS;

            dgvResponseInit.AutoGenerateColumns = false;
            // Turning off auto-generation keeps the grids to their designer columns when list
            // sources are bound later.
            dgvConnect.AutoGenerateColumns = dgvSend.AutoGenerateColumns = dgvDisconnect.AutoGenerateColumns = dgvBreak.AutoGenerateColumns = false;

            // Fixed order shared with respBindings below, so one index addresses the same dispatch
            // phase in both arrays.
            bindings[0] = connctBS;
            bindings[1] = sendBS;
            bindings[2] = disconnectBS;
            bindings[3] = breakBS;

            respBindings[0] = connectRespBS;
            respBindings[1] = sendRespBS;
            respBindings[2] = disconnectRespBS;
            respBindings[3] = breakRespBS;

            // Starts with initialization marked disabled; mainParamsBS_CurrentItemChanged later
            // sets this box from the model's NoInit.
            cbInitDisabled.Checked = true;



            // The combo lists StoppedPeriods in declaration order, so its index follows the enum's
            // own order.
            cbStopDispatch.DataSource = Enum.GetValues(typeof(StoppedPeriods));

            // A small "..." button docked inside the tbStatus text box; clicking it runs b_Click,
            // which opens the status of the selected database record.
            Button bB = new Button();
            bB.Text = "...";
            bB.FlatStyle = FlatStyle.System;
            bB.Margin = new Padding(0);
            bB.Dock = DockStyle.Right;
            bB.Width = 25;
            bB.Cursor = Cursors.Arrow;
            bB.Click += b_Click;
            tbStatus.Controls.Add(bB);


            dgvDBRecs.AutoGenerateColumns = false;
            rbLast.Checked = true;
            rbLocal.Checked = true;
            // The device address shown before any reply arrives; each exchange method overwrites
            // tbNet with the SS of the reply.
            tbNet.Text = _devid.ToString();

        }


        /// <summary>
        /// Setting this to true disables every button that would start another device exchange
        /// while a read is running; setting it back to false enables them again.
        /// </summary>
        bool startReadCurrent
        {
            get
            {
                return _startRead;
            }
            set
            {
                _startRead = value;
                bCurIndex.Enabled = bReadDB.Enabled = !value;
                bReadDevice.Enabled = bWriteDevice.Enabled = bStatus.Enabled = bSetDateTime.Enabled = bSaveInitValues.Enabled = !value;

            }
        }

        /// <summary>
        /// Shows the selected record's status in a modal dialog and does nothing when no DBRecord
        /// is current.
        /// </summary>
        private void b_Click(object sender, EventArgs e)
        {
            DBRecord r = DBRecordBS.Current as DBRecord;
            if (r == null)
                return;
            StatusForm f = new StatusForm(r.Status, true);
            f.ShowDialog();
        }

        private void mainParamsBS_BindingComplete(object sender, BindingCompleteEventArgs e)
        {


        }

        /// <summary>
        /// Rebuilds the main-parameter controls from the bound MainParams. Setting a control can
        /// fire that control's own change handler, which writes the same value back. `changed` is
        /// raised at the start and stays raised until the end, so the header checkbox handlers skip
        /// their cascades during the refresh.
        /// </summary>
        private void mainParamsBS_CurrentItemChanged(object sender, EventArgs e)
        {
            MainParams m = mainParamsBS.DataSource as MainParams;
            changed = true;


            // The selected index is the raw byte stored in the model, so the item order in each
            // UART combo must match the values the model holds.
            uart1Speed.SelectedIndex = (int)m.Uart1Speed;
            uart1Format.SelectedIndex = (int)m.Uart1Format;
            uart2Speed.SelectedIndex = (int)m.Uart2Speed;
            uart2Format.SelectedIndex = (int)m.Uart2Format;
            // Memory kind 0 together with zero rows is shown as index 2 («Нет»). For example, kind
            // 0 with 0 rows selects 2, while kind 0 with 10 rows selects 0.
            if ((int)m.DBMemKind == 0 && m.DBRowCount == 0)
            {
                DBKind.SelectedIndex = 2;
            }
            else
            {
                DBKind.SelectedIndex = (int)m.DBMemKind;
            }
            // Shown as four uppercase hex digits, for example 0x1A0 as "01A0";
            // tbDBAdress_TextChanged parses it back as hex.
            tbDBAdress.Text = m.DbAdress.ToString("X4");
            // Each box shows one bit of the IncludeParams byte; any nonzero result of the mask
            // test counts as set.
            cbSensors.Checked = ((byte)m.IncludeParams & (byte)(IncludeParameters.Сенсоры) ) > 0;
            cbSchet1.Checked = ((byte)m.IncludeParams & (byte)(IncludeParameters.Счетчик1)) > 0;
            cbSchet2.Checked = ((byte)m.IncludeParams & (byte)(IncludeParameters.Счетчик2)) > 0;
            cbSchet3.Checked = ((byte)m.IncludeParams & (byte)(IncludeParameters.Счетчик3)) > 0;
            cbSchet4.Checked = ((byte)m.IncludeParams & (byte)(IncludeParameters.Счетчик4)) > 0;



            // The "Front" boxes mirror the OnPeak bits and the "Down" boxes mirror the OnDrop bits
            // of the same InputStatus byte.
            cbEnt1Front.Checked = ((byte)m.InputStatus & (byte)(InputStatus.OnPeakInput1)) > 0;
            cbEnt2Front.Checked = ((byte)m.InputStatus & (byte)(InputStatus.OnPeakInput2)) > 0;
            cbEnt3Front.Checked = ((byte)m.InputStatus & (byte)(InputStatus.OnPeakInput3)) > 0;
            cbEnt4Front.Checked = ((byte)m.InputStatus & (byte)(InputStatus.OnPeakInput4)) > 0;


            cbEnt1Down.Checked = ((byte)m.InputStatus & (byte)(InputStatus.OnDropInput1)) > 0;
            cbEnt2Down.Checked = ((byte)m.InputStatus & (byte)(InputStatus.OnDropInput2)) > 0;
            cbEnt3Down.Checked = ((byte)m.InputStatus & (byte)(InputStatus.OnDropInput3)) > 0;
            cbEnt4Down.Checked = ((byte)m.InputStatus & (byte)(InputStatus.OnDropInput4)) > 0;



            // Year and month are always part of the row header; each added unit raises the length
            // by one. For example, h = 4 ticks day and hour and leaves minutes and seconds clear;
            // h = 6 ticks all of them.
            byte h = m.DbRowHeaderLength;
            cbYear.Checked = cbMonth.Checked = true;
            cbDay.Checked = h >= 3;
            cbHour.Checked = h >= 4;
            cbMin.Checked = h >= 5;
            cbSec.Checked = h >= 6;


            // StopPeriods takes priority over PeriodsOnTable, which takes priority over plain
            // periodic mode; exactly one radio ends up checked.
            if (m.StopPeriods)
                rbStop.Checked = true;
            else if (m.PeriodsOnTable)
                rbOnTable.Checked = true;
            else
                rbPeriod.Checked = true;

            // Год to Минута map to indexes 0 to 4; any other period leaves the combo's current
            // selection as it was.
            switch (m.BasePeriod)
            {
                case Periods.Год:
                    cbPeriod.SelectedIndex = 0;
                    break;
                case Periods.Месяц:
                    cbPeriod.SelectedIndex = 1;
                    break;
                case Periods.День:
                    cbPeriod.SelectedIndex = 2;
                    break;
                case Periods.Час:
                    cbPeriod.SelectedIndex = 3;
                    break;
                case Periods.Минута:
                    cbPeriod.SelectedIndex = 4;
                    break;
            }
            changed = true;
            cbInitDisabled.Checked = m.NoInit;
            // No dispatch is shown when the dispatch table address is zero.
            cbNoDispatch.Checked = m.DispatchTableAdress == 0;
            changed = false;

        }

        /// <summary>
        /// Rebuilds the initialization view from the bound InitModem: flags, period, one tab per
        /// variant and the variant range for manual runs. It ends by recalculating the database
        /// memory hint.
        /// </summary>
        private void initModemBS_CurrentItemChanged(object sender, EventArgs e)
        {
            // Every old variant tab is removed first, so the tab count always equals the new
            // InitVariantCount.
            if (tcInitFrames.TabCount > 0)
            {
                while (tcInitFrames.TabCount > 0)
                {
                    tcInitFrames.TabPages.RemoveAt(0);
                }
            }
            InitModem im = initModemBS.DataSource as InitModem;
            changed = true;


            lITProblem.Visible = im.InitTableProblem;
            // Each checkbox shows one bit of the InitControl word.
            cbInPause.Checked = ((ushort)im.InitControl & (ushort)InitControl.InPause) > 0;
            cbInitOnStart.Checked = ((ushort)im.InitControl & (ushort)InitControl.OnStart) > 0;
            cbNoInitInActiv.Checked = ((ushort)im.InitControl & (ushort)InitControl.InActive) > 0;

            switch (im.BasePeriod)
            {
                case Periods.Год:
                    cbInitPeriod.SelectedIndex = 0;
                    break;
                case Periods.Месяц:
                    cbInitPeriod.SelectedIndex = 1;
                    break;
                case Periods.День:
                    cbInitPeriod.SelectedIndex = 2;
                    break;
                case Periods.Час:
                    cbInitPeriod.SelectedIndex = 3;
                    break;
                case Periods.Минута:
                    cbInitPeriod.SelectedIndex = 0;
                    break;
                // A disabled period clears the periodic-init box only when the OnTable bit is also
                // clear; with OnTable set the box is left alone.
                case Periods.Отключено:
                    if((im.InitControl & InitControl.OnTable)==0)
                        cbPeriodicInitOn.Checked = false;
                    break;
            }
            // The guard is dropped before the tabs are built, so handlers fired by the tab and
            // variant controls below run normally.
            changed = false;
            cbVariantsIndex.Items.Clear();
            // With 3 variants this creates tabs keyed "0", "1", "2" and titled «Вариант 1» to
            // «Вариант 3». The same titles fill cbVariantsIndex, so tab i and combo item i are the
            // same variant.
            for (int i = 0; i < im.InitVariantCount; i++)
            {
                tcInitFrames.TabPages.Add(i.ToString(), "Вариант " + (i+1).ToString());
                cbVariantsIndex.Items.Add(tcInitFrames.TabPages[i].Text);
            }
            // The range is 1 to the variant count, or 0 to 0 when there are no variants, so the
            // value set on the next line is always inside the range.
            numRunInitVariant.Minimum = im.InitVariantCount > 0 ? 1 : 0;
            numRunInitVariant.Maximum = im.InitVariantCount;
            numRunInitVariant.Value = numRunInitVariant.Minimum;
            // Selects the first tab and loads that variant's frames through SelectVariant(0).
            if (im.InitVariantCount > 0)
            { tcInitFrames.SelectedIndex = 0;
                SelectVariant(0);
            }

            // The frame editor is hidden while there are no variants to edit.
            splitFramesInit.Visible = im.InitVariantCount > 0;

            if(im.PeriodicInitOn)
            {
                // The period radio is checked only when periodic init does not follow the table
                // (OnTable bit clear).
                rbInitOnPeriod.Checked = (im.InitControl & InitControl.OnTable)==0;
                if(rbInitOnPeriod.Checked)
                {
                    // Uses the numeric value of the period as the combo index and shows Отключено
                    // as Год.
                    cbInitPeriod.SelectedIndex = (int)(im.BasePeriod == Periods.Отключено ? Periods.Год : im.BasePeriod);
                    tbCyclesInits.Text = im.CyclesOnPeriod.ToString();
                }
              
            }

            RecalcTipMem4DB();
        }

        /// <summary>
        /// Copies the bound Dispatch into the dispatch controls and binds its four frame lists to
        /// the grid binding sources. It ends by recalculating the database memory hint.
        /// </summary>
        private void dispatchBS_CurrentItemChanged(object sender, EventArgs e)
        {
            Dispatch dsp = dispatchBS.DataSource as Dispatch;
            changed = true;



            lDTProblem.Visible = dsp.DispatchTableProblem;
            // The checkboxes mirror single bits of the dispatch Mode byte.
            chbInPause.Checked = ((byte)dsp.Mode & (byte)DispatchModes.DispatchInPause) > 0;
            chbOnError.Checked = ((byte)dsp.Mode & (byte)DispatchModes.NoDispatchOnError) > 0;
            chbOnNew.Checked = ((byte)dsp.Mode & (byte)DispatchModes.DispachAfterNewRec) > 0;
            chbPadding.Checked = ((byte)dsp.Mode & (byte)DispatchModes.AddinDataBlock) > 0;
            // Periodic dispatch counts as on when either the PeriodicDispatchOn flag or the
            // OnTable mode bit is set.
            cbDispPeriodic.Checked = dsp.PeriodicDispatchOn || (((byte)dsp.Mode & (byte)DispatchModes.OnTable) > 0);
            rbDispTable.Checked = ((byte)dsp.Mode & (byte)DispatchModes.OnTable) > 0;

            // The value set here is always replaced below: rbDispPeriod ends unchecked when
            // BasePeriod is Отключено and checked, with that period selected, for any other
            // period.
            if (!rbDispTable.Checked)
                rbDispPeriod.Checked = dsp.PeriodicDispatchOn;
            if (dsp.BasePeriod == Periods.Отключено)
                rbDispPeriod.Checked = false;
            else
            {
                cbDispPeriod.SelectedIndex = (int)dsp.BasePeriod;
                rbDispPeriod.Checked = true;
            }

            // Each list is bound directly, so grid edits change the Dispatch object's own lists.
            // Replacing sendBS's source is what sendBS_DataSourceChanged reacts to.
            connctBS.DataSource = dsp.Connect;
            sendBS.DataSource = dsp.Send;
            disconnectBS.DataSource = dsp.Disconnect;
            breakBS.DataSource = dsp.Break;

            // cbVariantsIndex is filled by initModemBS_CurrentItemChanged, so the init model must
            // be loaded before the dispatch model. InitOptionOnBattery must also be smaller than
            // the variant count.
            if (cbVariantsIndex.Items.Count > 0)
                cbVariantsIndex.SelectedIndex = (int)dsp.InitOptionOnBattery;

            changed = false;


            RecalcTipMem4DB();
        }

        /// <summary>
        /// Finds the last frame carrying each of the Begin, End and Data bits, then fills a
        /// one-sided range. For example, with 5 frames and only frame 1 marked Begin, the result is
        /// iBegin = 1, iEnd = 4, iData = -1. A null list leaves all three at -1.
        /// </summary>
        private void sendBS_DataSourceChanged(object sender, EventArgs e)
        {
            List<SendFrame> sf = sendBS.DataSource as List<SendFrame>;
            iBegin = iEnd = iData = -1;
            if (sf == null)
                return;
            for (int i = 0; i < sf.Count; i++)
            {
                SendFrame f = sf[i];
                if (((byte)f.Mode & (byte)ModeSendFrame.Begin) > 0)
                    iBegin = i;
                if (((byte)f.Mode & (byte)ModeSendFrame.End) > 0)
                    iEnd = i;
                if (((byte)f.Mode & (byte)ModeSendFrame.Data) > 0)
                    iData = i;
            }
            if (iBegin >= 0 && iEnd < 0)
                iEnd = sf.Count - 1;
            if (iBegin < 0 && iEnd >= 0)
                iBegin = 0;
        }

        /// <summary>
        /// The selected index is stored as the raw byte value, matching how
        /// mainParamsBS_CurrentItemChanged reads it back.
        /// </summary>
        private void uart1Speed_SelectedIndexChanged(object sender, EventArgs e)
        {
            (mainParamsBS.Current as MainParams).Uart1Speed = (byte)uart1Speed.SelectedIndex;
        }

        private void uart1Format_SelectedIndexChanged(object sender, EventArgs e)
        {
            (mainParamsBS.Current as MainParams).Uart1Format = (byte)uart1Format.SelectedIndex;
        }

        private void uart2Speed_SelectedIndexChanged(object sender, EventArgs e)
        {
            (mainParamsBS.Current as MainParams).Uart2Speed = (byte)uart2Speed.SelectedIndex;
        }

        private void uart2Format_SelectedIndexChanged(object sender, EventArgs e)
        {
            (mainParamsBS.Current as MainParams).Uart2Format = (byte)uart2Format.SelectedIndex;
        }

        private void DBKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            // «Нет» (2) is no memory kind; the setter leaves the word as it is.
            (mainParamsBS.Current as MainParams).DBMemKind = (DBMemKinds)DBKind.SelectedIndex;
        }

        /// <summary>
        /// The model changes only when the whole text parses as hex and fits a ushort; empty,
        /// partial or non-hex text like "G1" leaves the last good address in place.
        /// </summary>
        private void tbDBAdress_TextChanged(object sender, EventArgs e)
        {
            ushort adress;
            if (ushort.TryParse(tbDBAdress.Text, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out adress))
                (mainParamsBS.Current as MainParams).DbAdress = adress;
        }

        private void cbPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The period is written only while «По периоду» is on: setting it clears the stop bit
            // of a device read as stopped.
            if (rbPeriod.Checked)
                (mainParamsBS.Current as MainParams).BasePeriod = (Periods)cbPeriod.SelectedIndex;
        }

        #region db record
        /// <summary>
        /// Each IncludeParams box sets or clears one bit. ResetCurrentItem then re-raises
        /// CurrentItemChanged, which refreshes every main-parameter control, and RecalcTipMem4DB
        /// recomputes the memory hint from the new record layout.
        /// </summary>
        private void cbSensors_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSensors.Checked)
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams | (byte)IncludeParameters.Сенсоры);
            else
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams & (byte)~IncludeParameters.Сенсоры);
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }

        private void cbSchet1_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSchet1.Checked)
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams | (byte)IncludeParameters.Счетчик1);
            else
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams & (byte)~IncludeParameters.Счетчик1);
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }

        private void cbSchet2_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSchet2.Checked)
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams | (byte)IncludeParameters.Счетчик2);
            else
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams & (byte)~IncludeParameters.Счетчик2);
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }

        private void cbSchet3_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSchet3.Checked)
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams | (byte)IncludeParameters.Счетчик3);
            else
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams & (byte)~IncludeParameters.Счетчик3);
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }

        private void cbSchet4_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSchet4.Checked)
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams | (byte)IncludeParameters.Счетчик4);
            else
                (mainParamsBS.Current as MainParams).IncludeParams = (IncludeParameters)((byte)(IncludeParameters)(mainParamsBS.Current as MainParams).IncludeParams & (byte)~IncludeParameters.Счетчик4);
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }


        /// <summary>
        /// Input edge boxes only flip their bit in InputStatus; unlike the IncludeParams boxes,
        /// they neither refresh the bound item nor recalculate the memory hint.
        /// </summary>
        private void cbEnt1Front_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEnt1Front.Checked)
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus | (byte)InputStatus.OnPeakInput1);
            else
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus & (byte)~InputStatus.OnPeakInput1);
        }

        private void cbEnt2Front_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEnt2Front.Checked)
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus | (byte)InputStatus.OnPeakInput2);
            else
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus & (byte)~InputStatus.OnPeakInput2);
        }

        private void cbEnt3Front_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEnt3Front.Checked)
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus | (byte)InputStatus.OnPeakInput3);
            else
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus & (byte)~InputStatus.OnPeakInput3);
        }

        private void cbEnt4Front_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEnt4Front.Checked)
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus | (byte)InputStatus.OnPeakInput4);
            else
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus & (byte)~InputStatus.OnPeakInput4);
        }
        private void cbEnt1Down_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEnt1Down.Checked)
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus | (byte)InputStatus.OnDropInput1);
            else
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus & (byte)~InputStatus.OnDropInput1);
        }

        private void cbEnt2Down_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEnt2Down.Checked)
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus | (byte)InputStatus.OnDropInput2);
            else
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus & (byte)~InputStatus.OnDropInput2);
        }

        private void cbEnt3Down_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEnt3Down.Checked)
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus | (byte)InputStatus.OnDropInput3);
            else
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus & (byte)~InputStatus.OnDropInput3);
        }

        private void cbEnt4Down_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEnt4Down.Checked)
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus | (byte)InputStatus.OnDropInput4);
            else
                (mainParamsBS.Current as MainParams).InputStatus = (InputStatus)((byte)(InputStatus)(mainParamsBS.Current as MainParams).InputStatus & (byte)~InputStatus.OnDropInput4);
        }

        /// <summary>
        /// Day sets the header length to 3 and clears the finer units; unticking it sets the length
        /// to 2. `changed` is raised before the other boxes are unticked so their handlers skip
        /// their own model writes. When `changed` is already raised on entry, only the refresh and
        /// the recalculation run.
        /// </summary>
        private void cbDay_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDay.Checked && !changed)
            {
                changed = true;
                cbHour.Checked = cbMin.Checked = cbSec.Checked = false;
                (mainParamsBS.Current as MainParams).DbRowHeaderLength = 3;
                changed = false;
            }
            else if (!cbDay.Checked && !changed)
            {
                changed = true;
                cbHour.Checked = cbMin.Checked = cbSec.Checked = false;
                (mainParamsBS.Current as MainParams).DbRowHeaderLength = 2;
                changed = false;
            }
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }

        /// <summary>
        /// Hour sets the length to 4, clears minutes and seconds and ticks day so the coarser units
        /// stay consistent; unticking it goes back to 3.
        /// </summary>
        private void cbHour_CheckedChanged(object sender, EventArgs e)
        {
            if (cbHour.Checked && !changed)
            {
                changed = true;
                cbMin.Checked = cbSec.Checked = false;
                cbDay.Checked = true;
                (mainParamsBS.Current as MainParams).DbRowHeaderLength = 4;
                changed = false;
            }
            else if (!cbHour.Checked && !changed)
            {
                changed = true;
                cbMin.Checked = cbSec.Checked = false;
                (mainParamsBS.Current as MainParams).DbRowHeaderLength = 3;
                changed = false;
            }
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }

        /// <summary>
        /// Minutes set the length to 5, untick seconds (the negation of a box just ticked) and tick
        /// day and hour; unticking them goes back to 4.
        /// </summary>
        private void cbMin_CheckedChanged(object sender, EventArgs e)
        {
            if (cbMin.Checked && !changed)
            {
                changed = true;
                cbSec.Checked = !cbMin.Checked;
                cbDay.Checked = cbHour.Checked = true;
                (mainParamsBS.Current as MainParams).DbRowHeaderLength = 5;
                changed = false;
            }
            else if (!cbMin.Checked && !changed)
            {
                changed = true;
                cbSec.Checked = false;
                (mainParamsBS.Current as MainParams).DbRowHeaderLength = 4;
                changed = false;
            }
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }

        /// <summary>
        /// Seconds set the length to 6 and tick every coarser unit; unticking them writes 5
        /// directly, without raising `changed`.
        /// </summary>
        private void cbSec_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSec.Checked && !changed)
            {
                changed = true;
                cbDay.Checked = cbHour.Checked = cbMin.Checked = true;
                (mainParamsBS.Current as MainParams).DbRowHeaderLength = 6;
                changed = false;
            }
            else if (!cbSec.Checked && !changed)
            {
                (mainParamsBS.Current as MainParams).DbRowHeaderLength = 5;
            }
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }


        /// <summary>
        /// Ticking month resets the header length to 2 even when the guard is raised; unticking it
        /// leaves the length unchanged.
        /// </summary>
        private void cbMonth_CheckedChanged(object sender, EventArgs e)
        {
            if (cbMonth.Checked)
                (mainParamsBS.Current as MainParams).DbRowHeaderLength = 2;
            mainParamsBS.ResetCurrentItem();
            RecalcTipMem4DB();
        }
        #endregion

        /// <summary>
        /// The period panel is usable only in periodic mode; choosing that mode clears StopPeriods,
        /// because the assigned expression is false inside the branch.
        /// </summary>
        private void rbPeriod_CheckedChanged(object sender, EventArgs e)
        {
            pParamsPeriods.Enabled = rbPeriod.Checked;
            if (rbPeriod.Checked)
                (mainParamsBS.Current as MainParams).StopPeriods = !rbPeriod.Checked;
        }

        /// <summary>
        /// PeriodsOnTable follows the radio in both directions, and choosing table mode also clears
        /// the stop flag.
        /// </summary>
        private void rbOnTable_CheckedChanged(object sender, EventArgs e)
        {
            (mainParamsBS.DataSource as MainParams).PeriodsOnTable = rbOnTable.Checked;
            if (rbOnTable.Checked)
                (mainParamsBS.DataSource as MainParams).StopPeriods = false;
        }

        /// <summary>
        /// Writes true on every change of this radio's state.
        /// </summary>
        private void rbStop_CheckedChanged(object sender, EventArgs e)
        {
            (mainParamsBS.DataSource as MainParams).StopPeriods = true;
        }

        /// <summary>
        /// The initialization panel is editable only while initialization is not disabled.
        /// </summary>
        private void cbInitDisabled_CheckedChanged(object sender, EventArgs e)
        {
            pInit.Enabled = !cbInitDisabled.Checked;
        }

        /// <summary>
        /// Sends one parameter command with `data` as its whole payload and reports whether the
        /// device accepted it. It returns false after a message box when sending or reading fails.
        /// It also returns false, after showing the reply code's text, when the device answers with
        /// a nonzero code.
        /// </summary>
        bool WriteParam(byte code, byte[] data)
        {
            bool ret = true;
            Bin2 cmd = new Bin2();
            cmd.Code = code;
            cmd.SS = 1;
            cmd.DS = _devid;
            cmd.Encrypt = false;
            cmd.IsReply = false;
            // Every request carries the shared transaction id, so the reply loop below can match
            // the answer to this request.
            cmd.Transaction = MainForm.DeviceSets.TransactionId;
            cmd.Data = data;

            // A failed send ends the call at once, without waiting for any reply.
            if (!MainForm.mainForm.WriteCommand(cmd.GetBytes4Send(true), ProtokolType.BIN2, false, false, 170))
            {
                MessageBox.Show("Невозможно передать команду.");
                return false;
            }
            // Stores back the id held by the command after framing, so the wait loop and the next
            // command use the same counter.
            MainForm.DeviceSets.TransactionId = cmd.Transaction;
            // Replies with another transaction id are read and dropped until the matching one
            // arrives or a read fails.
            do
            {
                IDravonexProtocol ip = MainForm.mainForm.ReadAnswer(MainForm.WaitTimeout
                    , ProtokolType.BIN2, 1, MainForm.DeviceSets.TransactionId, false, 47, null);
                if (ip.ErrorOnLoad)
                {
                    MessageBox.Show("Невозможно прочитать ответ.");
                    return false;
                }
                cmd = ip as Bin2;

            } while (MainForm.DeviceSets.TransactionId != cmd.Transaction);
            // tbNet shows the SS of the reply, that is, the address the answer came from.
            tbNet.Text = cmd.SS.ToString();

            if (cmd.Code != 0)
            {
                StatusChange(Error(cmd.Code), true);
                return false;
            }
            return ret;
        }

        /// <summary>
        /// Like WriteParam, but the payload is the 4-byte address followed by the data, in
        /// BitConverter byte order. On a little-endian machine, address 0x100 gives 00 01 00 00
        /// before the data. Empty data returns false without sending anything.
        /// </summary>
        bool WriteData(byte code, uint adress, byte[] data)
        {
            bool ret = true;
            if (data.Length == 0)
                return false;
            Bin2 cmd = new Bin2();
            cmd.Code = code;
            cmd.SS = 1;
            cmd.DS = _devid;
            cmd.Encrypt = false;
            cmd.IsReply = false;
            cmd.Transaction = MainForm.DeviceSets.TransactionId;
            List<byte> l = new List<byte>();
            l.AddRange(BitConverter.GetBytes(adress));
            l.AddRange(data);
            cmd.Data = l.ToArray();

            if (!MainForm.mainForm.WriteCommand(cmd.GetBytes4Send(true), ProtokolType.BIN2, false, false, 170))
            {
                MessageBox.Show("Невозможно передать команду.");
                return false;
            }
            MainForm.DeviceSets.TransactionId = cmd.Transaction;
            do
            {
                IDravonexProtocol ip = MainForm.mainForm.ReadAnswer(MainForm.WaitTimeout
                    , ProtokolType.BIN2, 1, MainForm.DeviceSets.TransactionId, false, 47, null);
                if (ip.ErrorOnLoad)
                {
                    MessageBox.Show("Невозможно прочитать ответ.");
                    return false;
                }
                cmd = ip as Bin2;

            } while (MainForm.DeviceSets.TransactionId != cmd.Transaction);
            tbNet.Text = cmd.SS.ToString();

            if (cmd.Code != 0)
            {
                StatusChange(Error(cmd.Code), true);
                return false;
            }
            return ret;
        }
        /// <summary>
        /// Sends one read command and returns the reply data. The out parameter receives the
        /// request if sending fails, and otherwise the last reply read. A nonzero reply code still
        /// returns that reply's data after reporting the error, so callers must check comm.Code to
        /// tell error data from real data. A send or read failure returns an empty array.
        /// </summary>
        byte[] ReadDB(byte code, byte[] data, out Bin2 comm)
        {
            byte[] b = new byte[] { };
            Bin2 cmd = new Bin2();
            cmd.Code = code;
            cmd.SS = 1;
            cmd.DS = _devid;
            cmd.Encrypt = false;
            cmd.IsReply = false;
            cmd.Transaction = MainForm.DeviceSets.TransactionId;
            cmd.Data = data;
            comm = cmd;

            if (!MainForm.mainForm.WriteCommand(cmd.GetBytes4Send(true), ProtokolType.BIN2, false, false, 170))
            {
                MessageBox.Show("Невозможно передать команду.");
                return b;
            }
            MainForm.DeviceSets.TransactionId = cmd.Transaction;
            do
            {
                IDravonexProtocol ip = MainForm.mainForm.ReadAnswer(MainForm.WaitTimeout
                    , ProtokolType.BIN2, 1, MainForm.DeviceSets.TransactionId, false, 47, null);
                if (ip.ErrorOnLoad)
                {
                    MessageBox.Show("Невозможно прочитать ответ.");
                    return b;
                }
                cmd = ip as Bin2;
                comm = cmd;

            } while (MainForm.DeviceSets.TransactionId != cmd.Transaction);
            // The reply's SS is shown in tbNet before the reply code is checked, so it is updated
            // even when the device reports an error.
            tbNet.Text = cmd.SS.ToString();

            if (cmd.Code != 0)
            {
                StatusChange(Error(cmd.Code), true);
                return cmd.Data;
            }
            b = cmd.Data;
            return b;
        }
        /// <summary>
        /// Builds the request as a 4-byte address plus a 2-byte length, in BitConverter order. For
        /// example, address 0x10 and length 153 give 10 00 00 00 99 00. A zero length sends an
        /// empty payload with no address. The command or reply used is left in the field comm.
        /// </summary>
        byte[] ReadData(byte code, uint adress, ushort length)
        {
            List<byte> l = new List<byte>();
            if(length > 0)
            { 
                l.AddRange(BitConverter.GetBytes(adress));
                l.AddRange(BitConverter.GetBytes(length));
            }
            return ReadDB(code, l.ToArray(), out comm);
        }
        /// <summary>
        /// Turns a reply code into the message shown to the user: 0 to 9 each have their own text,
        /// and any other code gets the generic unknown-error text.
        /// </summary>
        string Error(byte code)
        {
            string ret = "";
            switch (code)
            {
                case 0:
                    ret = "OK, команда выполнена";
                    break;
                case 1:
                    ret = "Команда с неизвестным кодом";
                    break;
                case 2:
                    ret = "Некорректные данные";
                    break;
                case 3:
                    ret = "Команда не может быть выполнена.";
                    break;
                case 4:
                    ret = "Данные отсутствуют";
                    break;
                case 5:
                    ret = "Команда не может быть выполнена в данный момент времени";
                    break;
                case 6:
                    ret = "Неисправность устройства";
                    break;
                case 7:
                    ret = "Неверный формат команды";
                    break;
                case 8:
                    ret = "Не достаточен уровень доступа";
                    break;
                case 9:
                    ret = "Запрошенный функционал не поддерживается.";
                    break;
                default:
                    ret = "Неизвестная ошибка.";
                    break;
            };
            return ret;
        }
    }
}

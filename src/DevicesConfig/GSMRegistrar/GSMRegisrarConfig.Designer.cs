using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevicesConfig.GSMRegistrar
{
    partial class GSMRegisrarConfig
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.backgroundStatus = new BackgroundWorker();
            this.toolTip = new ToolTip(this.components);
            this.mainParamsBS = new BindingSource(this.components);
            this.initModemBS = new BindingSource(this.components);
            this.dispatchBS = new BindingSource(this.components);
            this.frameBS = new BindingSource(this.components);
            this.frameRespBS = new BindingSource(this.components);
            this.connctBS = new BindingSource(this.components);
            this.sendBS = new BindingSource(this.components);
            this.disconnectBS = new BindingSource(this.components);
            this.breakBS = new BindingSource(this.components);
            this.connectRespBS = new BindingSource(this.components);
            this.sendRespBS = new BindingSource(this.components);
            this.disconnectRespBS = new BindingSource(this.components);
            this.breakRespBS = new BindingSource(this.components);
            this.DBRecordBS = new BindingSource(this.components);
            this.pTop = new Panel();
            this.bReadDevice = new Button();
            this.bWriteDevice = new Button();
            this.bStatus = new Button();
            this.bSetDateTime = new Button();
            this.bSaveInitValues = new Button();
            this.rbLocal = new RadioButton();
            this.rbRemote = new RadioButton();
            this.tbNet = new TextBox();
            this.statusStrip = new StatusStrip();
            this.lStatus = new ToolStripStatusLabel();
            this.progressBar = new ToolStripProgressBar();
            this.tabControl = new TabControl();
            this.tpMain = new TabPage();
            this.tpInit = new TabPage();
            this.tpDispatch = new TabPage();
            this.tpDB = new TabPage();
            this.gbUart = new GroupBox();
            this.uart1Speed = new ComboBox();
            this.uart1Format = new ComboBox();
            this.uart2Speed = new ComboBox();
            this.uart2Format = new ComboBox();
            this.modeOnStart = new ComboBox();
            this.gbDB = new GroupBox();
            this.DBKind = new ComboBox();
            this.tbDBAdress = new TextBox();
            this.cbSensors = new CheckBox();
            this.cbSchet1 = new CheckBox();
            this.cbSchet2 = new CheckBox();
            this.cbSchet3 = new CheckBox();
            this.cbSchet4 = new CheckBox();
            this.cbYear = new CheckBox();
            this.cbMonth = new CheckBox();
            this.cbDay = new CheckBox();
            this.cbHour = new CheckBox();
            this.cbMin = new CheckBox();
            this.cbSec = new CheckBox();
            this.gbInputs = new GroupBox();
            this.cbEnt1Front = new CheckBox();
            this.cbEnt2Front = new CheckBox();
            this.cbEnt3Front = new CheckBox();
            this.cbEnt4Front = new CheckBox();
            this.cbEnt1Down = new CheckBox();
            this.cbEnt2Down = new CheckBox();
            this.cbEnt3Down = new CheckBox();
            this.cbEnt4Down = new CheckBox();
            this.gbPeriods = new GroupBox();
            this.rbPeriod = new RadioButton();
            this.rbOnTable = new RadioButton();
            this.rbStop = new RadioButton();
            this.pParamsPeriods = new Panel();
            this.cbPeriod = new ComboBox();
            this.cbInitDisabled = new CheckBox();
            this.pInit = new Panel();
            this.pInitTop = new Panel();
            this.cbInPause = new CheckBox();
            this.cbInitOnStart = new CheckBox();
            this.cbNoInitInActiv = new CheckBox();
            this.lITProblem = new Label();
            this.cbPeriodicInitOn = new CheckBox();
            this.pInitPeriod = new Panel();
            this.rbInitOnPeriod = new RadioButton();
            this.rbInitOnTable = new RadioButton();
            this.cbInitPeriod = new ComboBox();
            this.tbCyclesInits = new TextBox();
            this.numRunInitVariant = new NumericUpDown();
            this.tcInitFrames = new TabControl();
            this.splitFramesInit = new SplitContainer();
            this.dgvFrameInit = new DataGridView();
            this.colICTimeout = new DataGridViewComboBoxColumn();
            this.dgvResponseInit = new DataGridView();
            this.pDispTop = new Panel();
            this.cbNoDispatch = new CheckBox();
            this.chbInPause = new CheckBox();
            this.chbOnError = new CheckBox();
            this.chbOnNew = new CheckBox();
            this.chbPadding = new CheckBox();
            this.cbDispPeriodic = new CheckBox();
            this.lDTProblem = new Label();
            this.pDispPeriod = new Panel();
            this.rbDispPeriod = new RadioButton();
            this.rbDispTable = new RadioButton();
            this.cbDispPeriod = new ComboBox();
            this.cbVariantsIndex = new ComboBox();
            this.cbStopDispatch = new ComboBox();
            this.splitDispatch = new SplitContainer();
            this.tcDispatch = new TabControl();
            this.tpConnect = new TabPage();
            this.tpSend = new TabPage();
            this.tpDisconnect = new TabPage();
            this.tpBreak = new TabPage();
            this.dgvConnect = new DataGridView();
            this.dgvSend = new DataGridView();
            this.dgvDisconnect = new DataGridView();
            this.dgvBreak = new DataGridView();
            this.dgvDispResponse = new DataGridView();
            this.pDBTop = new Panel();
            this.bCurIndex = new Button();
            this.bReadDB = new Button();
            this.rbLast = new RadioButton();
            this.rbAll = new RadioButton();
            this.tbStatus = new TextBox();
            this.dgvDBRecs = new DataGridView();
            ((ISupportInitialize)(this.numRunInitVariant)).BeginInit();
            ((ISupportInitialize)(this.dgvFrameInit)).BeginInit();
            ((ISupportInitialize)(this.dgvResponseInit)).BeginInit();
            ((ISupportInitialize)(this.dgvConnect)).BeginInit();
            ((ISupportInitialize)(this.dgvSend)).BeginInit();
            ((ISupportInitialize)(this.dgvDisconnect)).BeginInit();
            ((ISupportInitialize)(this.dgvBreak)).BeginInit();
            ((ISupportInitialize)(this.dgvDispResponse)).BeginInit();
            ((ISupportInitialize)(this.dgvDBRecs)).BeginInit();
            this.splitFramesInit.Panel1.SuspendLayout();
            this.splitFramesInit.Panel2.SuspendLayout();
            this.splitFramesInit.SuspendLayout();
            this.splitDispatch.Panel1.SuspendLayout();
            this.splitDispatch.Panel2.SuspendLayout();
            this.splitDispatch.SuspendLayout();
            this.pTop.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.tpInit.SuspendLayout();
            this.tpDispatch.SuspendLayout();
            this.tpDB.SuspendLayout();
            this.pInit.SuspendLayout();
            this.pInitTop.SuspendLayout();
            this.tcInitFrames.SuspendLayout();
            this.pDispTop.SuspendLayout();
            this.tcDispatch.SuspendLayout();
            this.tpConnect.SuspendLayout();
            this.tpSend.SuspendLayout();
            this.tpDisconnect.SuspendLayout();
            this.tpBreak.SuspendLayout();
            this.pDBTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // binding sources
            // 
            this.mainParamsBS.DataSource = typeof(DevicesConfig.GSMRegistrar.MainParams);
            this.frameBS.DataSource = typeof(DevicesConfig.GSMRegistrar.Frame);
            this.frameRespBS.DataSource = typeof(DevicesConfig.GSMRegistrar.Response);
            this.connctBS.DataSource = typeof(DevicesConfig.GSMRegistrar.Frame);
            this.sendBS.DataSource = typeof(DevicesConfig.GSMRegistrar.SendFrame);
            this.disconnectBS.DataSource = typeof(DevicesConfig.GSMRegistrar.Frame);
            this.breakBS.DataSource = typeof(DevicesConfig.GSMRegistrar.Frame);
            this.connectRespBS.DataSource = typeof(DevicesConfig.GSMRegistrar.Response);
            this.sendRespBS.DataSource = typeof(DevicesConfig.GSMRegistrar.Response);
            this.disconnectRespBS.DataSource = typeof(DevicesConfig.GSMRegistrar.Response);
            this.breakRespBS.DataSource = typeof(DevicesConfig.GSMRegistrar.Response);
            this.DBRecordBS.DataSource = typeof(DevicesConfig.GSMRegistrar.DBRecord);
            this.mainParamsBS.CurrentItemChanged += new System.EventHandler(this.mainParamsBS_CurrentItemChanged);
            this.mainParamsBS.BindingComplete += new BindingCompleteEventHandler(this.mainParamsBS_BindingComplete);
            this.initModemBS.CurrentItemChanged += new System.EventHandler(this.initModemBS_CurrentItemChanged);
            this.dispatchBS.CurrentItemChanged += new System.EventHandler(this.dispatchBS_CurrentItemChanged);
            this.sendBS.DataSourceChanged += new System.EventHandler(this.sendBS_DataSourceChanged);
            this.frameBS.CurrentChanged += new System.EventHandler(this.frames_CurrentChanged);
            this.connctBS.CurrentChanged += new System.EventHandler(this.frames_CurrentChanged);
            this.sendBS.CurrentChanged += new System.EventHandler(this.frames_CurrentChanged);
            this.disconnectBS.CurrentChanged += new System.EventHandler(this.frames_CurrentChanged);
            this.breakBS.CurrentChanged += new System.EventHandler(this.frames_CurrentChanged);
            // 
            // pTop
            // 
            this.pTop.Controls.AddRange(new Control[] { this.bReadDevice, this.bWriteDevice, this.bStatus, this.bSetDateTime,
                this.bSaveInitValues, this.rbLocal, this.rbRemote, this.tbNet });
            this.pTop.Dock = DockStyle.Top;
            this.pTop.Name = "pTop";
            this.pTop.Size = new Size(920, 36);
            this.bReadDevice.Location = new Point(6, 6);
            this.bReadDevice.Name = "bReadDevice";
            this.bReadDevice.Size = new Size(100, 24);
            this.bReadDevice.Text = "Прочитать";
            this.bReadDevice.Click += new System.EventHandler(this.bReadDevice_Click);
            this.bWriteDevice.Location = new Point(110, 6);
            this.bWriteDevice.Name = "bWriteDevice";
            this.bWriteDevice.Size = new Size(100, 24);
            this.bWriteDevice.Text = "Записать";
            this.bWriteDevice.Click += new System.EventHandler(this.bWriteDevice_Click);
            this.bStatus.Location = new Point(214, 6);
            this.bStatus.Name = "bStatus";
            this.bStatus.Size = new Size(100, 24);
            this.bStatus.Text = "Состояние";
            this.bStatus.Click += new System.EventHandler(this.bStatus_Click);
            this.bSetDateTime.Location = new Point(318, 6);
            this.bSetDateTime.Name = "bSetDateTime";
            this.bSetDateTime.Size = new Size(120, 24);
            this.bSetDateTime.Text = "Установить время";
            this.bSetDateTime.Click += new System.EventHandler(this.bSetDateTime_Click);
            this.bSaveInitValues.Location = new Point(442, 6);
            this.bSaveInitValues.Name = "bSaveInitValues";
            this.bSaveInitValues.Size = new Size(150, 24);
            this.bSaveInitValues.Text = "Записать счетчики";
            this.toolTip.SetToolTip(this.bSaveInitValues, "Записать начальные значения счетчиков из выбранной строки таблицы базы данных");
            this.bSaveInitValues.Click += new System.EventHandler(this.bSaveInitValues_Click);
            this.rbLocal.Location = new Point(610, 9);
            this.rbLocal.Name = "rbLocal";
            this.rbLocal.Size = new Size(80, 20);
            this.rbLocal.Text = "Локально";
            this.rbRemote.Location = new Point(690, 9);
            this.rbRemote.Name = "rbRemote";
            this.rbRemote.Size = new Size(90, 20);
            this.rbRemote.Text = "По адресу";
            this.tbNet.Location = new Point(784, 8);
            this.tbNet.Name = "tbNet";
            this.tbNet.Size = new Size(50, 20);
            this.toolTip.SetToolTip(this.tbNet, "Сетевой адрес устройства");
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.lStatus, this.progressBar });
            this.statusStrip.Name = "statusStrip";
            this.lStatus.Name = "lStatus";
            this.lStatus.Spring = true;
            this.lStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(200, 16);
            // 
            // tabControl
            // 
            this.tabControl.Controls.AddRange(new Control[] { this.tpMain, this.tpInit, this.tpDispatch, this.tpDB });
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 36);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new Size(920, 582);
            this.tpMain.Text = "Основные параметры";
            this.tpInit.Text = "Инициализация модема";
            this.tpDispatch.Text = "Рассылка";
            this.tpDB.Text = "База данных";
            // 
            // tpMain
            // 
            this.tpMain.Controls.AddRange(new Control[] { this.gbUart, this.gbDB, this.gbInputs, this.gbPeriods });
            this.gbUart.Controls.AddRange(new Control[] { NewLabel("UART1", 10, 25), this.uart1Speed, this.uart1Format,
                NewLabel("UART2", 10, 55), this.uart2Speed, this.uart2Format, NewLabel("Режим при старте", 10, 85), this.modeOnStart });
            this.gbUart.Location = new Point(6, 6);
            this.gbUart.Size = new Size(300, 112);
            this.gbUart.Text = "Порты";
            SetCombo(this.uart1Speed, "uart1Speed", 70, 22, 100, Speeds);
            this.uart1Speed.SelectedIndexChanged += new System.EventHandler(this.uart1Speed_SelectedIndexChanged);
            SetCombo(this.uart1Format, "uart1Format", 180, 22, 100, Formats);
            this.uart1Format.SelectedIndexChanged += new System.EventHandler(this.uart1Format_SelectedIndexChanged);
            SetCombo(this.uart2Speed, "uart2Speed", 70, 52, 100, Speeds);
            this.uart2Speed.SelectedIndexChanged += new System.EventHandler(this.uart2Speed_SelectedIndexChanged);
            SetCombo(this.uart2Format, "uart2Format", 180, 52, 100, Formats);
            this.uart2Format.SelectedIndexChanged += new System.EventHandler(this.uart2Format_SelectedIndexChanged);
            SetCombo(this.modeOnStart, "modeOnStart", 130, 82, 150, new object[0]);
            this.modeOnStart.DataBindings.Add(new Binding("SelectedItem", this.mainParamsBS, "ModeOnStart", true));
            this.gbDB.Controls.AddRange(new Control[] { NewLabel("Память", 10, 25), this.DBKind, NewLabel("Адрес (hex)", 10, 55), this.tbDBAdress,
                this.cbSensors, this.cbSchet1, this.cbSchet2, this.cbSchet3, this.cbSchet4,
                this.cbYear, this.cbMonth, this.cbDay, this.cbHour, this.cbMin, this.cbSec });
            this.gbDB.Location = new Point(312, 6);
            this.gbDB.Size = new Size(300, 230);
            this.gbDB.Text = "База данных";
            SetCombo(this.DBKind, "DBKind", 110, 22, 100, new object[] { "EEPROM", "RAM", "Нет" });
            this.DBKind.SelectedIndexChanged += new System.EventHandler(this.DBKind_SelectedIndexChanged);
            this.tbDBAdress.Location = new Point(110, 52);
            this.tbDBAdress.Name = "tbDBAdress";
            this.tbDBAdress.Size = new Size(100, 20);
            this.tbDBAdress.TextChanged += new System.EventHandler(this.tbDBAdress_TextChanged);
            SetCheck(this.cbSensors, "cbSensors", "Сенсоры", 10, 85, 130);
            this.cbSensors.CheckedChanged += new System.EventHandler(this.cbSensors_CheckedChanged);
            SetCheck(this.cbSchet1, "cbSchet1", "Счетчик 1", 10, 110, 130);
            this.cbSchet1.CheckedChanged += new System.EventHandler(this.cbSchet1_CheckedChanged);
            SetCheck(this.cbSchet2, "cbSchet2", "Счетчик 2", 10, 135, 130);
            this.cbSchet2.CheckedChanged += new System.EventHandler(this.cbSchet2_CheckedChanged);
            SetCheck(this.cbSchet3, "cbSchet3", "Счетчик 3", 10, 160, 130);
            this.cbSchet3.CheckedChanged += new System.EventHandler(this.cbSchet3_CheckedChanged);
            SetCheck(this.cbSchet4, "cbSchet4", "Счетчик 4", 10, 185, 130);
            this.cbSchet4.CheckedChanged += new System.EventHandler(this.cbSchet4_CheckedChanged);
            SetCheck(this.cbYear, "cbYear", "Год", 160, 85, 130);
            this.cbYear.Enabled = false;
            SetCheck(this.cbMonth, "cbMonth", "Месяц", 160, 108, 130);
            this.cbMonth.CheckedChanged += new System.EventHandler(this.cbMonth_CheckedChanged);
            SetCheck(this.cbDay, "cbDay", "День", 160, 131, 130);
            this.cbDay.CheckedChanged += new System.EventHandler(this.cbDay_CheckedChanged);
            SetCheck(this.cbHour, "cbHour", "Час", 160, 154, 130);
            this.cbHour.CheckedChanged += new System.EventHandler(this.cbHour_CheckedChanged);
            SetCheck(this.cbMin, "cbMin", "Минута", 160, 177, 130);
            this.cbMin.CheckedChanged += new System.EventHandler(this.cbMin_CheckedChanged);
            SetCheck(this.cbSec, "cbSec", "Секунда", 160, 200, 130);
            this.cbSec.CheckedChanged += new System.EventHandler(this.cbSec_CheckedChanged);
            this.gbInputs.Controls.AddRange(new Control[] { this.cbEnt1Front, this.cbEnt1Down, this.cbEnt2Front, this.cbEnt2Down,
                this.cbEnt3Front, this.cbEnt3Down, this.cbEnt4Front, this.cbEnt4Down });
            this.gbInputs.Location = new Point(6, 124);
            this.gbInputs.Size = new Size(300, 130);
            this.gbInputs.Text = "Запись по входам";
            SetCheck(this.cbEnt1Front, "cbEnt1Front", "Вход 1: фронт", 10, 22, 135);
            this.cbEnt1Front.CheckedChanged += new System.EventHandler(this.cbEnt1Front_CheckedChanged);
            SetCheck(this.cbEnt1Down, "cbEnt1Down", "Вход 1: спад", 150, 22, 135);
            this.cbEnt1Down.CheckedChanged += new System.EventHandler(this.cbEnt1Down_CheckedChanged);
            SetCheck(this.cbEnt2Front, "cbEnt2Front", "Вход 2: фронт", 10, 48, 135);
            this.cbEnt2Front.CheckedChanged += new System.EventHandler(this.cbEnt2Front_CheckedChanged);
            SetCheck(this.cbEnt2Down, "cbEnt2Down", "Вход 2: спад", 150, 48, 135);
            this.cbEnt2Down.CheckedChanged += new System.EventHandler(this.cbEnt2Down_CheckedChanged);
            SetCheck(this.cbEnt3Front, "cbEnt3Front", "Вход 3: фронт", 10, 74, 135);
            this.cbEnt3Front.CheckedChanged += new System.EventHandler(this.cbEnt3Front_CheckedChanged);
            SetCheck(this.cbEnt3Down, "cbEnt3Down", "Вход 3: спад", 150, 74, 135);
            this.cbEnt3Down.CheckedChanged += new System.EventHandler(this.cbEnt3Down_CheckedChanged);
            SetCheck(this.cbEnt4Front, "cbEnt4Front", "Вход 4: фронт", 10, 100, 135);
            this.cbEnt4Front.CheckedChanged += new System.EventHandler(this.cbEnt4Front_CheckedChanged);
            SetCheck(this.cbEnt4Down, "cbEnt4Down", "Вход 4: спад", 150, 100, 135);
            this.cbEnt4Down.CheckedChanged += new System.EventHandler(this.cbEnt4Down_CheckedChanged);
            this.gbPeriods.Controls.AddRange(new Control[] { this.rbPeriod, this.rbOnTable, this.rbStop, this.pParamsPeriods });
            this.gbPeriods.Location = new Point(618, 6);
            this.gbPeriods.Size = new Size(280, 100);
            this.gbPeriods.Text = "Периодическая запись";
            SetRadio(this.rbPeriod, "rbPeriod", "По периоду", 10, 22, 110);
            this.rbPeriod.CheckedChanged += new System.EventHandler(this.rbPeriod_CheckedChanged);
            SetRadio(this.rbOnTable, "rbOnTable", "По таблице", 10, 47, 110);
            this.rbOnTable.CheckedChanged += new System.EventHandler(this.rbOnTable_CheckedChanged);
            SetRadio(this.rbStop, "rbStop", "Отключена", 10, 72, 110);
            this.rbStop.CheckedChanged += new System.EventHandler(this.rbStop_CheckedChanged);
            this.pParamsPeriods.Controls.Add(this.cbPeriod);
            this.pParamsPeriods.Location = new Point(130, 18);
            this.pParamsPeriods.Name = "pParamsPeriods";
            this.pParamsPeriods.Size = new Size(140, 28);
            SetCombo(this.cbPeriod, "cbPeriod", 0, 2, 130, new object[] { "Год", "Месяц", "День", "Час", "Минута" });
            this.cbPeriod.SelectedIndexChanged += new System.EventHandler(this.cbPeriod_SelectedIndexChanged);
            // 
            // tpInit
            // 
            this.tpInit.Controls.Add(this.pInit);
            this.tpInit.Controls.Add(this.cbInitDisabled);
            this.cbInitDisabled.Dock = DockStyle.Top;
            this.cbInitDisabled.Name = "cbInitDisabled";
            this.cbInitDisabled.Padding = new Padding(6, 0, 0, 0);
            this.cbInitDisabled.Size = new Size(900, 24);
            this.cbInitDisabled.Text = "Инициализация отключена";
            this.cbInitDisabled.CheckedChanged += new System.EventHandler(this.cbInitDisabled_CheckedChanged);
            this.pInit.Controls.Add(this.splitFramesInit);
            this.pInit.Controls.Add(this.tcInitFrames);
            this.pInit.Controls.Add(this.pInitTop);
            this.pInit.Dock = DockStyle.Fill;
            this.pInit.Name = "pInit";
            this.pInit.Size = new Size(912, 532);
            this.pInitTop.Controls.AddRange(new Control[] { this.cbInPause, this.cbInitOnStart, this.cbNoInitInActiv, this.lITProblem,
                this.cbPeriodicInitOn, this.pInitPeriod, NewLabel("Вариант при запуске", 620, 8), this.numRunInitVariant });
            this.pInitTop.Dock = DockStyle.Top;
            this.pInitTop.Size = new Size(900, 104);
            SetCheck(this.cbInPause, "cbInPause", "При постановке на охрану", 6, 4, 240);
            SetCheck(this.cbInitOnStart, "cbInitOnStart", "При включении питания", 6, 28, 240);
            SetCheck(this.cbNoInitInActiv, "cbNoInitInActiv", "Остановка при снятии с охраны", 6, 52, 240);
            this.lITProblem.ForeColor = Color.Red;
            this.lITProblem.Location = new Point(6, 80);
            this.lITProblem.Name = "lITProblem";
            this.lITProblem.Size = new Size(400, 18);
            this.lITProblem.Text = "Включена инициализация по расписанию, но расписание не задано";
            this.lITProblem.Visible = false;
            SetCheck(this.cbPeriodicInitOn, "cbPeriodicInitOn", "Периодическая инициализация", 260, 4, 240);
            this.pInitPeriod.Controls.AddRange(new Control[] { this.rbInitOnPeriod, this.rbInitOnTable, this.cbInitPeriod,
                NewLabel("Циклов в периоде", 200, 3), this.tbCyclesInits });
            this.pInitPeriod.Location = new Point(260, 28);
            this.pInitPeriod.Size = new Size(350, 50);
            SetRadio(this.rbInitOnPeriod, "rbInitOnPeriod", "По периоду", 0, 0, 100);
            SetRadio(this.rbInitOnTable, "rbInitOnTable", "По расписанию", 0, 24, 110);
            SetCombo(this.cbInitPeriod, "cbInitPeriod", 105, 0, 90, new object[] { "Год", "Месяц", "День", "Час" });
            this.tbCyclesInits.Location = new Point(300, 0);
            this.tbCyclesInits.Name = "tbCyclesInits";
            this.tbCyclesInits.Size = new Size(40, 20);
            this.numRunInitVariant.Location = new Point(760, 6);
            this.numRunInitVariant.Name = "numRunInitVariant";
            this.numRunInitVariant.Size = new Size(60, 20);
            this.tcInitFrames.Dock = DockStyle.Top;
            this.tcInitFrames.Name = "tcInitFrames";
            this.tcInitFrames.Size = new Size(900, 22);
            this.tcInitFrames.SelectedIndexChanged += new System.EventHandler(this.tcInitFrames_SelectedIndexChanged);
            this.splitFramesInit.Dock = DockStyle.Fill;
            this.splitFramesInit.Name = "splitFramesInit";
            this.splitFramesInit.Orientation = Orientation.Horizontal;
            this.splitFramesInit.Size = new Size(912, 406);
            this.splitFramesInit.SplitterDistance = 220;
            this.splitFramesInit.Panel1.Controls.Add(this.dgvFrameInit);
            this.splitFramesInit.Panel2.Controls.Add(this.dgvResponseInit);
            SetGrid(this.dgvFrameInit, "dgvFrameInit", null, FrameColumns(this.colICTimeout));
            SetGrid(this.dgvResponseInit, "dgvResponseInit", this.frameRespBS, ResponseColumns());
            // 
            // tpDispatch
            // 
            this.tpDispatch.Controls.Add(this.splitDispatch);
            this.tpDispatch.Controls.Add(this.pDispTop);
            this.pDispTop.Controls.AddRange(new Control[] { this.cbNoDispatch, this.chbInPause, this.chbOnError, this.chbOnNew, this.chbPadding,
                this.cbDispPeriodic, this.pDispPeriod, this.lDTProblem, NewLabel("Вариант инициализации", 680, 6), this.cbVariantsIndex,
                NewLabel("Остановка рассылки", 680, 52), this.cbStopDispatch });
            this.pDispTop.Dock = DockStyle.Top;
            this.pDispTop.Size = new Size(900, 104);
            SetCheck(this.cbNoDispatch, "cbNoDispatch", "Рассылка отключена", 6, 4, 200);
            SetCheck(this.chbInPause, "chbInPause", "Рассылка в паузе", 6, 28, 200);
            SetCheck(this.chbOnError, "chbOnError", "Не выдавать при ошибке", 6, 52, 200);
            SetCheck(this.chbOnNew, "chbOnNew", "Выдать после новой записи", 220, 4, 210);
            SetCheck(this.chbPadding, "chbPadding", "Добавить в блок данных", 220, 28, 210);
            SetCheck(this.cbDispPeriodic, "cbDispPeriodic", "Периодическая рассылка", 220, 52, 210);
            this.lDTProblem.ForeColor = Color.Red;
            this.lDTProblem.Location = new Point(6, 80);
            this.lDTProblem.Name = "lDTProblem";
            this.lDTProblem.Size = new Size(400, 18);
            this.lDTProblem.Text = "Включена рассылка по расписанию, но расписание не задано";
            this.lDTProblem.Visible = false;
            this.pDispPeriod.Controls.AddRange(new Control[] { this.rbDispPeriod, this.cbDispPeriod, this.rbDispTable });
            this.pDispPeriod.Location = new Point(440, 4);
            this.pDispPeriod.Size = new Size(220, 50);
            SetRadio(this.rbDispPeriod, "rbDispPeriod", "По периоду", 0, 0, 100);
            SetCombo(this.cbDispPeriod, "cbDispPeriod", 110, 0, 100, new object[] { "Год", "Месяц", "День", "Час" });
            SetRadio(this.rbDispTable, "rbDispTable", "По расписанию", 0, 24, 120);
            SetCombo(this.cbVariantsIndex, "cbVariantsIndex", 680, 24, 160, new object[0]);
            SetCombo(this.cbStopDispatch, "cbStopDispatch", 680, 70, 160, new object[0]);
            this.splitDispatch.Dock = DockStyle.Fill;
            this.splitDispatch.Name = "splitDispatch";
            this.splitDispatch.Orientation = Orientation.Horizontal;
            this.splitDispatch.Size = new Size(912, 452);
            this.splitDispatch.SplitterDistance = 280;
            this.splitDispatch.Panel1.Controls.Add(this.tcDispatch);
            this.splitDispatch.Panel2.Controls.Add(this.dgvDispResponse);
            this.tcDispatch.Controls.AddRange(new Control[] { this.tpConnect, this.tpSend, this.tpDisconnect, this.tpBreak });
            this.tcDispatch.Dock = DockStyle.Fill;
            this.tcDispatch.Name = "tcDispatch";
            this.tcDispatch.SelectedIndexChanged += new System.EventHandler(this.tcDispatch_SelectedIndexChanged);
            this.tpConnect.Text = "Соединение";
            this.tpConnect.Controls.Add(this.dgvConnect);
            this.tpSend.Text = "Передача";
            this.tpSend.Controls.Add(this.dgvSend);
            this.tpDisconnect.Text = "Разъединение";
            this.tpDisconnect.Controls.Add(this.dgvDisconnect);
            this.tpBreak.Text = "Обрыв";
            this.tpBreak.Controls.Add(this.dgvBreak);
            SetGrid(this.dgvConnect, "dgvConnect", this.connctBS, FrameColumns(new DataGridViewComboBoxColumn()));
            SetGrid(this.dgvSend, "dgvSend", this.sendBS, FrameColumns(new DataGridViewComboBoxColumn()));
            SetGrid(this.dgvDisconnect, "dgvDisconnect", this.disconnectBS, FrameColumns(new DataGridViewComboBoxColumn()));
            SetGrid(this.dgvBreak, "dgvBreak", this.breakBS, FrameColumns(new DataGridViewComboBoxColumn()));
            SetGrid(this.dgvDispResponse, "dgvDispResponse", this.connectRespBS, ResponseColumns());
            // 
            // tpDB
            // 
            this.tpDB.Controls.Add(this.dgvDBRecs);
            this.tpDB.Controls.Add(this.pDBTop);
            this.pDBTop.Controls.AddRange(new Control[] { this.bCurIndex, this.bReadDB, this.rbLast, this.rbAll,
                NewLabel("Статус", 520, 10), this.tbStatus });
            this.pDBTop.Dock = DockStyle.Top;
            this.pDBTop.Size = new Size(900, 36);
            this.bCurIndex.Location = new Point(6, 6);
            this.bCurIndex.Name = "bCurIndex";
            this.bCurIndex.Size = new Size(120, 24);
            this.bCurIndex.Text = "Текущий индекс";
            this.bCurIndex.Click += new System.EventHandler(this.bCurIndex_Click);
            this.bReadDB.Location = new Point(130, 6);
            this.bReadDB.Name = "bReadDB";
            this.bReadDB.Size = new Size(120, 24);
            this.bReadDB.Text = "Прочитать БД";
            this.bReadDB.Click += new System.EventHandler(this.bReadDB_Click);
            SetRadio(this.rbLast, "rbLast", "Последняя запись", 270, 9, 130);
            SetRadio(this.rbAll, "rbAll", "Все записи", 400, 9, 100);
            this.tbStatus.DataBindings.Add(new Binding("Text", this.DBRecordBS, "StatusHex", true));
            this.tbStatus.Location = new Point(570, 7);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.ReadOnly = true;
            this.tbStatus.Size = new Size(150, 20);
            SetGrid(this.dgvDBRecs, "dgvDBRecs", this.DBRecordBS, new DataGridViewColumn[] {
                Column(new DataGridViewTextBoxColumn(), "index", "№", 50),
                Column(new DataGridViewTextBoxColumn(), "HeaderStr", "Дата, время", 130),
                Column(new DataGridViewTextBoxColumn(), "StatusHex", "Статус"),
                Column(new DataGridViewCheckBoxColumn(), "Cur1", "Вх1", 40),
                Column(new DataGridViewCheckBoxColumn(), "Cur2", "Вх2", 40),
                Column(new DataGridViewCheckBoxColumn(), "Cur3", "Вх3", 40),
                Column(new DataGridViewCheckBoxColumn(), "Cur4", "Вх4", 40),
                Column(new DataGridViewTextBoxColumn(), "Value1", "Счетчик 1"),
                Column(new DataGridViewTextBoxColumn(), "Value2", "Счетчик 2"),
                Column(new DataGridViewTextBoxColumn(), "Value3", "Счетчик 3"),
                Column(new DataGridViewTextBoxColumn(), "Value4", "Счетчик 4") });
            this.dgvDBRecs.AllowUserToAddRows = false;
            // 
            // GSMRegisrarConfig
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(920, 640);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.pTop);
            this.Name = "GSMRegisrarConfig";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Конфигурация GSM-регистратора";
            ((ISupportInitialize)(this.numRunInitVariant)).EndInit();
            this.splitFramesInit.Panel1.ResumeLayout(false);
            this.splitFramesInit.Panel2.ResumeLayout(false);
            this.splitFramesInit.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvFrameInit)).EndInit();
            ((ISupportInitialize)(this.dgvResponseInit)).EndInit();
            this.splitDispatch.Panel1.ResumeLayout(false);
            this.splitDispatch.Panel2.ResumeLayout(false);
            this.splitDispatch.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvConnect)).EndInit();
            ((ISupportInitialize)(this.dgvSend)).EndInit();
            ((ISupportInitialize)(this.dgvDisconnect)).EndInit();
            ((ISupportInitialize)(this.dgvBreak)).EndInit();
            ((ISupportInitialize)(this.dgvDispResponse)).EndInit();
            ((ISupportInitialize)(this.dgvDBRecs)).EndInit();
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.pDBTop.ResumeLayout(false);
            this.tpBreak.ResumeLayout(false);
            this.tpDisconnect.ResumeLayout(false);
            this.tpSend.ResumeLayout(false);
            this.tpConnect.ResumeLayout(false);
            this.tcDispatch.ResumeLayout(false);
            this.pDispTop.ResumeLayout(false);
            this.tcInitFrames.ResumeLayout(false);
            this.pInitTop.ResumeLayout(false);
            this.pInit.ResumeLayout(false);
            this.tpDB.ResumeLayout(false);
            this.tpDispatch.ResumeLayout(false);
            this.tpInit.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        static readonly object[] Speeds = { "300", "600", "1200", "2400", "4800", "9600", "19200", "28800", "57600", "115200" };
        static readonly object[] Formats = { "8N1", "8O1", "8E1", "8N2", "7N1", "7O1", "7E1", "7N2" };

        private static Label NewLabel(string text, int x, int y)
        {
            return new Label() { Text = text, Location = new Point(x, y), AutoSize = true };
        }

        private static void SetCombo(ComboBox c, string name, int x, int y, int width, object[] items)
        {
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Items.AddRange(items);
            c.Location = new Point(x, y);
            c.Name = name;
            c.Size = new Size(width, 21);
        }

        private static void SetCheck(CheckBox c, string name, string text, int x, int y, int width)
        {
            c.Location = new Point(x, y);
            c.Name = name;
            c.Size = new Size(width, 20);
            c.Text = text;
        }

        private static void SetRadio(RadioButton r, string name, string text, int x, int y, int width)
        {
            r.Location = new Point(x, y);
            r.Name = name;
            r.Size = new Size(width, 20);
            r.Text = text;
        }

        /// <summary>
        /// Grid with fixed columns; the columns are never generated from the data.
        /// </summary>
        private static void SetGrid(DataGridView g, string name, BindingSource source, DataGridViewColumn[] columns)
        {
            g.AutoGenerateColumns = false;
            g.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            g.Columns.AddRange(columns);
            if (source != null)
                g.DataSource = source;
            g.Dock = DockStyle.Fill;
            g.Name = name;
        }

        private static DataGridViewColumn Column(DataGridViewColumn c, string property, string header, int width = 70)
        {
            c.DataPropertyName = property;
            c.HeaderText = header;
            c.Name = property;
            c.Width = width;
            return c;
        }

        /// <summary>
        /// Columns of a frame list; the IC timeout column is number 6, as the form's constructor
        /// expects.
        /// </summary>
        private static DataGridViewColumn[] FrameColumns(DataGridViewComboBoxColumn icTimeout)
        {
            DataGridViewColumn query = Column(new DataGridViewTextBoxColumn(), "QueryString", "Запрос");
            query.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            return new DataGridViewColumn[] {
                Column(new DataGridViewTextBoxColumn(), "Number", "№", 40),
                Column(new DataGridViewTextBoxColumn(), "PowerOffPause", "Пауза выкл."),
                Column(new DataGridViewTextBoxColumn(), "PowerOnPause", "Пауза вкл."),
                Column(new DataGridViewTextBoxColumn(), "Timeout4Answer", "Ожидание ответа"),
                Column(new DataGridViewTextBoxColumn(), "AfterAnswerPause", "Пауза после ответа"),
                Column(new DataGridViewTextBoxColumn(), "RepeatCount", "Повторов"),
                Column(icTimeout, "ICTimeout", "Межсимв. таймаут", 80),
                Column(new DataGridViewCheckBoxColumn(), "UseEndLimiter", "Огранич.", 55),
                Column(new DataGridViewTextBoxColumn(), "EndLimiter", "Символ конца"),
                Column(new DataGridViewTextBoxColumn(), "ErrorFrame", "Переход при ошибке"),
                query };
        }

        private static DataGridViewColumn[] ResponseColumns()
        {
            DataGridViewColumn body = Column(new DataGridViewTextBoxColumn(), "BodyString", "Ответ");
            body.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            return new DataGridViewColumn[] { Column(new DataGridViewTextBoxColumn(), "SuccessFrame", "Переход при успехе", 120), body };
        }

        private BackgroundWorker backgroundStatus;
        private ToolTip toolTip;
        private BindingSource mainParamsBS;
        private BindingSource initModemBS;
        private BindingSource dispatchBS;
        private BindingSource frameBS;
        private BindingSource frameRespBS;
        private BindingSource connctBS;
        private BindingSource sendBS;
        private BindingSource disconnectBS;
        private BindingSource breakBS;
        private BindingSource connectRespBS;
        private BindingSource sendRespBS;
        private BindingSource disconnectRespBS;
        private BindingSource breakRespBS;
        private BindingSource DBRecordBS;
        private Panel pTop;
        private Button bReadDevice;
        private Button bWriteDevice;
        private Button bStatus;
        private Button bSetDateTime;
        private Button bSaveInitValues;
        private RadioButton rbLocal;
        private RadioButton rbRemote;
        private TextBox tbNet;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel lStatus;
        private ToolStripProgressBar progressBar;
        private TabControl tabControl;
        private TabPage tpMain;
        private TabPage tpInit;
        private TabPage tpDispatch;
        private TabPage tpDB;
        private GroupBox gbUart;
        private ComboBox uart1Speed;
        private ComboBox uart1Format;
        private ComboBox uart2Speed;
        private ComboBox uart2Format;
        private ComboBox modeOnStart;
        private GroupBox gbDB;
        private ComboBox DBKind;
        private TextBox tbDBAdress;
        private CheckBox cbSensors;
        private CheckBox cbSchet1;
        private CheckBox cbSchet2;
        private CheckBox cbSchet3;
        private CheckBox cbSchet4;
        private CheckBox cbYear;
        private CheckBox cbMonth;
        private CheckBox cbDay;
        private CheckBox cbHour;
        private CheckBox cbMin;
        private CheckBox cbSec;
        private GroupBox gbInputs;
        private CheckBox cbEnt1Front;
        private CheckBox cbEnt2Front;
        private CheckBox cbEnt3Front;
        private CheckBox cbEnt4Front;
        private CheckBox cbEnt1Down;
        private CheckBox cbEnt2Down;
        private CheckBox cbEnt3Down;
        private CheckBox cbEnt4Down;
        private GroupBox gbPeriods;
        private RadioButton rbPeriod;
        private RadioButton rbOnTable;
        private RadioButton rbStop;
        private Panel pParamsPeriods;
        private ComboBox cbPeriod;
        private CheckBox cbInitDisabled;
        private Panel pInit;
        private Panel pInitTop;
        private CheckBox cbInPause;
        private CheckBox cbInitOnStart;
        private CheckBox cbNoInitInActiv;
        private Label lITProblem;
        private CheckBox cbPeriodicInitOn;
        private Panel pInitPeriod;
        private RadioButton rbInitOnPeriod;
        private RadioButton rbInitOnTable;
        private ComboBox cbInitPeriod;
        private TextBox tbCyclesInits;
        private NumericUpDown numRunInitVariant;
        private TabControl tcInitFrames;
        private SplitContainer splitFramesInit;
        private DataGridView dgvFrameInit;
        private DataGridViewComboBoxColumn colICTimeout;
        private DataGridView dgvResponseInit;
        private Panel pDispTop;
        private CheckBox cbNoDispatch;
        private CheckBox chbInPause;
        private CheckBox chbOnError;
        private CheckBox chbOnNew;
        private CheckBox chbPadding;
        private CheckBox cbDispPeriodic;
        private Label lDTProblem;
        private Panel pDispPeriod;
        private RadioButton rbDispPeriod;
        private RadioButton rbDispTable;
        private ComboBox cbDispPeriod;
        private ComboBox cbVariantsIndex;
        private ComboBox cbStopDispatch;
        private SplitContainer splitDispatch;
        private TabControl tcDispatch;
        private TabPage tpConnect;
        private TabPage tpSend;
        private TabPage tpDisconnect;
        private TabPage tpBreak;
        private DataGridView dgvConnect;
        private DataGridView dgvSend;
        private DataGridView dgvDisconnect;
        private DataGridView dgvBreak;
        private DataGridView dgvDispResponse;
        private Panel pDBTop;
        private Button bCurIndex;
        private Button bReadDB;
        private RadioButton rbLast;
        private RadioButton rbAll;
        private TextBox tbStatus;
        private DataGridView dgvDBRecs;
    }
}

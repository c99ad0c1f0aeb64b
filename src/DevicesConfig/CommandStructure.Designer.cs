namespace DevicesConfig
{
  partial class CommandStructure
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandStructure));
      this.TabControl = new System.Windows.Forms.TabControl();
      this.tpStruct = new System.Windows.Forms.TabPage();
      this.panelBin2 = new System.Windows.Forms.Panel();
      this.tbSubComm = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.rtbCommAnswerBin2 = new System.Windows.Forms.RichTextBox();
      this.cmStruct = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mDest = new System.Windows.Forms.ToolStripMenuItem();
      this.mSource = new System.Windows.Forms.ToolStripMenuItem();
      this.mCode = new System.Windows.Forms.ToolStripMenuItem();
      this.mAdress = new System.Windows.Forms.ToolStripMenuItem();
      this.mLen = new System.Windows.Forms.ToolStripMenuItem();
      this.mPacketLen = new System.Windows.Forms.ToolStripMenuItem();
      this.mPacketID = new System.Windows.Forms.ToolStripMenuItem();
      this.mData = new System.Windows.Forms.ToolStripMenuItem();
      this.mPass = new System.Windows.Forms.ToolStripMenuItem();
      this.mNewPass = new System.Windows.Forms.ToolStripMenuItem();
      this.mRoute = new System.Windows.Forms.ToolStripMenuItem();
      this.mRouteLen = new System.Windows.Forms.ToolStripMenuItem();
      this.mTransLen = new System.Windows.Forms.ToolStripMenuItem();
      this.mInputInt = new System.Windows.Forms.ToolStripMenuItem();
      this.mCS = new System.Windows.Forms.ToolStripMenuItem();
      this.mCS_inv = new System.Windows.Forms.ToolStripMenuItem();
      this.mCRC0 = new System.Windows.Forms.ToolStripMenuItem();
      this.mCRC = new System.Windows.Forms.ToolStripMenuItem();
      this.mCRC8 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.mLoader = new System.Windows.Forms.ToolStripMenuItem();
      this.mBin2Loader = new System.Windows.Forms.ToolStripMenuItem();
      this.mLoaderEU = new System.Windows.Forms.ToolStripMenuItem();
      this.mLoaderTLT = new System.Windows.Forms.ToolStripMenuItem();
      this.mBinLoader = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
      this.mRemoteLoader = new System.Windows.Forms.ToolStripMenuItem();
      this.mSignal = new System.Windows.Forms.ToolStripMenuItem();
      this.mSensorKey = new System.Windows.Forms.ToolStripMenuItem();
      this.mRouteRMA = new System.Windows.Forms.ToolStripMenuItem();
      this.mRouteView = new System.Windows.Forms.ToolStripMenuItem();
      this.mNetPLC = new System.Windows.Forms.ToolStripMenuItem();
      this.mPause = new System.Windows.Forms.ToolStripMenuItem();
      this.mRepeat = new System.Windows.Forms.ToolStripMenuItem();
      this.mConfirm = new System.Windows.Forms.ToolStripMenuItem();
      this.cbDataInAnsw = new System.Windows.Forms.CheckBox();
      this.cbDataInReq = new System.Windows.Forms.CheckBox();
      this.panelStruture = new System.Windows.Forms.Panel();
      this.tbDataStructSend = new System.Windows.Forms.RichTextBox();
      this.tbDataStructReceive = new System.Windows.Forms.RichTextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.cbReadOnly = new System.Windows.Forms.CheckBox();
      this.tbCodeSource = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.tbName = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.tpErrors = new System.Windows.Forms.TabPage();
      this.gErrors = new System.Windows.Forms.DataGridView();
      this.Code = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.label10 = new System.Windows.Forms.Label();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.Cancel = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.Save = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.label6 = new System.Windows.Forms.Label();
      this.cbCommRead = new System.Windows.Forms.ComboBox();
      this.TabControl.SuspendLayout();
      this.tpStruct.SuspendLayout();
      this.panelBin2.SuspendLayout();
      this.cmStruct.SuspendLayout();
      this.panelStruture.SuspendLayout();
      this.tpErrors.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gErrors)).BeginInit();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // TabControl
      // 
      this.TabControl.Controls.Add(this.tpStruct);
      this.TabControl.Controls.Add(this.tpErrors);
      this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TabControl.HotTrack = true;
      this.TabControl.Location = new System.Drawing.Point(0, 0);
      this.TabControl.Name = "TabControl";
      this.TabControl.SelectedIndex = 0;
      this.TabControl.Size = new System.Drawing.Size(464, 243);
      this.TabControl.TabIndex = 0;
      // 
      // tpStruct
      // 
      this.tpStruct.Controls.Add(this.cbCommRead);
      this.tpStruct.Controls.Add(this.label6);
      this.tpStruct.Controls.Add(this.panelBin2);
      this.tpStruct.Controls.Add(this.panelStruture);
      this.tpStruct.Controls.Add(this.cbReadOnly);
      this.tpStruct.Controls.Add(this.tbCodeSource);
      this.tpStruct.Controls.Add(this.label4);
      this.tpStruct.Controls.Add(this.tbName);
      this.tpStruct.Controls.Add(this.label2);
      this.tpStruct.Location = new System.Drawing.Point(4, 22);
      this.tpStruct.Name = "tpStruct";
      this.tpStruct.Padding = new System.Windows.Forms.Padding(3);
      this.tpStruct.Size = new System.Drawing.Size(456, 217);
      this.tpStruct.TabIndex = 0;
      this.tpStruct.Text = "Структура";
      this.tpStruct.UseVisualStyleBackColor = true;
      // 
      // panelBin2
      // 
      this.panelBin2.Controls.Add(this.tbSubComm);
      this.panelBin2.Controls.Add(this.label5);
      this.panelBin2.Controls.Add(this.rtbCommAnswerBin2);
      this.panelBin2.Controls.Add(this.cbDataInAnsw);
      this.panelBin2.Controls.Add(this.cbDataInReq);
      this.panelBin2.Location = new System.Drawing.Point(136, 28);
      this.panelBin2.Name = "panelBin2";
      this.panelBin2.Size = new System.Drawing.Size(312, 74);
      this.panelBin2.TabIndex = 22;
      this.panelBin2.Visible = false;
      // 
      // tbSubComm
      // 
      this.tbSubComm.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.tbSubComm.Location = new System.Drawing.Point(6, 21);
      this.tbSubComm.MaxLength = 4;
      this.tbSubComm.Name = "tbSubComm";
      this.tbSubComm.Size = new System.Drawing.Size(90, 20);
      this.tbSubComm.TabIndex = 9;
      this.tbSubComm.WordWrap = false;
      this.tbSubComm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSubComm_KeyPress);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(3, 6);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(71, 13);
      this.label5.TabIndex = 8;
      this.label5.Text = "Подкоманда";
      // 
      // rtbCommAnswerBin2
      // 
      this.rtbCommAnswerBin2.ContextMenuStrip = this.cmStruct;
      this.rtbCommAnswerBin2.Location = new System.Drawing.Point(6, 46);
      this.rtbCommAnswerBin2.Multiline = false;
      this.rtbCommAnswerBin2.Name = "rtbCommAnswerBin2";
      this.rtbCommAnswerBin2.Size = new System.Drawing.Size(302, 20);
      this.rtbCommAnswerBin2.TabIndex = 2;
      this.rtbCommAnswerBin2.Text = "";
      this.rtbCommAnswerBin2.WordWrap = false;
      // 
      // cmStruct
      // 
      this.cmStruct.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mDest,
            this.mSource,
            this.mCode,
            this.mAdress,
            this.mLen,
            this.mPacketLen,
            this.mPacketID,
            this.mData,
            this.mPass,
            this.mNewPass,
            this.mRoute,
            this.mRouteLen,
            this.mTransLen,
            this.mInputInt,
            this.mCS,
            this.mCS_inv,
            this.mCRC0,
            this.mCRC,
            this.mCRC8,
            this.toolStripSeparator3,
            this.mLoader,
            this.mBin2Loader,
            this.mLoaderEU,
            this.mLoaderTLT,
            this.mBinLoader,
            this.mRemoteLoader,
            this.mSignal,
            this.mSensorKey,
            this.mRouteRMA,
            this.mRouteView,
            this.mNetPLC,
            this.mPause,
            this.mRepeat,
            this.mConfirm});
      this.cmStruct.Name = "cmStruct";
      this.cmStruct.ShowImageMargin = false;
      this.cmStruct.Size = new System.Drawing.Size(209, 736);
      this.cmStruct.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.cmStruct_Closed);
      this.cmStruct.Opening += new System.ComponentModel.CancelEventHandler(this.cmStruct_Opening);
      this.cmStruct.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmStruct_ItemClicked);
      // 
      // mDest
      // 
      this.mDest.Name = "mDest";
      this.mDest.Size = new System.Drawing.Size(208, 22);
      this.mDest.Tag = "[DD]";
      this.mDest.Text = "Приемник";
      // 
      // mSource
      // 
      this.mSource.Name = "mSource";
      this.mSource.Size = new System.Drawing.Size(208, 22);
      this.mSource.Tag = "[SS]";
      this.mSource.Text = "Источник";
      // 
      // mCode
      // 
      this.mCode.Name = "mCode";
      this.mCode.Size = new System.Drawing.Size(208, 22);
      this.mCode.Tag = "[Code]";
      this.mCode.Text = "Код команды";
      // 
      // mAdress
      // 
      this.mAdress.Name = "mAdress";
      this.mAdress.Size = new System.Drawing.Size(208, 22);
      this.mAdress.Tag = "[Adress]";
      this.mAdress.Text = "Адрес";
      // 
      // mLen
      // 
      this.mLen.Name = "mLen";
      this.mLen.Size = new System.Drawing.Size(208, 22);
      this.mLen.Tag = "[Len]";
      this.mLen.Text = "Длина данных";
      // 
      // mPacketLen
      // 
      this.mPacketLen.Name = "mPacketLen";
      this.mPacketLen.Size = new System.Drawing.Size(208, 22);
      this.mPacketLen.Tag = "[PacketLen]";
      this.mPacketLen.Text = "Длина пакета";
      // 
      // mPacketID
      // 
      this.mPacketID.Name = "mPacketID";
      this.mPacketID.Size = new System.Drawing.Size(208, 22);
      this.mPacketID.Tag = "[PacketID]";
      this.mPacketID.Text = "ID пакета";
      // 
      // mData
      // 
      this.mData.Name = "mData";
      this.mData.Size = new System.Drawing.Size(208, 22);
      this.mData.Tag = "[Data]";
      this.mData.Text = "Данные";
      // 
      // mPass
      // 
      this.mPass.Name = "mPass";
      this.mPass.Size = new System.Drawing.Size(208, 22);
      this.mPass.Tag = "[Pass]";
      this.mPass.Text = "Пароль";
      // 
      // mNewPass
      // 
      this.mNewPass.Name = "mNewPass";
      this.mNewPass.Size = new System.Drawing.Size(208, 22);
      this.mNewPass.Tag = "[NewPass]";
      this.mNewPass.Text = "Новый пароль";
      // 
      // mRoute
      // 
      this.mRoute.Name = "mRoute";
      this.mRoute.Size = new System.Drawing.Size(208, 22);
      this.mRoute.Tag = "[Route]";
      this.mRoute.Text = "Маршрут";
      // 
      // mRouteLen
      // 
      this.mRouteLen.Name = "mRouteLen";
      this.mRouteLen.Size = new System.Drawing.Size(208, 22);
      this.mRouteLen.Tag = "[RouteLen]";
      this.mRouteLen.Text = "Длина маршрута";
      // 
      // mTransLen
      // 
      this.mTransLen.Name = "mTransLen";
      this.mTransLen.Size = new System.Drawing.Size(208, 22);
      this.mTransLen.Tag = "[TransLen]";
      this.mTransLen.Text = "Число ретрансляторов";
      // 
      // mInputInt
      // 
      this.mInputInt.Name = "mInputInt";
      this.mInputInt.Size = new System.Drawing.Size(208, 22);
      this.mInputInt.Tag = "[InputInt:1]";
      this.mInputInt.Text = "Ввод числа";
      // 
      // mCS
      // 
      this.mCS.Name = "mCS";
      this.mCS.Size = new System.Drawing.Size(208, 22);
      this.mCS.Tag = "[CS]";
      this.mCS.Text = "CS";
      // 
      // mCS_inv
      // 
      this.mCS_inv.Name = "mCS_inv";
      this.mCS_inv.Size = new System.Drawing.Size(208, 22);
      this.mCS_inv.Tag = "[~CS]";
      this.mCS_inv.Text = "~CS";
      // 
      // mCRC0
      // 
      this.mCRC0.Name = "mCRC0";
      this.mCRC0.Size = new System.Drawing.Size(208, 22);
      this.mCRC0.Tag = "[CRC0]";
      this.mCRC0.Text = "CRC0";
      // 
      // mCRC
      // 
      this.mCRC.Name = "mCRC";
      this.mCRC.Size = new System.Drawing.Size(208, 22);
      this.mCRC.Tag = "[CRC]";
      this.mCRC.Text = "CRC";
      // 
      // mCRC8
      // 
      this.mCRC8.Name = "mCRC8";
      this.mCRC8.Size = new System.Drawing.Size(208, 22);
      this.mCRC8.Tag = "[CRC8]";
      this.mCRC8.Text = "CRC8";
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(205, 6);
      // 
      // mLoader
      // 
      this.mLoader.Name = "mLoader";
      this.mLoader.Size = new System.Drawing.Size(208, 22);
      this.mLoader.Tag = "[Loader]";
      this.mLoader.Text = "Переход в лоадер";
      // 
      // mBin2Loader
      // 
      this.mBin2Loader.Name = "mBin2Loader";
      this.mBin2Loader.Size = new System.Drawing.Size(208, 22);
      this.mBin2Loader.Tag = "[Bin2Loader]";
      this.mBin2Loader.Text = "Переход в bin2 лоадер";
      // 
      // mLoaderEU
      // 
      this.mLoaderEU.Name = "mLoaderEU";
      this.mLoaderEU.Size = new System.Drawing.Size(208, 22);
      this.mLoaderEU.Tag = "[LoaderEU]";
      this.mLoaderEU.Text = "Переход в лоадер EU";
      // 
      // mLoaderTLT
      // 
      this.mLoaderTLT.Name = "mLoaderTLT";
      this.mLoaderTLT.Size = new System.Drawing.Size(208, 22);
      this.mLoaderTLT.Tag = "[LoaderTLT]";
      this.mLoaderTLT.Text = "Переход в лоадер TLT";
      // 
      // mBinLoader
      // 
      this.mBinLoader.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
      this.mBinLoader.Name = "mBinLoader";
      this.mBinLoader.Size = new System.Drawing.Size(208, 22);
      this.mBinLoader.Text = "Переход в прошивку памяти";
      // 
      // toolStripMenuItem4
      // 
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      this.toolStripMenuItem4.Size = new System.Drawing.Size(242, 22);
      this.toolStripMenuItem4.Tag = "[BinLoader]";
      this.toolStripMenuItem4.Text = "Вызов формы записи";
      this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
      // 
      // toolStripMenuItem5
      // 
      this.toolStripMenuItem5.Name = "toolStripMenuItem5";
      this.toolStripMenuItem5.Size = new System.Drawing.Size(242, 22);
      this.toolStripMenuItem5.Tag = "[BinLoaderRead]";
      this.toolStripMenuItem5.Text = "Вызов формы чтения";
      this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(242, 22);
      this.toolStripMenuItem1.Tag = "[Index]";
      this.toolStripMenuItem1.Text = "Индекс (номер зап-ого блока)";
      this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new System.Drawing.Size(242, 22);
      this.toolStripMenuItem2.Tag = "[BlockLen]";
      this.toolStripMenuItem2.Text = "Длина блока данных";
      this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new System.Drawing.Size(242, 22);
      this.toolStripMenuItem3.Tag = "[MemAdr]";
      this.toolStripMenuItem3.Text = "Адрес памяти";
      this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
      // 
      // mRemoteLoader
      // 
      this.mRemoteLoader.Name = "mRemoteLoader";
      this.mRemoteLoader.Size = new System.Drawing.Size(208, 22);
      this.mRemoteLoader.Tag = "[RemoteLoaderTLT]";
      this.mRemoteLoader.Text = "Удаленная прошивка";
      // 
      // mSignal
      // 
      this.mSignal.Name = "mSignal";
      this.mSignal.Size = new System.Drawing.Size(208, 22);
      this.mSignal.Tag = "[Signal]";
      this.mSignal.Text = "Контроль уровня сигнала";
      // 
      // mSensorKey
      // 
      this.mSensorKey.Name = "mSensorKey";
      this.mSensorKey.Size = new System.Drawing.Size(208, 22);
      this.mSensorKey.Tag = "[SensorKey]";
      this.mSensorKey.Text = "Конфигурирование ключей";
      // 
      // mRouteRMA
      // 
      this.mRouteRMA.Name = "mRouteRMA";
      this.mRouteRMA.Size = new System.Drawing.Size(208, 22);
      this.mRouteRMA.Tag = "[RouteRMA]";
      this.mRouteRMA.Text = "RMA-маршрут";
      // 
      // mRouteView
      // 
      this.mRouteView.Name = "mRouteView";
      this.mRouteView.Size = new System.Drawing.Size(208, 22);
      this.mRouteView.Tag = "[RouteView]";
      this.mRouteView.Text = "Редактирование маршрута";
      // 
      // mNetPLC
      // 
      this.mNetPLC.Name = "mNetPLC";
      this.mNetPLC.Size = new System.Drawing.Size(208, 22);
      this.mNetPLC.Tag = "[NetPLC]";
      this.mNetPLC.Text = "Сеть PLC";
      // 
      // mPause
      // 
      this.mPause.Name = "mPause";
      this.mPause.Size = new System.Drawing.Size(208, 22);
      this.mPause.Tag = "[Pause:]";
      this.mPause.Text = "Пауза";
      // 
      // mRepeat
      // 
      this.mRepeat.Name = "mRepeat";
      this.mRepeat.Size = new System.Drawing.Size(208, 22);
      this.mRepeat.Tag = "[Repeat]";
      this.mRepeat.Text = "Повторение команды";
      // 
      // mConfirm
      // 
      this.mConfirm.Name = "mConfirm";
      this.mConfirm.Size = new System.Drawing.Size(208, 22);
      this.mConfirm.Tag = "[Confirm]";
      this.mConfirm.Text = "Запрос подтверждения";
      // 
      // cbDataInAnsw
      // 
      this.cbDataInAnsw.AutoSize = true;
      this.cbDataInAnsw.Location = new System.Drawing.Point(137, 24);
      this.cbDataInAnsw.Name = "cbDataInAnsw";
      this.cbDataInAnsw.Size = new System.Drawing.Size(163, 17);
      this.cbDataInAnsw.TabIndex = 1;
      this.cbDataInAnsw.Text = "Есть блок данных в ответе";
      this.cbDataInAnsw.UseVisualStyleBackColor = true;
      // 
      // cbDataInReq
      // 
      this.cbDataInReq.AutoSize = true;
      this.cbDataInReq.Location = new System.Drawing.Point(137, 2);
      this.cbDataInReq.Name = "cbDataInReq";
      this.cbDataInReq.Size = new System.Drawing.Size(171, 17);
      this.cbDataInReq.TabIndex = 0;
      this.cbDataInReq.Text = "Есть блок данных в запросе";
      this.cbDataInReq.UseVisualStyleBackColor = true;
      // 
      // panelStruture
      // 
      this.panelStruture.Controls.Add(this.tbDataStructSend);
      this.panelStruture.Controls.Add(this.tbDataStructReceive);
      this.panelStruture.Controls.Add(this.label1);
      this.panelStruture.Controls.Add(this.label3);
      this.panelStruture.Location = new System.Drawing.Point(0, 104);
      this.panelStruture.Name = "panelStruture";
      this.panelStruture.Size = new System.Drawing.Size(456, 113);
      this.panelStruture.TabIndex = 21;
      // 
      // tbDataStructSend
      // 
      this.tbDataStructSend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDataStructSend.ContextMenuStrip = this.cmStruct;
      this.tbDataStructSend.DetectUrls = false;
      this.tbDataStructSend.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.tbDataStructSend.Location = new System.Drawing.Point(5, 26);
      this.tbDataStructSend.MaxLength = 255;
      this.tbDataStructSend.Multiline = false;
      this.tbDataStructSend.Name = "tbDataStructSend";
      this.tbDataStructSend.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      this.tbDataStructSend.Size = new System.Drawing.Size(444, 25);
      this.tbDataStructSend.TabIndex = 17;
      this.tbDataStructSend.Text = "";
      this.tbDataStructSend.WordWrap = false;
      this.tbDataStructSend.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDataStruct_KeyPress);
      // 
      // tbDataStructReceive
      // 
      this.tbDataStructReceive.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbDataStructReceive.ContextMenuStrip = this.cmStruct;
      this.tbDataStructReceive.DetectUrls = false;
      this.tbDataStructReceive.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.tbDataStructReceive.Location = new System.Drawing.Point(6, 78);
      this.tbDataStructReceive.MaxLength = 255;
      this.tbDataStructReceive.Multiline = false;
      this.tbDataStructReceive.Name = "tbDataStructReceive";
      this.tbDataStructReceive.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      this.tbDataStructReceive.Size = new System.Drawing.Size(444, 25);
      this.tbDataStructReceive.TabIndex = 19;
      this.tbDataStructReceive.Text = "";
      this.tbDataStructReceive.WordWrap = false;
      this.tbDataStructReceive.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDataStruct_KeyPress);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(2, 10);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(157, 13);
      this.label1.TabIndex = 16;
      this.label1.Text = "Структура команды передачи";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(3, 62);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(148, 13);
      this.label3.TabIndex = 18;
      this.label3.Text = "Структура команды приёма";
      // 
      // cbReadOnly
      // 
      this.cbReadOnly.AutoSize = true;
      this.cbReadOnly.Location = new System.Drawing.Point(6, 47);
      this.cbReadOnly.Name = "cbReadOnly";
      this.cbReadOnly.Size = new System.Drawing.Size(121, 17);
      this.cbReadOnly.TabIndex = 20;
      this.cbReadOnly.Text = "Только для чтения";
      this.cbReadOnly.UseVisualStyleBackColor = true;
      // 
      // tbCodeSource
      // 
      this.tbCodeSource.Location = new System.Drawing.Point(102, 27);
      this.tbCodeSource.MaxLength = 2;
      this.tbCodeSource.Name = "tbCodeSource";
      this.tbCodeSource.Size = new System.Drawing.Size(25, 20);
      this.tbCodeSource.TabIndex = 8;
      this.tbCodeSource.WordWrap = false;
      this.tbCodeSource.TextChanged += new System.EventHandler(this.tbCodeSource_TextChanged);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(3, 30);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(26, 13);
      this.label4.TabIndex = 7;
      this.label4.Text = "Код";
      // 
      // tbName
      // 
      this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbName.Location = new System.Drawing.Point(136, 4);
      this.tbName.MaxLength = 250;
      this.tbName.Name = "tbName";
      this.tbName.Size = new System.Drawing.Size(312, 20);
      this.tbName.TabIndex = 5;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(3, 7);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(132, 13);
      this.label2.TabIndex = 3;
      this.label2.Text = "Наименование команды";
      // 
      // tpErrors
      // 
      this.tpErrors.Controls.Add(this.gErrors);
      this.tpErrors.Controls.Add(this.label10);
      this.tpErrors.Location = new System.Drawing.Point(4, 22);
      this.tpErrors.Name = "tpErrors";
      this.tpErrors.Padding = new System.Windows.Forms.Padding(3);
      this.tpErrors.Size = new System.Drawing.Size(456, 217);
      this.tpErrors.TabIndex = 1;
      this.tpErrors.Text = "Ошибки";
      this.tpErrors.UseVisualStyleBackColor = true;
      // 
      // gErrors
      // 
      this.gErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.gErrors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Code,
            this.Error});
      this.gErrors.Location = new System.Drawing.Point(6, 25);
      this.gErrors.Name = "gErrors";
      this.gErrors.Size = new System.Drawing.Size(444, 186);
      this.gErrors.TabIndex = 20;
      this.gErrors.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gErrors_CellEndEdit);
      // 
      // Code
      // 
      this.Code.HeaderText = "Код";
      this.Code.MaxInputLength = 2;
      this.Code.MinimumWidth = 40;
      this.Code.Name = "Code";
      this.Code.Width = 40;
      // 
      // Error
      // 
      this.Error.HeaderText = "Ошибка";
      this.Error.MaxInputLength = 250;
      this.Error.MinimumWidth = 100;
      this.Error.Name = "Error";
      this.Error.Width = 340;
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new System.Drawing.Point(3, 9);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(85, 13);
      this.label10.TabIndex = 16;
      this.label10.Text = "Список ошибок";
      // 
      // toolStrip1
      // 
      this.toolStrip1.AutoSize = false;
      this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Cancel,
            this.toolStripSeparator1,
            this.Save,
            this.toolStripSeparator2});
      this.toolStrip1.Location = new System.Drawing.Point(0, 243);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(464, 25);
      this.toolStrip1.Stretch = true;
      this.toolStrip1.TabIndex = 1;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // Cancel
      // 
      this.Cancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.Cancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.Cancel.Image = ((System.Drawing.Image)(resources.GetObject("Cancel.Image")));
      this.Cancel.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.Cancel.Name = "Cancel";
      this.Cancel.Size = new System.Drawing.Size(65, 22);
      this.Cancel.Text = "Отменить";
      this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // Save
      // 
      this.Save.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.Save.Image = ((System.Drawing.Image)(resources.GetObject("Save.Image")));
      this.Save.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.Save.Name = "Save";
      this.Save.Size = new System.Drawing.Size(74, 22);
      this.Save.Text = "Применить";
      this.Save.Click += new System.EventHandler(this.Save_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(3, 65);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(104, 13);
      this.label6.TabIndex = 23;
      this.label6.Text = "Ком. предв. чтения";
      // 
      // cbCommRead
      // 
      this.cbCommRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbCommRead.FormattingEnabled = true;
      this.cbCommRead.Location = new System.Drawing.Point(6, 81);
      this.cbCommRead.Name = "cbCommRead";
      this.cbCommRead.Size = new System.Drawing.Size(121, 21);
      this.cbCommRead.TabIndex = 24;
      // 
      // CommandStructure
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(464, 268);
      this.Controls.Add(this.TabControl);
      this.Controls.Add(this.toolStrip1);
      this.MaximizeBox = false;
      this.Name = "CommandStructure";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Структура команды";
      this.Load += new System.EventHandler(this.CommandStructure_Load);
      this.TabControl.ResumeLayout(false);
      this.tpStruct.ResumeLayout(false);
      this.tpStruct.PerformLayout();
      this.panelBin2.ResumeLayout(false);
      this.panelBin2.PerformLayout();
      this.cmStruct.ResumeLayout(false);
      this.panelStruture.ResumeLayout(false);
      this.panelStruture.PerformLayout();
      this.tpErrors.ResumeLayout(false);
      this.tpErrors.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gErrors)).EndInit();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.TabControl TabControl;
    private System.Windows.Forms.TabPage tpStruct;
    private System.Windows.Forms.TabPage tpErrors;
    private System.Windows.Forms.TextBox tbCodeSource;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton Cancel;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton Save;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.TextBox tbName;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.RichTextBox tbDataStructSend;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.RichTextBox tbDataStructReceive;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ContextMenuStrip cmStruct;
    private System.Windows.Forms.ToolStripMenuItem mDest;
    private System.Windows.Forms.ToolStripMenuItem mSource;
    private System.Windows.Forms.ToolStripMenuItem mCode;
    private System.Windows.Forms.ToolStripMenuItem mLen;
    private System.Windows.Forms.ToolStripMenuItem mData;
    private System.Windows.Forms.ToolStripMenuItem mCS;
    private System.Windows.Forms.ToolStripMenuItem mCRC;
    private System.Windows.Forms.ToolStripMenuItem mPass;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem mPause;
    private System.Windows.Forms.ToolStripMenuItem mRepeat;
    private System.Windows.Forms.ToolStripMenuItem mSignal;
    private System.Windows.Forms.ToolStripMenuItem mLoaderEU;
    private System.Windows.Forms.ToolStripMenuItem mLoader;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.DataGridView gErrors;
    private System.Windows.Forms.DataGridViewTextBoxColumn Code;
    private System.Windows.Forms.DataGridViewTextBoxColumn Error;
    private System.Windows.Forms.ToolStripMenuItem mRoute;
    private System.Windows.Forms.ToolStripMenuItem mCS_inv;
    private System.Windows.Forms.ToolStripMenuItem mCRC0;
    private System.Windows.Forms.ToolStripMenuItem mRouteLen;
    private System.Windows.Forms.ToolStripMenuItem mNewPass;
    private System.Windows.Forms.ToolStripMenuItem mTransLen;
    private System.Windows.Forms.ToolStripMenuItem mInputInt;
    private System.Windows.Forms.ToolStripMenuItem mSensorKey;
    private System.Windows.Forms.ToolStripMenuItem mRouteRMA;
    private System.Windows.Forms.ToolStripMenuItem mLoaderTLT;
    private System.Windows.Forms.ToolStripMenuItem mCRC8;
    private System.Windows.Forms.CheckBox cbReadOnly;
    private System.Windows.Forms.ToolStripMenuItem mRouteView;
    private System.Windows.Forms.ToolStripMenuItem mConfirm;
    private System.Windows.Forms.ToolStripMenuItem mNetPLC;
    private System.Windows.Forms.ToolStripMenuItem mRemoteLoader;
    private System.Windows.Forms.ToolStripMenuItem mAdress;
    private System.Windows.Forms.ToolStripMenuItem mPacketID;
    private System.Windows.Forms.ToolStripMenuItem mPacketLen;
    private System.Windows.Forms.ToolStripMenuItem mBinLoader;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
    private System.Windows.Forms.Panel panelStruture;
    private System.Windows.Forms.Panel panelBin2;
    private System.Windows.Forms.CheckBox cbDataInAnsw;
    private System.Windows.Forms.CheckBox cbDataInReq;
    private System.Windows.Forms.RichTextBox rtbCommAnswerBin2;
    private System.Windows.Forms.TextBox tbSubComm;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.ToolStripMenuItem mBin2Loader;
    private System.Windows.Forms.ComboBox cbCommRead;
    private System.Windows.Forms.Label label6;
  }
}

using System.Windows.Forms;

namespace DevicesConfig
{
    public partial class MainForm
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

        private ToolStripContainer toolStripContainer1;
        private ToolStrip toolStripAction;
        private ToolStripLabel lConnName;
        private ToolStripLabel lSpeed;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripLabel sbAutoDisconnect;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripLabel lComPortStatus;
        private ToolStripLabel tlModem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripLabel lProtocolType;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripLabel lPassEnabled;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripLabel toolStripLabel2;
        private ToolStripLabel tlNumber;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel Status;
        private ToolStripProgressBar progressBar;
        private SplitContainer splitCommands;
        private TabControl tcExecute;
        private TabPage tpCommands;
        private TreeView tvCommands;
        private Panel pRepExec;
        private NumericUpDown RepDelay;
        private CheckBox cbRepeatExec;
        private TabPage tpQueues;
        private TableLayoutPanel lpQueue;
        private ListView lvQueueComms;
        private ColumnHeader columnHeader;
        private ImageList ilExecStatus;
        private ComboBox cbQueues;
        private ToolStrip tsComExec;
        private ToolStripLabel toolStripLabel1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton bCommandExecute;
        private ToolStripButton bStopExecute;
        private ToolStripButton bReadVersion;
        private ToolStripComboBox cbVersion;
        private DevicesConfig.ParametersDataGridView ParametersGrid;
        private DataGridViewTextBoxColumn ParName;
        private DataGridViewTextBoxColumn ParValue;
        private DataGridViewTextBoxColumn Value;
        private DataGridViewTextBoxColumn cHex;
        private ToolStrip tsParams;
        private ToolStripLabel toolStripLabel3;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton bFillDefaultEprom;
        private ToolStripSeparator sepTime1;
        private ToolStripLabel lTimeZone;
        internal ToolStripComboBox cbTimeZone;
        private ToolStripSeparator sepTime2;
        private ToolStripLabel lTime2;
        internal ToolStripComboBox cbUseSysTime;
        private Panel pTop;
        private Panel panelDevaddr;
        private NumericUpDown numPort;
        private Label label5;
        private TextBox tbDevAddr;
        private Label label4;
        private ComboBox cbTransitType;
        private Button bBreakConn;
        private Button bDial;
        private Button bFind;
        private GroupBox gbDD;
        private Button button2;
        private Button button1;
        private TextBox lDDreceive;
        private TextBox tbDDsend;
        private CheckBox cbDDinHex;
        private Label label3;
        private Label label2;
        private ComboBox DeviceType;
        private Label label1;
        internal CheckBox UseTransit;
        private Label lRouteStatus;
        private CheckBox UseRoute;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer2;
        private Microsoft.VisualBasic.PowerPacks.OvalShape osSwitch;
        private MenuStrip menuMain;
        private ToolStripMenuItem mFile;
        private ToolStripMenuItem mLoadEprom;
        private ToolStripMenuItem mSaveEprom;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem mExit;
        private ToolStripMenuItem mService;
        private ToolStripMenuItem mConnectRarams;
        private ToolStripMenuItem mDevicePassword;
        private ToolStripMenuItem mExtendMode;
        internal ToolStripMenuItem mMonitor;
        private ToolStripMenuItem mCompressBIN;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem mTransRegistrar;
        private ToolStripMenuItem mTransSmartOn;
        private ToolStripMenuItem mTransLora;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem mRouteEdit;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem mCommandsConfig;
        private ToolStripMenuItem mRoutesConfig;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem gprs_config;
        private ToolStripMenuItem rash_config;
        private ToolStripMenuItem bGSMRegistrar;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem mGsmAsuno;
        private ToolStripMenuItem mHelp;
        private ToolStripMenuItem mHelpFile;
        private ToolStripMenuItem mUpdate;
        private ToolStripMenuItem mAbout;
        private ToolStripMenuItem mExpert;
        internal System.IO.Ports.SerialPort COMPort;
        private Timer MyTimer;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private ContextMenuStrip ctxPortName;
        private ImageList SwitchAutoDisconnect;
        private Padding Margin;
    }
}

/*
 * A Windows Forms window that logs exchanged bytes as timestamped hex text and lets the user type
 * and send a command by hand. AddRequest writes a blue "Запрос" or red "Ответ" header and then the
 * hex bytes into the read-only view, and its flags let one message be written as a header followed
 * by several chunks. The command box takes hex only, unless ASCII is the chosen protocol. Sending
 * goes through MainForm.WritingComm, and MainForm.ReadingAnswer runs only when the write succeeds.
 * The window's bounds are shared through MainForm.FormsPositions[1], saved on every move or resize
 * and restored on load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace DevicesConfig
{
    public partial class Monitor : Form
    {
        /// <summary>
        /// Used only on close, to clear the main form's menu check for this window.
        /// </summary>
        MainForm mainForm;

        public Monitor(MainForm mForm)
        {
            InitializeComponent();
            mainForm = mForm;

            cbProtokol.Items.Add(ProtokolType.BIN);
            cbProtokol.Items.Add(ProtokolType.ПКУ);
            cbProtokol.Items.Add(ProtokolType.ASCII);
            // Items are BIN, ПКУ, ASCII in that order, so index 0 starts on BIN.
            cbProtokol.SelectedIndex = 0;
        }

        /// <summary>
        /// Flag trace: a plain call writes header, bytes and a blank line. begin writes only the
        /// header and returns. adding alone appends bytes with no newline. ending appends bytes and
        /// then "\n\n" with no header, since both header conditions are false.
        /// </summary>
        public void AddRequest(byte[] Data, bool IsRecept, bool adding = false, bool begin = false, bool ending = false)
        {
            DateTime now = DateTime.Now;
            // The empty-data check applies only when neither begin nor ending is set, so those
            // calls pass it even with no data.
            if (!begin && !ending)
            {
                if (Data == null || Data.Length == 0) //ошибка
                {
                    return;
                }
            }
            adding = adding || begin || ending;
            // Moving the caret to the end makes SelectionColor apply to the header text appended
            // next.
            tbView.SelectionStart = tbView.TextLength;
            // Запрос или ответ
            string RequestResponse;
            // Запрос или ответ
            if (!adding && !begin || (adding && begin))
            {
                // Пишу запрос или ответ
                if (IsRecept == false)
                {
                    RequestResponse = "Запрос: ";
                    tbView.SelectionColor = Color.Blue;
                    tbView.AppendText(RequestResponse + now.ToLongTimeString() + "\n");
                }
                else
                {
                    RequestResponse = "Ответ: ";
                    tbView.SelectionColor = Color.Red;
                    tbView.AppendText(RequestResponse + now.ToLongTimeString() + "\n");
                }
            }
            if (begin)
            {
                return;
            }
            //Байты
            string byteString = DeviceWork.BytesToHexString(Data, '\0', false);
            //пишем байты ответа
            if (!adding || ending)
            {
                tbView.AppendText(byteString + "\n\n");
            }
            else
            {
                tbView.AppendText(byteString);
            }

            // Focusing and scrolling keep the newest output in view.
            tbView.Select();
            tbView.ScrollToCaret();

        }

        private void PortMonitor_FormClosed(object sender, FormClosedEventArgs e)
        {
            mainForm.mMonitor.Checked = false;
        }

        private void bClear_Click(object sender, EventArgs e)
        {
            tbView.Clear();
        }




        private void tbCom_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace always pass. Other non-hex keys are swallowed in BIN
            // and ПКУ modes, and if a previous handler already marked the key handled, the last
            // edit is undone.
            if (!char.IsControl(e.KeyChar) && !CommandStructure.isHex(e.KeyChar.ToString().ToUpper(), false)&&(ProtokolType)cbProtokol.SelectedItem!= ProtokolType.ASCII)
            {
                if (e.Handled)
                {
                    tbCom.Undo();
                    return;
                }
                e.Handled = true;
                return;
            }
        }

        private void tbCom_Leave(object sender, EventArgs e)
        {
            // Focus is forced back until the text is valid hex or ASCII is chosen.
            if (!CommandStructure.isHex(tbCom.Text, false) && (ProtokolType)cbProtokol.SelectedItem != ProtokolType.ASCII)
            {
                MessageBox.Show("Команда должна быть записана в формате hex");
                tbCom.Focus();
            }
        }

        private void bCS_Click(object sender, EventArgs e)
        {
            // Checksums cover only the selected text, not the whole command. The last row shows
            // the one-byte sum's bitwise complement, cast back to a byte.
            byte[] bt = DeviceWork.HexStringToBytes(tbCom.SelectedText);
            MessageBox.Show("CRC : \t" + DeviceWork.CRC(bt).ToString("X2")
                + "\nCRC0: \t" + DeviceWork.CRC0(bt).ToString("X2")
                + "\nCS  : \t" + DeviceWork.CS1byte(bt).ToString("X2")
                + "\n~CS : \t" + ((Byte)(~DeviceWork.CS1byte(bt))).ToString("X2"), "CS");
        }

        private void bSendCom_Click(object sender, EventArgs e)
        {
            ProtokolType pType = (ProtokolType)cbProtokol.SelectedItem;

            // ASCII sends the typed characters as they are; other protocols parse the text as hex.
            byte[] command = pType == ProtokolType.ASCII ? Encoding.ASCII.GetBytes(tbCom.Text) :
                DeviceWork.HexStringToBytes(tbCom.Text); //Записать команду

            if (MainForm.WritingComm(command, pType, false, true, 170))
            {
                MainForm.ReadingAnswer((int)Timeout.Value, pType, 2, 0);//Прочитаь ответ
            }
        }

        private void cmTextEdit_Opening(object sender, CancelEventArgs e)
        {
            // One menu serves both boxes. Paste is disabled for the read-only view, and cut and
            // copy need a selection.
            RichTextBox rTextBox = (sender as ContextMenuStrip).SourceControl as RichTextBox;
            if (rTextBox == null)
            {
                return;
            }
            if (rTextBox.Equals(tbView))
            {
                mPaste.Enabled = false;
            }
            else
            {
                mPaste.Enabled = true;
            }
            if (rTextBox.SelectedText == "")
            {
                mCut.Enabled = mCopy.Enabled = false;
            }
            else
            {
                mCut.Enabled = mCopy.Enabled = true;
            }
        }

        private void сmTextEdit_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem it = sender as ToolStripMenuItem;
            if (it == null)
            {
                return;
            }
            ContextMenuStrip cmts = it.GetCurrentParent() as ContextMenuStrip;
            RichTextBox rTextBox = cmts.SourceControl as RichTextBox;
            if (rTextBox == null)
            {
                return;
            }
            // Dispatch is by the item's Name, so one handler serves all three items.
            switch (it.Name)
            {
                case "mCut":
                    rTextBox.Cut();
                    break;
                case "mCopy":
                    rTextBox.Copy();
                    break;
                case "mPaste":
                    rTextBox.Paste();
                    break;
                default:
                    break;
            }
        }

        private void Monitor_LocationChanged(object sender, EventArgs e)
        {
            //Запоминание позиции формы
            if (WindowState == FormWindowState.Normal)
            {
                // Saving only in the Normal state keeps minimized or maximized bounds from
                // overwriting the stored ones. This handler also runs on SizeChanged.
                MainForm.FormsPositions[1] = DesktopBounds;
            }
        }

        private void Monitor_Load(object sender, EventArgs e)
        {
            //Востановление позиции формы
            Rectangle rectangle = MainForm.FormsPositions[1];
            // A saved X and Y of zero counts as no stored position, so the form is centered
            // instead.
            if (rectangle.X == 0 && rectangle.Y == 0)
            {
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                SetDesktopBounds(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }
        }

    }
}

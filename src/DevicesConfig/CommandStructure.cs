/*
 * Edits one command's XML element in a dialog: its name, hex code, send and receive structure
 * strings built from bracketed placeholders, an optional read-on-error command and a table of
 * error codes. The constructor uses the route flag and the protocol number to pick which
 * placeholder names StructControl accepts and which context-menu items show. For protocol 4, a
 * panel with a sub-command box and an answer box replaces the structure boxes. Load copies the
 * element into the controls, and SetComms fills the read-command list. Save validates through
 * CheckData, rebuilds the element's children and closes with DialogResult.OK.
 */
namespace DevicesConfig
{
  using System;
  using System.Windows.Forms;
  using System.Xml.Linq;
  using System.Collections.Generic;
  using System.Linq;
  using System.Drawing;

  public partial class CommandStructure : Form
  {
    /// <summary>
    /// The caller's element. Save clears and refills its children directly, so the caller sees the
    /// edit through its own reference.
    /// </summary>
    private XElement Command;
    /// <summary>
    /// Upper-case placeholder names that StructControl accepts inside brackets, chosen in the
    /// constructor.
    /// </summary>
    private List<string> Comms;
    private bool isRoouteComm;
    /// <summary>
    /// The box that the next menu item inserts into. It is set each time the menu opens.
    /// </summary>
    private RichTextBox rtbEdit;
    /// <summary>
    /// True only for protocol 4. It switches CheckData, Load and Save to the sub-command panel.
    /// </summary>
    private bool isBin2;
    /// <summary>
    /// Commands offered in cbCommRead, kept in the same order, so entry i sits at combo index i + 1
    /// behind the "not set" entry.
    /// </summary>
    private List<XElement> listComms = new List<XElement>();

    public CommandStructure(XElement Comm, bool isRoouteComm, int protokol = 0)
    {
      this.InitializeComponent();
      this.Command = Comm;
      this.cmStruct.Cursor = Cursors.Arrow;
      this.isRoouteComm = isRoouteComm;
      // заполняем список комманд чтения при ошибке
      this.cbCommRead.Items.Add("Не задано");
      this.cbCommRead.SelectedIndex = 0;
      // Route commands keep the name fixed, hide the read-only box and limit the menu to framing,
      // route and checksum placeholders.
      if (isRoouteComm)
      {
        this.tbName.Enabled = false;
        this.cbReadOnly.Visible = false;
        this.Comms = new List<string>()
        {"DD", "SS", "CODE", "LEN", "DATA", "CS", "CRC", "ROUTE", "ROUTELEN", "TRANSLEN", "CRC8", "PACKETLEN", "PACKETID", "ADRESS" };
        this.mCS_inv.Visible = false;
        this.mCRC0.Visible = false;
        this.mPass.Visible = false;
        this.mLoader.Visible = false;
        this.mLoaderEU.Visible = false;
        this.mLoaderTLT.Visible = false;
        this.mSignal.Visible = false;
        this.mPause.Visible = false;
        this.mRepeat.Visible = false;
        this.mInputInt.Visible = false;
        this.mSensorKey.Visible = false;
        this.mRouteRMA.Visible = false;
        this.mNetPLC.Visible = false;
        this.mConfirm.Visible = false;
      }
      else
      {
        // Protocols below 3, including the default 0, accept DD and SS and hide the route, packet
        // and address items. Protocol 3 drops DD and SS and shows PACKETID and ADRESS instead.
        if (protokol < 3)
        {
            this.Comms = new List<string>()
            { "DD", "SS", "CODE", "LEN", "DATA", "CS", "~CS", "CRC", "CRC0", "CRC8", "PASS", "NEWPASS", "INPUTINT", "LOADER", "BINLOADER", "BINLOADERREAD", "LOADEREU", "LOADERTLT", "REMOTELOADERTLT", "SIGNAL", "SENSORKEY", "ROUTERMA", "ROUTEVIEW", "NETPLC", "PAUSE", "REPEAT", "CONFIRM", "INDEX", "MEMADR", "BLOCKLEN" };
            this.mRoute.Visible = false;
            this.mRouteLen.Visible = false;
            this.mTransLen.Visible = false;
            this.mPacketLen.Visible = false;
            this.mAdress.Visible = false;
            this.mPacketID.Visible = false;
        }
        else if (protokol == 3)
        {
            this.Comms = new List<string>()
            {  "CODE", "LEN", "DATA", "CS", "~CS", "CRC", "CRC0", "CRC8", "PACKETLEN", "PACKETID", "ADRESS", "PASS", "NEWPASS", "INPUTINT", "LOADER", "BINLOADER", "BINLOADERREAD", "LOADEREU", "LOADERTLT", "REMOTELOADERTLT", "SIGNAL", "SENSORKEY", "NETPLC", "PAUSE", "INDEX", "MEMADR", "BIN2LOADER", "BLOCKLEN" };
            this.mAdress.Visible = true;
            this.mPacketID.Visible = true;
            this.mDest.Visible = false;
            this.mSource.Visible = false;
            this.mRoute.Visible = false;
            this.mRouteLen.Visible = false;
            this.mTransLen.Visible = false;
            this.mConfirm.Visible = false;
            this.mRouteView.Visible = false;
            this.mPause.Visible = false;
            this.mRepeat.Visible = false;
            this.mConfirm.Visible = false;
        }
        else if (protokol == 4) // Bin2
        {
            this.Comms = new List<string>()
            { "BIN2LOADER", "LOADEREU", "LOADERTLT", "REMOTELOADERTLT" };
            this.mAdress.Visible = false;
            this.mPacketID.Visible = false;
            this.mCode.Visible = this.mLen.Visible = this.mPacketLen.Visible = this.mData.Visible = this.mCRC8.Visible = false;
            this.mDest.Visible = false;
            this.mSource.Visible = false;
            this.mPass.Visible = false;
            this.mNewPass.Visible = false;
            this.mInputInt.Visible = false;
            this.mSignal.Visible = false;
            this.mSensorKey.Visible = false;
            this.mCS.Visible = false;
            this.mCS_inv.Visible = false;
            this.mCRC.Visible = false;
            this.mCRC0.Visible = false;
            this.mRoute.Visible = false;
            this.mRouteLen.Visible = false;
            this.mTransLen.Visible = false;
            this.mRouteRMA.Visible = false;
            this.mConfirm.Visible = false;
            this.mRouteView.Visible = false;
            this.mPause.Visible = false;
            this.mRepeat.Visible = false;
            this.mConfirm.Visible = false;
            // Hides and disables the structure panel and shows the sub-command panel. The same
            // statement sets isBin2.
            this.panelStruture.Visible = this.panelStruture.Enabled = false;
            this.panelBin2.Visible = this.isBin2 = true;
        }
      }
    }

    /// <summary>
    /// Walks the command tree recursively through GroupCommand elements and lists every other
    /// command whose Data value matches this one's. Each listed command needs Data, ID and Name
    /// children.
    /// </summary>
    public void SetComms(XElement comms)
    {
      // A variant added but not yet saved has no Commands element.
      if (comms == null) return;
      foreach (XElement el in comms.Elements())
      {
        if (el.Name == "Command")
        {
          if (Command.Element("Data").Value != el.Element("Data").Value) continue;
          // Skips the command being edited, matched by ID.
          if (Command.Element("ID").Value == el.Element("ID").Value) continue;
          cbCommRead.Items.Add(el.Element("Name").Value);
          listComms.Add(el);
          if (Command.Element("Read") != null) // загружаем команду чтения при ошибке для команды
          { 
           // After the Add, listComms.Count equals the new item's combo index because of the
           // leading entry. For example, the third match sits at index 3.
           if (Command.Element("Read").Value == el.Element("ID").Value) cbCommRead.SelectedIndex = listComms.Count;
          }
        }
        else
        if (el.Name == "GroupCommand")
          this.SetComms(el);
      }
    }

    /// <summary>
    /// Matches each character against the hex digits after upper-casing, so "1a" passes and "1G"
    /// fails. With withSpase, "01 0A" also passes. An empty string returns true.
    /// </summary>
    public static bool isHex(string str, bool withSpase)
    {
      string hex = "0123456789ABCDEF";
      if (withSpase)
        hex += " ";
      str = str.ToUpper();
      for (UInt16 i = 0; i < str.Length; i++)
      {
        if (hex.IndexOf(str[i]) < 0) return false;
      }
      return true;
    }

    /// <summary>
    /// Expects the "XX XX XX" layout, where every third character (index 2, 5, …) is a space and no
    /// other is. For "01 02" it returns true. For "0102" it fails at index 2 and returns that
    /// position in pos.
    /// </summary>
    private static bool SpaceInHex(string str, out int pos)
    {
      pos = -1;
      for (byte i = 0; i < str.Length; i++)
      {
        bool flag = (str[i] == ' ' && ((i + 1) % 3) != 0) || (str[i] != ' ' && ((i + 1) % 3) == 0);
        if (flag)
        {
          pos = i;
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Sums the space-separated hex bytes. In byte mode the sum wraps modulo 256, so "ff 02" gives
    /// "01". Otherwise a 16-bit sum is returned as four lower-case digits split into two bytes, so
    /// "ff 02" gives "01 01".
    /// </summary>
    private static string CS(string hexStr, bool isByte)
    {
      string[] parts = hexStr.Split(' ');
      if (isByte)
      {
        byte cs = 0;
        foreach (string b in parts)
          cs += Convert.ToByte(b, 16);
        return cs.ToString("x").PadLeft(2, '0');
      }
      else
      {
        UInt16 cs = 0;
        foreach (string b in parts)
          cs += Convert.ToByte(b, 16);
        return cs.ToString("x").PadLeft(4, '0').Insert(2, " ");
      }
    }

    private static string CRC(string hexStr)
    {
      string[] parts = hexStr.Split(' ');
      // XORs each byte into a start value of 0xff. For example, "01 02" gives ff^01=fe, then
      // fe^02=fc, returning "fc".
      byte crc = 0xff;
      foreach (string b in parts)
        crc ^= Convert.ToByte(b, 16);
      return crc.ToString("x").PadLeft(2, '0');
    }

    private static string Arc(string hexStr)
    {
      // Every "1b" byte is doubled before runs of zeros are replaced.
      hexStr = hexStr.Replace("1b", "1b 1b");
      for (int pos = hexStr.IndexOf("00 00 00"); pos >= 0; pos = hexStr.IndexOf("00 00 00"))
      {
        int i = pos + 8;
        // Extends the run from the third zero byte while " 00" follows, so i ends just past the
        // last zero of the run.
        for (; (hexStr.Length >= (i + 3)) && (hexStr.Substring(i, 3).CompareTo(" 00") == 0); i = i + 3) ;
        hexStr = hexStr.Remove(pos, i - pos);
        // Turns the removed character span into a byte count. For example, "00 00 00 00" spans 11
        // characters, giving (11+1)/3 = 4 and the replacement "1b 04".
        int count = (((i - pos) + 1) / 3);
        if (count != 27)
          hexStr = hexStr.Insert(pos, "1b " + count.ToString("x").PadLeft(2, '0'));
        else
          hexStr = hexStr.Insert(pos, "1b 1a 00");
      }
      return hexStr;
    }

    private bool CheckData()
    {
      // Protocol 4 commands skip all checks, including the error table.
      if (this.isBin2)
        return true;

      if (tbCodeSource.Text.Trim() == "")
      {
        MessageBox.Show("Введите значение в поле \"Код\".");
        return false;
      }

      if (tbName.Text.Trim() == "")
      {
        MessageBox.Show("Введите значение в поле \"Наимениование команды\".");
        return false;
      }

      if (tbDataStructSend.Text.Trim() == "")
      {
        MessageBox.Show("Введите структуру команды предачи.");
        return false;
      }

      // A send structure of exactly "[Bin2Loader]" is accepted without checking the receive
      // structure or the error table.
      if (tbDataStructSend.Text.Trim() ==  "[Bin2Loader]")
        return true;

      // The text is upper-cased because Comms holds upper-case names.
      if (!this.StructControl(tbDataStructSend.Text.Trim().ToUpper()))
      {
        MessageBox.Show("Неверная структура команды предачи.");
        return false;
      }

      if (tbDataStructReceive.Text.Trim() == "")
      {
        MessageBox.Show("Введите структуру команды приема.");
        return false;
      }

      if (!this.StructControl(tbDataStructReceive.Text.Trim().ToUpper()))
      {
        MessageBox.Show("Неверная структура команды приема.");
        return false;
      }

      if (!this.gErrorsCheck())
      {
        MessageBox.Show("Заполните все поля в списке ошибок.");
        return false;
      }

      return true;
    }

    private void tbCodeSource_TextChanged(object sender, EventArgs e)
    {
      // Clearing the text raises TextChanged again with an empty string, which isHex accepts, so
      // the message shows once.
      if (!isHex(tbCodeSource.Text, false))
      {
        MessageBox.Show("Значение \"Код\" не является hex-числом");
        tbCodeSource.Text = string.Empty;
      }
    }

    private void CommandStructure_Load(object sender, EventArgs e)
    {
      if (Command.Element("Name") != null) tbName.Text = Command.Element("Name").Value;
      // An element with at most two children is treated as a command with no structure yet, so
      // only its Name is loaded. Beyond that, Code, Structure and StructureReceive must exist.
      if (Command.Elements().Count() > 2)
      {
        tbCodeSource.Text = Command.Element("Code").Value;
        this.cbReadOnly.Checked = Command.Element("ReadOnly") != null;
        if (!isBin2)
        {
          tbDataStructSend.Text = Command.Element("Structure").Value;
          tbDataStructReceive.Text = Command.Element("StructureReceive").Value;
        }
        else
        {
          this.cbDataInReq.Checked = Command.Element("HaveDataInReq") != null;
          this.cbDataInAnsw.Checked = Command.Element("HaveDataInAnswer") != null;
          // Strips the brackets that Save wraps around the sub-command.
          this.tbSubComm.Text = Command.Element("Structure").Value.TrimStart('[').TrimEnd(']');
          this.rtbCommAnswerBin2.Text = Command.Element("StructureReceive").Value;
        }
      }

      if (Command.Element("Errors") == null) return;
      foreach (XElement el in Command.Element("Errors").Elements())
      {
        // Each error child must carry a code attribute.
        gErrors.Rows.Add(new Object[] { el.Attribute("code").Value, el.Value });
      }
    }

    /// <summary>
    /// Scans the text once, tracking bracket depth in chet and collecting the token inside the
    /// current brackets in cur. At each ']' the token, cut before any '{', must be a name in Comms
    /// or a hex string. Text outside brackets is not checked. For example, "[CS+2]" passes with
    /// token "CS" and suffix "2". "[PAUSE:]" as inserted by the menu fails until digits follow the
    /// colon.
    /// </summary>
    private bool StructControl(string Struct)
    {
      bool flag = true;
      int chet = 0;
      char[] arr = Struct.ToCharArray(0, Struct.Length);
      string cur = "";
      string cscur = "";
      bool isIn = false;
      bool isCSIn = false;

      for (int i = 0; i < Struct.Length; i++)
      {
        char curChar = arr[i];
        switch (curChar)
        {
          case ' ':
            if (isCSIn)
            {
              if (cscur.Length == 0)
                return false;
              isCSIn = false;
              cscur = "";
            }
            // Spaces inside brackets stay in the token, so "[CS ]" passes after Trim, but "[01
            // 02]" fails the hex test.
            if (chet > 0) cur += curChar;
            else cur = "";
            break;

          case '[':
            chet++;
            if (chet > 0) isIn = false;
            cur = "";
            isCSIn = false;
            break;

          case ']':
            chet--;
            if ((isCSIn) && (cscur.Length == 0))
              return false;
            if (cur.Contains('{'))
              flag = Comms.Contains(cur.Trim().Substring(0, cur.IndexOf('{')));
            else flag = Comms.Contains(cur.Trim());
            if(!flag)
            {
              // An empty "[]" passes, because isHex accepts an empty token.
              if (!isHex(cur, false))
                return false;
              else
                flag = true;
            }
            isCSIn = false;
            cscur = "";
            isIn = false;
            cur = "";
            break;

          // '+' or ':' starts a numeric suffix. A second one before the closing bracket fails. The
          // characters that follow go into cscur and not into the token.
          case '+':
            if (isCSIn) return false;
            isIn = true;
            isCSIn = true;
            break;

          case ':':
            if (isCSIn) return false;
            isIn = true;
            isCSIn = true;
            break;

          case '{':
          case '}':
            if (chet > 0) cur += curChar;
            else cur = "";
            break;
          
          // Characters other than the handled ones, including '~' and '-', join the token, so
          // "[~CS]" is looked up as "~CS".
          default:
            if (chet > 0)
            {
              if (!isIn) cur += curChar;
              if (isCSIn)
              {
                if (Char.IsDigit(curChar))
                  cscur += curChar;
                else
                  return false;
              }
            }
            break;
        }
      }

      // The check only fails here for a '[' left unclosed at the end.
      if ((flag) && (chet > 0)) flag = false;
      return flag;
    }

    private void tbDataStruct_KeyPress(object sender, KeyPressEventArgs e)
    {
      RichTextBox obj = (RichTextBox)sender;
      char key = e.KeyChar;
      if (!isStructChar(obj, key))
      {
        // A rejected key is suppressed. If an earlier handler already marked it handled, the last
        // edit is undone instead.
        if (e.Handled) obj.Undo();
        else e.Handled = true;
      }
    }

    /// <summary>
    /// Allows letters, digits, whitespace and the listed special characters. '[' is swallowed and
    /// opens the placeholder menu 20 pixels below the caret, and any other character is rejected.
    /// </summary>
    private bool isStructChar(RichTextBox obj, char key)
    {
      bool flag = true;
      char[] chSpec = { '[', ']', '+', '-', ':', '~', '{', '}' };
      if ((!Char.IsDigit(key)) && (!Char.IsLetter(key)) && (!Char.IsWhiteSpace(key)))
      {
        if(!chSpec.Contains(key)) flag = false;
        else if(key == '[')
        {
          flag = false;
          // '[' is swallowed and opens the placeholder menu under the caret instead. Brackets
          // therefore enter only through a menu item's Tag. The box goes in the menu's Tag, because
          // Show does not set SourceControl under Mono.
          Point p = obj.GetPositionFromCharIndex(obj.SelectionStart);
          p.Y += 20;
          cmStruct.Tag = obj;
          cmStruct.Show(obj, p);
        }
      }
      return flag;
    }

    private void cmStruct_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      // Items without a Tag, such as the memory-programming submenu parent, insert nothing. Clicks
      // inside that submenu are raised on the submenu's dropdown and handled by
      // toolStripMenuItem4_Click.
      if (e.ClickedItem.Tag == null) return;
      RichTextBox temp = rtbEdit;
      if (temp == null) return;
      temp.SelectedText = e.ClickedItem.Tag as string;
    }

    private void gErrors_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      // Only the code column is checked. A non-hex code is cleared, which makes gErrorsCheck fail
      // until it is re-entered.
      if (gErrors.CurrentCell.ColumnIndex != 0)
        return;
      if (!isHex(Convert.ToString(gErrors.CurrentCell.Value), false))
        gErrors.CurrentCell.Value = null;
    }

    private bool gErrorsCheck()
    {
      foreach (DataGridViewRow row in gErrors.Rows)
      {
        // The trailing new-row placeholder is the last row, so the loop can stop there.
        if (row.IsNewRow) break;
        if (row.Cells[0].Value == null || row.Cells[1].Value == null) return false;
      }
      return true;
    }

    private void cmStruct_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
    }

    private void cmStruct_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The box set by isStructChar takes priority. Clearing the Tag makes a later right-click
      // fall back to SourceControl.
      rtbEdit = (RichTextBox)(cmStruct.Tag ?? ((ContextMenuStrip)sender).SourceControl);
      cmStruct.Tag = null;
      rtbEdit.Focus();
      // The send box gets the request items (repeat, number input, confirm) and loses the loader
      // and answer-side items. The receive box gets the reverse. The sub-command answer box
      // matches neither, so it keeps whatever state the previous opening left.
      if (rtbEdit == tbDataStructSend)
       {
        this.mLoader.Enabled = false;
        this.mLoaderEU.Enabled = false;
        this.mLoaderTLT.Enabled = false;
        mRemoteLoader.Enabled = false;
        this.mSignal.Enabled = false;
        this.mSensorKey.Enabled = false;
        this.mRouteRMA.Enabled = false;
        this.mRouteView.Enabled = false;
        this.mNetPLC.Enabled = false;
        this.mPause.Enabled = false;
        this.mRepeat.Enabled = true;
        this.mInputInt.Enabled = true;
        this.mConfirm.Enabled = this.mBin2Loader.Enabled = true;
        return;
      }
      if (rtbEdit == tbDataStructReceive)
      {
          this.mLoader.Enabled = this.mBin2Loader.Enabled = true;
          this.mLoaderEU.Enabled = true;
        this.mLoaderTLT.Enabled = true;
        mRemoteLoader.Enabled = true;
          this.mSignal.Enabled = true;
          this.mSensorKey.Enabled = true;
          this.mRouteRMA.Enabled = true;
          this.mRouteView.Enabled = true;
          this.mNetPLC.Enabled = true;
          this.mPause.Enabled = true;
          this.mRepeat.Enabled = false;
          this.mInputInt.Enabled = false;
          this.mConfirm.Enabled = false;
          return;
      }
    }

    private void Save_Click(object sender, EventArgs e)
    {
      if (!CheckData()) return;
      // ID and Data are read before RemoveNodes erases them. A missing Data becomes "0".
      string idComm = (!isRoouteComm ? Command.Element("ID").Value : "");
      string data = (Command.Element("Data") != null ? Command.Element("Data").Value : "0");
      Command.RemoveNodes();
      if (!isRoouteComm)
        Command.Add(new XElement("ID", idComm));
      Command.Add(new XElement("Code", tbCodeSource.Text));
      Command.Add(new XElement("Name", tbName.Text));
      Command.Add(new XElement("Data", data));
      // Index 0 is "not set", so the stored command is listComms[index - 1].
      if (cbCommRead.SelectedIndex > 0) // если выбрана какая то комманда чтения при ошибке
        Command.Add(new XElement("Read", listComms[cbCommRead.SelectedIndex - 1].Element("ID").Value));

      if (cbReadOnly.Checked) Command.Add(new XElement("ReadOnly"));
      if (!isBin2)
      {
        Command.Add(new XElement("Structure", tbDataStructSend.Text));
        Command.Add(new XElement("StructureReceive", tbDataStructReceive.Text));
      }
      else
      {
        if (this.cbDataInReq.Checked)
          Command.Add(new XElement("HaveDataInReq"));
        if (this.cbDataInAnsw.Checked)
          Command.Add(new XElement("HaveDataInAnswer"));

        // An empty sub-command is stored as an empty Structure, otherwise it is wrapped in
        // brackets for Load to strip.
        Command.Add(new XElement("Structure", string.IsNullOrEmpty(this.tbSubComm.Text) ? "" : "[" + this.tbSubComm.Text + "]"));
        Command.Add(new XElement("StructureReceive", this.rtbCommAnswerBin2.Text));
      }
      XElement err = new XElement("Errors");
      foreach (DataGridViewRow row in gErrors.Rows)
      {
        if (row.IsNewRow) break;
        err.Add(new XElement("Error", new XAttribute("code", row.Cells[0].Value), row.Cells[1].Value));
      }
      Command.Add(err);

      // DialogResult.OK tells the caller the element was rewritten. Cancel closes without touching
      // it.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void Cancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void toolStripMenuItem4_Click(object sender, EventArgs e)
    {
      // Inserts the submenu item's Tag into the box chosen when the menu opened, replacing any
      // selection.
      rtbEdit.SelectedText = ((ToolStripMenuItem) sender).Tag as string;
    }

    private void tbSubComm_KeyPress(object sender, KeyPressEventArgs e)
    {
      char[] chVal = new char[16] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
      // Rejects letters and digits outside 0-F, compared after upper-casing. Control keys and
      // punctuation pass through.
      if (Char.IsLetterOrDigit(e.KeyChar) && !chVal.Contains(Char.ToUpper(e.KeyChar)))
        e.Handled = true;
    }
  }
}

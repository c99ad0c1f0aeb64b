/*
 * Shows device parameters described by XML in a grid, decodes them from an EPROM bit image, hosts
 * a typed editor for each kind of value and encodes the edited rows back into bytes.
 * FillEpromParameters must run first. It keeps the data structure, gives each row its value-type
 * element as Tag and the paramid as cell 0's Tag, and fills cell 1 with the shown value, cell 2
 * with the raw bits as a BitArray and, for some types, a hex column 3. EditingControlShowing puts
 * a ComboBox, NumericUpDown, IP box, date picker or TextBox into the editing panel, and their
 * handlers rewrite cells 1 to 3. CreateEprom then finds each parameter's row by paramid and writes
 * cell 2, or cell 1 for strings and typed dates, into the image at the parameter's byte address.
 */
using Dravonex;
using DevicesConfig.GSM_ASUNO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevicesConfig
{
    class ParametersDataGridView : DataGridView
    {
        /// <summary>
        /// Set by FillEpromParameters and read by SetValue to find a parameter's mask by paramid.
        /// It is null until the first fill.
        /// </summary>
        MainForm.DataStruct DataStruct;
        /// <summary>
        /// Wires the edit events once. The handlers assume that each row's Tag is the value-type
        /// element set by FillEpromParameters.
        /// </summary>
        public ParametersDataGridView()
        {
            this.CellBeginEdit += new DataGridViewCellCancelEventHandler(ParametersDataGridView_CellBeginEdit);
            this.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(ParametersGrid_EditingControlShowing);
            this.CellEnter += new DataGridViewCellEventHandler(ParametersGrid_CellEnter);
            this.CellEndEdit += new DataGridViewCellEventHandler(ParametersDataGridView_CellEndEdit);
        }

        /// <summary>
        /// A row whose Tag is not an element carrying a type attribute throws as soon as editing
        /// begins.
        /// </summary>
        void ParametersDataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            XElement xel = (sender as DataGridView).CurrentRow.Tag as XElement;
            string type = xel.Attribute("type").Value;
        }

        /// <summary>
        /// Parent of the editing control, remembered when a ComboBox editor is shown. When an edit
        /// outside column 3 ends, its children are removed and the reference is dropped.
        /// </summary>
        Control objParent;
        /// <summary>
        /// The host of the typed editors: the grid's editing panel, or under Mono, whose grid has
        /// none, the editing control itself.
        /// </summary>
        private new Control EditingPanel
        {
            // The conditional binds first, so under Mono the result is the editing control, or the
            // grid itself when no edit is under way.
            get { return Type.GetType("Mono.Runtime") == null ? base.EditingPanel : (Control)EditingControl ?? this; }
        }
        /// <summary>
        /// A typed editor hosted in the editing control sets the cell's value; the editing
        /// control takes that text too, so that ending the edit keeps it.
        /// </summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (EditingControl != null && EditingControl.Controls.Count > 0 && CurrentCell.RowIndex == e.RowIndex && CurrentCell.ColumnIndex == e.ColumnIndex)
                EditingControl.Text = Convert.ToString(CurrentCell.Value);
            base.OnCellValueChanged(e);
        }
        void ParametersDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only the hex column is parsed here. Ending an edit in any other column removes the
            // hosted editor, so the next edit starts without it.
            if (e.ColumnIndex != 3)
            {
                if (objParent != null)
                {
                    objParent.Controls.Clear();
                    objParent = null;
                }
                return;
            }
            DataGridViewRow r = this.Rows[e.RowIndex];
            // An empty cell, or one that does not hold a string, stops here before any parsing.
            if (string.IsNullOrEmpty(r.Cells[3].Value as string)) return;
            Utils.HexStringToBytes(r.Cells[3].Value as string);
        }
        /// <summary>
        /// Packs 8 bits per byte with bit 0 as the lowest weight and floors the length: 12 bits
        /// give one byte and the last 4 bits are dropped. Extantion.ToBytes rounds up instead.
        /// </summary>
        public static byte[] BitArrayToBytes(BitArray Dump)
        {
            byte[] res = new byte[Dump.Length / 8];
            for (int byteIndex = 0; byteIndex < res.Length; ++byteIndex)
            {
                byte value = new byte();
                for (int bit = 0; bit < 8; ++bit)
                {
                    value += (byte)(Dump[byteIndex * 8 + bit] ? Math.Pow(2, bit) : 0);
                }
                res[byteIndex] = value;
            }
            return res;
        }

        /// <summary>
        /// Counts digits after the point by removing the integer part and multiplying by 10 until
        /// nothing is left. For 0.25 that gives 0.5, then 0, so the answer is 2; 0.50 also gives 1,
        /// since trailing zeros vanish in the arithmetic.
        /// </summary>
        public static int DecimalPlaces(decimal val)
        {
            int answer = 0;
            val -= (long)val;
            while (val != 0)
            {
                answer++;
                val *= 10;
                val -= (long)val;
            }
            return answer;
        }

        /// <summary>
        /// Walks mask.Length bits from byte address and keeps those whose mask character, counted
        /// from the string's right end, is 1. Each kept bit is prepended, so the most significant
        /// comes first: mask "00001111" at address 2 reads bits 16 to 19, with bit 16 rightmost.
        /// The walk stops early at the end of srcBits.
        /// </summary>
        public static string GetBitValueByMask(BitArray srcBits, int address, string mask, bool reverse)
        {
            string result = "";
            if (!reverse)
            {
                for (int t = 0; address * 8 + t < srcBits.Length && t < mask.Length; t++)
                {
                    if (mask[mask.Length - t - 1] == '1')
                    {
                        result = (srcBits[address * 8 + t] ? "1" : "0") + result;
                    }
                }
                return result;
            }
            else
            {
                // Regroups the plain string in 8-character groups taken from the left and prepends
                // each group, so "AAAAAAAABBBBBBBB" becomes "BBBBBBBBAAAAAAAA". Byte order is
                // reversed while bit order inside each byte is kept; a short trailing group ends
                // up first.
                string plain = GetBitValueByMask(srcBits, address, mask, false);
                string group = "";
                for (int i = 0; i < plain.Length; i++)
                {
                    if (i % 8 == 0)
                    {
                        result = group + result;
                        group = "";
                    }
                    group += plain[i];
                }
                result = group + result;
                return result;
            }
        }

        /// <summary>
        /// Mode selects all parameters or only the basic ones. When onlyReadOnly is set, the rows
        /// are not rebuilt; only parameters marked readonly are rewritten, in rows from an earlier
        /// full fill.
        /// </summary>
        public void FillEpromParameters(BitArray EPROM, MainForm.DataStruct DatStr, bool Mode, bool onlyReadOnly = false)
        {
            DataStruct = DatStr;
            // A full fill starts from an empty grid, so every row index below comes from Rows.Add.
            if(!onlyReadOnly) Rows.Clear();

            IEnumerable<XElement> pars;
            if (Mode)
            {
                // Mode true lists every parameter. Otherwise only those whose extend attribute is
                // "0" are listed, and a parameter without that attribute throws.
                pars = from el in DatStr.Data.Elements()
                       select el;
            }
            else
            {
                pars = from el in DatStr.Data.Elements()
                       where el.Attribute("extend").Value == "0"
                       select el;
            }
            // The DateTime branch below calls this again with true, so the final state is true
            // only when a date was read from a non-empty image.
            MainForm.mainForm.TimeVisibleControls(false);
            foreach (XElement item in pars)
            {
                // GetParamRow returns -1 for an unknown name, and Rows[-1] throws. A read-only
                // refresh therefore needs a row for every listed parameter, not only for the
                // readonly ones.
                int rowNum = (!onlyReadOnly) ? Rows.Add() : GetParamRow(item.Attribute("name").Value);
                DataGridViewRow CurrRow = Rows[rowNum];
                // Skips parameters whose readonly attribute is missing or "0"; this test is off on
                // a full fill.
                if (onlyReadOnly && !(item.Attribute("readonly") != null && !item.Attribute("readonly").Value.Equals("0")))
                {
                    continue;
                }
                CurrRow.Cells["ParName"].Value = item.Attribute("name").Value;
                var valueTypes = from el in DatStr.Values.Elements()
                                  where item.Element("valtypeid").Value == el.Attribute("valtypeid").Value
                                  select el;
                // First throws when no value type has the parameter's valtypeid.
                var valueType = valueTypes.First();
                string type = valueType.Attribute("type").Value;
                // The row Tag is the value-type element that the editors and CreateEprom read for
                // type, length, codepage and byte order. Cell 0's Tag holds the paramid by which
                // rows are found.
                CurrRow.Tag = valueType;
                CurrRow.Cells[0].Tag = item.Attribute("paramid").Value;

                int adress = int.Parse(item.Element("adress").Value);
                string mask = item.Element("mask").Value;

                // Normalises the mask to a 0/1 string padded to whole bytes; "F0" becomes
                // "11110000".
                ParamValue.CheckMask(ref mask);
                int count = 0;
                bool before = false;
                bool excludingUnitStart = false;
                // Scans the mask from its right end. Low zeros are skipped and ones are counted,
                // but a one found after a zero that followed ones is a gap. "00111100" passes,
                // while "00001101" is rejected.
                for(int bitMask = mask.Length-1; bitMask >= 0; bitMask--)
                {
                    if (mask[bitMask] == '0' && ! before)
                        continue;
                    if(mask[bitMask] == '0' & before)
                    {
                        excludingUnitStart = true;
                        continue;
                    }
                    else if (mask[bitMask] == '1' & excludingUnitStart)
                    {
                        // A gapped mask stops the whole fill. Rows filled so far remain, and the
                        // NumericUpDown pass at the end does not run.
                        MessageBox.Show("Для параметра: " + CurrRow.Cells["ParName"].Value + " задана маска с пробелами в значащих разрядах. Переопределите маску.");
                        return;
                    }
                    else
                    {
                        before = true;
                        count++;
                    }
                }
                // With an empty image the rows keep only their names and tags, and no value is
                // decoded.
                if (EPROM.Count != 0)
                {
                    string val = "";
                    XElement el = null;
                    {
                        
                        // Strings are copied byte-wise from the address and do not go through the
                        // mask.
                        if (type == "String")
                        {

                            int len = int.Parse(valueType.Attribute("length").Value);
			    // A length of 0 lets the text run to the end of the image.
			    if(len == 0)
				len = EPROM.Length / 8;
                            Encoding valueUtf8 = System.Text.Encoding.GetEncoding(valueType.Attribute("codepage").Value);
                            byte endCode =0;
                            // An empty endcode leaves the terminator at 0; otherwise it is parsed
                            // as hex, so "0D" gives 13.
                            if (valueType.Attribute("endcode").Value != "")
                            {
                                endCode = byte.Parse(valueType.Attribute("endcode").Value, System.Globalization.NumberStyles.HexNumber);
                            }
                    // The buffer takes the encoding's GetMaxByteCount(1) minus one bytes per
                    // character, for len characters. The copy stops at the image end, and the
                    // remaining bits stay false.
                    BitArray textBits = new BitArray(((valueUtf8.GetMaxByteCount(1)-1) * 8) * len);
                            for (int tt = 0; tt < textBits.Length && tt < EPROM.Count - adress * 8; tt++)
                            {
                                textBits[tt] = EPROM[adress * 8 + tt];
                            }
                            // The bytes are cut at the first endcode byte, and NUL characters are
                            // dropped afterwards, so zero padding never shows in the text.
                            byte[] bytes = BitArrayToBytes(textBits).TakeWhile(b => b != endCode).ToArray();
                            char[] chars1;
                            if(bytes.Length != 0)
                            {
                                chars1 = valueUtf8.GetChars(bytes);
                            }
                            else
                            {
                                chars1 = new char[0];
                            }
                           
                            val = new string(chars1.Where(ch => ch != 0).ToArray());
                        }
                        else if (type == "IPAdress")
                        {
                            // An address always spans 32 bits from its byte address, whatever mask
                            // the parameter declares.
                            mask = "".PadLeft(32,'1');
                            val = GetBitValueByMask(EPROM, adress, mask, false);
                            // The ParamValue constructor turns the bit string into a BitArray with
                            // the last character as bit 0; cell 2 always holds bits in that form.
                            CurrRow.Cells[2].Value = new ParamValue("", "", val).Value;
                        }
                        else if (type == "DateTime")
                        {
                            val = GetBitValueByMask(EPROM, adress, mask, false);
                            CurrRow.Cells[2].Value = new ParamValue("", "", val).Value;
                            MainForm.mainForm.TimeVisibleControls(true);
                        }
                        else if (type == "HexArray")
                        {
                            
                        }
                        else
                        {
                            // Every other type reads through the mask, with 8-bit groups swapped
                            // when reversebytes is "1"; that attribute must be present for these
                            // types.
                            bool reverseBytes = item.Attribute("reversebytes").Value == "1";
                            val = GetBitValueByMask(EPROM, adress, mask, reverseBytes);
                            CurrRow.Cells[2].Value = new ParamValue("", "", val).Value;
                        }
                        {
                            el = null;
                            switch (type)
                            {
                                case "ComboBox":
                                    // The first option whose value, normalised like a mask and
                                    // left-padded with zeros to the read length, equals the read
                                    // bits is chosen.
                                    foreach (XElement var in valueTypes.First().Elements())
                                    {
                                        var checkEtalon = var.Value;
                                        ParamValue.CheckMask(ref checkEtalon);
                                        if (checkEtalon.PadLeft(val.Length, '0') == val)
                                        {
                                            el = var;
                                            break;
                                        }
                                    }
                                    if (el != null)
                                    {
                                        CurrRow.Cells[1].Value = el.Attribute("valuename").Value;
                                        CurrRow.Cells[1].Tag = (string)el.Attribute("valueid").Value;
                                        CurrRow.Cells[2].Value = new ParamValue("", "", val).Value;
                                    }
                                    else
                                    {
                                        // When no option matches, the shown value is blank and the
                                        // bits are empty. CreateEprom then writes zeros under the
                                        // mask.
                                        CurrRow.Cells[1].Value = "";
                                        CurrRow.Cells[1].Tag = "";
                                        CurrRow.Cells[2].Value = new BitArray(0);
                                    }
                                    break;
                                // Cell 2 gets no bits because CreateEprom encodes strings from the
                                // text in cell 1.
                                case "String":
                                    CurrRow.Cells[1].Value = val;
                                    CurrRow.Cells[1].Tag = "";
                                    CurrRow.Cells[2].Value = new BitArray(0);
                                    break;
                                case "BCD":

                                    BitArray tbits = new ParamValue("", "", val).Value as BitArray;
                                    // The step may use a comma or a point as its decimal
                                    // separator.
                                    float step = float.Parse(valueType.Attribute("step").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                                    // The decoded BCD number is multiplied by step, so 125 with
                                    // step 0.1 shows 12.5. The Tag keeps the bit string, and its
                                    // length later sets how many bits BCD_ValueChanged keeps.
                                    CurrRow.Cells[1].Value = DeviceWork.BCDArrayToInt(BitArrayToBytes(tbits)) * step;
                                    CurrRow.Cells[1].Tag = val;
                                    CurrRow.Cells[2].Value = tbits;
                                    break;
                                // Each decoded byte prints as two decimal digits, so bytes 1 and
                                // 23 show "0123". The Tag's bit count divided by 4 later limits
                                // how many digits the editor accepts.
                                case "BCDLine":
                                    tbits = new ParamValue("", "", val).Value as BitArray;

                                    byte[] bytes = DeviceWork.BCDToBytes(BitArrayToBytes(tbits));
                                    string str = "";
                                    foreach(byte b in bytes)
                                    {
                                        str += String.Format("{0:D2}", b);
                                    }
                                    CurrRow.Cells[1].Value = str;
                                    CurrRow.Cells[1].Tag = val;
                                    CurrRow.Cells[2].Value = tbits;
                                    break;
                                // The cHex column is added once, here writable, while the grid
                                // still has only its three base columns. The later check then
                                // finds four columns and adds nothing.
                                case "DateTime":
                                    bytes = BitArrayToBytes((BitArray)(CurrRow.Cells[2].Value));
                                    if (CurrRow.DataGridView.ColumnCount == 3)
                                    {
                                        DataGridViewColumn column = new DataGridViewColumn();
                                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                                        column.CellTemplate = cell;
                                        column.HeaderText = "Hex";
                                        column.Name = "cHex";
                                        column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                        column.ReadOnly = false;
                                        CurrRow.DataGridView.Columns.Add(column);
                                    }
                                    // The date is built up from 1 January 0001 by adding each part
                                    // in layout order. With day 15, month 3, year 24 and century
                                    // 20, the year part gives 2024 when it comes first, and the
                                    // century part then adds 2000 − 2000. When the century comes
                                    // first it gives 2000, and the year part then adds 24.
                                    DateTime d = DateTime.MinValue;

                                    string valTypeId = item.Element("valtypeid").Value;
                                    el = DatStr.Values.Elements().Where(x => x.Attribute("valtypeid").Value == valTypeId).FirstOrDefault();
                                    if(el == null) continue;
                                    // bool.Parse accepts only true or false, so any other bcd
                                    // value throws. BCD data is decoded before the parts are read.
                                    if(bool.Parse(el.Attribute("bcd").Value))
                                    {
                                        bytes = Utils.BCDToBytes(bytes);
                                    }
                                    foreach (XElement part in el.Elements())
                                    {
                                        // Parts typed "0" are skipped. Other types may be enum
                                        // names or numbers, since Enum.Parse accepts both.
                                        if (part.Attribute("type").Value == "0") continue;
                                        int ind;
                                        if (int.TryParse(part.Attribute("index").Value, out ind))
                                        {
                                            // An all-zero image leaves the date at its minimum.
                                            // The hex step below then encodes a default
                                            // DateTimeParam instead.
                                            if (bytes.Any(b => b > 0))
                                            {
                                                switch ((DateTimeParts)Enum.Parse(typeof(DateTimeParts), part.Attribute("type").Value))
                                                {
                                                    case DateTimeParts.day:
                                                        d = d.AddDays(bytes[ind] - 1);
                                                        break;
                                                    case DateTimeParts.month:
                                                        d = d.AddMonths(bytes[ind] - 1);
                                                        break;
                                                    case DateTimeParts.year:
                                                        // A year above 1 means the century part was already
                                                        // applied, so only the two-digit year is added.
                                                        if (d.Year > 1)
                                                            d = d.AddYears(bytes[ind]);
                                                        else
                                                            d = d.AddYears(2000 + bytes[ind] - 1);
                                                        break;
                                                    case DateTimeParts.century:
                                                        // When the year part came first, 2000 is taken back
                                                        // out so that century 19 with year 99 gives 1999.
                                                        if (d.Year > 1)
                                                            d = d.AddYears(bytes[ind] * 100 - 2000);
                                                        else
                                                            d = d.AddYears(bytes[ind] * 100 - 1);
                                                        break;
                                                    case DateTimeParts.hour:
                                                        d = d.AddHours((int)bytes[ind]);
                                                        break;
                                                    case DateTimeParts.minute:
                                                        d = d.AddMinutes((int)bytes[ind]);
                                                        break;
                                                    case DateTimeParts.second:
                                                        d = d.AddSeconds((int)bytes[ind]);
                                                        break;
                                                }
                                            }

                                        }
                                    }

                                    // Cell 1 gets the same text format that obj_ValueChanged
                                    // writes and the editor parses back. Cell 1's Tag gets the
                                    // layout element that obj_ValueChanged passes to GetBytes.
                                    CurrRow.Cells[1].Value = d.ToString("dd.MM.yyyy HH:mm:ss");
                                    CurrRow.Cells[1].Tag = el;
                                    if (CurrRow.DataGridView.ColumnCount == 3)
                                    {
                                        DataGridViewColumn column = new DataGridViewColumn();
                                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                                        column.CellTemplate = cell;
                                        column.HeaderText = "Hex";
                                        column.Name = "cHex";
                                        column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                        column.ReadOnly = true;
                                        CurrRow.DataGridView.Columns.Add(column);
                                    }
                                    // Cell 3 re-encodes the shown text through DateTimeParam,
                                    // which relies on DateTime.TryParse reading the dd.MM.yyyy
                                    // form in the current culture.
                                    CurrRow.Cells[3].Value = Dravonex.Utils.BytesToHexString(new DateTimeParam(d == DateTime.MinValue ? null : CurrRow.Cells[1].Value as string).GetBytes(el));
                                    break;
                                case "IPAdress":
                                    bytes = BitArrayToBytes((BitArray)(CurrRow.Cells[2].Value));
                                    if (CurrRow.DataGridView.ColumnCount == 3)
                                    {
                                        DataGridViewColumn column = new DataGridViewColumn();
                                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                                        column.CellTemplate = cell;
                                        column.HeaderText = "Hex";
                                        column.Name = "cHex";
                                        column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                        column.ReadOnly = true;
                                        CurrRow.DataGridView.Columns.Add(column);
                                    }
                                    // DirectOrder "1" shows the bytes in image order: C0 A8 01 0A
                                    // gives "192.168.  1. 10" and hex C0A8010A. Any other value
                                    // shows them reversed.
                                    if (valueTypes.First().Attribute("DirectOrder").Value == "1")
                                    {
                                        CurrRow.Cells[1].Value = String.Format("{0,3}.{1,3}.{2,3}.{3,3}",
                                            bytes[0],
                                            bytes[1],
                                            bytes[2],
                                            bytes[3]
                                            );

                                        CurrRow.Cells[3].Value = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
                                         bytes[0],
                                         bytes[1],
                                         bytes[2],
                                         bytes[3]
                                         );
                                    }
                                    else
                                    {
                                        CurrRow.Cells[1].Value = String.Format("{0,3}.{1,3}.{2,3}.{3,3}",
                                            bytes[3],
                                            bytes[2],
                                            bytes[1],
                                            bytes[0]
                                            );
                                        CurrRow.Cells[3].Value = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
                                         bytes[3],
                                         bytes[2],
                                         bytes[1],
                                         bytes[0]
                                         );
                                        // The bits are kept in the shown order, as the editor
                                        // keeps them; CreateEprom reverses them back.
                                        CurrRow.Cells[2].Value = new BitArray(bytes.Reverse().ToArray());
                                    }

                                    CurrRow.Cells[1].Tag = valueTypes.First();
                                    break;
                                case "HexArray":

                                    // A negative length takes every byte from the address to the
                                    // image end; otherwise exactly that many bytes are taken, or
                                    // fewer at the end.
                                    int intarrlen = int.Parse(valueTypes.First().Attribute("length").Value);
                                    if (intarrlen < 0)
                                    {
                                        bytes = Extantion.ToBytes(EPROM).Skip(adress).ToArray();
                                    }
                                    else
                                    {
                                        bytes = Extantion.ToBytes(EPROM).Skip(adress).Take(intarrlen).ToArray();
                                    }
                                    val = Utils.BytesToHexString(bytes);
                                    CurrRow.Cells[1].Value = val;
                                    CurrRow.Cells[1].Tag = valueTypes.First();
                                    // Cell 2 holds the whole byte run, which CreateEprom writes
                                    // back unmasked.
                                    CurrRow.Cells[2].Value = new BitArray(bytes);
                                    break;
                                case "NumericUpDown":
                                    break;

                            }
                        }
                    }
                }
            }
             // A second pass over the parameters, because a NumericUpDown's choice depends on the
             // valueid tags of other rows, which exist only after the first pass.
             foreach (XElement par in pars)
             {
                 var xel = from el in DatStr.Values.Elements()
                           where par.Element("valtypeid").Value == el.Attribute("valtypeid").Value
                           select el;
                 if (xel.First().Attribute("type").Value == "NumericUpDown")
                 {
                     // First throws if no row carries this paramid, and a row without a cell 0 Tag
                     // throws in the lookup.
                     DataGridViewRow r = Rows.Cast<DataGridViewRow>().Where(row => row.Cells[0].Tag.ToString() == par.Attribute("paramid").Value).First();
                     if (r.DataGridView.ColumnCount == 3)
                     {
                         DataGridViewColumn column = new DataGridViewColumn();
                         DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                         column.CellTemplate = cell;
                         column.HeaderText = "Hex";
                         column.Name = "cHex";
                         column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                         column.ReadOnly = true;
                         r.DataGridView.Columns.Add(column);
                     }
                     // A choice is taken only when every one of its when conditions matches, and a
                     // choice without conditions always matches. The editor setup instead accepts
                     // a choice once any single condition matches.
                     foreach (XElement ch in xel.First().Elements())
                     {
                         bool ck = true;
                         foreach (XElement when in ch.Elements())
                         {
                             string pid = when.Attribute("paramid").Value;
                             DataGridViewRow wr = Rows.Cast<DataGridViewRow>().Where(row => row.Cells[0].Tag.ToString() == pid).First();
                             if (wr != null)
                                 if (wr.Cells[1].Tag.ToString() != when.Attribute("valueid").Value)
                                     ck = false;
                         }
                         if (ck)
                         {
                             r.Cells[1].Tag = ch.Attribute("valueid").Value;
                             // Commas in the choice's attributes are replaced with points in the
                             // XML itself, so later parses of the same element see points.
                             foreach (XAttribute at in ch.Attributes())
                             {
                                 if (at.Value.Contains(','))
                                     at.Value = at.Value.Replace(',', '.');
                             }
                             decimal middle = decimal.Parse(ch.Attribute("middleval").Value, System.Globalization.CultureInfo.InvariantCulture);
                             decimal step = decimal.Parse(ch.Attribute("step").Value, System.Globalization.CultureInfo.InvariantCulture);
                             string ethalon = ch.Value;
                             ParamValue.CheckMask(ref ethalon);
                             // The choice's own bit pattern, scaled by step, is subtracted in the
                             // unsigned layout.
                             decimal sub = (decimal)new ParamValue("", "", ethalon).GetValue() * step;
                             BitArray bits = r.Cells[2].Value as BitArray;
                             // Missing or empty bits leave the shown value untouched and end the
                             // search.
                             if (bits == null) break;
                             if (bits.Length == 0) break;
                             decimal d = 0;
                             // When middle equals minvalue, all bits form an unsigned count.
                             // Otherwise the top bit is a sign, as in two's complement.
                             if (middle == decimal.Parse(ch.Attribute("minvalue").Value, System.Globalization.CultureInfo.InvariantCulture))
                             {
                                 for (int p = 0; p < bits.Length; p++)
                                 {
                                     if (bits[p])
                                         d += (decimal)Math.Pow(2, p);
                                 }
                                 decimal value = middle + step * d - sub;
                                 decimal t = decimal.Parse(ch.Attribute("istep").Value, System.Globalization.CultureInfo.InvariantCulture);
                                 // The value is rounded to as many decimals as istep has, so istep
                                 // 0.01 keeps two.
                                 value = Math.Round(value, DecimalPlaces(t));
                                 r.Cells[1].Value = value;
                             }
                             else
                             {
                                 // In the signed layout, d sums every bit except the top one.
                                 for (int p = 0; p < bits.Length - 1; p++)
                                 {
                                     if (bits[p])
                                         d += (decimal)Math.Pow(2, p);
                                 }
                                 // With 8 bits, step 1 and middle 0, the bits 11111110 give d =
                                 // 126, and the value is 0 − (128 − 126) = −2.
                                 if (bits[bits.Length - 1])
                                 {
                                     decimal value = middle - step * ((decimal)Math.Pow(2, bits.Length - 1) - d);
                                     decimal t = decimal.Parse(ch.Attribute("istep").Value, System.Globalization.CultureInfo.InvariantCulture);
                                     value = Math.Round(value, DecimalPlaces(t));
                                     r.Cells[1].Value = value;
                                 }
                                 else
                                 {
                                     decimal value = middle + step * d;
                                     decimal t = decimal.Parse(ch.Attribute("istep").Value, System.Globalization.CultureInfo.InvariantCulture);
                                     value = Math.Round(value, DecimalPlaces(t));
                                     r.Cells[1].Value = value;
                                 }
                             }
                             // Cell 3 shows d in uppercase hex, so 126 shows 7E. In the signed
                             // layout d covers only the bits below the sign bit.
                             r.Cells[3].Value = ((long)d).ToString("X");
                             // Only the first matching choice is applied.
                             break;
                         }
                     }
                 }
             }
        }

        /// <summary>
        /// A linear search by shown name that returns the first match, so duplicate names resolve
        /// to the earliest row. It returns -1 when the name is absent.
        /// </summary>
        int GetParamRow(string value)
        {
            foreach (DataGridViewRow var in this.Rows)
            {
                if ((var.Cells["ParName"].Value as string) == value)
                {
                    return var.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Recomputes a row's shown value from its stored data: ComboBox rows from the bits in cell
        /// 2, NumericUpDown rows from the hex in cell 3. Rows of other types are left as they are.
        /// </summary>
        public void SetValue(DataGridViewRow row)
        {
            XElement type = row.Tag as XElement;
            if (type == null) return;
            switch (type.Attribute("type").Value)
            {
                case "ComboBox":
                    // Each option goes through ParamValue, so its XML value becomes a BitArray in
                    // the same form as cell 2.
                    var vals = from p in type.Elements()
                               select new ParamValue(p.Attribute("valuename").Value, p.Attribute("valueid").Value, p.Value);
                    BitArray bits = row.Cells[2].Value as BitArray;
                    if (bits == null) return;

                    ParamValue val = null;
                    // An option matches only when its length and every bit agree. The first match
                    // wins, and no match leaves the row unchanged.
                    foreach (ParamValue option in vals)
                    {
                        if (option.Value is BitArray)
                            if (bits.Count == (option.Value as BitArray).Count)
                            {
                                bool allMatch = true;
                                for (int bit = 0; bit < bits.Count; bit++)
                                {
                                    if (bits.Get(bit) != (option.Value as BitArray).Get(bit))
                                    {
                                        allMatch = false;
                                        break;
                                    }
                                }
                                if (allMatch)
                                {
                                    val = option;
                                    break;
                                }
                            }
                    }
                    if (val == null) return;
                    row.Cells[1].Value = val.Name;
                    row.Cells[1].Tag = val.Id;
                    break;
                case "NumericUpDown":
                    // Limits come from the first choice only, whatever its conditions, and a type
                    // without child elements throws on the next line.
                    type = type.Elements().FirstOrDefault();
                    decimal max = decimal.Parse(type.Attribute("maxvalue").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    decimal min = decimal.Parse(type.Attribute("minvalue").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    decimal step = decimal.Parse(type.Attribute("step").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    decimal istep = decimal.Parse(type.Attribute("istep").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    // This needs DataStruct from an earlier fill, and First throws if the paramid
                    // is not among the parameters.
                    XElement mask = (from el in this.DataStruct.Data.Elements()
                                     where el.Attribute("paramid").Value == (row.Cells[0].Tag as string)
                                     select el).First().Element("mask");
                    // A missing or empty mask, or an empty hex cell, leaves the row unchanged.
                    if (mask == null || string.IsNullOrEmpty(mask.Value) || string.IsNullOrEmpty(row.Cells[3].Value as string)) return;
                    string hex = row.Cells[3].Value as string;
                    if (hex.StartsWith("0x")) hex = hex.Trim().Substring(2);
                    string maskval = mask.Value;
                    ParamValue.CheckMask(ref maskval);
                    // The mask is reversed so that index 0 is its rightmost character, the same
                    // order the BitArray uses.
                    maskval = new string(maskval.Reverse().ToArray());
                    BitArray maskBit = new BitArray(maskval.Length);
                    for (int i = 0; i < maskval.Length; i++)
                        maskBit.Set(i, maskval[i] == '1');
                    // The hex bytes are reversed so that the last one written becomes bits 0 to 7.
                    // For example, "01FF" gives 511. BitArray.And needs equal lengths, so the hex
                    // must supply exactly as many bits as the mask.
                    BitArray rawBits = new BitArray(Utils.HexStringToBytes(hex).Reverse().ToArray());
                    rawBits = rawBits.And(maskBit);
                    decimal number = Extantion.ToInteger(rawBits);
                    // Rounds to a multiple of step, going up when the remainder reaches half of
                    // istep. With step 5 and istep 5, 12 becomes 10 and 13 becomes 15.
                    decimal remainder = decimal.Remainder(number, step);
                    if (remainder >= istep / 2)
                        number = number - remainder + step;
                    else
                        number -= remainder;
                    number = Math.Round(number, DecimalPlaces(istep));
                    // Out-of-range values are clamped to the limit, which is shown and re-encoded in
                    // the hex's own units, with the raw bits cut to the mask length.
                    if (number > max)
                    {
                        number = max;
                        // The clamped value becomes bits from BitConverter, and the hex is rebuilt
                        // with its bytes reversed so that the most significant byte is written
                        // first, as it was read.
                        rawBits = new BitArray(BitConverter.GetBytes((long)number));
                        rawBits.Length = maskBit.Length;
                        row.Cells[2].Value = rawBits;
                        row.Cells[3].Value = Dravonex.Utils.BytesToHexString(Extantion.ToBytes(rawBits).Reverse().ToArray());
                    }
                    else if (number < min)
                    {
                        number = min;
                        rawBits = new BitArray(BitConverter.GetBytes((long)number));
                        rawBits.Length = maskBit.Length;
                        row.Cells[2].Value = rawBits;
                        row.Cells[3].Value = Dravonex.Utils.BytesToHexString(Extantion.ToBytes(rawBits).Reverse().ToArray());
                    }
                    // The shown value is the masked integer after rounding, with no middle offset
                    // or scaling applied.
                    row.Cells[1].Value = number;
                    break;
            }
        }

        /// <summary>
        /// Every time an editor is shown, earlier hosted controls are removed. Column 1 gets an
        /// editor chosen by the row's value type; any other column gets the grid's own text box in
        /// the panel.
        /// </summary>
        public void ParametersGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Both the editing control's children and the panel are emptied so that an editor from
            // the previous cell cannot stay behind.
            e.Control.Controls.Clear();
            EditingPanel.Controls.Clear();
            if ((sender is DataGridView) && (((DataGridView)sender).CurrentCell.ColumnIndex == 1))
            {
                DataGridViewRow row = ((DataGridView) sender).CurrentRow;
                XElement el = row.Tag as XElement;

                // The row Tag must be a value-type element; rows filled by FillEpromParameters
                // always have one.
                string valueType = el.Attribute("type").Value;
                switch (valueType)
                {
                    case "ComboBox":

                        var xElements = from ell in el.Elements()
                                        select ell;

                        ComboBox box = new ComboBox();
                        box.Dock = DockStyle.Fill;
                        box.FlatStyle = FlatStyle.Flat;
                        box.Cursor = Cursors.Arrow;
                        box.DropDownStyle = ComboBoxStyle.DropDownList;
                        // The option whose name equals the cell text is preselected, otherwise the
                        // first one. A type with no options throws when the index is set.
                        int tt = 0;
                        foreach (XElement tel in xElements)
                        {
                            box.Items.Add(new ParamValue(tel.Attribute("valuename").Value, tel.Attribute("valueid").Value, tel.Value));
                            if (e.Control.Text == tel.Attribute("valuename").Value)
                            {
                                tt = box.Items.Count - 1;
                            }
                        }
                        box.SelectedIndex = tt;
                        // The handler is attached after the initial selection, so opening the
                        // editor neither writes the cell nor blanks dependent rows.
                        box.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
                        box.Font = e.CellStyle.Font;
                        // Remembered so that CellEndEdit can clear this parent's controls.
                        objParent = e.Control.Parent;
                        EditingPanel.Controls.Add(box);
                        EditingPanel.Controls[0].Dock = DockStyle.Fill;
                        box.Focus();
                        break;
                    case "NumericUpDown":
                        
                        string paramId = "";
                        string valueid = "";
                        
                        decimal buffstep = 0,
                            buffistep = 0,
                            buffmaxvalue = 0,
                            buffminvalue = 0,
                            buffmiddleval = 0;
                        bool conditionsResult = false;
                        string lastCondution = "";
                        DataGridViewRow row1 = null;
                        // Takes the first choice that has no when conditions or that has one
                        // naming a row with that paramid and valueid. The choice element goes into
                        // the cell's Tag, where NumericUpDown_ValueChanged reads its step, middle
                        // and limits.
                        foreach (XElement ch in el.Elements())
                        {
                            conditionsResult = true;
                            foreach (XElement whe in ch.Elements())
                            {

                                if (whe.Name == "when")
                                {
                                    paramId = whe.Attribute("paramid").Value;
                                    valueid = whe.Attribute("valueid").Value;
                                    try
                                    {
                                        row1 = Rows.Cast<DataGridViewRow>().
                                            Where(i => i.Cells[0].Tag.ToString() == paramId && i.Cells[1].Tag.ToString() == valueid).
                                            First();
                                    }
                                    catch
                                    {
                                        row1 = null;
                                    }
                                    if (row1 == null)
                                    {
                                        conditionsResult = false;
                                    }
                                    else
                                    {
                                        conditionsResult = true;
                                        break;
                                    }
                                }
                            }

                            if (conditionsResult)
                            {
                                CurrentCell.Tag = ch;
                                buffstep = decimal.Parse(ch.Attribute("step").Value, System.Globalization.CultureInfo.InvariantCulture);
                                buffistep = decimal.Parse(ch.Attribute("istep").Value, System.Globalization.CultureInfo.InvariantCulture);
                                buffmaxvalue = decimal.Parse(ch.Attribute("maxvalue").Value, System.Globalization.CultureInfo.InvariantCulture);
                                buffminvalue = decimal.Parse(ch.Attribute("minvalue").Value, System.Globalization.CultureInfo.InvariantCulture);
                                buffmiddleval = decimal.Parse(ch.Attribute("middleval").Value, System.Globalization.CultureInfo.InvariantCulture);
                                lastCondution = ch.Value;
                                break;
                            }
                        }

                        // When no choice applies, the message names the last paramid checked, and
                        // the box is built with every limit at 0.
                        if (!conditionsResult)
                        {
                            MessageBox.Show("Не найден параметр с кодом: "+paramId);
                        }

                        // Minimum, maximum and increment come from the choice, and the decimals
                        // shown follow istep's decimal places.
                        NumericUpDown numBox = new NumericUpDown();
                        numBox.Dock = DockStyle.Fill;
                        numBox.Cursor = Cursors.Arrow;
                        numBox.BorderStyle = BorderStyle.None;
                        numBox.Increment = buffistep;
                        numBox.Minimum = buffminvalue;
                        numBox.Maximum = buffmaxvalue;
                        numBox.DecimalPlaces = DecimalPlaces(buffistep);
                        numBox.Font = e.CellStyle.Font;
                        // An empty cell starts at the middle value and takes the choice's own bits
                        // into cell 2.
                        if (e.Control.Text == "")
                        {
                            numBox.Value = buffmiddleval;
                            CurrentRow.Cells[2].Value = new ParamValue("", "", lastCondution).Value as BitArray;
                            CurrentCell.Value = buffmiddleval;
                        }
                        else
                        {
                            // Text outside the limits resets the box to the middle value, and text
                            // that is not a number throws here.
                            string stexval = e.Control.Text.Replace(',', '.');
                            if (decimal.Parse(stexval, System.Globalization.CultureInfo.InvariantCulture) < buffminvalue || decimal.Parse(stexval, System.Globalization.CultureInfo.InvariantCulture) > buffmaxvalue)
                            {
                                numBox.Value = buffmiddleval;
                            }
                            else
                            {
                                numBox.Value = decimal.Parse(stexval, System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }

                        // The value is encoded once, when the box loses focus, and not on every
                        // change.
                        numBox.Leave += NumericUpDown_ValueChanged;
                        numBox.Bounds = e.Control.Bounds;
                        EditingPanel.Controls.Add(numBox);
                        EditingPanel.Controls[0].Dock = DockStyle.Fill;
                        // Focused after the grid's editing control, so that leaving it takes the value.
                        BeginInvoke(new Action(() => numBox.Focus()));
                        break;
                    case "BCD":
                        {
                            // BCD limits are attributes of the value type itself, not of a choice.
                            buffstep = decimal.Parse(el.Attribute("step").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            buffistep = decimal.Parse(el.Attribute("istep").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            buffmaxvalue = decimal.Parse(el.Attribute("maxvalue").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            buffminvalue = decimal.Parse(el.Attribute("minvalue").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                            NumericUpDown cnumBox = new NumericUpDown();
                            cnumBox.Dock = DockStyle.Fill;
                            cnumBox.Cursor = Cursors.Arrow;
                            cnumBox.BorderStyle = BorderStyle.None;
                            cnumBox.Increment = buffistep;
                            cnumBox.Minimum = buffminvalue;
                            cnumBox.Maximum = buffmaxvalue;
                            cnumBox.DecimalPlaces = DecimalPlaces(buffistep);
                            cnumBox.Font = e.CellStyle.Font;
                            // An empty or out-of-range cell starts at minvalue and stores its BCD
                            // code. Minimum 1.5 with step 0.5 encodes 3, and the cast truncates
                            // any fraction.
                            if (e.Control.Text == "" || decimal.Parse(e.Control.Text.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) < buffminvalue || decimal.Parse(e.Control.Text.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) > buffmaxvalue)
                            {
                                cnumBox.Value = buffminvalue;
                                int tte = (int)(buffminvalue / buffstep);
                                CurrentRow.Cells[2].Value = new BitArray(DeviceWork.IntToBCDArray(tte));
                                CurrentCell.Value = buffminvalue;
                            }
                            else
                            {
                                cnumBox.Value = decimal.Parse(e.Control.Text.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            }

                            cnumBox.Leave += BCD_ValueChanged;
                            EditingPanel.Controls.Add(cnumBox);
                            EditingPanel.Controls[0].Dock = DockStyle.Fill;
                            BeginInvoke(new Action(() => cnumBox.Focus()));
                            break;
                        }
                    case "BCDLine":
                        {
                            // One digit per 4 bits of the stored bit string, so 16 bits allow 4
                            // digits. This needs the Tag set when the row was read from an image.
                            int ll = row.Cells[1].Tag.ToString().Length / 4;
                            (e.Control as TextBox).MaxLength = ll;
                            (e.Control as TextBox).Leave += this.BCDLine_ValueChanged;
                            break;
                        }
                    case "String":

                        // The box is only set up when length parses as an integer. This also
                        // switches the whole grid to begin editing on cell entry.
                        string slen = el.Attribute("length").Value;

                        int ilen = 255;

                        if (int.TryParse(slen, out ilen))
                        {
                            DataGridViewTextBoxEditingControl textBox = e.Control as DataGridViewTextBoxEditingControl;
                            textBox.Margin = new Padding(0);
                            textBox.Padding = new Padding(0);

                            if (EditingPanel != textBox) EditingPanel.Controls.Add(textBox);
                            this.EditMode = DataGridViewEditMode.EditOnEnter;
                            EditingPanel.Select();
                        }

                        break;
                    case "IPAdress":
                        {
                            // The IP box starts from the shown text, and every change rewrites
                            // cells 2 and 3.
                            MaskedTextBox obj = new IPAdress()
                            {
                                BorderStyle = BorderStyle.None,
                                PromptChar = '0',
                                Text = CurrentCell.Value as string
                            };
                            obj.TextChanged += MaskedTextBox_TextChanged;

                            obj.Dock = DockStyle.Fill;
                            obj.Font = e.CellStyle.Font;
                            EditingPanel.Controls.Add(obj);
                            obj.Focus();
                            break;
                        }
                    case "HexArray":
                        {
                            // The hex box starts from the shown text; key filtering and
                            // re-encoding run on each keystroke.
                            TextBox obj = new TextBox()
                            {

                                BorderStyle = BorderStyle.None,
                                Text = CurrentCell.Value as string
                            };
                            // Only hex letters and digits get through the filter, while control
                            // keys and punctuation pass.
                            obj.KeyPress += HexKeyPress;
                            obj.TextChanged += HexTextChanged;
                            obj.Font = e.CellStyle.Font;
                            EditingPanel.Controls.Add(obj);
                            obj.Dock = DockStyle.Fill;
                            obj.Focus();
                            break;
                        }
                    case "DateTime":
                        {
                            // Built from null so that it starts at the default, then set from the
                            // cell text just below.
                            DateTimeParam obj = new DateTimeParam(null);
                           
                            obj.ValueChanged += obj_ValueChanged;
                            obj.Padding = new Padding(0);
                            obj.Bounds = EditingPanel.Bounds;
                            EditingPanel.Controls.Add(obj);
                            obj.Font = e.CellStyle.Font;
                            obj.Dock = DockStyle.Fill;
                            // The cell holds the text written in the editor's format in the
                            // current culture, by the read and by obj_ValueChanged.
                            obj.Value = DateTime.ParseExact(CurrentCell.Value as string, obj.CustomFormat, System.Globalization.CultureInfo.CurrentCulture);
                            obj.Font = e.Control.Font;
                            obj.Focus();
                            break;
                        }
                    default:
                        break;
                }
            }
            else
            {
                // Any other column must use a text box editing control, since the cast result is
                // used directly.
                DataGridViewTextBoxEditingControl textBox = e.Control as DataGridViewTextBoxEditingControl;
                textBox.Margin = new Padding(0);
                textBox.Padding = new Padding(0);

                if (EditingPanel != textBox) EditingPanel.Controls.Add(textBox);
            }
        }
        void textChanged(object sender, EventArgs e)
        {
            TextBox t = sender as TextBox;
            this.CurrentCell.Value = t.Text;
        }
        void obj_Leave(object sender, EventArgs e)
        {
            var from = EditingPanel.Controls[0];
            CurrentCell.DetachEditingControl();
            EditingPanel.Controls.Clear();
        }
        /// <summary>
        /// Writes the picked date as text in cell 1 and re-encodes it with the layout in the cell's
        /// Tag. Cell 2 gets the bits and cell 3 the hex of the same bytes.
        /// </summary>
        void obj_ValueChanged(object sender, EventArgs e)
        {
            DateTimeParam obj = sender as DateTimeParam;
            XElement xel = this.CurrentCell.Tag as XElement;
            CurrentCell.Value = obj.Value.ToString("dd.MM.yyyy HH:mm:ss");
            byte[] bytes = obj.GetBytes(xel);
            this.CurrentCell.DataGridView.CurrentRow.Cells[2].Value = new BitArray(bytes);
            this.CurrentCell.DataGridView.CurrentRow.Cells[3].Value = Dravonex.Utils.BytesToHexString(bytes);
        }
        void HexTextChanged(object sender, EventArgs e)
        {
            TextBox obj = sender as TextBox;
            XElement xel = this.CurrentCell.Tag as XElement;
            string text = obj.Text;
            this.CurrentCell.Value = obj.Text;
            // Every keystroke re-parses the whole text, so cell 2 always holds the bytes of the
            // current text.
            byte[] bytes = DeviceWork.HexStringToBytes(text);
            this.CurrentCell.DataGridView.CurrentRow.Cells[2].Value = new BitArray(bytes);
        }
        void HexKeyPress(object sender, KeyPressEventArgs e)
        {
            // Letters and digits outside 0–9 and A–F, in either case, are swallowed.
            if (char.IsLetterOrDigit(e.KeyChar) && !new char[] { 'A', 'B', 'C', 'D', 'E', 'F' ,
                '0','1', '2','3','4','5','6','7','8','9'}.Contains(char.ToUpper(e.KeyChar)))
            {
                e.Handled = true;
            }
        }
        void MaskedTextBox_TextChanged(object sender, EventArgs e)
        {
            IPAdress obj = sender as IPAdress;
            XElement xel = this.CurrentCell.Tag as XElement;
            string text = obj.Text;
            this.CurrentCell.Value = obj.Text;

            byte[] bytes = obj.GetBytes();
            string res = "";
            if (xel.Attribute("DirectOrder").Value == "1")
            {
                foreach (byte t in bytes)
                {
                    res += t.ToString("X2");
                }
            }
            else
            {
                for (int t = 3; t >= 0; t--)
                {
                    res += bytes[t].ToString("X2");
                }
            }
            this.CurrentCell.DataGridView.CurrentRow.Cells[3].Value = res;
            // Cell 2 keeps the typed order in both cases, and CreateEprom reverses it when
            // DirectOrder is not "1".
            this.CurrentCell.DataGridView.CurrentRow.Cells[2].Value = new BitArray(bytes);
        }
        void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {

            // Uses the choice element that EditingControlShowing put in the cell's Tag, and the
            // mask length is taken from the choice's own bit pattern.
            NumericUpDown obj = sender as NumericUpDown;
            XElement par = this.CurrentCell.Tag as XElement;
            decimal middle = decimal.Parse(par.Attribute("middleval").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            decimal step = decimal.Parse(par.Attribute("step").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            // Snaps to a multiple of step, going up once the remainder reaches half the box's
            // increment.
            decimal remainder = decimal.Remainder(obj.Value, step);
            string mask = par.Value;
            ParamValue.CheckMask(ref mask);
            long bits = 0;

            if (remainder >= obj.Increment / 2)
                obj.Value = obj.Value - remainder + step;
            else
                obj.Value -= remainder;
            // Unsigned layout: the raw count is value / step, cut to the mask length.
            if (middle == decimal.Parse(par.Attribute("minvalue").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture))
            {

                // The long's bytes come from BitConverter, and only the low mask-length bits are
                // kept.
                BitArray bts = new BitArray(BitConverter.GetBytes(  bits =     (long)((obj.Value) / (step))));
                bts.Length = mask.Length;
                this.CurrentRow.Cells[2].Value = bts;

            }
            else if (obj.Value >= middle)
            {
                // At or above the middle, the count is the distance from it, and the top bit is
                // cleared to mark a positive value.
                BitArray bts = new BitArray(BitConverter.GetBytes(    bits =    (long)((obj.Value - middle) / step)));
                bts.Length = mask.Length;
                bts[bts.Length - 1] = false;
                this.CurrentRow.Cells[2].Value = bts;
            }
            else
            {
                // Below the middle, the count is negative, so its two's-complement low bits keep
                // the top bit set. With 8 bits, middle 0 and step 1, −2 gives 11111110, which the
                // fill decodes back to −2.
                BitArray bts = new BitArray(BitConverter.GetBytes(    bits =    (long)(decimal.Zero - (middle - obj.Value) / step)));
                bts.Length = mask.Length;
                this.CurrentRow.Cells[2].Value = bts;
            }
            // The hex width is one digit per 4 mask bits, so an 8-bit mask uses X2.
            string format = (mask.Length / 4).ToString();

            this.CurrentCell.OwningRow.Cells[3].Value = bits.ToString("X" + format);
            decimal obb = obj.Value;
            decimal istep = decimal.Parse(par.Attribute("istep").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            // Rounded to istep's decimal places, like the value shown after a fill.
            obb = Math.Round(obb, DecimalPlaces(istep));
            this.CurrentCell.Value = obb;
        }

        /// <summary>
        /// Runs when the BCD box loses focus and re-encodes the snapped value into cell 2.
        /// </summary>
        void BCD_ValueChanged(object sender, EventArgs e)
        {

            NumericUpDown obj = sender as NumericUpDown;
            XElement par = this.CurrentRow.Tag as XElement;
            decimal step = decimal.Parse(par.Attribute("step").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            decimal remainder = decimal.Remainder(obj.Value, step);
            if (remainder >= obj.Increment / 2)
                obj.Value = obj.Value - remainder + step;
            else
                obj.Value -= remainder;

            // The count value / step becomes BCD digits, so 12.5 with step 0.1 encodes 125.
            BitArray bts = new BitArray(DeviceWork.IntToBCDArray((int)(obj.Value / step)));
            // Bits are cut to the length of the bit string stored in the cell's Tag during the
            // fill; a row never read from an image throws here.
            bts.Length = (this.CurrentCell.Tag as string).Length;
            this.CurrentRow.Cells[2].Value = bts;
            decimal obb = (decimal)obj.Value;
            decimal istep = decimal.Parse(par.Attribute("istep").Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            obb = Math.Round(obb, DecimalPlaces(istep));
            this.CurrentCell.Value = obb;

        }

        /// <summary>
        /// Writes the option's name, id and bits into cells 1, its Tag and 2. Each row listed in
        /// refparams then gets an empty value and empty bits, so its choice must be made again.
        /// </summary>
        void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox obj = sender as ComboBox;
            CurrentCell.Value = (obj.SelectedItem as ParamValue).Name;
            CurrentCell.Tag = (obj.SelectedItem as ParamValue).Id;
            CurrentRow.Cells[2].Value = (obj.SelectedItem as ParamValue).Value;

            /* Affect changes */
            if ((CurrentRow.Tag as XElement).Attribute("refparams").Value != "")
            {
                // The value type must have a refparams attribute, and an empty one skips this
                // step. Listed ids are compared with cell 0's Tag exactly, without trimming.
                string[] refs = (CurrentRow.Tag as XElement).Attribute("refparams").Value.Split(',');
                foreach (DataGridViewRow row in this.Rows)
                {
                    for (int t = 0; t <= refs.Count() - 1; t++)
                    {
                        if (row.Cells[0].Tag.ToString() == refs[t])
                        {
                            row.Cells[1].Value = "";
                            row.Cells[2].Value = new BitArray(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Normalises the typed digits and stores them as BCD bytes when the text box loses focus.
        /// </summary>
        void BCDLine_ValueChanged(object sender, EventArgs e)
        {
            TextBox obj = sender as TextBox;
            string value = obj.Text;

            // Removes every character that does not parse as a single-digit byte.
            for (int i = 0; i < value.Length;) {
                byte z;
                if (!byte.TryParse(value[i].ToString(), out z))
                    value = value.Remove(i, 1);
                else i++;
            }
            // Right-padded with zeros to the limit, so "12" with room for 4 becomes "1200".
            value=value.PadRight(obj.MaxLength, '0');
            obj.Text = value;
            // Each digit is read as one hex nibble, so "1200" gives the bytes 0x12 and 0x00.
            byte[] bytes = DeviceWork.HexStringToBytes(value);

            CurrentRow.Cells[1].Value = value;
            CurrentRow.Cells[2].Value = new BitArray(bytes);
            // The handler detaches itself, so it runs once for each time the editor is shown.
            obj.Leave -= this.BCDLine_ValueChanged;

        }
        /// <summary>
        /// Writes every listed parameter into the data structure's image and returns its bytes.
        /// Bits that no parameter covers keep their earlier values.
        /// </summary>
        public byte[] CreateEprom(MainForm.DataStruct DatStr, bool Mode)
        {
            // When the stored byte length differs from the image, a zero-filled image of the right
            // size replaces it.
            if(DatStr.Length != Extantion.ToBytes(DatStr.EPROM).Length)
                DatStr.EPROM = new BitArray(new byte[(int)DatStr.Length]);

            BitArray EProm = DatStr.EPROM;
            IEnumerable<XElement> vars;
            if (Mode)
            {
                vars = DatStr.Data.Elements().Select(el => el);
            }
            else
            {
                vars = from el in DatStr.Data.Elements()
                       where el.Attribute("extend").Value == "0"
                       select el;
            }
            bool existReversebytes = false; ;
            // Each parameter needs a row with its paramid; First throws otherwise.
            foreach (XElement var in vars)
            {
                var z = this.Rows.Cast<DataGridViewRow>().Where(row => row.Cells[0].Tag.ToString() == var.Attribute("paramid").Value).First();
                int pos = int.Parse(var.Element("adress").Value);
                if (((XElement)z.Tag).Attribute("type").Value == "String")
                {
                    int stPos = pos * 8;
                    XElement tp = ((XElement)z.Tag);
                    int byteCount = int.Parse(tp.Attribute("length").Value);
                    // A length of 0 means the string may run to the end of the image, as on reading.
                    if (byteCount == 0)
                        byteCount = EProm.Length / 8;
                    // An empty endcode writes 0, and a one-digit code is padded, so "D" becomes
                    // "0D".
                    byte endCode = DeviceWork.HexStringToBytes(tp.Attribute("endcode").Value == "" ? "0x00" : tp.Attribute("endcode").Value.PadLeft(2, '0'))[0];
                    Encoding tEncode = System.Text.Encoding.GetEncoding(tp.Attribute("codepage").Value);
                    byte[] label = new byte[0];
                    if (z.Cells[1].Value != null)
                    {
                        label = tEncode.GetBytes(z.Cells[1].Value.ToString().Trim());
                    }
                    else
                    {
                        z.Cells[1].Value = "";
                    }
                    // The field is byteCount bytes of text, cut or zero-filled, followed by one
                    // endcode byte. With length 4, "AB" in a single-byte codepage becomes 41 42 00
                    // 00 and then the endcode.
                    byte[] label1 = new byte[byteCount+1];
                    for(int h =0;h<label1.Length-1;h++)
                    {
                        if (label.Length <= h)
                        {
                            label1[h] = 0;
                        }
                        else
                        {
                            label1[h] = label[h];
                        }
                    }
                    
                    label1[label1.Length-1] = endCode;
                    BitArray seb1_2 = new BitArray(label1);
                    // Writing stops at the image end, so a field near the end is cut off.
                    for (int odad = 0; odad < seb1_2.Length && stPos < EProm.Length; odad++)
                    {
                        EProm[stPos++] = seb1_2[odad];
                    }

                }
                else if (((XElement)z.Tag).Attribute("type").Value == "IPAdress")
                {
                    XElement tp = ((XElement)z.Tag);
                    int stPos = pos * 8;
                    // Cell 2 keeps the shown order, so it is reversed back unless DirectOrder is
                    // "1".
                    byte[] dump = BitArrayToBytes(z.Cells[2].Value as BitArray);
                    if (tp.Attribute("DirectOrder").Value != "1")
                    {
                        dump = dump.Reverse().ToArray();
                    }
                    BitArray seb1 = new BitArray(dump);

                    for (int odad = 0; odad < seb1.Length && stPos < EProm.Length; odad++)
                    {
                        EProm[stPos++] = seb1[odad];
                    }
                }
                else if (((XElement)z.Tag).Attribute("type").Value == "HexArray")
                {
                    XElement tp = ((XElement)z.Tag);
                    int stPos = pos * 8;
                    BitArray seb1 = z.Cells[2].Value as BitArray;

                    for (int odad = 0; odad < seb1.Length && stPos < EProm.Length; odad++)
                    {
                        EProm[stPos++] = seb1[odad];
                    }
                }
                else if (((XElement)z.Tag).Attribute("type").Value == "DateTime")
                {
                    // The first entry of the time source list writes the current time instead of
                    // the cell. That time is one second ahead, in UTC, plus the time-zone list
                    // index plus 2 hours, so index 1 gives UTC+3.
                    bool zmes = MainForm.mainForm.cbUseSysTime.SelectedIndex == 0;
                    int TimeZoneAhead = MainForm.mainForm.cbTimeZone.SelectedIndex + 2;

                    XElement tp = ((XElement)z.Tag);
                    int stPos = pos * 8;
                    BitArray seb1_2;

                    // Otherwise the cell text is parsed; unparsable text leaves the picker's
                    // default date.
                    if (!zmes)
                    {
                        DateTimeParam dt1 = new DateTimeParam(z.Cells[1].Value as string);
                        seb1_2 = new BitArray(dt1.GetBytes((XElement)z.Tag));
                    }
                    else
                    {
                        DateTimeParam dt1 = new DateTimeParam(null);
                        DateTime res = DateTime.Now;
                        res=res.AddSeconds(1);
                        res = res.ToUniversalTime();
                        dt1.Value = res.AddHours(TimeZoneAhead);
                        seb1_2 = new BitArray(dt1.GetBytes((XElement)z.Tag));
                    }
                    BitArray seb1 = new BitArray(BitArrayToBytes(seb1_2));
                    for (int odad = 0; odad < seb1.Length && stPos < EProm.Length; odad++)
                    {
                        EProm[stPos++] = seb1[odad];
                    }
                }
                else
                {
                    // The flag lives outside the loop, so a parameter without reversebytes uses
                    // the value of the last one that had it.
                    if (var.Attributes("reversebytes").Count() > 0)
                    {
                        existReversebytes = var.Attribute("reversebytes").Value == "1";
                    }
                    string mask = var.Element("mask").Value;
                    ParamValue.CheckMask(ref mask);
                    int stPos = pos * 8;
                    int firstBit = 0;
                    BitArray seb = z.Cells[2].Value as BitArray;
                    // A row with no bits in cell 2 stops the whole encoding and returns null.
                    if (seb != null)
                    {
                        seb.Length = mask.Length;
                    }
                    else
                    {
                        return null;
                    }
                    // A field that would run past the image end shows a message and is skipped,
                    // and the loop goes on.
                    if (stPos + mask.Length > EProm.Length)
                    {
                        MessageBox.Show("Ошибка в длине данных комманды.");
                    }
                    else
                    {
                        // Byte order is swapped whole-byte-wise, mirroring the swap made when
                        // reading.
                        if (existReversebytes)
                        {
                            byte[] bytes = Extantion.ToBytes(seb);
                            byte[] revBytes = new byte[bytes.Length];
                            for (int t = 0; t < bytes.Length; t++)
                            {
                                revBytes[t] = bytes[bytes.Length - 1 - t];
                            }
                            seb = new BitArray(revBytes);
                        }
                        // Walks the mask from its right end, with the last character at the
                        // address's bit 0. Each '1' takes the next bit of seb, starting from bit
                        // 0, and each '0' skips an image bit, leaving it as it was.
                        for (int t = mask.Length - 1; t >= 0; t--)
                        {

                            if (mask[t] == '1')
                            {
                                EProm[stPos++] = seb[firstBit++];
                            }
                            else
                            {
                                stPos++;
                            }
                        }
                    }
                }
            }
            // The image length is a whole number of bytes here, so no bits are dropped.
            return BitArrayToBytes(EProm);
        }

        /// <summary>
        /// Entering column 1 starts editing at once, which shows the typed editor without a second
        /// click.
        /// </summary>
        public void ParametersGrid_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

            if (e.ColumnIndex != 1) return;
            this.BeginEdit(false);
        }
    }
}

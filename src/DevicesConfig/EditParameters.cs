/*
 * Edits one DataStruct XML element in place through a header, a parameter grid and a value-type
 * grid. Each grid row's Tag holds the element it was loaded from, so Apply can update existing
 * elements rather than rebuilding them. The hidden cVtItems column stores each value type's child
 * XML. The single tbItems box edits that column for the current row, and ShowItems and
 * tbItems_TextChanged keep the two in step. On OK, Apply checks every row first and only then
 * writes. Rows without a Tag get new Param or ValType elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace DevicesConfig
{
    /// <summary>
    /// Editor of a data block (DataStruct): name, length in bytes, default image (Default, hex),
    /// parameters (children of Parameters) and value types (children of Values). A value type's
    /// attributes other than valtypeid and type are edited as "name=value; name=value" text (a
    /// ";" inside a value is written twice) and its children (items, ranges, date parts) as XML text. The element is changed in place and
    /// only on OK; attributes and children the dialog does not show are kept, and a value type
    /// whose text was not touched keeps its attributes and children as they were.
    /// </summary>
    public partial class EditParameters : Form
    {
        /// <summary>For a new value type: its attributes and children as the reading grid needs them.</summary>
        private static readonly Dictionary<string, string[]> Templates = new Dictionary<string, string[]>
        {
            { "ComboBox", new[] { "refparams=", "<Item valuename=\"Нет\" valueid=\"0\">00000000</Item>" + Environment.NewLine + "<Item valuename=\"Да\" valueid=\"1\">00000001</Item>" } },
            { "NumericUpDown", new[] { "", "<Range valueid=\"1\" step=\"1\" istep=\"1\" maxvalue=\"255\" minvalue=\"0\" middleval=\"0\">00000000</Range>" } },
            { "String", new[] { "length=16; codepage=windows-1251; endcode=00", "" } },
            { "BCD", new[] { "step=1; istep=1; maxvalue=99; minvalue=0", "" } },
            { "BCDLine", new[] { "", "" } },
            { "DateTime", new[] { "bcd=false", string.Join(Environment.NewLine, new[] { "day", "month", "year", "hour", "minute", "second" }.Select((p, i) => "<Part type=\"" + p + "\" index=\"" + i + "\" />")) } },
            { "IPAdress", new[] { "DirectOrder=1", "" } },
            { "HexArray", new[] { "length=4", "" } },
        };

        /// <summary>
        /// Owned by the caller and changed in place. Cancel leaves it untouched only because
        /// writing happens solely in Apply.
        /// </summary>
        private readonly XElement dataStruct;
        /// <summary>The value type row whose children tbItems shows.</summary>
        private DataGridViewRow itemsRow;
        /// <summary>
        /// Set while ShowItems fills tbItems, so the resulting TextChanged does not write the text
        /// back into the row.
        /// </summary>
        private bool loadingItems;

        public EditParameters(XElement dataStructElement)
        {
            InitializeComponent();
            dataStruct = dataStructElement;
            cVtType.Items.AddRange(Templates.Keys.ToArray());

            tbName.Text = (string)dataStruct.Attribute("name") ?? "";
            int length;
            int.TryParse((string)dataStruct.Attribute("length"), out length);
            // A missing or unparsable length leaves 0. An out-of-range one is clamped, e.g. 70000
            // becomes 65535.
            numLength.Value = Math.Max(numLength.Minimum, Math.Min(numLength.Maximum, length));
            tbDefault.Text = (string)dataStruct.Element("Default") ?? "";

            XElement pars = dataStruct.Element("Parameters");
            if (pars != null)
                foreach (XElement p in pars.Elements())
                {
                    // Cell values are given in column order: name, code, value type, address,
                    // mask, then the three flags.
                    int i = gParams.Rows.Add((string)p.Attribute("name") ?? "", (string)p.Attribute("paramid") ?? "",
                        (string)p.Element("valtypeid") ?? "", (string)p.Element("adress") ?? "", (string)p.Element("mask") ?? "",
                        IsExtended(p), IsReadOnly(p), IsReversed(p));
                    gParams.Rows[i].Tag = p;
                }
            XElement vals = dataStruct.Element("Values");
            if (vals != null)
                foreach (XElement v in vals.Elements())
                {
                    string type = (string)v.Attribute("type");
                    // An unknown type is offered too, so the combo box cell can show it.
                    if (!string.IsNullOrEmpty(type) && !cVtType.Items.Contains(type)) cVtType.Items.Add(type);
                    // A missing type is stored as null, which leaves the combo cell empty instead
                    // of raising a data error.
                    int i = gValues.Rows.Add((string)v.Attribute("valtypeid") ?? "", string.IsNullOrEmpty(type) ? null : type,
                        AttributesText(v), ItemsText(v));
                    gValues.Rows[i].Tag = v;
                }
            // Shows the children of the first value type; an empty grid has only the new row, so
            // tbItems starts disabled.
            ShowItems(gValues.CurrentRow);
        }

        /// <summary>
        /// Any extend or readonly value other than "0" counts as set, while reversebytes is set
        /// only by exactly "1".
        /// </summary>
        private static bool IsExtended(XElement p) { return (string)p.Attribute("extend") != null && (string)p.Attribute("extend") != "0"; }
        private static bool IsReadOnly(XElement p) { return (string)p.Attribute("readonly") != null && (string)p.Attribute("readonly") != "0"; }
        private static bool IsReversed(XElement p) { return (string)p.Attribute("reversebytes") == "1"; }

        private static bool IsOwnAttribute(XAttribute a)
        {
            // Namespace declarations are excluded as well, so they never show in the text and are
            // kept when the rest is replaced.
            return a.IsNamespaceDeclaration || a.Name == "valtypeid" || a.Name == "type";
        }

        private static string AttributesText(XElement v)
        {
            // Example: length="16" and endcode="0;1" give "length=16; endcode=0;;1".
            return string.Join("; ", v.Attributes().Where(a => !IsOwnAttribute(a)).Select(a => a.Name + "=" + a.Value.Replace(";", ";;")));
        }

        private static string ItemsText(XElement v)
        {
            // Takes all child nodes, including text and comments, one per line, in their
            // serialized form.
            return string.Join(Environment.NewLine, v.Nodes().Select(n => n.ToString()));
        }

        private static string CellText(DataGridViewRow row, DataGridViewColumn column)
        {
            // A null cell gives an empty string, so empty and never-filled cells are treated
            // alike.
            return Convert.ToString(row.Cells[column.Index].Value).Trim();
        }

        private static bool CellFlag(DataGridViewRow row, DataGridViewColumn column)
        {
            // A new checkbox cell may still hold null, which reads as false.
            return row.Cells[column.Index].Value is bool && (bool)row.Cells[column.Index].Value;
        }

        /// <summary>
        /// Returns the largest numeric code plus one and skips codes that are not numbers. Codes 1,
        /// 5 and "x" give "6"; a grid with no codes gives "1".
        /// </summary>
        private static string NextId(DataGridView grid, DataGridViewColumn column)
        {
            int max = 0, id;
            foreach (DataGridViewRow r in grid.Rows)
                if (!r.IsNewRow && int.TryParse(CellText(r, column), out id) && id > max) max = id;
            return (max + 1).ToString();
        }

        private static List<XAttribute> ParseAttributes(string text)
        {
            // Split at single ";"; a doubled one stands for a ";" in a value.
            List<string> parts = new List<string> { "" };
            // Example: "a=1;;2; b=3" splits into "a=1;2" and " b=3".
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != ';') parts[parts.Count - 1] += text[i];
                else if (i + 1 < text.Length && text[i + 1] == ';') parts[parts.Count - 1] += text[i++];
                else parts.Add("");
            }
            List<XAttribute> list = new List<XAttribute>();
            foreach (string part in parts)
            {
                // Blank parts are skipped, so a trailing ";" or an empty text is accepted.
                if (part.Trim() == "") continue;
                int eq = part.IndexOf('=');
                if (eq < 0) throw new FormatException("нет знака «=» в «" + part.Trim() + "»");
                string name = part.Substring(0, eq).Trim();
                // An invalid name throws XmlException; Apply catches it as any Exception and shows
                // the message.
                XmlConvert.VerifyName(name);
                if (name == "valtypeid" || name == "type") throw new FormatException("атрибут " + name + " задаётся в своём столбце");
                if (list.Any(a => a.Name == name)) throw new FormatException("атрибут " + name + " задан дважды");
                // The value is everything after the first "=", so "x=a=b" gives x the value "a=b".
                list.Add(new XAttribute(name, part.Substring(eq + 1).Trim()));
            }
            return list;
        }

        private static List<XNode> ParseItems(string text)
        {
            // The wrapper root lets several sibling elements and loose text parse together.
            // Malformed markup throws XmlException.
            return XElement.Parse("<Items>" + text + "</Items>").Nodes().ToList();
        }

        private void gParams_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // A new parameter gets the next free code and points at the first described value
            // type, or "1" when there is none yet.
            e.Row.Cells[cParamId.Index].Value = NextId(gParams, cParamId);
            DataGridViewRow first = gValues.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => !r.IsNewRow);
            e.Row.Cells[cValTypeId.Index].Value = first == null ? "1" : CellText(first, cVtId);
            e.Row.Cells[cAdress.Index].Value = "0";
            e.Row.Cells[cMask.Index].Value = "11111111";
            e.Row.Cells[cExtend.Index].Value = false;
            e.Row.Cells[cReadOnly.Index].Value = false;
            e.Row.Cells[cReverse.Index].Value = false;
        }

        private void gValues_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells[cVtId.Index].Value = NextId(gValues, cVtId);
            e.Row.Cells[cVtAttrs.Index].Value = "";
            e.Row.Cells[cVtItems.Index].Value = "";
        }

        private void gValues_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // The type is committed at once, so its template appears without leaving the cell.
            if (gValues.IsCurrentCellDirty && gValues.CurrentCell.ColumnIndex == cVtType.Index)
                gValues.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void gValues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index comes from the header row.
            if (e.RowIndex < 0 || e.ColumnIndex != cVtType.Index) return;
            DataGridViewRow row = gValues.Rows[e.RowIndex];
            string[] template;
            // Only an empty type description gets the template, so a filled one is never lost.
            if (CellText(row, cVtAttrs) != "" || CellText(row, cVtItems) != "" || !Templates.TryGetValue(CellText(row, cVtType), out template)) return;
            row.Cells[cVtAttrs.Index].Value = template[0];
            row.Cells[cVtItems.Index].Value = template[1];
            // The hidden items cell changed, so tbItems has to show the template at once.
            ShowItems(row);
        }

        private void gValues_CurrentCellChanged(object sender, EventArgs e)
        {
            ShowItems(gValues.CurrentRow);
        }

        private void gValues_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            ShowItems(gValues.CurrentRow);
        }

        private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Suppresses the grid's own exception for an unacceptable cell value; Apply's checks
            // report bad rows instead.
            e.ThrowException = false;
        }

        private void ShowItems(DataGridViewRow row)
        {
            // The new row has no stored items to edit, so tbItems is cleared and disabled for it.
            itemsRow = row == null || row.IsNewRow ? null : row;
            loadingItems = true;
            tbItems.Text = itemsRow == null ? "" : Convert.ToString(itemsRow.Cells[cVtItems.Index].Value);
            tbItems.Enabled = itemsRow != null;
            loadingItems = false;
        }

        private void tbItems_TextChanged(object sender, EventArgs e)
        {
            // A row deleted from the grid has a null DataGridView; writing into it would do
            // nothing useful.
            if (loadingItems || itemsRow == null || itemsRow.DataGridView == null) return;
            // The items column is hidden, so this box is its only editor.
            itemsRow.Cells[cVtItems.Index].Value = tbItems.Text;
        }

        /// <summary>
        /// Always returns false, so a check can end Apply with "return Fail(...)". Selecting the
        /// cell also shows the offending row.
        /// </summary>
        private bool Fail(DataGridView grid, DataGridViewRow row, DataGridViewColumn column, string text)
        {
            MessageBox.Show(text, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            if (grid != null)
            {
                grid.Focus();
                grid.CurrentCell = row.Cells[column.Index];
            }
            return false;
        }

        /// <summary>
        /// Checks everything first and only then writes into the element, so a refused OK leaves
        /// the element as it was.
        /// </summary>
        private bool Apply()
        {
            // Commits a cell that is still being edited, so its text takes part in the checks.
            gParams.EndEdit();
            gValues.EndEdit();
            string name = tbName.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("Введите наименование структуры.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbName.Focus();
                return false;
            }
            // Whitespace is dropped, so "0a 1B" becomes "0a1B". An empty text passes the hex check
            // and means no Default.
            string def = new string(tbDefault.Text.Where(c => !char.IsWhiteSpace(c)).ToArray());
            if (!def.All(Uri.IsHexDigit))
            {
                MessageBox.Show("Значение по умолчанию должно состоять из шестнадцатеричных цифр.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbDefault.Focus();
                return false;
            }

            // The new row is excluded from all checks and from writing.
            List<DataGridViewRow> valRows = gValues.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            List<List<XAttribute>> valAttrs = new List<List<XAttribute>>();
            List<List<XNode>> valItems = new List<List<XNode>>();
            HashSet<string> valIds = new HashSet<string>();
            foreach (DataGridViewRow r in valRows)
            {
                // Text left as loaded is not parsed: the element keeps its own attributes and
                // children for it.
                XElement v = r.Tag as XElement;
                // Row numbers are shown counting from 1.
                string row = "Тип значения в строке " + (r.Index + 1) + ": ";
                string id = CellText(r, cVtId);
                if (id == "") return Fail(gValues, r, cVtId, row + "не задан код.");
                if (!valIds.Add(id)) return Fail(gValues, r, cVtId, row + "код " + id + " уже есть.");
                if (CellText(r, cVtType) == "") return Fail(gValues, r, cVtType, row + "не выбран тип.");
                // null marks text left as loaded. The comparison is trimmed because CellText trims
                // the cell.
                try { valAttrs.Add(v != null && CellText(r, cVtAttrs) == AttributesText(v).Trim() ? null : ParseAttributes(CellText(r, cVtAttrs))); }
                catch (Exception ex) { return Fail(gValues, r, cVtAttrs, row + "ошибка в атрибутах: " + ex.Message); }
                // Items text is compared untrimmed, so even added blank lines cause a reparse.
                try { valItems.Add(v != null && Convert.ToString(r.Cells[cVtItems.Index].Value) == ItemsText(v) ? null : ParseItems(Convert.ToString(r.Cells[cVtItems.Index].Value))); }
                catch (XmlException ex)
                {
                    // Selecting a cell in the bad row makes CurrentCellChanged load its items, and
                    // focus then goes to tbItems, where the XML is edited.
                    Fail(gValues, r, cVtId, row + "ошибка в элементах: " + ex.Message);
                    tbItems.Focus();
                    return false;
                }
            }

            List<DataGridViewRow> parRows = gParams.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            HashSet<string> parIds = new HashSet<string>();
            foreach (DataGridViewRow r in parRows)
            {
                string row = "Параметр в строке " + (r.Index + 1) + ": ";
                int adress;
                if (CellText(r, cName) == "") return Fail(gParams, r, cName, row + "не задано наименование.");
                string id = CellText(r, cParamId);
                if (id == "") return Fail(gParams, r, cParamId, row + "не задан код.");
                if (!parIds.Add(id)) return Fail(gParams, r, cParamId, row + "код " + id + " уже есть.");
                // Works only because every value type id was collected in the loop above; the
                // value types must therefore be checked first.
                if (!valIds.Contains(CellText(r, cValTypeId))) return Fail(gParams, r, cValTypeId, row + "тип значения «" + CellText(r, cValTypeId) + "» не описан в таблице типов.");
                // Rejects non-numbers and negatives, such as "-1" or "0x10".
                if (!int.TryParse(CellText(r, cAdress), out adress) || adress < 0) return Fail(gParams, r, cAdress, row + "адрес должен быть целым числом от 0.");
                if (CellText(r, cMask) == "") return Fail(gParams, r, cMask, row + "не задана маска.");
            }

            // Header.
            SetAttribute(dataStruct, "name", name);
            SetAttribute(dataStruct, "length", ((int)numLength.Value).ToString());

            // Parameters, in grid order.
            List<XElement> pars = new List<XElement>();
            foreach (DataGridViewRow r in parRows)
            {
                // Only rows loaded from the element carry a Tag; added rows get a new Param.
                XElement p = r.Tag as XElement ?? new XElement("Param");
                SetAttribute(p, "name", CellText(r, cName));
                SetAttribute(p, "paramid", CellText(r, cParamId));
                SetFlag(p, "extend", CellFlag(r, cExtend), IsExtended);
                // "readonly" is optional: an absent one already means writable.
                if (p.Attribute("readonly") != null || CellFlag(r, cReadOnly))
                    SetFlag(p, "readonly", CellFlag(r, cReadOnly), IsReadOnly);
                // Unlike readonly, reversebytes and extend are always written, as "0" when absent
                // and unchecked.
                SetFlag(p, "reversebytes", CellFlag(r, cReverse), IsReversed);
                SetChild(p, "valtypeid", CellText(r, cValTypeId));
                SetChild(p, "adress", CellText(r, cAdress));
                SetChild(p, "mask", CellText(r, cMask));
                pars.Add(p);
            }
            // Parameters deleted from the grid drop out here, and the rest follow the grid order.
            ReplaceChildren("Parameters", pars);

            // Value types, in grid order.
            List<XElement> vals = new List<XElement>();
            // Index i keeps valAttrs and valItems aligned with valRows, since all three were
            // filled in the same order.
            for (int i = 0; i < valRows.Count; i++)
            {
                DataGridViewRow r = valRows[i];
                XElement v = r.Tag as XElement ?? new XElement("ValType");
                SetAttribute(v, "valtypeid", CellText(r, cVtId));
                SetAttribute(v, "type", CellText(r, cVtType));
                if (valAttrs[i] != null)
                {
                    // Keeps valtypeid and type and replaces only the edited attributes.
                    v.Attributes().Where(a => !IsOwnAttribute(a)).Remove();
                    v.Add(valAttrs[i]);
                }
                if (valItems[i] != null)
                {
                    // Removes all child nodes, including text and comments, before adding the
                    // parsed ones.
                    v.RemoveNodes();
                    v.Add(valItems[i]);
                }
                vals.Add(v);
            }
            ReplaceChildren("Values", vals);

            // Default image: written only when its text was changed, removed when cleared.
            if (tbDefault.Text != ((string)dataStruct.Element("Default") ?? ""))
            {
                if (def == "") dataStruct.Elements("Default").Remove();
                else dataStruct.SetElementValue("Default", def.ToUpper());
            }
            return true;
        }

        private static void SetAttribute(XElement el, string name, string value)
        {
            // Writes only when the value differs, leaving an equal attribute untouched.
            if ((string)el.Attribute(name) != value) el.SetAttributeValue(name, value);
        }

        /// <summary>Writes "1" or "0" unless the present value already means the same.</summary>
        private static void SetFlag(XElement el, string name, bool value, Func<XElement, bool> current)
        {
            // Keeps an existing value that already means the same state, e.g. extend="2" stays
            // while the box is checked.
            if (el.Attribute(name) == null || current(el) != value) el.SetAttributeValue(name, value ? "1" : "0");
        }

        private static void SetChild(XElement el, string name, string value)
        {
            // SetElementValue changes the first child with that name, or adds one when it is
            // missing.
            if ((string)el.Element(name) != value) el.SetElementValue(name, value);
        }

        /// <summary>Puts the elements as the only child elements of the container, creating it if needed.</summary>
        private void ReplaceChildren(string container, List<XElement> elements)
        {
            XElement c = dataStruct.Element(container);
            if (c == null)
            {
                c = new XElement(container);
                dataStruct.Add(c);
            }
            // Only child elements are removed; comments and text inside the container stay.
            c.Elements().Remove();
            c.Add(elements);
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // On failure DialogResult stays unset and the dialog remains open. bOK carries no
            // DialogResult of its own, so a refused Apply never closes it.
            if (Apply()) DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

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
            this.pTop = new System.Windows.Forms.Panel();
            this.lName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lLength = new System.Windows.Forms.Label();
            this.numLength = new System.Windows.Forms.NumericUpDown();
            this.lDefault = new System.Windows.Forms.Label();
            this.tbDefault = new System.Windows.Forms.TextBox();
            this.split = new System.Windows.Forms.SplitContainer();
            this.gParams = new System.Windows.Forms.DataGridView();
            this.cName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cParamId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cValTypeId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAdress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cExtend = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cReadOnly = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cReverse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.lParams = new System.Windows.Forms.Label();
            this.gValues = new System.Windows.Forms.DataGridView();
            this.cVtId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cVtType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cVtAttrs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cVtItems = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pItems = new System.Windows.Forms.Panel();
            this.tbItems = new System.Windows.Forms.TextBox();
            this.lItems = new System.Windows.Forms.Label();
            this.lValues = new System.Windows.Forms.Label();
            this.pBottom = new System.Windows.Forms.Panel();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.pTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.split)).BeginInit();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gParams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gValues)).BeginInit();
            this.pItems.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pTop
            // 
            this.pTop.Controls.Add(this.lName);
            this.pTop.Controls.Add(this.tbName);
            this.pTop.Controls.Add(this.lLength);
            this.pTop.Controls.Add(this.numLength);
            this.pTop.Controls.Add(this.lDefault);
            this.pTop.Controls.Add(this.tbDefault);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(800, 62);
            this.pTop.TabIndex = 0;
            // 
            // lName
            // 
            this.lName.AutoSize = true;
            this.lName.Location = new System.Drawing.Point(12, 11);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(86, 13);
            this.lName.Text = "Наименование:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(130, 8);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(330, 20);
            this.tbName.TabIndex = 0;
            // 
            // lLength
            // 
            this.lLength.AutoSize = true;
            this.lLength.Location = new System.Drawing.Point(480, 11);
            this.lLength.Name = "lLength";
            this.lLength.Size = new System.Drawing.Size(74, 13);
            this.lLength.Text = "Длина, байт:";
            // 
            // numLength
            // 
            this.numLength.Location = new System.Drawing.Point(565, 8);
            this.numLength.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numLength.Name = "numLength";
            this.numLength.Size = new System.Drawing.Size(80, 20);
            this.numLength.TabIndex = 1;
            // 
            // lDefault
            // 
            this.lDefault.AutoSize = true;
            this.lDefault.Location = new System.Drawing.Point(12, 37);
            this.lDefault.Name = "lDefault";
            this.lDefault.Size = new System.Drawing.Size(112, 13);
            this.lDefault.Text = "По умолчанию (Hex):";
            // 
            // tbDefault
            // 
            this.tbDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDefault.Location = new System.Drawing.Point(130, 34);
            this.tbDefault.Name = "tbDefault";
            this.tbDefault.Size = new System.Drawing.Size(658, 20);
            this.tbDefault.TabIndex = 2;
            // 
            // split
            // 
            this.split.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split.Name = "split";
            this.split.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.split.Panel1.Controls.Add(this.gParams);
            this.split.Panel1.Controls.Add(this.lParams);
            this.split.Panel2.Controls.Add(this.gValues);
            this.split.Panel2.Controls.Add(this.pItems);
            this.split.Panel2.Controls.Add(this.lValues);
            this.split.Size = new System.Drawing.Size(800, 500);
            this.split.SplitterDistance = 260;
            this.split.TabIndex = 1;
            // 
            // gParams
            // 
            this.gParams.AllowUserToResizeRows = false;
            this.gParams.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gParams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cName,
            this.cParamId,
            this.cValTypeId,
            this.cAdress,
            this.cMask,
            this.cExtend,
            this.cReadOnly,
            this.cReverse});
            this.gParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gParams.Name = "gParams";
            this.gParams.RowHeadersWidth = 24;
            this.gParams.TabIndex = 0;
            this.gParams.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grid_DataError);
            this.gParams.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.gParams_DefaultValuesNeeded);
            // 
            // cName
            // 
            this.cName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cName.HeaderText = "Наименование";
            this.cName.MinimumWidth = 120;
            this.cName.Name = "cName";
            // 
            // cParamId
            // 
            this.cParamId.HeaderText = "Код";
            this.cParamId.Name = "cParamId";
            this.cParamId.Width = 50;
            // 
            // cValTypeId
            // 
            this.cValTypeId.HeaderText = "Тип значения";
            this.cValTypeId.Name = "cValTypeId";
            this.cValTypeId.Width = 90;
            // 
            // cAdress
            // 
            this.cAdress.HeaderText = "Адрес";
            this.cAdress.Name = "cAdress";
            this.cAdress.Width = 60;
            // 
            // cMask
            // 
            this.cMask.HeaderText = "Маска (биты)";
            this.cMask.Name = "cMask";
            this.cMask.Width = 130;
            // 
            // cExtend
            // 
            this.cExtend.HeaderText = "Расширенный";
            this.cExtend.Name = "cExtend";
            this.cExtend.Width = 90;
            // 
            // cReadOnly
            // 
            this.cReadOnly.HeaderText = "Только чтение";
            this.cReadOnly.Name = "cReadOnly";
            this.cReadOnly.Width = 100;
            // 
            // cReverse
            // 
            this.cReverse.HeaderText = "Обр. порядок байт";
            this.cReverse.Name = "cReverse";
            this.cReverse.Width = 120;
            // 
            // lParams
            // 
            this.lParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.lParams.Name = "lParams";
            this.lParams.Size = new System.Drawing.Size(800, 18);
            this.lParams.Text = "Параметры:";
            // 
            // gValues
            // 
            this.gValues.AllowUserToResizeRows = false;
            this.gValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cVtId,
            this.cVtType,
            this.cVtAttrs,
            this.cVtItems});
            this.gValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gValues.Name = "gValues";
            this.gValues.RowHeadersWidth = 24;
            this.gValues.TabIndex = 0;
            this.gValues.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gValues_CellValueChanged);
            this.gValues.CurrentCellChanged += new System.EventHandler(this.gValues_CurrentCellChanged);
            this.gValues.CurrentCellDirtyStateChanged += new System.EventHandler(this.gValues_CurrentCellDirtyStateChanged);
            this.gValues.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grid_DataError);
            this.gValues.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.gValues_DefaultValuesNeeded);
            this.gValues.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.gValues_UserAddedRow);
            // 
            // cVtId
            // 
            this.cVtId.HeaderText = "Код";
            this.cVtId.Name = "cVtId";
            this.cVtId.Width = 50;
            // 
            // cVtType
            // 
            this.cVtType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.DropDownButton;
            this.cVtType.HeaderText = "Тип";
            this.cVtType.Name = "cVtType";
            this.cVtType.Width = 110;
            // 
            // cVtAttrs
            // 
            this.cVtAttrs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cVtAttrs.HeaderText = "Атрибуты (имя=значение; имя=значение)";
            this.cVtAttrs.Name = "cVtAttrs";
            // 
            // cVtItems
            // 
            this.cVtItems.Name = "cVtItems";
            this.cVtItems.Visible = false;
            // 
            // pItems
            // 
            this.pItems.Controls.Add(this.tbItems);
            this.pItems.Controls.Add(this.lItems);
            this.pItems.Dock = System.Windows.Forms.DockStyle.Right;
            this.pItems.Name = "pItems";
            this.pItems.Size = new System.Drawing.Size(320, 218);
            this.pItems.TabIndex = 1;
            // 
            // tbItems
            // 
            this.tbItems.AcceptsReturn = true;
            this.tbItems.AcceptsTab = true;
            this.tbItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbItems.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbItems.Multiline = true;
            this.tbItems.Name = "tbItems";
            this.tbItems.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbItems.TabIndex = 0;
            this.tbItems.WordWrap = false;
            this.tbItems.TextChanged += new System.EventHandler(this.tbItems_TextChanged);
            // 
            // lItems
            // 
            this.lItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.lItems.Name = "lItems";
            this.lItems.Size = new System.Drawing.Size(320, 18);
            this.lItems.Text = "Элементы выбранного типа (XML):";
            // 
            // lValues
            // 
            this.lValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.lValues.Name = "lValues";
            this.lValues.Size = new System.Drawing.Size(800, 18);
            this.lValues.Text = "Типы значений:";
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bOK);
            this.pBottom.Controls.Add(this.bCancel);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(800, 38);
            this.pBottom.TabIndex = 2;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.Location = new System.Drawing.Point(632, 8);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(713, 8);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // EditParameters
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.split);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.pTop);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "EditParameters";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Структура данных";
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLength)).EndInit();
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split)).EndInit();
            this.split.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gParams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gValues)).EndInit();
            this.pItems.ResumeLayout(false);
            this.pItems.PerformLayout();
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pTop;
        private System.Windows.Forms.Label lName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lLength;
        private System.Windows.Forms.NumericUpDown numLength;
        private System.Windows.Forms.Label lDefault;
        private System.Windows.Forms.TextBox tbDefault;
        private System.Windows.Forms.SplitContainer split;
        private System.Windows.Forms.DataGridView gParams;
        private System.Windows.Forms.DataGridViewTextBoxColumn cName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cParamId;
        private System.Windows.Forms.DataGridViewTextBoxColumn cValTypeId;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAdress;
        private System.Windows.Forms.DataGridViewTextBoxColumn cMask;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cExtend;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cReadOnly;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cReverse;
        private System.Windows.Forms.Label lParams;
        private System.Windows.Forms.DataGridView gValues;
        private System.Windows.Forms.DataGridViewTextBoxColumn cVtId;
        private System.Windows.Forms.DataGridViewComboBoxColumn cVtType;
        private System.Windows.Forms.DataGridViewTextBoxColumn cVtAttrs;
        private System.Windows.Forms.DataGridViewTextBoxColumn cVtItems;
        private System.Windows.Forms.Panel pItems;
        private System.Windows.Forms.TextBox tbItems;
        private System.Windows.Forms.Label lItems;
        private System.Windows.Forms.Label lValues;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
    }
}

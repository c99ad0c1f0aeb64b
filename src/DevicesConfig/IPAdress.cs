using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevicesConfig
{
    public class IPAdress : MaskedTextBox
    {
        public IPAdress()
            : base("000\\.000\\.000\\.000")
        {
            AllowPromptAsInput = true;
            ResetOnPrompt = false;
            SkipLiterals = true;
            // Overwrite mode plus skipped literals lets digits be typed straight through the dots
            // without shifting later groups.
            InsertKeyMode = InsertKeyMode.Overwrite;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Delete writes '0' over the digit at the caret instead of removing it, so later
            // groups keep their positions; a dot is left as it is. Marking the key handled stops
            // the base control from deleting anything.
            if (e.KeyCode == Keys.Delete)
            {
                var idx = SelectionStart;
                var data = Text.ToCharArray();
                if (data.Length > idx && data[idx] != '.')
                {
                    data[idx] = '0';
                }
                Text = new string(data);
                SelectionStart = idx;
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
            var pos = SelectionStart;

            if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.OemQuestion || e.KeyCode == Keys.Decimal)
            {
                // Padding to the 15-character mask width keeps the index lookups below in range
                // when Text is shorter.
                var data = Text.PadRight(15);
                pos = pos >= data.Length ? data.Length - 1 : pos;
                var dot = data.LastIndexOf('.', pos);
                // When the caret sits on a dot, the search steps back to the dot before it, so the
                // group left of the caret is the one checked.
                dot = dot == pos ? data.LastIndexOf('.', pos - 1) : dot;
                dot = dot == -1 ? 0 : dot;
                var nextDot = data.IndexOf('.', pos);
                nextDot = nextDot == -1 ? data.Length - 1 : nextDot;
                // Example: for "192.300.1" with the caret at 7, dot is 3 and nextDot is 7, so str
                // is "300". That fails byte parsing, so the group is rewritten as "255".
                var str = data.Substring(dot, nextDot - dot).Replace(".", "").Trim();
                byte res;
                if (string.IsNullOrEmpty(str) || !byte.TryParse(str, out res))
                {
                    var start = data[dot] == '.' ? dot + 1 : dot;
                    data = data.Remove(start, nextDot - start).Insert(start, "255");
                    Text = data;
                    SelectionStart = pos + 1;
                    return;
                }
                // A valid group moves the selection to the next three digits so they get
                // overwritten; the last group has no next group.
                if (nextDot < data.Length - 1)
                {
                    Select(nextDot + 1, 3);
                    return;
                }
            }
            else if (pos != 0)
            {
                var data = Text.PadRight(15);
                // Without a dot key, the group is checked only once the caret lands on a dot or at
                // the end, that is, after its third digit.
                if (pos == 15 || data[pos] == '.')
                {
                    pos--;
                    var dot = data.LastIndexOf('.', pos);
                    dot = dot == -1 ? 0 : dot;
                    var nextDot = data.IndexOf('.', pos);
                    nextDot = nextDot == -1 ? data.Length - 1 : nextDot;
                    var str = data.Substring(dot, nextDot - dot).Replace(".", "").Trim();
                    byte res;
                    if (string.IsNullOrEmpty(str) || !byte.TryParse(str, out res))
                    {
                        var start = data[dot] == '.' ? dot + 1 : dot;
                        data = data.Remove(start, nextDot - start).Insert(start, "255");
                        Text = data;
                        SelectionStart = pos + 1;
                    }
                }
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            var list = Text.Split('.');
            for (int i = 0; i < list.Length; i++)
            {
                byte res;
                if (!byte.TryParse(list[i].Trim(), out res))
                {
                    list[i] = "255";
                }
            }
            Text = string.Join(".", list);
        }

        /// <summary>
        /// Marking Right as an input key sends it to this control instead of using it for dialog
        /// navigation.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.KeyCode == Keys.Right)
            {
                e.IsInputKey = true;
            }
        }

        public byte[] GetBytes()
        {
            byte[] res = new byte[4];
            var list = Text.Split('.');
            for (int i = 0; i < 4; i++)
            {
                // A part that fails to parse is left as 0.
                byte.TryParse(list[i], out res[i]);
            }
            return res;
        }

        public void SetValue(string value)
        {
            var str = "";
            var list = value.Split('.');
            if (list.Length == 0)
                return;
            foreach (var item in list)
            {
                str += item.PadLeft(3, '0') + ".";
            }
            str = str.Remove(str.Length - 1);
            Text = str;
        }
    }
}

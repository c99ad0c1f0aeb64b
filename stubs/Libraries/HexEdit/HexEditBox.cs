// Stand-in for the outside HexEdit control library, which no package registry serves.
// It holds only the members that Dravonex.HexCommandString and DumpView use: a RichTextBox
// showing bytes as hex text, three characters a byte, with its context menu handlers.
using System;
using System.Text;
using System.Windows.Forms;

namespace HexEdit
{
    public class HexEditBase : RichTextBox
    {
        public struct CharPosition
        {
            public int LinePos;
            public int CharPos;
        }

        protected const int BytesPerLine = 16;
        protected byte[] m_abyData = new byte[0];
        protected bool m_bIgnorePart;
        protected bool m_bNoUpdate;
        protected bool m_bSelChangeProcess;
        protected string m_strAllowed = "0123456789ABCDEF";

        public CharPosition Position
        {
            get
            {
                int line = GetLineFromCharIndex(SelectionStart);
                return new CharPosition { LinePos = line, CharPos = SelectionStart - GetFirstCharIndexFromLine(line) };
            }
        }

        public int LineIndex(int line)
        {
            return line < Lines.Length ? GetFirstCharIndexFromLine(line) : -1;
        }

        /// <summary>The byte whose two hex digits stand just before the caret.</summary>
        protected byte GetByteAtCurrent()
        {
            int start = Math.Max(0, SelectionStart - 3);
            string cell = Text.Substring(start, Math.Min(2, Text.Length - start));
            byte value;
            return byte.TryParse(cell, System.Globalization.NumberStyles.HexNumber, null, out value) ? value : (byte)0;
        }

        public byte[] Data
        {
            get { return m_abyData; }
        }

        public void LoadData(byte[] data)
        {
            m_abyData = data ?? new byte[0];
            var text = new StringBuilder();
            for (int i = 0; i < m_abyData.Length; i++)
            {
                text.Append(m_abyData[i].ToString("X2"));
                text.Append((i + 1) % BytesPerLine == 0 ? '\n' : ' ');
            }
            Text = text.ToString();
        }
    }

    /// <summary>The box linked to a hex box, one character per byte.</summary>
    public class LinkedBox : RichTextBox
    {
        public void UpdateChar(int index, char value)
        {
            if (index < Text.Length)
            {
                Select(index, 1);
                SelectedText = value.ToString();
            }
        }
    }

    public class HexEditBox : HexEditBase
    {
        protected ContextMenu m_menuContext;
        protected MenuItem m_miCopy, m_miPasteASCII, m_miPasteBytes, m_miCopyASCII, m_miCopyBytes, m_miSelectAll;
        protected LinkedBox m_rtbLink;

        protected void MenuPopup(object sender, EventArgs e)
        {
            m_menuContext.MenuItems.Clear();
            m_menuContext.MenuItems.AddRange(new[] { m_miSelectAll, m_miCopyBytes, m_miCopyASCII, m_miCopy, m_miPasteASCII, m_miPasteBytes });
            m_miPasteASCII.Enabled = m_miPasteBytes.Enabled = !ReadOnly && Clipboard.ContainsText();
        }

        protected void Menu_SelectAll(object sender, EventArgs e) { SelectAll(); }

        protected void Menu_Copy(object sender, EventArgs e)
        {
            if (SelectionLength > 0) Clipboard.SetText(SelectedText);
        }

        protected void Menu_CopyBytes(object sender, EventArgs e)
        {
            Clipboard.SetText(BitConverter.ToString(SelectedBytes()).Replace('-', ' '));
        }

        protected void Menu_CopyASCII(object sender, EventArgs e)
        {
            Clipboard.SetText(Encoding.Default.GetString(SelectedBytes()));
        }

        protected void Menu_PasteASCII(object sender, EventArgs e)
        {
            PasteBytes(Encoding.Default.GetBytes(Clipboard.GetText()));
        }

        protected void Menu_PasteBytes(object sender, EventArgs e)
        {
            string hex = Clipboard.GetText().Replace(" ", "").Replace("-", "");
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            PasteBytes(bytes);
        }

        protected void OnResizeBox(object sender, EventArgs e) { }

        private byte[] SelectedBytes()
        {
            int first = SelectionStart / 3, count = (SelectionLength + 2) / 3;
            if (SelectionLength == 0) { first = 0; count = m_abyData.Length; }
            count = Math.Max(0, Math.Min(count, m_abyData.Length - first));
            var result = new byte[count];
            Array.Copy(m_abyData, first, result, 0, count);
            return result;
        }

        private void PasteBytes(byte[] bytes)
        {
            int at = Math.Min(SelectionStart / 3, m_abyData.Length);
            var data = new byte[Math.Max(m_abyData.Length, at + bytes.Length)];
            Array.Copy(m_abyData, data, m_abyData.Length);
            Array.Copy(bytes, 0, data, at, bytes.Length);
            LoadData(data);
        }
    }
}

/*
 * Hex-entry text box for building a command byte by byte, where each byte takes three characters
 * of text. Key handlers steer the caret, and the selection-change handler commits a byte into
 * m_abyData whenever the caret reaches the start of a byte cell, copying it into the linked box if
 * one is set. _CommandLength counts the bytes entered so far, and typing past it grows the array
 * by one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Dravonex
{
    public class HexCommandString : HexEdit.HexEditBox
    {
        /// <summary>
        /// Number of bytes in the command; caret positions below _CommandLength*3 overwrite
        /// existing data, positions beyond it append a byte.
        /// </summary>
        private int _CommandLength;
               
        public HexCommandString()
        {
            _CommandLength = 0;
             // create context menu
            m_menuContext = new ContextMenu();
            m_miCopy = new MenuItem();
            m_miPasteASCII = new MenuItem();
            m_miPasteBytes = new MenuItem();
            m_miCopyASCII = new MenuItem();
            m_miCopyBytes = new MenuItem();
            m_miSelectAll = new MenuItem();

            m_menuContext.Popup += new EventHandler(MenuPopup);
 
            m_miSelectAll.Text = "Select All";
            m_miSelectAll.Click += new EventHandler(Menu_SelectAll);
            m_miCopyBytes.Text = "Copy Data Bytes";
            m_miCopyBytes.Click += new EventHandler(Menu_CopyBytes);
            m_miCopyASCII.Text = "Copy Bytes to ASCII";
            m_miCopyASCII.Click += new EventHandler(Menu_CopyASCII);
            m_miCopy.Text = "Copy Hex as ASCII";
            m_miCopy.Click += new EventHandler(Menu_Copy);
            m_miPasteASCII.Text = "Paste ASCII";
            m_miPasteASCII.Click += new EventHandler(Menu_PasteASCII);
            m_miPasteBytes.Text = "Paste Bytes";
            m_miPasteBytes.Click += new EventHandler(Menu_PasteBytes);

            AcceptsTab = true;
            // Courier New is fixed-width, so every three-character byte cell has the same width.
            Font = new Font("Courier New", 8, FontStyle.Regular, GraphicsUnit.Point, 0);
            TabIndex = 1;
            ContextMenu = m_menuContext;
            
            Text = "";
            WordWrap = false;
            KeyDown += new KeyEventHandler(this.OnKeyDown);
            SelectionChanged += OnSelectionChange;
            KeyPress += new KeyPressEventHandler(this.OnKeyPress);
            Resize += OnResizeBox;
        }

        private void OnKeyDown(Object sender, KeyEventArgs e)
        {
            // Keys are swallowed unless a case below releases them; Return and Insert stay
            // handled, so the base control never acts on them itself.
            e.Handled = true;

            switch (e.KeyCode)
            {
            case Keys.Left:
                // Setting m_bIgnorePart stops OnSelectionChange from committing or nudging the
                // caret on the move this key causes.
                m_bIgnorePart = true;
                e.Handled = false;
                break;
            case Keys.Tab:
                e.Handled = false;
                break;
            case Keys.Back:
                e.Handled = false;

                int nIndex = 0;
                // The caret moves back one first, but only inside the data cells; at position 0
                // nIndex is -1 and nothing moves.
                if (-1 != (nIndex = (SelectionStart-1))
                    && nIndex < m_abyData.Length*3)
                {
                    SelectionStart = nIndex;
                    m_bIgnorePart = true;
                }
                break;
            case Keys.Return:
                HexEdit.HexEditBase.CharPosition cp = Position;
                int nLineIndex = 0;
                // Return jumps to the start of the next line, but only if that line still lies
                // within the data cells.
                if ((nLineIndex = LineIndex(cp.LinePos + 1)) != -1
                    && nLineIndex < m_abyData.Length*3)
                {
                    SelectionStart = nLineIndex;
                }
                break;
            case Keys.Delete:
                e.Handled = false;
                break;
            case Keys.Insert:
                break;
            default:
                e.Handled = false;

                break;
            }
        }

        protected void OnSelectionChange(object sender, EventArgs e)
        {
            // The guard stops the SelectionStart writes below from re-entering this handler.
            if (m_bSelChangeProcess == false)
            {
                m_bSelChangeProcess = true;

                // Example: caret at 6 gives part 0 and byte index 2, so byte 2 is committed and
                // the caret moves to 7; a caret at 7 or 8 is simply pushed one further.
                int nPart = SelectionStart % 3;
                if (nPart == 0 && m_bIgnorePart == false)
                {
                    //commit the changes to this byte
                    int nIndex = SelectionStart / 3;
                    if (nIndex < _CommandLength)
                    {
                        m_abyData[nIndex] = GetByteAtCurrent();

                        //update hexString
                        if (m_rtbLink != null)
                        {
                            m_bNoUpdate = true;
                            // The linked box receives the committed byte as a character at the
                            // same index.
                            m_rtbLink.UpdateChar(nIndex, (char)m_abyData[nIndex]);
                            m_bNoUpdate = false;
                        }

                        SelectionStart = SelectionStart + 1;
                    }
                }
                else if (m_bIgnorePart == false)
                {
                    SelectionStart = SelectionStart + 1;
                }

                // Both flags are cleared on every pass, so an ignore request lasts for a single
                // selection change.
                m_bIgnorePart = false;
                m_bSelChangeProcess = false;
            }
        }

        private void OnKeyPress(Object sender, KeyPressEventArgs e)
        {
            //validate char input
            if (-1 != m_strAllowed.IndexOf(e.KeyChar))
            {
                // Inside existing data, selecting one character makes the typed digit overwrite
                // it; past the end, m_abyData grows by one byte and _CommandLength follows.
                if (SelectionStart < _CommandLength*3)
                    SelectionLength = 1;
                else
                {
                    //resize array
                    Array.Resize(ref m_abyData, m_abyData.Length + 1);
                    //modify data size
                    _CommandLength++;
                }
            }
            //chk for shortcuts
            else
            {
                // The key is upper-cased; if that form is allowed it is re-sent as a keystroke and
                // the original is dropped, so typing 'a' enters 'A'.
                string strBuffer = string.Format("{0}", e.KeyChar).ToUpper();
                e.Handled = true;

                if (-1 != m_strAllowed.IndexOf(strBuffer))
                {
                    SendKeys.Send(strBuffer);
                    Application.DoEvents();
                }
                else
                {
                    switch (e.KeyChar)
                    {
                    case '\b':
                        int n = SelectionStart;
                        if (n > 0)
                            SelectionStart = n - 1;
                        break;
                    case '\t':
                        if (m_rtbLink == null)
                        {
                            // Without a linked box the caret goes to the byte index plus one, e.g.
                            // position 7 gives 3.
                            SelectionStart = SelectionStart/3+1;
                        }
                        else
                        {
                            m_rtbLink.Focus();
                            // The linked box's caret is put on the same byte: position 7 becomes
                            // 2.
                            m_rtbLink.SelectionStart = SelectionStart/3;
                        }
                        break;
                    }
                }
            }
        }

        public void Clear()
        {
            // Only the count is reset; m_abyData and the text are left as they are by this method.
            _CommandLength = 0;
        }

    }
}

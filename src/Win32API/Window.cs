/*
 * Declares user32 imports to send a window message, such as the key-down code in Msgs, and to read
 * the caret position.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Win32API
{
   public class Window
   {
      [DllImport("user32")]
      public static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam);

      public enum Msgs
      {
         WM_KEYDOWN = 0x0100,
      }

      /// <summary>
      /// Writes the caret position, in client coordinates, into the passed Point and returns
      /// nonzero on success.
      /// </summary>
      [DllImport("user32")]
      public static extern Int32 GetCaretPos(ref Point lpPoint);
   }
}

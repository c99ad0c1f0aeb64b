using System;
using System.Runtime.InteropServices;

namespace Win32API
{
   public class Pipe
   {
      /// <summary>
      /// SetLastError lets callers read the Win32 error code with Marshal.GetLastWin32Error when
      /// this returns false. Peeking reports pipe data without removing it from the pipe.
      /// </summary>
      [DllImport("kernel32.dll", SetLastError = true)]
      public static extern bool PeekNamedPipe(
          IntPtr handle,
          Byte[] buffer,        // Pointer to a buffer that receives data read from the pipe. This parameter can be NULL.
          UInt32 nBufferSize,   // Size, in bytes, of the buffer pointed to by the lpBuffer parameter.
          ref UInt32 bytesRead, // Pointer to a variable that receives the number of bytes read from the pipe.
          //This parameter can be NULL.
          ref UInt32 bytesAvail,    // Pointer to a variable that receives the total number of bytes available to be read from the pipe.
          //This parameter can be NULL.
          ref UInt32 BytesLeftThisMessage // Pointer to a variable that receives the number of bytes
         //remaining in the message. This parameter can be NULL.
          );
   }
}

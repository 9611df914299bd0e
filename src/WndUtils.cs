/*
 * Exposes user32's SetWindowPos to managed code, with flag values to combine in its last argument.
 */
using System;
using System.Runtime.InteropServices;

namespace GalsaDex
{
    static class WndUtils
    {
        // SetWindowPos flags
        public const UInt32 SWP_NOSIZE = 0x0001;
        /// <summary>
        /// Keeps the window's place in the Z order, so hWndInsertAfter is ignored.
        /// </summary>
        public const UInt32 SWP_NOZORDER = 0x0004;
        public const UInt32 SWP_SHOWWINDOW = 0x0040;

        // ref : http://msdn.microsoft.com/en-us/library/ms633545%28v=vs.85%29.aspx
        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, UInt32 uFlags);
    }
}

using System;
using System.Runtime.InteropServices;

namespace GalsaDex
{
    // Windows' RECT as user32 passes it
    [StructLayout(LayoutKind.Sequential)]
    struct Rect
    {
        public Int32 left;
        public Int32 top;
        public Int32 right;
        public Int32 bottom;
    }
}

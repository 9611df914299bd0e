/*
 * Wraps user32 monitor calls to count displays, find the monitor nearest the process main window,
 * find the primary monitor and the first non-primary monitor, and move a window onto that second
 * one. The two handle getters clear a static field, run EnumDisplayMonitors with a callback that
 * reads each monitor's flags through GetMonitorInfo and stores the first match, then return that
 * field. The clear, the enumeration and the read must happen in that order, and IntPtr.Zero means
 * no match.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace GalsaDex
{
    static class MonitorUtils
    {
        // system metric index
        private const int SM_CMONITORS = 80;
        // flags
        private const Int32 MONITOR_DEFAULTTONEAREST = 0x00000002;
        /// <summary>
        /// Bit in MonitorInfo.flags that marks the primary display.
        /// </summary>
        private const Int32 MONITORINFOF_PRIMARY = 0x00000001;

        // Monitor infos
        [StructLayout(LayoutKind.Sequential)]
        struct MonitorInfo
        {
            /// <summary>
            /// Must hold the struct's byte size before GetMonitorInfo is called, so every caller
            /// here sets it from Marshal.SizeOf.
            /// </summary>
            public UInt32 size;
            public Rect monitor;
            /// <summary>
            /// Work area is the monitor rectangle minus space reserved by taskbars and similar
            /// bars.
            /// </summary>
            public Rect work;
            public UInt32 flags;
        }

        /// <summary>
        /// Enumeration callback; returning false stops EnumDisplayMonitors early, returning true
        /// moves to the next monitor.
        /// </summary>
        delegate bool MonitorEnumProc(IntPtr hMonitor, IntPtr hdc, ref Rect pRect, IntPtr dwData);

        [DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int nIndex);

        /**
         * MonitorFromWindow(int WinHandle, int defaultOption) -> retourne le numéro de moniteur pour la fenetre
         * ref: http://msdn.microsoft.com/en-us/library/dd145064%28v=vs.85%29.aspx
         */
        [DllImport("user32.dll")]
        static extern IntPtr MonitorFromWindow(IntPtr hwnd, UInt32 dwFlags);

        /**
         * EnumDisplayMonitors(int device_context, int rect, object callback, int user data ) -> Retourne la liste des moniteurs
         * ref : http://msdn.microsoft.com/en-us/library/dd162610%28v=vs.85%29.aspx
         */
        [DllImport("user32")]
        static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr lpRect, MonitorEnumProc callback, Int32 dwData);

        /**
         * GetMonitorInfo(int Monitor, int MonitorInfo) retourne les infos sur le moniteur
         * ref : http://msdn.microsoft.com/en-us/library/dd144901%28v=vs.85%29.aspx
         */
        [DllImport("user32")]
        static extern bool GetMonitorInfo(IntPtr hmon, ref MonitorInfo mi);

        /// <summary>
        /// Written only by the enumeration callbacks and reset by the getters before each
        /// enumeration.
        /// </summary>
        static IntPtr hPrimaryMonitor = IntPtr.Zero;
        static IntPtr hSecondaryMonitor = IntPtr.Zero;

        public static int CountMonitors()
        {
            return GetSystemMetrics(SM_CMONITORS); 
        }

        public static IntPtr GetMainWindowMonitorHandle()
        {
            return MonitorFromWindow( Process.GetCurrentProcess().MainWindowHandle, MONITOR_DEFAULTTONEAREST);
        }

        private static bool EnumForPrimaryMonitor(IntPtr hMonitor, IntPtr hdc, ref Rect pRect, IntPtr dwData)
        {
            MonitorInfo mi = new MonitorInfo();
            mi.size = (uint)Marshal.SizeOf(mi);

            if (GetMonitorInfo(hMonitor, ref mi))
            {
                if ((mi.flags & MONITORINFOF_PRIMARY) != 0)
                {
                    // this is the primary monitor, stores handle
                    hPrimaryMonitor = hMonitor;
                    // Returning false ends the enumeration once the primary is found.
                    return false;
                }
            }
      
            // Continue enumeration
            return true;
        }


        public static IntPtr GetPrimaryMonitorHandle()
        {
            // Reset so that a result left from an earlier call is not returned when no monitor
            // matches.
            hPrimaryMonitor = IntPtr.Zero;
            // Null device context and clip rectangle make it enumerate every monitor on the
            // desktop.
            EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, EnumForPrimaryMonitor, 0);
            return hPrimaryMonitor;
        }

        private static bool EnumForSecondaryMonitor(IntPtr hMonitor, IntPtr hdc, ref Rect pRect, IntPtr dwData)
        {
            MonitorInfo mi = new MonitorInfo();
            mi.size = (uint)Marshal.SizeOf(mi);

            if (GetMonitorInfo(hMonitor, ref mi))
            {
                // Takes the first monitor without the primary flag, so with three or more displays
                // the choice follows the enumeration order.
                if ((mi.flags & MONITORINFOF_PRIMARY) == 0)
                {
                    // this is the secondary monitor, the first one that is not primary, stores handle
                    hSecondaryMonitor = hMonitor;
                    return false;
                }
            }
            // Continue enumeration
            return true;
        }

        public static IntPtr GetSecondaryMonitorHandle()
        {
            hSecondaryMonitor = IntPtr.Zero;
            EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, EnumForSecondaryMonitor, 0);
            return hSecondaryMonitor;
        }

        public static bool MoveWindowToSecondaryMonitor(IntPtr hWnd)
        {
            bool success = false;
            IntPtr hMonitor = GetSecondaryMonitorHandle();
            if (IntPtr.Zero != hMonitor)
            {
                MonitorInfo mi = new MonitorInfo();
                mi.size = (uint)Marshal.SizeOf(mi);
                if (GetMonitorInfo(hMonitor, ref mi))
                {
                    // Puts the window's top-left corner at the work area's top-left corner, for
                    // example (1920, 0) for a work area starting there, while keeping the size and
                    // z-order.
                    success = WndUtils.SetWindowPos(hWnd, 0, mi.work.left, mi.work.top, 0, 0, 
                        WndUtils.SWP_NOSIZE | 
                        WndUtils.SWP_SHOWWINDOW | 
                        WndUtils.SWP_NOZORDER 
                        );
                }
            }
            // False when there is no secondary monitor, GetMonitorInfo fails, or SetWindowPos
            // fails.
            return success;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Helper to get the work area of the monitor a window is displayed on
    /// </summary>
    public sealed class WorkAreaHelper
    {
        /// <summary>
        /// Gets information about a display monitor
        /// </summary>
        [DllImport("user32", EntryPoint = "GetMonitorInfo")]
        internal static extern bool GetMonitorInfo(IntPtr hMonitor, MonitorInfo lpmi);

        /// <summary>
        /// Gets the display monitor that the window is displayed on
        /// </summary>
        [DllImport("User32", EntryPoint = "MonitorFromWindow")]
        internal static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

        /// <summary>
        /// Get the work area of the monitor nearest to the window
        /// </summary>
        /// <param name="hwnd">Window handle</param>
        /// <param name="absWorkArea">Work area in screen coordinates, empty if no monitor is found</param>
        public static void GetWorkAreaPos(IntPtr hwnd, out Rect absWorkArea)
        {
            // 2: nearest monitor
            IntPtr monitor = MonitorFromWindow(hwnd, 2);
            // MonitorFromWindow returns zero only when no monitor is found; with flag 2 (nearest
            // monitor) that should not happen for a valid handle.
            if (monitor != IntPtr.Zero)
            {
                MonitorInfo monitorInfo = new MonitorInfo();
                // cbSize must already hold the struct size, set in MonitorInfo's initializer, or
                // the native call rejects the buffer; the return value is not checked.
                GetMonitorInfo(monitor, monitorInfo);
                RectStruct workArea = monitorInfo.WorkArea;
                // The result is in device pixels, not WPF device-independent units. For example,
                // left 0, top 0, right 1920, bottom 1040 gives a 1920 by 1040 rect.
                absWorkArea = new Rect(workArea.left, workArea.top,
                    Math.Abs(workArea.right - workArea.left), Math.Abs(workArea.bottom - workArea.top));
                return;
            }

            absWorkArea = new Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// Monitor information
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class MonitorInfo
        {
            /// <summary>
            /// Must stay the first field and hold the marshalled size, as GetMonitorInfo requires;
            /// the field order has to match the native layout.
            /// </summary>
            public int cbSize = Marshal.SizeOf(typeof(MonitorInfo));
            public RectStruct MonitorArea = new RectStruct();
            public RectStruct WorkArea = new RectStruct();
            public int dwFlags;
        }

        /// <summary>
        /// Native rectangle
        /// </summary>
        public struct RectStruct
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
    }
}

using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Window position utility class
    /// </summary>
    public class WindowPositionUtil
    {
        /// <summary>
        /// Get the top right corner position of the child panel's relative to parent panel
        /// </summary>
        /// <param name="parent">The panel</param>
        /// <param name="childSize">The panel size</param>
        /// <returns>The parent's top right corner relation position </returns>
        public static Point LocateTopRightPosition(UIElement parent, Size childSize)
        {
            // Negative sizes and a null parent return (0,0) rather than throwing.
            if (null == parent || childSize.Height < 0 || childSize.Width < 0)
            {
                return new Point();
            }

            // PointToScreen throws if parent is not connected to a presentation source.
            Point parentLeftTopPosition = parent.PointToScreen(new Point(0, 0));

            // A parent hosted outside an HwndSource gives null here, and source.Handle then
            // throws.
            HwndSource source = PresentationSource.FromVisual(parent) as HwndSource;

            IntPtr hwnd = source.Handle;

            // WorkingArea excludes the taskbar; it and the parent position are in device pixels,
            // so both are turned into WPF units, as the sizes are, before they are compared.
            Matrix fromDevice = source.CompositionTarget.TransformFromDevice;
            parentLeftTopPosition = fromDevice.Transform(parentLeftTopPosition);
            Rect inBoundsScreen = ToDeviceIndependent(Screen.FromHandle(hwnd).WorkingArea, fromDevice);

            // Relative display of the current screen between the position of the upper right corner of the parent, 
            // if the right border beyond the current screen position, then the left side right to the right of the parent. 
            // Otherwise, the display position above the parent
            double top = parentLeftTopPosition.Y;
            // The child's right edge lines up with the parent's right edge. For example, a parent
            // at X 100, 400 wide, with a child 150 wide, gives left 350.
            double left = parentLeftTopPosition.X + parent.RenderSize.Width - childSize.Width;

            return AdjustChildWindowPosition(left, top, childSize, inBoundsScreen);
        }

        /// <summary>
        /// Correct the position of the child Window, If can't show in the current monintor area, then change the position
        /// </summary>
        /// <param name="leftOfChild">left position</param>
        /// <param name="topOfChild">Top position</param>
        /// <param name="childSize">Size position</param>
        /// <param name="screenWorkingArea">The screen working area, in WPF units</param>
        /// <returns>The Point after the correct</returns>
        private static Point AdjustChildWindowPosition(double leftOfChild, double topOfChild, Size childSize, Rect screenWorkingArea)
        {
            // Check the top position in the Screen Area, Move the child window's position into the screen
            if (topOfChild + childSize.Height > screenWorkingArea.Bottom)
            {
                // Bottom is tested first, so a child taller than the working area ends up with its
                // top above the area's top.
                topOfChild = screenWorkingArea.Bottom - childSize.Height;
            }
            else if (topOfChild < screenWorkingArea.Top)
            {
                topOfChild = screenWorkingArea.Top;
            }

            // Check the left position in the Screen Area, Change the showing position
            if (leftOfChild + childSize.Width > screenWorkingArea.Right)
            {
                // Right is tested first, so a child wider than the area gets left set to Right
                // minus Width, which can be less than Left.
                leftOfChild = screenWorkingArea.Right - childSize.Width;
            }
            else if (leftOfChild < screenWorkingArea.Left)
            {
                leftOfChild = screenWorkingArea.Left;
            }

            return new Point(leftOfChild, topOfChild);
        }

        /// <summary>
        /// Turns a working area in device pixels into WPF units.
        /// </summary>
        private static Rect ToDeviceIndependent(System.Drawing.Rectangle workingArea, Matrix fromDevice)
        {
            return new Rect(fromDevice.Transform(new Point(workingArea.Left, workingArea.Top)),
                fromDevice.Transform(new Point(workingArea.Right, workingArea.Bottom)));
        }

        /// <summary>
        /// Get the center position of the child panel's relative to parent panel
        /// </summary>
        /// <param name="parent">The panel</param>
        /// <param name="childSize">The panel size</param>
        /// <returns>The parent's center position </returns>
        public static Point LocateCenterPosition(UIElement parent, Size childSize)
        {
            if (null == parent || childSize.Height < 0 || childSize.Width < 0)
            {
                return new Point();
            }

            Point parentLeftTopPosition = parent.PointToScreen(new Point(0, 0));

            // In view of the window may be displayed on multiple monitors, each monitor according to the current position of the respective 
            // presentation parent window is displayed in the center of
            HwndSource source = PresentationSource.FromVisual(parent) as HwndSource;
            IntPtr hwnd = source.Handle;
            Matrix fromDevice = source.CompositionTarget.TransformFromDevice;
            parentLeftTopPosition = fromDevice.Transform(parentLeftTopPosition);
            Rect inBoundsScreen = ToDeviceIndependent(Screen.FromHandle(hwnd).WorkingArea, fromDevice);

            // Relative display of the current screen at the center of the parent
            double left = parentLeftTopPosition.X + parent.RenderSize.Width / 2 - childSize.Width / 2;
            // For example, a parent at (0,0) sized 800 by 600 with a 200 by 100 child gives (300,
            // 250) before clamping.
            double top = parentLeftTopPosition.Y + parent.RenderSize.Height / 2 - childSize.Height / 2;

            return AdjustChildWindowPosition(left, top, childSize, inBoundsScreen);
        }
    }
}

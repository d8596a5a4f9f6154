/*
 * Declares Win32 entry points from user32 and gdi32 for re-parenting a window and for creating and
 * selecting objects into memory device contexts.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.MotionDesk.LibraryBrowser
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);


        [DllImport("gdi32.dll", ExactSpelling = true)]
        internal static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
        
        /// <summary>
        /// SetLastError lets a failure be read through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr CreateCompatibleDC(IntPtr hDC);
    }
}

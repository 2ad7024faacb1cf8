using System;
using System.Text;

using XUser32;

namespace Win32Global_App
{
    /// <summary>
    /// CI3GS's Windows calls (user32, kernel32), declared as on Windows. Linux has no user32: each call goes to
    /// XUser32, the stand-in that does the same on the X display (a window handle is an X window id).
    /// </summary>
    public static class W32
    {
        public static IntPtr GetForegroundWindow() { return User32.GetForegroundWindow(); }

        public static bool SetForegroundWindow(IntPtr hWnd) { return User32.SetForegroundWindow(hWnd); }

        public static bool IsWindow(IntPtr hWnd) { return User32.IsWindow(hWnd); }

        public static int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount) { return User32.GetWindowText(hWnd, lpString, nMaxCount); }

        /// <summary>With lpdwProcessId zero the process id is not asked for, as on Windows.</summary>
        public static uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId)
        {
            uint uiPid;
            uint uiTid = User32.GetWindowThreadProcessId(hWnd, out uiPid);
            if (lpdwProcessId != IntPtr.Zero) { System.Runtime.InteropServices.Marshal.WriteInt32(lpdwProcessId, (int)uiPid); }
            return uiTid;
        }

        public static uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId) { return User32.GetWindowThreadProcessId(hWnd, out lpdwProcessId); }

        public static bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach) { return User32.AttachThreadInput(idAttach, idAttachTo, fAttach); }

        public static uint GetCurrentThreadId() { return Kernel32.GetCurrentThreadId(); }
    }
}

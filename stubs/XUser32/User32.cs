// Stand-in for the calls of Windows' user32.dll (SendInput, MapVirtualKey; GetForegroundWindow, SetForegroundWindow,
// IsWindow, GetWindowText, GetWindowThreadProcessId, AttachThreadInput; PostMessage and the low-level keyboard hook)
// and kernel32's GetCurrentThreadId, which are the host's and not on Linux. They do the work on the X display through
// Debian's xdotool. SendInput puts each key event into the window that has the focus (XTest): a virtual-key or set-1
// scan code of a US keyboard becomes that key's X keysym, a Unicode character its own keysym. As on Windows, the
// active keyboard layout gives the character of a key. A window handle is an X window id; the window that has the
// input focus stands for the foreground window. PostMessage queues the message for a window of Mono's Windows Forms
// (its own message queue, XplatUI). The keyboard hook watches the keys of the X display (libX11's key map, every
// 10 ms) and calls the hook procedure on the thread that set it, as Windows does.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace XUser32
{
    /// <summary>One keyboard event, as in Windows' KEYBDINPUT.</summary>
    public struct KEYBDINPUT
    {
        public ushort wVk;
        public ushort wScan;
        public uint dwFlags;
    }

    /// <summary>One key event of the low-level keyboard hook, as in Windows' KBDLLHOOKSTRUCT.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KBDLLHOOKSTRUCT
    {
        public uint vkCode;
        public uint scanCode;
        public uint flags;
        public uint time;
        public UIntPtr dwExtraInfo;
    }

    public delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

    public static class User32
    {
        public const uint KEYEVENTF_EXTENDEDKEY = 0x1;
        public const uint KEYEVENTF_KEYUP = 0x2;
        public const uint KEYEVENTF_UNICODE = 0x4;
        public const uint KEYEVENTF_SCANCODE = 0x8;
        public const uint MAPVK_VK_TO_VSC = 0;
        public const int WH_KEYBOARD_LL = 13;
        public const int WM_KEYDOWN = 0x100;
        public const int WM_KEYUP = 0x101;

        struct Key
        {
            public ushort wVk, wScan;
            public bool bExt;
            public string strKeysym;
            public Key(ushort vk, ushort sc, bool ext, string keysym) { wVk = vk; wScan = sc; bExt = ext; strKeysym = keysym; }
        }

        static readonly List<Key> s_Keys = BuildKeys();

        static List<Key> BuildKeys()
        {
            var keys = new List<Key>
            {
                new Key(0x0D, 0x1C, false, "Return"), new Key(0x0D, 0x1C, true, "KP_Enter"), new Key(0x09, 0x0F, false, "Tab"),
                new Key(0x20, 0x39, false, "space"), new Key(0x10, 0x2A, false, "Shift_L"), new Key(0x11, 0x1D, false, "Control_L"),
                new Key(0x12, 0x38, false, "Alt_L"), new Key(0x90, 0x45, false, "Num_Lock"), new Key(0x14, 0x3A, false, "Caps_Lock"),
                new Key(0x25, 0x4B, true, "Left"), new Key(0x26, 0x48, true, "Up"), new Key(0x27, 0x4D, true, "Right"),
                new Key(0x28, 0x50, true, "Down"), new Key(0x2D, 0x52, true, "Insert"), new Key(0x2E, 0x53, true, "Delete"),
                new Key(0x24, 0x47, true, "Home"), new Key(0x23, 0x4F, true, "End"), new Key(0x21, 0x49, true, "Prior"),
                new Key(0x22, 0x51, true, "Next"),
                new Key(0x6A, 0x37, false, "KP_Multiply"), new Key(0x6D, 0x4A, false, "KP_Subtract"), new Key(0x6B, 0x4E, false, "KP_Add"),
                new Key(0x6E, 0x53, false, "KP_Decimal"), new Key(0x6F, 0x35, true, "KP_Divide"),
                new Key(0xC0, 0x29, false, "grave"), new Key(0xBD, 0x0C, false, "minus"), new Key(0xBB, 0x0D, false, "equal"),
                new Key(0xDB, 0x1A, false, "bracketleft"), new Key(0xDD, 0x1B, false, "bracketright"), new Key(0xBA, 0x27, false, "semicolon"),
                new Key(0xDE, 0x28, false, "apostrophe"), new Key(0xDC, 0x2B, false, "backslash"), new Key(0xBC, 0x33, false, "comma"),
                new Key(0xBE, 0x34, false, "period"), new Key(0xBF, 0x35, false, "slash"),
            };
            // Letter and digit rows: the key's scan codes run along each row of the keyboard.
            foreach (var row in new[] { Tuple.Create("1234567890", 0x02), Tuple.Create("qwertyuiop", 0x10), Tuple.Create("asdfghjkl", 0x1E), Tuple.Create("zxcvbnm", 0x2C) })
                for (int i = 0; i < row.Item1.Length; i++)
                    keys.Add(new Key(char.ToUpper(row.Item1[i]), (ushort)(row.Item2 + i), false, row.Item1[i].ToString()));
            // Keypad digits (scan codes as the navigation keys, not extended), F1..F24 (scan codes for F1..F12).
            ushort[] arKpScan = { 0x52, 0x4F, 0x50, 0x51, 0x4B, 0x4C, 0x4D, 0x47, 0x48, 0x49 };
            for (int i = 0; i < 10; i++)
                keys.Add(new Key((ushort)(0x60 + i), arKpScan[i], false, "KP_" + i));
            for (int i = 1; i <= 24; i++)
                keys.Add(new Key((ushort)(0x6F + i), (ushort)(i <= 10 ? 0x3A + i : i <= 12 ? 0x4C + i : 0), false, "F" + i));
            return keys;
        }

        /// <summary>The key of a code (virtual-key, or scan code when bScan), the one with the same extended flag first.</summary>
        static Key? FindKey(ushort wCode, bool bScan, bool bExt)
        {
            Key? anyExt = null;
            foreach (Key k in s_Keys)
            {
                if ((bScan ? k.wScan : k.wVk) != wCode || wCode == 0)
                    continue;
                if (k.bExt == bExt)
                    return k;
                anyExt = anyExt ?? k;
            }
            return anyExt;
        }

        /// <summary>MAPVK_VK_TO_VSC: the scan code of a virtual-key code, 0 when the key is unknown.</summary>
        public static uint MapVirtualKey(uint uCode, uint uMapType)
        {
            Key? k = (uMapType == MAPVK_VK_TO_VSC) ? FindKey((ushort)uCode, false, false) : null;
            return k.HasValue ? k.Value.wScan : 0u;
        }

        /// <summary>Sends the key events in order to the focused X window; returns how many were sent (0 on failure).</summary>
        public static uint SendInput(KEYBDINPUT[] pInputs)
        {
            var args = new StringBuilder();
            foreach (KEYBDINPUT ki in pInputs)
            {
                string strKeysym;
                if ((ki.dwFlags & KEYEVENTF_UNICODE) != 0)
                {
                    strKeysym = "U" + ki.wScan.ToString("X4");
                }
                else
                {
                    bool bScan = (ki.dwFlags & KEYEVENTF_SCANCODE) != 0;
                    Key? k = FindKey(bScan ? ki.wScan : ki.wVk, bScan, (ki.dwFlags & KEYEVENTF_EXTENDEDKEY) != 0);
                    if (!k.HasValue)
                        return 0;
                    strKeysym = k.Value.strKeysym;
                }
                args.Append(((ki.dwFlags & KEYEVENTF_KEYUP) != 0) ? " keyup " : " keydown ").Append(strKeysym);
            }
            if (args.Length == 0)
                return 0;
            FlushCallersDisplay();
            try
            {
                var psi = new ProcessStartInfo("xdotool", args.ToString()) { UseShellExecute = false, RedirectStandardError = true };
                using (Process p = Process.Start(psi))
                {
                    string strErr = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    // xdotool reports an unknown key name on stderr but still exits 0.
                    return (p.ExitCode == 0 && strErr.Length == 0) ? (uint)pInputs.Length : 0u;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        [DllImport("libX11")]
        static extern int XFlush(IntPtr display);

        /// <summary>
        /// As on Windows, what the program asked of the display before (a clipboard emptied, a window shown) is done before
        /// the keys come: Xlib holds WinForms' requests until its next call, so its display connection is flushed first.
        /// </summary>
        static void FlushCallersDisplay()
        {
            Type x11 = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            object display = x11?.GetField("DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(null);
            object xlibLock = x11?.GetField("XlibLock", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null);
            if (display is IntPtr && (IntPtr)display != IntPtr.Zero && xlibLock != null)
                lock (xlibLock)     // the connection is shared by every thread that runs windows
                    XFlush((IntPtr)display);
        }

        /// <summary>Runs xdotool; its standard output, or null when it failed (exit code, or an X error on stderr).</summary>
        static string Xdotool(string strArgs)
        {
            try
            {
                var psi = new ProcessStartInfo("xdotool", strArgs) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                using (Process p = Process.Start(psi))
                {
                    string strOut = p.StandardOutput.ReadToEnd();
                    string strErr = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    return (p.ExitCode == 0 && strErr.Length == 0) ? strOut.Trim() : null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The window that has the input focus; zero when none has (the focus on the root or PointerRoot).</summary>
        public static IntPtr GetForegroundWindow()
        {
            long lId;
            bool bWindow = long.TryParse(Xdotool("getwindowfocus"), out lId) && lId > 1 && Xdotool("search --maxdepth 0 --name \"\"") != lId.ToString();
            return bWindow ? new IntPtr(lId) : IntPtr.Zero;
        }

        /// <summary>Raises the window and gives it the focus: activated through the window manager, or focused directly
        /// where none runs.</summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
                return false;
            string strId = hWnd.ToInt64().ToString();
            return Xdotool("windowactivate --sync " + strId) != null || Xdotool("windowraise " + strId + " windowfocus --sync " + strId) != null;
        }

        public static bool IsWindow(IntPtr hWnd)
        {
            return hWnd != IntPtr.Zero && Xdotool("getwindowname " + hWnd.ToInt64()) != null;
        }

        /// <summary>The window's title (WM_NAME), at most nMaxCount - 1 characters; returns its length, 0 when none.</summary>
        public static int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount)
        {
            string strName = (hWnd == IntPtr.Zero) ? null : Xdotool("getwindowname " + hWnd.ToInt64());
            lpString.Clear();
            if (string.IsNullOrEmpty(strName) || nMaxCount <= 0)
                return 0;
            lpString.Append(strName.Length < nMaxCount ? strName : strName.Substring(0, nMaxCount - 1));
            return lpString.Length;
        }

        /// <summary>The thread that made the window, with its process: X names the process (_NET_WM_PID), and a
        /// process's first thread, which makes its windows, has the process's id on Linux. 0 when the window names none.</summary>
        public static uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId)
        {
            uint uiPid;
            lpdwProcessId = (hWnd != IntPtr.Zero && uint.TryParse(Xdotool("getwindowpid " + hWnd.ToInt64()), out uiPid)) ? uiPid : 0;
            return lpdwProcessId;
        }

        /// <summary>X keeps no input state per thread, so there is nothing to join: true for two different threads.</summary>
        public static bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach)
        {
            return idAttach != 0 && idAttachTo != 0 && idAttach != idAttachTo;
        }

        /// <summary>Queues the message for the window hWnd (a Windows Forms window of this process), as Windows' PostMessage.</summary>
        public static bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
        {
            Type tXplatUI = Type.GetType("System.Windows.Forms.XplatUI, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            Type tMsg = tXplatUI.Assembly.GetType("System.Windows.Forms.Msg");
            MethodInfo mi = tXplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null,
                                               new[] { typeof(IntPtr), tMsg, typeof(IntPtr), typeof(IntPtr) }, null);
            return (bool)mi.Invoke(null, new object[] { hWnd, Enum.ToObject(tMsg, Msg), wParam, lParam });
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr display_name);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XQueryKeymap(IntPtr display, byte[] keys_return);
        [DllImport("libX11.so.6")] static extern IntPtr XkbKeycodeToKeysym(IntPtr display, byte keycode, int group, int level);
        [DllImport("libX11.so.6")] static extern IntPtr XKeysymToString(IntPtr keysym);

        sealed class Hook
        {
            public LowLevelKeyboardProc proc;
            public SynchronizationContext context;
            public volatile bool bActive = true;
        }

        static readonly Dictionary<IntPtr, Hook> s_Hooks = new Dictionary<IntPtr, Hook>();
        static int s_iNextHook = 0;

        /// <summary>WH_KEYBOARD_LL only: proc gets each key going down (WM_KEYDOWN) or up (WM_KEYUP) on the X display.</summary>
        public static IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId)
        {
            IntPtr display = (idHook == WH_KEYBOARD_LL) ? XOpenDisplay(IntPtr.Zero) : IntPtr.Zero;
            if (display == IntPtr.Zero)
                return IntPtr.Zero;
            var hook = new Hook { proc = lpfn, context = SynchronizationContext.Current };
            IntPtr hhk;
            lock (s_Hooks) { hhk = new IntPtr(++s_iNextHook); s_Hooks[hhk] = hook; }
            new Thread(() => WatchKeys(hook, display)) { IsBackground = true, Name = "XUser32 keyboard hook" }.Start();
            return hhk;
        }

        public static bool UnhookWindowsHookEx(IntPtr hhk)
        {
            lock (s_Hooks)
            {
                if (!s_Hooks.TryGetValue(hhk, out Hook hook))
                    return false;
                hook.bActive = false;
                return s_Hooks.Remove(hhk);
            }
        }

        /// <summary>No other hooks stand in the chain.</summary>
        public static IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam)
        {
            return IntPtr.Zero;
        }

        static void WatchKeys(Hook hook, IntPtr display)
        {
            byte[] abyPrev = new byte[32], abyNow = new byte[32];
            XQueryKeymap(display, abyPrev);
            while (hook.bActive)
            {
                Thread.Sleep(10);
                XQueryKeymap(display, abyNow);
                for (int iCode = 8; iCode < 256; iCode++)
                {
                    bool bDown = (abyNow[iCode >> 3] & (1 << (iCode & 7))) != 0;
                    if (bDown == ((abyPrev[iCode >> 3] & (1 << (iCode & 7))) != 0))
                        continue;
                    string strKeysym = Marshal.PtrToStringAnsi(XKeysymToString(XkbKeycodeToKeysym(display, (byte)iCode, 0, 0)));
                    Key? k = null;
                    foreach (Key key in s_Keys)
                        if (key.strKeysym == strKeysym) { k = key; break; }
                    if (k.HasValue)
                        CallHook(hook, new KBDLLHOOKSTRUCT { vkCode = k.Value.wVk, scanCode = k.Value.wScan, flags = bDown ? 0u : 0x80u, time = (uint)Environment.TickCount }, bDown);
                }
                Array.Copy(abyNow, abyPrev, abyNow.Length);
            }
            XCloseDisplay(display);
        }

        static void CallHook(Hook hook, KBDLLHOOKSTRUCT ks, bool bDown)
        {
            SendOrPostCallback call = o =>
            {
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(KBDLLHOOKSTRUCT)));
                try
                {
                    Marshal.StructureToPtr(ks, lParam, false);
                    if (hook.bActive)
                        hook.proc(0, new IntPtr(bDown ? WM_KEYDOWN : WM_KEYUP), lParam);
                }
                finally { Marshal.FreeHGlobal(lParam); }
            };
            if (hook.context != null)
                hook.context.Post(call, null);
            else
                call(null);
        }
    }

    public static class Kernel32
    {
        /// <summary>The caller's thread, as GetWindowThreadProcessId names a window's: the process's id (its first
        /// thread, which runs the windows).</summary>
        public static uint GetCurrentThreadId()
        {
            return (uint)Process.GetCurrentProcess().Id;
        }
    }
}

/*
 * Win32 numeric values kept as int enums for interop: a Hebrew character set, font weights,
 * VirtualFree flags, window messages and window styles. WndStyle also holds WM_ACTIVATEAPP, a
 * message number, alongside its style bits.
 */
using System;
using System.Runtime.InteropServices;

namespace Win32Global_App_cmifc
{

    public enum FontCharSetType :int
    {
        HEBREW_CHARSET = 177
    }


    public enum FontWeightType :int
    {
        FW_DONTCARE = 0,
        FW_THIN = 100,
        FW_EXTRALIGHT = 200,
        FW_LIGHT = 300,
        FW_NORMAL = 400,
        FW_MEDIUM = 500,
        FW_SEMIBOLD = 600,
        FW_BOLD = 700,
        FW_EXTRABOLD = 800,
        FW_HEAVY = 900
    }


    public enum VirtualFreeType :int
    {
        MEM_DECOMMIT = 0x4000,
        MEM_RELEASE = 0x8000
    }


    public enum WndMsg :int
    {
        WM_DESTROY = 2,
        WM_CLOSE = 16,
        WM_QUIT = 18
    }


    public enum WndStyle : int
    {
        WS_CHILD = 0x40000000,
        WS_VISIBLE = 0x10000000,
        WM_ACTIVATEAPP = 28,
    }

    /// <summary>
    /// Every field is static, so the values are shared across the process and form no part of an
    /// instance's layout; Pack affects instance fields only.
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack=4)]
    public struct WinMsg
    {
    	public static IntPtr hwnd;
    	public static Int32 message;
    	public static IntPtr wParam;
    	public static IntPtr lParam;
    	public static Int32 time;
    	public static Int32 x;
    	public static Int32 y;
    }
}

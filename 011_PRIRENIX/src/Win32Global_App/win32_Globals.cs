/*
 * Collects Win32 numeric constants as typed enums, along with a message-shaped struct, for interop
 * calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Win32Global_App
{
	public enum VirtualFreeType : int
	  {
		/// <summary>
		/// These match the Windows VirtualFree free-type values.
		/// </summary>
		MEM_DECOMMIT = 0x4000,
		MEM_RELEASE = 0x8000,
	  }

	public enum W32WndTitleSearchTyp : uint
	  {
		Exactly = 0x0,
		Contains = 0x1,
		StartWith = 0x2,
	  }

	public enum WndMsg : int
	  {
		WM_DESTROY = 0x2,
		WM_CLOSE = 0x10,
		WM_QUIT = 0x12,
	  }

	public enum WndStyle : int
	  {
		WS_CHILD = 0x40000000,
		WS_VISIBLE = 0x10000000,
		WM_ACTIVATEAPP = 0x1C,
	  }

		/// <summary>
		/// Every field is static, so all code shares one set of values and instances carry no
		/// per-object data.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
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
   
	public enum FontCharSetType : int
	  {
		/// <summary>
		/// 177 is the GDI Hebrew character-set value.
		/// </summary>
		HEBREW_CHARSET = 177,
	  }
}

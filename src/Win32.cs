/*
 * Gathers the native declarations this library calls: IP address control message codes, user32
 * window functions, and gdi32 device-context and text-measuring functions. IPv4Control sends the
 * IPM codes through SendMessage with its own Handle and calls EnableWindow when Enabled changes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Vector.UtilityFunctions
{
	/// <summary>
	/// Convenient constants from Win32
	/// </summary>
	internal static class Win32
	{
		/// <summary>
		/// These codes are sent only while a handle exists. For IPM_SETRANGE the lParam packs upper
		/// &lt;&lt; 8 | lower, so lower 0 and upper 127 give 0x7F00.
		/// </summary>
		public const uint IPM_ISBLANK = 0x0469;
		public const uint IPM_CLEARADDRESS = 0x0464;
		public const uint IPM_SETFOCUS = 0x0468;
		public const uint IPM_SETRANGE = 0x0467;

		[DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
		public static extern bool EnableWindow(IntPtr hWnd, bool state);

		[DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = false)]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern bool GetTextExtentPoint32(IntPtr hdc, string lpString, int cbString, out System.Drawing.Size lpSize);
	}
}

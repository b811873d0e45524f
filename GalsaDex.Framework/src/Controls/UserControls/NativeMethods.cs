/*
 * Declares user32 entry points and the structures passed to them, so managed code can reposition a
 * window, change its z-order and send window messages. One SendMessage overload passes integers
 * and the other passes a TOOLINFO by reference, which holds a RECT and fills in its own marshalled
 * size.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace GalsaDex.Framework.Controls.UserControls
{
	/// <summary>
	/// Win32 interop methods and structures. 
	/// </summary>
	public sealed class NativeMethods
	{
		/// <summary>
		/// 0x80000000 does not fit in an int, so the unchecked cast yields a negative value with
		/// the same bits.
		/// </summary>
		public const int WS_POPUP = unchecked((int)0x80000000);

		public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

		/// <summary>
		/// The private constructor blocks instances, since every member is static.
		/// </summary>
		private NativeMethods() {}

		[DllImport("user32")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);

		[DllImport("user32")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, ref TOOLINFO lParam);

		[DllImport("user32")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		public struct TOOLINFO
		{
			public int cbSize;
			public int flags;
			public IntPtr hwnd;
			public IntPtr uId;
			public RECT rect;
			public IntPtr hinst;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string text;
			public IntPtr lparam;
			public TOOLINFO(int flags) 
			{
				// The callee reads cbSize as the structure's marshalled size, so it must be set
				// before the call.
				this.cbSize = Marshal.SizeOf(typeof(TOOLINFO));
				this.flags = flags;
				this.hwnd = IntPtr.Zero;
				this.uId = IntPtr.Zero;
				this.rect = new RECT(0, 0, 0, 0);
				this.hinst = IntPtr.Zero;
				this.text = "";
				this.lparam = IntPtr.Zero;
			}
		}

		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public RECT(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}

			public RECT(Point topLeft, Size size)
			{
				this.left = topLeft.X;
				this.top = topLeft.Y;
				// Right and bottom are origin plus size, so (10,20) with size 30x40 gives right 40
				// and bottom 60.
				this.right = topLeft.X + size.Width;
				this.bottom = topLeft.Y + size.Height;
			}

		}
	}
}

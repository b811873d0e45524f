using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Reflection;

namespace GalsaDex.Framework.Controls
{
	/// <summary>
	/// utility methods for controls global to the framework
	/// </summary>
	public abstract class ControlUtils
	{
			
		[DllImport("user32.dll")]
		private static extern int SetWindowLong ( IntPtr hwnd, int index, int val );

		private const long WS_POPUP = 0x80000000;
		private const long TTS_BALLOON = 0x40;
		private const long TTS_NOFADE = 0x20;
		private const int GWL_STYLE = -16;

		// configures a tooltip to show as a balloon style
		public static void SetBalloonStyle( ToolTip toolTip )
		{
			// get handle
			FieldInfo f = toolTip.GetType().GetField( "window", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static );
			// The native handle comes from the tooltip's non-public "window" field, read by
			// reflection.
			NativeWindow w =(NativeWindow) f.GetValue(toolTip);
			// Skipped until the native window exists. The whole style is replaced, and adding the
			// flags equals OR-ing them because their bits do not overlap.
			if ( !(w.Handle.Equals(IntPtr.Zero)) )	SetWindowLong(w.Handle,GWL_STYLE,unchecked((int)(WS_POPUP+TTS_BALLOON+TTS_NOFADE)));

		}
		
	}
}

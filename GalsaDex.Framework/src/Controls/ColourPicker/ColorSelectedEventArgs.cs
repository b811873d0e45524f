using System;
using System.Drawing;

namespace GalsaDex.Framework.Controls.ColourPicker
{
	/// <summary>
	/// Arguments passed when the color is selected
	/// </summary>
	internal class ColorSelectedEventArgs : EventArgs
	{
		/// <summary>
		/// Fixed at construction; there is no setter.
		/// </summary>
		private Color	m_color;

		/// <summary>
		/// Color that was selected
		/// </summary>
        internal Color Color
		{
			get { return m_color; }
		}

		/// <summary>
		/// COnstructor
		/// </summary>
		/// <param name="color">Color that was selected</param>
		internal ColorSelectedEventArgs(Color color)
		{
			m_color = color;
		}
	}
}
